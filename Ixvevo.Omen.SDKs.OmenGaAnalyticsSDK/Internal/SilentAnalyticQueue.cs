namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents Silent Analytics Queue
    /// </summary>
    internal sealed class SilentAnalyticQueue : IAnalyticQueue
    {
        /// <summary>
        /// Queues the tracking Data
        /// </summary>
        /// <param name="action">Analytic Action</param>
        /// <returns>Return Task</returns>
        public async Task QueueAnalytic(Func<Task> action)
        {
            // The action is never invoked, so without permission no hit is built and no custom
            // dimensions or metrics are consumed.
            await Task.CompletedTask.ConfigureAwait(false);
        }
    }
}
