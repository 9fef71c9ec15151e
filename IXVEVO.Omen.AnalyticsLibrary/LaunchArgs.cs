/*
 * Holds two constant key strings whose values equal their own field names.
 */
namespace IXVEVO.Omen.AnalyticsLibrary
{
    public static class LaunchArgs
    {
        public static readonly string StartupLaunchDateTimeUtc = "StartupLaunchDateTimeUtc";
        public static readonly string StartupStopwatch = "StartupStopwatch";
    }
}
