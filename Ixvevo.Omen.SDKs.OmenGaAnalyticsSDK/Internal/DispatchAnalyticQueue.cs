namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal
{
    using System;
    using System.Threading.Tasks;
    using GoogleAnalytics;

    /// <summary>
    /// Represents Dispatch Analytics Queue
    /// </summary>
    internal sealed class DispatchAnalyticQueue : IAnalyticQueue
    {
        private readonly AnalyticsEventSource _analyticsEventSource;
        private readonly ServiceManager _serviceManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatchAnalyticQueue"/> class.
        /// </summary>
        /// <param name="serviceManager">service manager</param>
        /// <param name="analyticsEventSource">Analytics event source</param>
        public DispatchAnalyticQueue(ServiceManager serviceManager, AnalyticsEventSource analyticsEventSource)
        {
            _serviceManager = serviceManager;
            _analyticsEventSource = analyticsEventSource;
            // The manager raises these events for every hit it sends, so one subscription per
            // manager is what keeps each failed hit to a single re-queue.
            _serviceManager.HitFailed += this.OnPayloadFailed;
            _serviceManager.HitMalformed += this.OnHitMalformed;
        }

        /// <summary>
        /// Queues the tracking Data
        /// </summary>
        /// <param name="action">Analytic Action</param>
        /// <returns>Return Task</returns>
        public async Task QueueAnalytic(Func<Task> action)
        {
            // The action runs immediately, and any exception it throws reaches the caller through
            // the returned task.
            await action().ConfigureAwait(false);
        }

        /// <summary>
        /// Event for OnHitSent
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="hitSendEventArgs">args containing status code</param>
        private void OnHitSent(object sender, HitSentEventArgs hitSendEventArgs)
        {
            return;
        }

        /// <summary>
        /// Event invoked when a hit fails; the hit is queued again
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="hitFailedEventArgs">args containing payload status code</param>
        private void OnPayloadFailed(object sender, HitFailedEventArgs hitFailedEventArgs)
        {
            this._analyticsEventSource?.Info($"{nameof(DispatchAnalyticQueue)}: {nameof(OnPayloadFailed)}={hitFailedEventArgs?.Error?.Message}");
            // A failed hit is put back into the manager's queue for a later dispatch, with no
            // retry limit kept here.
            this._serviceManager.EnqueueHit(hitFailedEventArgs.Hit.Data);
        }

        /// <summary>
        /// Event invoked when hit is malformed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="hitMalformedEventArgs">args containing hit data</param>
        private void OnHitMalformed(object sender, HitMalformedEventArgs hitMalformedEventArgs)
        {
            this._analyticsEventSource?.Info($"{nameof(DispatchAnalyticQueue)}: {nameof(OnHitMalformed)}={hitMalformedEventArgs?.HttpStatusCode}");
            //// 403: rate limit, 413: payload too big, 414: URI too long,
            if (hitMalformedEventArgs.HttpStatusCode >= 403 && hitMalformedEventArgs.HttpStatusCode != 413 && hitMalformedEventArgs.HttpStatusCode != 414)
            {
                this._analyticsEventSource?.Info($"{nameof(DispatchAnalyticQueue)}: {nameof(OnHitMalformed)} resending");
                this._serviceManager.EnqueueHit(hitMalformedEventArgs.Hit.Data);
            }
        }
    }
}
