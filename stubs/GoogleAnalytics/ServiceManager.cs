// Stands in for the Google Analytics SDK for Windows; written from the callers in the analytics SDK (Internal/).
namespace GoogleAnalytics
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Keeps a queue of hits and POSTs them, form-encoded, to the collect URL every
    /// <see cref="DispatchPeriod"/> (at once when the period is zero).
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// Environment variable that overrides <see cref="DefaultCollectUrl"/>, e.g. to point at a loopback listener.
        /// </summary>
        public const string CollectUrlVariable = "ANALYTICS_COLLECT_URL";

        public const string DefaultCollectUrl = "https://www.google-analytics.com/collect";

        private static readonly HttpClient HttpClient = new HttpClient();

        /// <summary>
        /// Set while the hit events are raised, so a hit queued again by a handler waits for the
        /// next dispatch instead of starting one (which would retry a failing hit without pause).
        /// </summary>
        [ThreadStatic]
        private static bool raisingHitEvent;

        private readonly ConcurrentQueue<Hit> _queue = new ConcurrentQueue<Hit>();
        private readonly SemaphoreSlim _dispatchLock = new SemaphoreSlim(1, 1);
        private readonly object _timerLock = new object();
        private TimeSpan _dispatchPeriod = TimeSpan.Zero;
        private Timer _timer;
        private bool _suspended;

        public event EventHandler<HitFailedEventArgs> HitFailed;

        public event EventHandler<HitMalformedEventArgs> HitMalformed;

        /// <summary>
        /// Time between dispatches; <see cref="TimeSpan.Zero"/> sends each hit as soon as it is queued.
        /// </summary>
        public TimeSpan DispatchPeriod
        {
            get => this._dispatchPeriod;
            set
            {
                this._dispatchPeriod = value;
                if (!this._suspended)
                {
                    this.StartTimer();
                }
            }
        }

        /// <summary>
        /// Kept for the callers; hits always go to the one https collect URL.
        /// </summary>
        public bool IsSecure { get; set; } = true;

        public bool IsEnabled { get; set; } = true;

        public virtual bool AppOptOut { get; set; }

        public void Clear()
        {
            this._queue.Clear();
        }

        public void EnqueueHit(IDictionary<string, string> hitData)
        {
            this._queue.Enqueue(new Hit(hitData));
            if (this._dispatchPeriod == TimeSpan.Zero && !this._suspended && !raisingHitEvent)
            {
                _ = this.DispatchAsync();
            }
        }

        /// <summary>
        /// Restarts the dispatch timer after <see cref="SuspendAsync"/>.
        /// </summary>
        public void Resume()
        {
            this._suspended = false;
            this.StartTimer();
        }

        /// <summary>
        /// Stops the dispatch timer and sends every hit still queued before returning.
        /// </summary>
        public Task SuspendAsync()
        {
            this._suspended = true;
            lock (this._timerLock)
            {
                this._timer?.Dispose();
                this._timer = null;
            }

            return this.DispatchAsync();
        }

        private void StartTimer()
        {
            lock (this._timerLock)
            {
                this._timer?.Dispose();
                this._timer = null;
                if (this._dispatchPeriod > TimeSpan.Zero)
                {
                    this._timer = new Timer(_ => _ = this.DispatchAsync(), null, this._dispatchPeriod, this._dispatchPeriod);
                }
            }

            if (this._dispatchPeriod == TimeSpan.Zero && !this._queue.IsEmpty)
            {
                _ = this.DispatchAsync();
            }
        }

        /// <summary>
        /// Sends the hits queued when the round starts, one by one; rounds never overlap.
        /// </summary>
        private async Task DispatchAsync()
        {
            await this._dispatchLock.WaitAsync().ConfigureAwait(false);
            try
            {
                var hits = new List<Hit>();
                while (this._queue.TryDequeue(out Hit hit))
                {
                    hits.Add(hit);
                }

                foreach (Hit hit in hits)
                {
                    await this.SendAsync(hit).ConfigureAwait(false);
                }
            }
            finally
            {
                this._dispatchLock.Release();
            }
        }

        private async Task SendAsync(Hit hit)
        {
            string url = Environment.GetEnvironmentVariable(CollectUrlVariable);
            int status = 0;
            Exception error = null;
            try
            {
                using (var content = new FormUrlEncodedContent(hit.Data))
                using (HttpResponseMessage response = await HttpClient.PostAsync(string.IsNullOrEmpty(url) ? DefaultCollectUrl : url, content).ConfigureAwait(false))
                {
                    status = (int)response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }

            raisingHitEvent = true;
            try
            {
                if (error == null && status >= 400 && status < 500)
                {
                    this.HitMalformed?.Invoke(this, new HitMalformedEventArgs(hit, status));
                }
                else if (error != null || status < 200 || status >= 300)
                {
                    this.HitFailed?.Invoke(this, new HitFailedEventArgs(hit, error ?? new HttpRequestException("Collect answered with status " + status)));
                }
            }
            finally
            {
                raisingHitEvent = false;
            }
        }
    }

    /// <summary>
    /// One queued hit: its Measurement Protocol parameters.
    /// </summary>
    public sealed class Hit
    {
        internal Hit(IDictionary<string, string> data) => this.Data = data;

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>
    /// Named by a handler in the analytics SDK that nothing subscribes; no event carries it.
    /// </summary>
    public sealed class HitSentEventArgs : EventArgs
    {
    }

    public sealed class HitFailedEventArgs : EventArgs
    {
        internal HitFailedEventArgs(Hit hit, Exception error) => (this.Hit, this.Error) = (hit, error);

        public Hit Hit { get; }

        public Exception Error { get; }
    }

    public sealed class HitMalformedEventArgs : EventArgs
    {
        internal HitMalformedEventArgs(Hit hit, int httpStatusCode) => (this.Hit, this.HttpStatusCode) = (hit, httpStatusCode);

        public Hit Hit { get; }

        public int HttpStatusCode { get; }
    }
}
