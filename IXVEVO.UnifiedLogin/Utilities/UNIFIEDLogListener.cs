/*
 * Sends one EventSource's events to the console and to a daily rolling flat file through one
 * shared ObservableEventListener. A second StartTracing throws while a source is recorded.
 * StopTracing disables events and disposes both the listener and the event source, but leaves the
 * field set, so a later StartTracing still throws.
 */
using System;
using System.Diagnostics.Tracing;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Sinks;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public static class UNIFIEDLogListener
    {
        static readonly ObservableEventListener EventListener = new ObservableEventListener();
        static EventSource eventSource;

        public static void StartTracing(EventSource eventSource, string filePath)
        {
            ThrowIfEventSourceIsNotNull();
            // The default formatter writes JSON with no indentation. It is used only for the
            // console sink.
            StartTracingInternal(eventSource, filePath, new JsonEventTextFormatter(EventTextFormatting.None));
        }

        public static void StartTracing(EventSource eventSource, string filePath, IEventTextFormatter eventTextFormatter)
        {
            ThrowIfEventSourceIsNotNull();
            StartTracingInternal(eventSource, filePath, eventTextFormatter);
        }

        public static void StopTracing()
        {
            if (eventSource == null)
            {
                return;
            }

            EventListener.DisableEvents(eventSource);
            EventListener.Dispose();
            eventSource.Dispose();
        }

        private static void StartTracingInternal(EventSource eventSource, string filePath, IEventTextFormatter eventTextFormatter)
        {
            UNIFIEDLogListener.eventSource = eventSource;
            // LogAlways with all keywords lets every event level and keyword through.
            EventListener.EnableEvents(eventSource, EventLevel.LogAlways, EventKeywords.All);
            ConsoleLog.LogToConsole(EventListener, eventTextFormatter);
            // Rolls at 10000 KB or daily, with a yyMMdd timestamp and an incremented name when a
            // file exists. The null formatter leaves the sink's default, 14 archives are kept, and
            // writes are synchronous.
            RollingFlatFileLog.LogToRollingFlatFile(
                EventListener,
                filePath,
                10000,
                "yyMMdd",
                RollFileExistsBehavior.Increment,
                RollInterval.Day,
                null,
                14,
                false
            );
        }

        private static void ThrowIfEventSourceIsNotNull()
        {
            if (eventSource != null)
            {
                throw new InvalidOperationException("Tracing can not be started multiple times");
            }
        }
    }
}
