// Stands in for the Google Analytics SDK for Windows; written from the callers in the analytics SDK (Internal/).
namespace GoogleAnalytics
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Adds one property's fields to each hit and hands it to the manager's queue.
    /// </summary>
    public sealed class Tracker
    {
        private readonly ServiceManager _serviceManager;
        private readonly IPlatformInfoProvider _platformInfoProvider;

        internal Tracker(string trackingId, IPlatformInfoProvider platformInfoProvider, ServiceManager serviceManager)
        {
            this.TrackingId = trackingId;
            this._platformInfoProvider = platformInfoProvider;
            this._serviceManager = serviceManager;
            if (platformInfoProvider != null)
            {
                this.ClientId = platformInfoProvider.AnonymousClientId;
                this.Language = platformInfoProvider.UserLanguage;
                this.ViewportSize = platformInfoProvider.ViewPortResolution;
                this.ScreenResolution = platformInfoProvider.ScreenResolution;
                platformInfoProvider.ViewPortResolutionChanged += (s, e) => this.ViewportSize = platformInfoProvider.ViewPortResolution;
                platformInfoProvider.ScreenResolutionChanged += (s, e) => this.ScreenResolution = platformInfoProvider.ScreenResolution;
            }
        }

        public string TrackingId { get; }

        public string AppId { get; set; }

        public string AppName { get; set; }

        public string AppVersion { get; set; }

        public bool AnonymizeIP { get; set; }

        public string Language { get; set; }

        public Dimensions? ViewportSize { get; set; }

        public Dimensions? ScreenResolution { get; set; }

        public string ClientId { get; set; }

        /// <summary>
        /// Queues the hit with this tracker's fields; the hit's own parameters win on a clash.
        /// Nothing is queued while the manager is disabled or opted out.
        /// </summary>
        public void Send(IDictionary<string, string> hit)
        {
            if (!this._serviceManager.IsEnabled || this._serviceManager.AppOptOut)
            {
                return;
            }

            this._platformInfoProvider?.OnTracking();
            var data = new Dictionary<string, string> { { "v", "1" } };
            Add(data, "tid", this.TrackingId);
            Add(data, "cid", this.ClientId);
            Add(data, "an", this.AppName);
            Add(data, "aid", this.AppId);
            Add(data, "av", this.AppVersion);
            Add(data, "aip", this.AnonymizeIP ? "1" : null);
            Add(data, "ul", this.Language);
            Add(data, "vp", this.ViewportSize?.ToString());
            Add(data, "sr", this.ScreenResolution?.ToString());
            Add(data, "ua", this._platformInfoProvider?.UserAgent);
            int? screenColors = this._platformInfoProvider?.ScreenColors;
            Add(data, "sd", screenColors.HasValue ? screenColors.Value.ToString(CultureInfo.InvariantCulture) + "-bits" : null);
            foreach (var pair in hit)
            {
                data[pair.Key] = pair.Value;
            }

            this._serviceManager.EnqueueHit(data);
        }

        private static void Add(IDictionary<string, string> data, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                data[key] = value;
            }
        }
    }
}
