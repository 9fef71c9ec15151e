using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace CommonLib.DataStorage
{
    /// <summary>
    /// This process's copy of the store file ZLightSpace\Storage.json under the user's application
    /// data folder: loaded on first use, written back on every change.
    /// </summary>
    public static class PublisherStorage
    {
        private static readonly object Sync = new object();
        private static string _loadedPath;
        private static Dictionary<string, int> _values;

        /// <summary>
        /// Asked on every use, so a change of the application data folder is followed.
        /// </summary>
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "ZLightSpace", "Storage.json");

        /// <summary>
        /// Releases the loaded copy; the next use reads the file again.
        /// </summary>
        public static void UnInit()
        {
            lock (Sync)
            {
                _values = null;
                _loadedPath = null;
            }
        }

        internal static int? Read(string key)
        {
            lock (Sync)
            {
                return Load().TryGetValue(key, out int value) ? value : (int?)null;
            }
        }

        internal static void Write(string key, int value)
        {
            lock (Sync)
            {
                Dictionary<string, int> values = Load();
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(_loadedPath));
                File.WriteAllText(_loadedPath, JsonConvert.SerializeObject(values));
            }
        }

        /// <summary>
        /// A missing or unreadable file counts as an empty store.
        /// </summary>
        private static Dictionary<string, int> Load()
        {
            string path = FilePath;
            if (_values == null || _loadedPath != path)
            {
                _values = new Dictionary<string, int>();
                _loadedPath = path;
                if (File.Exists(path))
                {
                    try
                    {
                        _values = JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(path)) ?? _values;
                    }
                    catch (JsonException)
                    {
                    }
                }
            }
            return _values;
        }
    }
}
