using System.Diagnostics.Tracing;

namespace IXVEVO.FeedbackModule.Utilities
{
    /// <summary>
    /// Event source of the feedback module, written like the analytics library's event source.
    /// </summary>
    [EventSource(Name = "FeedbackModule")]
    public sealed class OMENEventSource : EventSource
    {
        public static readonly OMENEventSource Log = new OMENEventSource();

        [Event(1, Level = EventLevel.Informational, Message = "{0}")]
        public void Info(string message)
        {
            WriteEvent(1, message);
        }
    }
}
