namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Serializer for silent and dispatch queue
    /// </summary>
    internal interface IAnalyticQueue
    {
        /// <summary>
        /// Queues the tracking Data
        /// </summary>
        /// <param name="action">Analytic Action</param>
        /// <returns>Return Task</returns>
        Task QueueAnalytic(Func<Task> action);
    }
}
