using System.Diagnostics.Tracing;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Event source of the unified login part; UNIFIEDLogListener writes its events to the console
    /// and the log file.
    /// </summary>
    [EventSource(Name = "IXVEVO-UnifiedLogin")]
    public sealed class UNIFIEDEventSource : EventSource
    {
        public static readonly UNIFIEDEventSource Log = new UNIFIEDEventSource();

        private UNIFIEDEventSource()
        {
        }

        [Event(1, Level = EventLevel.Informational, Message = "{0}")]
        public void Info(string message)
        {
            if (IsEnabled())
            {
                WriteEvent(1, message);
            }
        }

        [Event(2, Level = EventLevel.Error, Message = "{0}")]
        public void Error(string message)
        {
            if (IsEnabled())
            {
                WriteEvent(2, message);
            }
        }
    }
}
