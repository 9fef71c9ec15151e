// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in the analytics library and the unified login.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Sinks
{
    using System;
    using System.Diagnostics.Tracing;
    using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters;

    public static class ConsoleLog
    {
        /// <summary>
        /// Writes every event of the listener to the console, JSON by default.
        /// </summary>
        public static void LogToConsole(this ObservableEventListener eventStream, IEventTextFormatter formatter = null)
        {
            eventStream.AddSink(new ConsoleSink(formatter ?? new JsonEventTextFormatter()));
        }

        private sealed class ConsoleSink : IEventSink
        {
            private readonly IEventTextFormatter _formatter;

            public ConsoleSink(IEventTextFormatter formatter) => this._formatter = formatter;

            public void Write(EventWrittenEventArgs eventData)
            {
                lock (Console.Out)
                {
                    this._formatter.WriteEvent(eventData, Console.Out);
                }
            }

            public void Dispose() => Console.Out.Flush();
        }
    }
}
