/*
 * Bundles provider settings with the folder used for trace, client id and version files; only
 * ProviderArgs stays assignable after construction.
 */
namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    public struct AnalyticsLibraryArgs
    {
        public AnalyticsProviderArgs ProviderArgs;
        public readonly string AnalyticsFolderPath;

        public AnalyticsLibraryArgs(AnalyticsProviderArgs providerArgs, string analyticsFolderPath)
        {
            ProviderArgs = providerArgs;
            AnalyticsFolderPath = analyticsFolderPath;
        }
    }
}
