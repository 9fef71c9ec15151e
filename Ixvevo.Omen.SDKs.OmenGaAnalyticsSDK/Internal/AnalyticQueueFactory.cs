namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal
{
    using System;
    using GoogleAnalytics;

    /// <summary>
    /// Represents Analytic Queue Factory  
    /// </summary>
    internal sealed class AnalyticQueueFactory
    {
        /// <summary>
        /// Both queues are created once, on first use, and then shared, so switching permission
        /// back and forth never builds a second dispatch queue.
        /// </summary>
        private readonly Lazy<IAnalyticQueue> _dispatchAnalyticQueue;
        private readonly Lazy<IAnalyticQueue> _silentAnalyticQueue;
        private readonly AnalyticsEventSource _analyticsEventSource;
        private readonly ServiceManager _serviceManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticQueueFactory"/> class.
        /// </summary>
        /// <param name="serviceManager">Service Manger</param>
        /// <param name="analyticsEventSource">Analytics event source</param>
        public AnalyticQueueFactory(ServiceManager serviceManager, AnalyticsEventSource analyticsEventSource)
        {
            _serviceManager = serviceManager;
            _analyticsEventSource = analyticsEventSource;
            // The dispatch queue subscribes to the service manager's failure events when it is
            // built, so this lambda must run at most once, or each hit would be re-queued once per
            // subscription.
            _dispatchAnalyticQueue = new Lazy<IAnalyticQueue>(() => new DispatchAnalyticQueue(_serviceManager, _analyticsEventSource));
            _silentAnalyticQueue = new Lazy<IAnalyticQueue>(() => new SilentAnalyticQueue());
        }

        /// <summary>
        /// Returns IAnalyticQueue wrapped inside Lazy based on permission
        /// </summary>
        /// <param name="isPermissionGiven">is permission given</param>
        /// <returns>Lazy(IAnalyticsProvider)</returns>
        internal Lazy<IAnalyticQueue> GetAnalyticQueue(bool isPermissionGiven)
        {
            // True hands back the shared dispatch queue and false the shared silent queue; the
            // same Lazy instance is returned on every call.
            return isPermissionGiven ? GetDispatchAnalyticQueue() : GetSilentAnalyticQueue();
        }

        /// <summary>
        /// This method a lazy object of Dispatch analytics queue
        /// </summary>
        /// <returns>Lazy object of IAnalyticQueue</returns>
        private Lazy<IAnalyticQueue> GetDispatchAnalyticQueue()
        {
            return _dispatchAnalyticQueue;
        }

        /// <summary>
        /// This method a lazy object of Silent analytics queue
        /// </summary>
        /// <returns>Lazy object of IAnalyticQueue</returns>
        private Lazy<IAnalyticQueue> GetSilentAnalyticQueue()
        {
            return _silentAnalyticQueue;
        }
    }
}
