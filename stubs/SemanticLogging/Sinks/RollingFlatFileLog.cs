// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in the analytics library and the unified login.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Sinks
{
    using System;
    using System.Diagnostics.Tracing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters;

    /// <summary>
    /// An archive name that is taken gets a number.
    /// </summary>
    public enum RollFileExistsBehavior
    {
        Increment
    }

    /// <summary>
    /// Both intervals end at midnight.
    /// </summary>
    public enum RollInterval
    {
        Day,
        Midnight
    }

    public static class RollingFlatFileLog
    {
        /// <summary>
        /// Appends every event of the listener to <paramref name="fileName"/>. When the file would pass
        /// <paramref name="rollSizeKB"/> (0: no limit) or at midnight, it is renamed to
        /// name.{timestamp}.ext (numbered when that exists) and a new file is started;
        /// only the newest <paramref name="maxArchivedFiles"/> renamed files are kept (0: all).
        /// Events are always written as they arrive; <paramref name="isAsync"/> is accepted for the callers.
        /// </summary>
        public static void LogToRollingFlatFile(this ObservableEventListener eventStream, string fileName, int rollSizeKB, string timestampPattern, RollFileExistsBehavior rollFileExistsBehavior, RollInterval rollInterval, IEventTextFormatter formatter = null, int maxArchivedFiles = 0, bool isAsync = false)
        {
            eventStream.AddSink(new RollingFileSink(Path.GetFullPath(fileName), rollSizeKB, timestampPattern, formatter ?? new JsonEventTextFormatter(), maxArchivedFiles));
        }

        private sealed class RollingFileSink : IEventSink
        {
            private readonly string _path;
            private readonly long _rollSizeBytes;
            private readonly string _timestampPattern;
            private readonly IEventTextFormatter _formatter;
            private readonly int _maxArchivedFiles;
            private StreamWriter _writer;
            private DateTime _started;
            private DateTime _rollAt;

            public RollingFileSink(string path, int rollSizeKB, string timestampPattern, IEventTextFormatter formatter, int maxArchivedFiles)
            {
                this._path = path;
                this._rollSizeBytes = rollSizeKB * 1024L;
                this._timestampPattern = timestampPattern;
                this._formatter = formatter;
                this._maxArchivedFiles = maxArchivedFiles;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                this.Open();
            }

            public void Write(EventWrittenEventArgs eventData)
            {
                var text = new StringWriter(CultureInfo.InvariantCulture);
                this._formatter.WriteEvent(eventData, text);
                string line = text.ToString();
                lock (this)
                {
                    if (this._writer == null)
                    {
                        return;
                    }

                    long size = this._writer.BaseStream.Length;
                    bool tooBig = this._rollSizeBytes > 0 && size + Encoding.UTF8.GetByteCount(line) > this._rollSizeBytes;
                    if (size > 0 && (tooBig || DateTime.Now >= this._rollAt))
                    {
                        this.Roll();
                    }
                    else if (DateTime.Now >= this._rollAt)
                    {
                        this._rollAt = DateTime.Now.Date.AddDays(1);
                    }

                    this._writer.Write(line);
                }
            }

            public void Dispose()
            {
                lock (this)
                {
                    this._writer?.Dispose();
                    this._writer = null;
                }
            }

            private void Open()
            {
                // An existing file is continued; its last write time dates it for the interval check.
                this._started = File.Exists(this._path) ? File.GetLastWriteTime(this._path) : DateTime.Now;
                this._rollAt = this._started.Date.AddDays(1);
                var stream = new FileStream(this._path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                this._writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            }

            private void Roll()
            {
                this._writer.Dispose();
                string directory = Path.GetDirectoryName(this._path);
                string name = Path.GetFileNameWithoutExtension(this._path);
                string extension = Path.GetExtension(this._path);
                string stamp = string.IsNullOrEmpty(this._timestampPattern) ? string.Empty : "." + this._started.ToString(this._timestampPattern, CultureInfo.InvariantCulture);
                string archive = Path.Combine(directory, name + stamp + extension);
                for (int number = 1; File.Exists(archive); number++)
                {
                    archive = Path.Combine(directory, name + stamp + "." + number + extension);
                }

                File.Move(this._path, archive);
                if (this._maxArchivedFiles > 0)
                {
                    Directory.GetFiles(directory, name + ".*" + extension)
                        .Where(file => !string.Equals(file, this._path, StringComparison.OrdinalIgnoreCase))
                        .OrderByDescending(File.GetLastWriteTime)
                        .Skip(this._maxArchivedFiles)
                        .ToList()
                        .ForEach(File.Delete);
                }

                this.Open();
            }
        }
    }
}
