/*
 * Abstraction over the blocked check, returned by Analytics.GetAnalyticsLibraryHelper.
 */
using System.Threading.Tasks;

namespace IXVEVO.Omen.AnalyticsLibrary
{
    public interface IAnalyticsLibraryHelper
    {
        Task<bool> IsAnalyticsBlockedAsync();
    }
}
