namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal.Providers
{
    using System;
    using GoogleAnalytics;

    /// <summary>
    /// Represents Google Analytics Platform Provider For Analytics Configuration.
    /// </summary>
    public class GoogleAnalyticsPlatformProvider : IPlatformInfoProvider
    {
        private Dimensions? _viewPortResolution;
        private Dimensions? _screenResolution;

        /// <summary>
        /// Gets or sets Analytics AnonymousClientId
        /// </summary>
        public string AnonymousClientId { get; set; }

        /// <summary>
        /// Gets or sets Analytics ViewPortResolution
        /// </summary>
        public Dimensions? ViewPortResolution
        {
            get => this._viewPortResolution;

            set
            {
                _viewPortResolution = value;
                // Listeners are notified on every assignment, including the initializer in the
                // provider constructor and assignments of an unchanged value.
                ViewPortResolutionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get or sets ScreenResolution
        /// </summary>
        public Dimensions? ScreenResolution
        {
            get => this._screenResolution;
            set
            {
                this._screenResolution = value;
                ScreenResolutionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets User Language
        /// </summary>
        public string UserLanguage { get; set; }

        /// <summary>
        /// Gets Analytics Screen Colors
        /// </summary>
        public int? ScreenColors => null;

        /// <summary>
        /// Gets or sets Analytics UserAgent
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// OnTracking Event for Analytics
        /// </summary>
        public void OnTracking()
        {
            return;
        }

        /// <summary>
        /// Event Handler for Screen Resolution changed Event of Analytics
        /// </summary>
        public event EventHandler ScreenResolutionChanged;

        /// <summary>
        /// Event Handler for ViewPortResolution Changed Event of Analytics
        /// </summary>
        public event EventHandler ViewPortResolutionChanged;
    }
}
