// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in the analytics library and the unified login.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Tracing;

    /// <summary>
    /// An event listener that hands every event of the enabled sources to its sinks.
    /// </summary>
    public class ObservableEventListener : EventListener
    {
        private readonly List<IEventSink> _sinks = new List<IEventSink>();

        public override void Dispose()
        {
            base.Dispose();
            lock (this._sinks)
            {
                this._sinks.ForEach(sink => sink.Dispose());
                this._sinks.Clear();
            }
        }

        internal void AddSink(IEventSink sink)
        {
            lock (this._sinks)
            {
                this._sinks.Add(sink);
            }
        }

        protected override void OnEventWritten(EventWrittenEventArgs eventData)
        {
            lock (this._sinks)
            {
                this._sinks.ForEach(sink => sink.Write(eventData));
            }
        }
    }

    /// <summary>
    /// A destination for the events of an <see cref="ObservableEventListener"/>.
    /// </summary>
    internal interface IEventSink : IDisposable
    {
        void Write(EventWrittenEventArgs eventData);
    }
}
