namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal.Providers
{
    using GoogleAnalytics;

    /// <summary>
    /// Wrapper over <see cref="GoogleAnalytics.TrackerManager"/> to overwrite <see cref="AppOptOut"/> property.
    /// </summary>
    public sealed class GoogleAnalyticsApplicationManager : TrackerManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalyticsApplicationManager"/> class.
        /// </summary>
        /// <param name="platformInfoProvider"> Platform Information Provider.</param>
        public GoogleAnalyticsApplicationManager(IPlatformInfoProvider platformInfoProvider)
            : base(platformInfoProvider)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="GoogleAnalyticsApplicationManager"/> should opt out of Google Analytics tracking. Opting out clears the queued hits.
        /// </summary>
        public override bool AppOptOut
        {
            get
            {
                return base.AppOptOut;
            }

            set
            {
                base.AppOptOut = value;
                // Opting out also drops hits that are already queued, so nothing collected before
                // the opt-out is sent afterwards.
                if (value)
                {
                    base.Clear();
                }
            }
        }
    }
}
