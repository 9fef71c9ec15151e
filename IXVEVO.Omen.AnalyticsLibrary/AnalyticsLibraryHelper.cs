/*
 * Exposes the analytics-blocked check through an interface, reading it from the same lazy library
 * that Analytics wraps, so calling it builds that library if needed.
 */
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using System;
using System.Threading.Tasks;

namespace IXVEVO.Omen.AnalyticsLibrary
{
    public class AnalyticsLibraryHelper : IAnalyticsLibraryHelper
    {
        private readonly Lazy<Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibrary> _analyticsLibrary = null;

        public AnalyticsLibraryHelper(Lazy<Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibrary> analyticsLibrary)
        {
            _analyticsLibrary = analyticsLibrary;
        }

        public Task<bool> IsAnalyticsBlockedAsync()
        {
            return _analyticsLibrary.Value.AnalyticsBlockedAsync();
        }
    }
}
