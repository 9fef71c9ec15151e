namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    using System.Diagnostics.Tracing;

    /// <summary>
    /// Comm Library Analytics Slab Interface
    /// </summary>
    public interface IAnalyticsLibrarySlab
    {
        /// <summary>
        /// Start Analytics Slab Tracing For Consumer
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="filePath">File Path</param>
        void StartTracing(EventSource source, string filePath);

        /// <summary>
        /// Stop Analytics Slab Tracing For Consumer
        /// </summary>
        void StopTracing();
    }
}
