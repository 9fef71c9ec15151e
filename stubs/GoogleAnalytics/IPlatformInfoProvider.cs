// Stands in for the Google Analytics SDK for Windows; written from the callers in the analytics SDK (Internal/).
namespace GoogleAnalytics
{
    using System;

    /// <summary>
    /// Supplies the platform values a <see cref="Tracker"/> adds to every hit.
    /// </summary>
    public interface IPlatformInfoProvider
    {
        string AnonymousClientId { get; }

        Dimensions? ViewPortResolution { get; }

        Dimensions? ScreenResolution { get; }

        string UserLanguage { get; }

        int? ScreenColors { get; }

        string UserAgent { get; }

        /// <summary>
        /// Called before each hit is built.
        /// </summary>
        void OnTracking();

        event EventHandler ScreenResolutionChanged;

        event EventHandler ViewPortResolutionChanged;
    }

    /// <summary>
    /// A width and height in pixels.
    /// </summary>
    public struct Dimensions
    {
        public Dimensions(int width, int height) => (this.Width, this.Height) = (width, height);

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// The Measurement Protocol form, e.g. "1920x1080".
        /// </summary>
        public override string ToString()
        {
            return this.Width + "x" + this.Height;
        }
    }
}
