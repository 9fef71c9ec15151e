/*
 * Keeps a string-to-string dictionary in a JSON file named persisted.data under the local
 * application data folder, exposed through the lazily created Instance. The constructor loads the
 * file, or writes an empty one when it is missing; every set rewrites the whole file while holding
 * dataLock, and reads come only from the in-memory dictionary. Boolean values are stored as their
 * ToString text and parsed back on read.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;

    /// <summary>
    /// The <see cref="PersistedData"/> class.
    /// </summary>
    public class PersistedData
    {
        private const string FILE_NAME = "persisted.data";
        private string path;

        private static PersistedData _instance;
        public static PersistedData Instance => _instance ?? (_instance = new PersistedData());

        private Dictionary<string, string> _dictionary = new Dictionary<string, string>();

        //Mutex for threads
        private static readonly object dataLock = new object();

        private PersistedData()
        {
            path = Path.Combine(GetPath(), FILE_NAME);
            if(!File.Exists(path))
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(_dictionary));
            }
            else
            {
                _dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
            }
        }

        private string GetPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }


        private void setData(string key, string value)
        {

            lock (dataLock)
            {
                if (_dictionary.ContainsKey(key))
                {
                    _dictionary[key] = value;
                }
                else
                {
                    _dictionary.Add(key, value);
                }
                // Serializes the entire dictionary on every set, so the work grows with the number
                // of keys and the file matches memory once a set returns.
                File.WriteAllText(path, JsonConvert.SerializeObject(_dictionary));
            }
        }

        private bool getData(string key, out string value)
        {
            var exists = true;
            lock (dataLock)
            {
                if (_dictionary.ContainsKey(key))
                {
                    value = _dictionary[key];
                }
                else
                {
                    // A missing key yields an empty string and false rather than an exception.
                    value = string.Empty;
                    exists = false;
                }
            }
            return exists;

        }

        public void SetData(string key, string value)
        {
            setData(key, value);
        }
        public void SetData(string key, bool value)
        {
            // Stores "True" or "False", the forms bool.Parse reads back in GetData.
            setData(key, value.ToString());
        }

        public bool GetData(string key, out bool value)
        {
            value = false;
            var exists = getData(key, out var dataValue);
            if (exists)
            {
                // bool.Parse throws a FormatException if the key holds text other than true or
                // false in any letter case, for example a value written through the string
                // overload.
                value = bool.Parse(dataValue);
            }
            return exists;
        }
        public bool GetData(string key, out string value)
        {
            value = string.Empty;
            var exists = getData(key, out var dataValue);
            if (exists)
            {
                value = dataValue;
            }
            return exists;
        }
    }
}
