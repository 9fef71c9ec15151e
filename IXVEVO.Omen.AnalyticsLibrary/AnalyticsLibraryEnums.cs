/*
 * Custom dimension indexes; Start sets index 1 to the logged-in flag.
 */
namespace IXVEVO.Omen.AnalyticsLibrary
{
    public static class AnalyticsLibraryEnums
    {
        public enum CustomDimensionNames
        {
            UserHpIdIsLoggedin = 1,
        }
    }
}
