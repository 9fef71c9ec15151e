// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in the analytics library and the unified login.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters
{
    using System;
    using System.Diagnostics.Tracing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.Encodings.Web;
    using System.Text.Json;

    /// <summary>
    /// Turns one event into text.
    /// </summary>
    public interface IEventTextFormatter
    {
        void WriteEvent(EventWrittenEventArgs eventData, TextWriter writer);
    }

    public enum EventTextFormatting
    {
        None
    }

    /// <summary>
    /// Writes each event as one JSON object on one line, with the payload substituted into the
    /// message.
    /// </summary>
    public class JsonEventTextFormatter : IEventTextFormatter
    {
        private static readonly JsonSerializerOptions ValueOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public JsonEventTextFormatter(EventTextFormatting formatting = EventTextFormatting.None)
        {
        }

        public void WriteEvent(EventWrittenEventArgs eventData, TextWriter writer)
        {
            var stream = new MemoryStream();
            using (var json = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = ValueOptions.Encoder }))
            {
                json.WriteStartObject();
                json.WriteString("ProviderName", eventData.EventSource?.Name);
                json.WriteNumber("EventId", eventData.EventId);
                json.WriteString("EventName", eventData.EventName);
                json.WriteString("Level", eventData.Level.ToString());
                json.WriteString("Timestamp", eventData.TimeStamp.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
                json.WriteString("Message", FormatMessage(eventData));
                json.WriteStartObject("Payload");
                for (int i = 0; i < (eventData.Payload?.Count ?? 0); i++)
                {
                    json.WritePropertyName(eventData.PayloadNames?.ElementAtOrDefault(i) ?? "arg" + i);
                    JsonSerializer.Serialize(json, eventData.Payload[i], ValueOptions);
                }

                json.WriteEndObject();
                json.WriteEndObject();
            }

            writer.WriteLine(Encoding.UTF8.GetString(stream.ToArray()));
        }

        /// <summary>
        /// The event's message with {0}, {1}... replaced by the payload; the payload alone when there is no message.
        /// </summary>
        private static string FormatMessage(EventWrittenEventArgs eventData)
        {
            object[] args = eventData.Payload?.ToArray() ?? Array.Empty<object>();
            if (string.IsNullOrEmpty(eventData.Message))
            {
                return string.Join(", ", args);
            }

            try
            {
                return string.Format(CultureInfo.InvariantCulture, eventData.Message, args);
            }
            catch (FormatException)
            {
                return eventData.Message;
            }
        }
    }
}
