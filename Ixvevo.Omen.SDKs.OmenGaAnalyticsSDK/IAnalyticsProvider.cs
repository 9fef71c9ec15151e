namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Analytics Provider interface for build flavors for different analytics.
    /// </summary>
    public interface IAnalyticsProvider
    {
        /// <summary>
        /// This method can be invoked after SuspendAsync call, to resume sending analytics.
        /// </summary>
        void Resume();

        /// <summary>
        /// Suspends upload of analytics. 
        /// </summary>
        Task SuspendAsync();

        /// <summary>
        /// Returns wether Analytics is blocked or not.
        /// Need to stop sending Analytics. Completes as fast as possible, but could block the thread.
        /// </summary>
        /// <returns>If the Analytics has blocked or not.</returns>
        Task<bool> IsAnalyticsBlockedAsync();

        /// <summary>
        /// Should call it when the permission is given or not
        /// </summary>
        /// <param name="isPermissionGiven">isPermissionGiven</param>
        void SetAnalyticsPermission(bool isPermissionGiven);

        /// <summary>
        /// Set Custom Dimensions at given index.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="index">index</param>
        /// <param name="value">Dimension value</param>
        void SetCustomDimension(string eventId, int index, string value);

        /// <summary>
        /// Set Custom Metric at given index.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="index">index</param>
        /// <param name="metricValue">Metric value</param>
        void SetCustomMetric(string eventId, int index, long metricValue);

        /// <summary>
        /// Sets the time to wait before sending packets over the wire to the Analytics service.
        /// </summary>
        /// <param name="dispatchPeriod">Time to wait before sending Analytics to the Analytics service.</param>
        void SetDispatchPeriod(TimeSpan dispatchPeriod);

        /// <summary>
        /// Set the starting of analytics session
        /// </summary>
        /// <param name="isPermissionGiven">Permission given for Analytics session</param>
        void StartAnalyticsSession(bool isPermissionGiven);

        /// <summary>
        /// Track Event.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Event Category(one of the GoogleAnalyticsEventCategory strings)</param>
        /// <param name="action">Event Category specific action.</param>
        /// <param name="label">Event Category specific data.</param>
        /// <param name="value">Optional Category specific value</param>
        Task TrackEvent(string eventId, string category, string action, string label, long value);

        /// <summary>
        /// Track Consent Event.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Event Category(one of the GoogleAnalyticsEventCategory strings)</param>
        /// <param name="action">Event Category specific action.</param>
        /// <param name="label">Event Category specific data.</param>
        /// <param name="value">Optional Category specific value. Should be set for consent consent analytics.</param>
        Task TrackEventConsent(string eventId, string category, string action, string label, long value);

        /// <summary>
        /// Track Exception.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="exception">Exception to log</param>
        /// <param name="isFatal">If the exception was fatal or not</param>
        Task TrackException(string eventId, string exception, bool isFatal);

        /// <summary>
        /// Track Measurement.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="category">Measurement Category</param>
        /// <param name="variable">Measurement Name</param>
        /// <param name="label">Measurement Label</param>
        /// <param name="timingMilliseconds">Time elapsed in milliseconds</param>
        Task TrackTiming(string eventId, string category, string variable, string label, uint timingMilliseconds);

        /// <summary>
        /// Track View.
        /// </summary>
        /// <param name="eventId">Id of event to apply.</param>
        /// <param name="view">View</param>
        Task TrackView(string eventId, string view);
    }
}
