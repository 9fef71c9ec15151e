// Stand-in for Prism's parameter collection (Prism.Common) behind DialogParameters and NavigationParameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prism.Common
{
    /// <summary>
    /// Ordered key/value pairs; enumerable, so a collection initializer can fill it.
    /// </summary>
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// Unlike Prism's ParametersBase, this stub has no indexer, Count, Keys, ContainsKey or
        /// GetValues, and no constructor that parses a query string.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        /// <summary>
        /// The first value stored under the key, converted to T; default(T) when the key is absent.
        /// </summary>
        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (string.Equals(entry.Key, key, StringComparison.Ordinal))
                {
                    value = Convert<T>(entry.Value);
                    return true;
                }
            }
            value = default;
            return false;
        }

        private static T Convert<T>(object value)
        {
            if (value == null)
            {
                return default;
            }
            if (value is T typed)
            {
                return typed;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is string text)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(typeof(string)))
                {
                    return (T)converter.ConvertFromInvariantString(text);
                }
            }
            return (T)System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
