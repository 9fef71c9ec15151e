/*
 * Sends one event source's events, at every level and keyword, to the console as JSON and to a
 * rolling flat file, through a single listener created with the object. StartTracing may run only
 * once per instance. StopTracing disables and disposes both the listener and the source.
 */
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Sinks;
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.Omen.AnalyticsLibrary
{
    public class AnalyticsLibrarySlab : IAnalyticsLibrarySlab
    {
        EventSource eventSource;

        public void StartTracing(EventSource source, string filePath)
        {
            // eventSource doubles as the started flag and is never cleared, so a second start
            // throws even after StopTracing.
            if (this.eventSource != null)
            {
                throw new InvalidOperationException("Tracing can not be started multiple times");
            }

            this.eventSource = source;

            JsonEventTextFormatter memberFormatter = new JsonEventTextFormatter();

            listener.EnableEvents(source, EventLevel.LogAlways, EventKeywords.All);

            listener.LogToConsole(memberFormatter);

            // Rolls the file at 10000 KB or at midnight, stamping rolled names with yyMMdd and
            // adding an increasing suffix when that name already exists.
            listener.LogToRollingFlatFile(filePath, 10000, "yyMMdd", RollFileExistsBehavior.Increment, RollInterval.Midnight);
        }

        public void StopTracing()
        {
            // Stopping before any start does nothing.
            if (this.eventSource == null)
            {
                return;
            }

            this.listener.DisableEvents(this.eventSource);
            this.listener.Dispose();
            this.eventSource.Dispose();
        }

        readonly ObservableEventListener listener = new ObservableEventListener();
    }
}
