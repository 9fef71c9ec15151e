/*
 * Pairs an endpoint URL with its API version string, without logic.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public class OCCCloudUrl
    {
        public string URL { get; set; }
        public string Version { get; set; }
    }
}
