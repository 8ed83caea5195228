// Stand-in for Perst's MultiFieldIndex: objects kept in the order of several of their fields,
// found by a whole key or by the leading part of one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Perst
{
    [Serializable]
    public class MultiFieldIndex<T> : Persistent, IEnumerable<T> where T : class
    {
        private readonly string[] fieldNames;
        private readonly bool unique;
        private readonly List<T> items = new List<T>();

        [NonSerialized]
        private FieldInfo[] fields;

        internal MultiFieldIndex(Storage storage, string[] fieldNames, bool unique) : base(storage)
        {
            this.fieldNames = fieldNames;
            this.unique = unique;
        }

        /// <summary>The object whose fields equal the whole key, or null.</summary>
        public T Get(Key key)
        {
            int at = this.Find(key.Values);
            return at >= 0 && Compare(this.KeyOf(this.items[at]), key.Values) == 0 ? this.items[at] : null;
        }

        /// <summary>Adds the object; false when a unique index already holds its key.</summary>
        public bool Put(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            object[] key = this.KeyOf(obj);
            int at = this.Find(key);
            if (at >= 0)
            {
                if (this.unique)
                {
                    return false;
                }

                // Among equal keys the newest goes last.
                while (at < this.items.Count && Compare(this.KeyOf(this.items[at]), key) == 0)
                {
                    at++;
                }
            }
            else
            {
                at = ~at;
            }

            this.items.Insert(at, obj);
            (obj as Persistent)?.AssignStorage(this.Storage);
            return true;
        }

        /// <summary>Removes the objects whose fields equal the whole key; false when there is none.</summary>
        public bool Remove(Key key)
        {
            int removed = this.items.RemoveAll(item => Compare(this.KeyOf(item), key.Values) == 0);
            return removed > 0;
        }

        /// <summary>Removes this very object; false when the index does not hold it.</summary>
        public bool Remove(T obj)
        {
            int at = this.items.FindIndex(item => ReferenceEquals(item, obj));
            if (at < 0)
            {
                return false;
            }

            this.items.RemoveAt(at);
            return true;
        }

        /// <summary>The objects whose leading fields lie between the two keys, both included, in key order.</summary>
        public IEnumerable<T> Range(Key from, Key till)
        {
            return this.items.Where(item =>
            {
                object[] key = this.KeyOf(item);
                return (from == null || Compare(key, from.Values) >= 0) && (till == null || Compare(key, till.Values) <= 0);
            }).ToList();
        }

        public IEnumerator<T> GetEnumerator() => this.items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        private object[] KeyOf(T obj)
        {
            if (this.fields == null)
            {
                this.fields = this.fieldNames.Select(name => FindField(typeof(T), name)).ToArray();
            }

            return this.fields.Select(field => field.GetValue(obj)).ToArray();
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }

            throw new StorageError($"{type.Name} has no field '{name}'");
        }

        /// <summary>Binary search over the leading fields: the index of a match, or the complement of where it goes.</summary>
        private int Find(object[] key)
        {
            int lo = 0, hi = this.items.Count - 1, found = -1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                int c = Compare(this.KeyOf(this.items[mid]), key);
                if (c < 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    if (c == 0)
                    {
                        found = mid;
                    }

                    hi = mid - 1;
                }
            }

            return found >= 0 ? found : ~lo;
        }

        /// <summary>Compares an object's key with a key that may give fewer fields; only those are compared.</summary>
        private static int Compare(object[] key, object[] other)
        {
            for (int i = 0; i < other.Length && i < key.Length; i++)
            {
                int c = Comparer<object>.Default.Compare(key[i], other[i]);
                if (c != 0)
                {
                    return c;
                }
            }

            return 0;
        }
    }
}
