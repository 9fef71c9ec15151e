// Stands in for the Google Analytics SDK for Windows; written from the callers in the analytics SDK (Internal/).
namespace GoogleAnalytics
{
    /// <summary>
    /// A <see cref="ServiceManager"/> that creates trackers sharing one platform provider.
    /// </summary>
    public class TrackerManager : ServiceManager
    {
        private readonly IPlatformInfoProvider _platformInfoProvider;

        public TrackerManager(IPlatformInfoProvider platformInfoProvider)
        {
            this._platformInfoProvider = platformInfoProvider;
        }

        public Tracker CreateTracker(string trackingId)
        {
            return new Tracker(trackingId, this._platformInfoProvider, this);
        }
    }
}
