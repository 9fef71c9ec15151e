namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal.Providers
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using GoogleAnalytics;

    /// <summary>
    /// Represents Google Analytics Sdk Provider
    /// </summary>
    internal class GoogleAnalyticsSdkProvider : IAnalyticsProvider
    {
        /// <summary>
        /// Analytics Blocked Country Code List.
        /// </summary>
        private static readonly ICollection<string> ANALYTICS_BLOCKED_COUNTRY_LIST = new HashSet<string> { "DE", "KR" };

        private readonly AnalyticsProviderArgs _args;
        private readonly AnalyticsEventSource _analyticsEventSource;
        private readonly AnalyticQueueFactory _analyticsQueueFactory;

        private readonly object _lockObject = new object();

        /// <summary>
        /// Completed at most once, by the first IsAnalyticsBlockedAsync call. Every submission
        /// awaits it, so hits wait until that check has finished, and after a blocked result they
        /// are discarded.
        /// </summary>
        private readonly TaskCompletionSource<bool> _isGlobalOptOut = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly TrackerManager _trackerManager;
        private readonly Tracker _tracker;

        private readonly IDictionary<string /*eventId*/, ICollection<Tuple<int /*index*/, string /*CustomDimensions*/>>> _trackingCustomDimensions;
        private readonly IDictionary<string /*eventId*/, ICollection<Tuple<int /*index*/, long /*CustomMetricsValue*/>>> _trackingCustomMetrics;

        private Lazy<IAnalyticQueue> _analyticQueue;
        /// <summary>
        /// When set, this makes the next submitted hit of any kind start a new session; the flag is
        /// then cleared.
        /// </summary>
        private bool _startSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalyticsSdkProvider"/> class.
        /// </summary>
        /// <param name="args">Analytics args</param>
        /// <param name="analyticsEventSource">Analytics event source</param>
        public GoogleAnalyticsSdkProvider(AnalyticsProviderArgs args, AnalyticsEventSource analyticsEventSource)
        {
            this._args = args;
            this._analyticsEventSource = analyticsEventSource;
            this._trackingCustomDimensions = new ConcurrentDictionary<string, ICollection<Tuple<int, string>>>();
            this._trackingCustomMetrics = new ConcurrentDictionary<string, ICollection<Tuple<int, long>>>();
            GoogleAnalyticsPlatformProvider platformInfoProvider = new GoogleAnalyticsPlatformProvider()
            {
                UserAgent = "Mozilla/5.0 (" + args.OsVersion + "; WOW64; Trident/7.0; rv:11.0) like Gecko",
                UserLanguage = CultureInfo.CurrentUICulture.Name,
                ViewPortResolution = new Dimensions(args.ViewPortWidth, args.ViewPortHeight),
                ScreenResolution = new Dimensions(args.ScreenResolutionWidth, args.ScreenResolutionHeight),
                AnonymousClientId = args.ClientId
            };
            this._trackerManager = new GoogleAnalyticsApplicationManager(platformInfoProvider)
            {
                IsSecure = args.IsSecure
            };
            this._tracker = this._trackerManager.CreateTracker(args.TrackerId);
            this._tracker.AppId = args.AppId;
            this._tracker.AppName = args.AppName;
            this._tracker.AppVersion = args.AppVersion;
            this._tracker.AnonymizeIP = args.IsAnonymizedIpEnabled;
            this._tracker.Language = CultureInfo.CurrentUICulture.Name;
            this._tracker.ViewportSize = new Dimensions(args.ViewPortWidth, args.ViewPortHeight);
            this._tracker.ScreenResolution = new Dimensions(args.ScreenResolutionWidth, args.ScreenResolutionHeight);
            this._tracker.ClientId = args.ClientId;
            // The override clears queued hits only when this is set to true, so setting it to
            // false here leaves the queue untouched.
            this._trackerManager.AppOptOut = false;
            this._analyticsQueueFactory = new AnalyticQueueFactory(this._trackerManager, this._analyticsEventSource);
            this._trackerManager.IsEnabled = true;
            // Tracking stays silent until SetAnalyticsPermission is called with true.
            this.SetAnalyticQueue(false); // should always start in silent analytics mode until the permission is either granted or rejected with options box through explicit call
        }

        /// <summary>
        /// Is Analytics Blocked
        /// </summary>
        /// <returns>Bool, true if Analytics is Blocked.</returns>
        public Task<bool> IsAnalyticsBlockedAsync() => this.IsAnalyticsGloballyBlockedAsync();

        /// <summary>
        /// Sets AnalyticsPermission
        /// </summary>
        /// <param name="isPermissionGiven">isPermissionGiven</param>
        public void SetAnalyticsPermission(bool isPermissionGiven)
        {
            this.SetAnalyticQueue(isPermissionGiven);
        }

        /// <summary>
        /// Sets Custom Dimension
        /// </summary>
        /// <param name="eventId">Id of event to which Custom dimension will be applied.</param>
        /// <param name="index">index</param>
        /// <param name="value">Custom Dimensions value applied</param>
        public void SetCustomDimension(string eventId, int index, string value)
        {
            // The lock pairs with the one in SubmitTrackingData, so a value is never added to a
            // list while a hit is reading and removing that list.
            lock (this._lockObject)
            {
                if (!this._trackingCustomDimensions.TryGetValue(eventId, out ICollection<Tuple<int, string>> tuples))
                {
                    tuples = new List<Tuple<int, string>>();
                    this._trackingCustomDimensions.Add(eventId, tuples);
                }

                // Values build up per event id until the next hit with that id is submitted.
                // Repeated indexes are all applied in order, so the last value set for an index
                // takes effect.
                tuples.Add(new Tuple<int, string>(index, value));
            }
        }

        /// <summary>
        /// Set Custom metric
        /// </summary>
        /// <param name="eventId">Id of event to which Custom metric will be applied.</param>
        /// <param name="index">index</param>
        /// <param name="metricValue">Custom Metric value applied</param>
        public void SetCustomMetric(string eventId, int index, long metricValue)
        {
            lock (this._lockObject)
            {
                if (!this._trackingCustomMetrics.TryGetValue(eventId, out var tuples))
                {
                    tuples = new List<Tuple<int, long>>();
                    this._trackingCustomMetrics.Add(eventId, tuples);
                }

                tuples.Add(new Tuple<int, long>(index, metricValue));
            }
        }

        /// <summary>
        /// Sets the time to wait before sending packets over the wire to the Analytics service.
        /// </summary>
        /// <param name="dispatchPeriod">Dispatch Period</param>
        public void SetDispatchPeriod(TimeSpan dispatchPeriod)
        {
            this._trackerManager.DispatchPeriod = dispatchPeriod;
        }

        /// <summary>
        /// Start Analytics Session
        /// </summary>
        /// <param name="isPermissionGiven">is permission given</param>
        public void StartAnalyticsSession(bool isPermissionGiven)
        {
            lock (this._lockObject)
            {
                this._startSession = true;
            }
        }

        /// <summary>
        /// Track Event.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Event Category(one of the GoogleAnalyticsEventCategory strings)</param>
        /// <param name="action">Event Category specific action.</param>
        /// <param name="label">Event Category specific data.</param>
        /// <param name="value">Optional Category specific value</param>
        public Task TrackEvent(string eventId, string category, string action, string label, long value)
        {
            return this._analyticQueue.Value.QueueAnalytic(() => this.SubmitTrackingData(eventId, HitBuilder.CreateCustomEvent(category, action, label, value)));
        }

        /// <summary>
        /// Track Consent Event.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Event Category(one of the GoogleAnalyticsEventCategory strings)</param>
        /// <param name="action">Event Category specific action.</param>
        /// <param name="label">Event Category specific data.</param>
        /// <param name="value">Optional Category specific value. Should be set for consent consent analytics</param>
        public Task TrackEventConsent(string eventId, string category, string action, string label, long value)
        {
            return this.SubmitTrackingData(eventId, HitBuilder.CreateCustomEvent(category, action, label, value));
        }

        /// <summary>
        /// Track Exception.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="exception">Exception to log</param>
        /// <param name="isFatal">If the exception was fatal or not</param>
        /// <returns>Task</returns>
        public Task TrackException(string eventId, string exception, bool isFatal)
        {
            return this._analyticQueue.Value.QueueAnalytic(() => this.SubmitTrackingData(eventId, HitBuilder.CreateException(exception, isFatal)));
        }

        /// <summary>
        /// Sets TimingMeasurement
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Measurement Category</param>
        /// <param name="variable">Measurement Name</param>
        /// <param name="label">Measurement Label</param>
        /// <param name="timingMilliseconds">Time elapsed in milliseconds</param>
        public Task TrackTiming(string eventId, string category, string variable, string label, uint timingMilliseconds)
        {
            // The uint milliseconds always fit in a TimeSpan; 1500 becomes 1.5 seconds.
            return this._analyticQueue.Value.QueueAnalytic(() => this.SubmitTrackingData(eventId, HitBuilder.CreateTiming(category, variable, TimeSpan.FromMilliseconds(timingMilliseconds), label)));
        }

        /// <summary>
        /// Sets View
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="view">View</param>
        public Task TrackView(string eventId, string view)
        {
            return this._analyticQueue.Value.QueueAnalytic(() => this.SubmitTrackingData(eventId, HitBuilder.CreateScreenView(view)));
        }

        /// <summary>
        /// This method sets global opt out by given option
        /// </summary>
        /// <param name="optOut">opt or</param>
        private static async Task<bool> SetGlobalOptOut(bool optOut)
        {
            return await Task.FromResult(false).ConfigureAwait(false);
        }

        /// <summary>
        /// This method tries to set global opt out and suppress exception if occurs
        /// </summary>
        /// <param name="optOut">param</param>
        private static async Task TrySetGlobalOptOut(bool optOut)
        {
            try
            {
                await SetGlobalOptOut(optOut).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the global opt out status from the analytics policies.
        /// </summary>
        /// <returns>global opt out</returns>
        private Task<bool> GetGlobalOptOut()
        {
            return IsAnalyticsBlockedByPolicyAsync();
        }

        /// <summary>
        /// This method is to check wether analytics is blocked due to various policies
        /// </summary>
        /// <returns>Wether permission is given or not</returns>
        private async Task<bool> IsAnalyticsBlockedByPolicyAsync()
        {
            // Policy is checked first, and the opt-out call that follows cannot fail this method
            // because its exceptions are swallowed.
            var isAnalyticsBlocked = await IsAnalyticsPolicyBlocked().ConfigureAwait(false);
            await TrySetGlobalOptOut(isAnalyticsBlocked).ConfigureAwait(false);
            return isAnalyticsBlocked;
        }

        /// <summary>
        /// Checks whether analytics is globally blocked or not
        /// </summary>
        /// <returns>true - should stop tracking, false - ok to track.</returns>
        private async Task<bool> IsAnalyticsGloballyBlockedAsync()
        {
            // After the first result is known, later calls reuse it without asking the country and
            // embargo callbacks again.
            if (this._isGlobalOptOut.Task.IsCompleted)
            {
                return await this._isGlobalOptOut.Task;
            }

            bool optOut = await this.GetGlobalOptOut().ConfigureAwait(false);
            _analyticsEventSource?.Warn($"Global OptOut: {optOut}.");
            // If two callers race, both query the policy, but only the first result is stored and
            // used by later submissions.
            this._isGlobalOptOut.TrySetResult(optOut);                      // if modified by another thread, this call will just do nothing.
            return optOut;
        }

        /// <summary>
        /// This method checks analytics is blocked due to policy
        /// </summary>
        /// <returns>Bool</returns>
        private async Task<bool> IsAnalyticsPolicyBlocked()
        {
            // Both callbacks are awaited in sequence, and an exception from either propagates to
            // the caller, leaving the opt-out result unset.
            var countryCode = await this._args.CountryCodeFunc().ConfigureAwait(false);
            var isEmbargoed = await this._args.IsEmbargoFunc().ConfigureAwait(false);
            // Analytics is blocked when either the country is listed or the embargo flag is true.
            return ANALYTICS_BLOCKED_COUNTRY_LIST.Contains(countryCode) || isEmbargoed;
        }

        /// <summary>
        /// This method sets analytic queue
        /// </summary>
        /// <param name="isPermissionGiven">permission</param>
        private void SetAnalyticQueue(bool isPermissionGiven)
        {
            lock (this._lockObject)
            {
                // Only the Lazy is swapped here; hits already handed to the previous queue are not
                // affected.
                this._analyticQueue = this._analyticsQueueFactory.GetAnalyticQueue(isPermissionGiven);
            }
        }

        /// <summary>
        /// This method submits tracking data
        /// </summary>
        /// <param name="eventId">EventId</param>
        /// <param name="hitBuilder">HitBuilder</param>
        private async Task SubmitTrackingData(string eventId, HitBuilder hitBuilder)
        {
            // Hits sent before any IsAnalyticsBlockedAsync call stay suspended here until that
            // call completes the result.
            if (await _isGlobalOptOut.Task.ConfigureAwait(false))
            {
                return;
            }

            lock (this._lockObject)
            {
                // Dimensions and metrics are removed once applied, so each set call affects only
                // the next hit with that event id.
                if (this._trackingCustomDimensions.TryGetValue(eventId, out var customDimensionsSet))
                {
                    foreach (var customDimension in customDimensionsSet)
                    {
                        hitBuilder = hitBuilder.SetCustomDimension(customDimension.Item1, customDimension.Item2);
                    }

                    this._trackingCustomDimensions.Remove(eventId);
                }

                if (this._trackingCustomMetrics.TryGetValue(eventId, out var customMetricsSet))
                {
                    foreach (var customMetrics in customMetricsSet)
                    {
                        hitBuilder = hitBuilder.SetCustomMetric(customMetrics.Item1, customMetrics.Item2);
                    }

                    this._trackingCustomMetrics.Remove(eventId);
                }

                if (this._startSession)
                {
                    hitBuilder = hitBuilder.SetNewSession();
                    this._startSession = false;
                }

                // Sending inside the lock keeps the application of dimensions and metrics, the
                // clearing of the session flag and the hit itself together, and in call order.
                this._tracker.Send(hitBuilder.Build());
            }
        }

        /// <summary>
        /// This method Resumes the Timer and starts uploading the Analytics.
        /// </summary>
        public void Resume()
        {
            this._trackerManager.Resume();
        }

        /// <summary>
        /// This method Suspends the Timer and stops uploading the Analytics.
        /// </summary>
        public Task SuspendAsync()
        {
            return this._trackerManager.SuspendAsync();
        }
    }
}
