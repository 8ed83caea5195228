/*
 * Offers IDictionary behaviour over an ImmutableDictionary by replacing the private map field with
 * the new instance that each write returns. Because a stored map is never changed in place, an
 * enumerator, Keys or Values taken earlier keep showing the contents of that moment while later
 * writes go on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.Store.Model
{
    /// <summary>
    /// Collection of Bim instances hash values. Each instance has a uniqe name to simplify the updates.
    /// </summary>
    public class ImmutableNamedInstanceMap : IDictionary<string, object>
    {
        private ImmutableDictionary<string, object> map;

        public ImmutableNamedInstanceMap()
        {
            map = ImmutableDictionary<string, object>.Empty;
        }

        /// <summary>
        /// ImmutableDictionary.CreateRange throws ArgumentException when the same key appears with
        /// differing values.
        /// </summary>
        public static ImmutableNamedInstanceMap CreateRange(IEnumerable<KeyValuePair<string, object>> items)
        {
            return new ImmutableNamedInstanceMap()
            {
                map = ImmutableDictionary.CreateRange(items)
            };
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key; the setter adds the key or
        /// overwrites its value.
        /// </summary>
        public object this[string key] { get => ((IDictionary<string, object>)map)[key]; set => map = map.SetItem(key, value); }

        public ICollection<string> Keys => ((IDictionary<string, object>)map).Keys;

        public ICollection<object> Values => ((IDictionary<string, object>)map).Values;

        public int Count => map.Count;

        /// <summary>
        /// Reports false, since this wrapper does accept
        /// writes.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// ImmutableDictionary.Add throws ArgumentException if the key already holds a different
        /// value; the indexer setter overwrites instead.
        /// </summary>
        public void Add(string key, object value)
        {
            map = map.Add(key, value);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            map = map.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            map = map.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            return map.Contains(item);
        }

        public bool ContainsKey(string key)
        {
            return map.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<string, object>>)map).GetEnumerator();
        }

        /// <summary>
        /// Returns true only if the key was present.
        /// </summary>
        public bool Remove(string key)
        {
            // Presence is checked first because ImmutableDictionary.Remove does not report whether
            // anything was removed; for a map holding only "a", Remove("b") returns false and
            // leaves the map as it was.
            bool found = map.ContainsKey(key);
            map = map.Remove(key);
            return found;
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            // Removes only when both the key and the value in item match.
            if (!map.Contains(item))
            {
                return false;
            }
            // Removing by key is enough here, since the Contains test above already matched the
            // value too.
            map = map.Remove(item.Key);
            return true;
        }

        public bool TryGetValue(string key, out object value)
        {
            return map.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)map).GetEnumerator();
        }
    }
}
