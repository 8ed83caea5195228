// Stand-in for Perst's Storage: one file that holds a root object and all that it reaches.
// The whole graph is read when the file is opened and written again on each commit; objects of
// types that are not marked serializable are written field by field.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Perst
{
    public class Storage
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private string path;
        private bool opened;
        private object root;

        internal Storage()
        {
        }

        /// <summary>The object that the storage starts from; null in a new file.</summary>
        public object Root
        {
            get => this.root;
            set
            {
                this.root = value;
                (value as Persistent)?.AssignStorage(this);
            }
        }

        /// <summary>True from Open until Close.</summary>
        public bool IsOpened() => this.opened;

        /// <summary>Keeps a setting of the storage by name.</summary>
        public void SetProperty(string name, object value) => this.properties[name] = value;

        /// <summary>Opens the file, reading back the objects that it holds; a missing or empty file starts empty.</summary>
        public void Open(string filePath, long pagePoolSize)
        {
            this.path = filePath;
            this.root = null;
            if (File.Exists(filePath) && new FileInfo(filePath).Length > 0)
            {
                var loaded = new List<Persistent>();
                using (FileStream stream = File.OpenRead(filePath))
                {
                    this.root = Formatter(loaded).Deserialize(stream);
                }

                foreach (Persistent obj in loaded)
                {
                    obj.Loaded(this);
                }
            }

            this.opened = true;
        }

        /// <summary>Writes the root and all that it reaches to the file.</summary>
        public void Commit()
        {
            using (FileStream stream = File.Create(this.path))
            {
                if (this.root != null)
                {
                    Formatter(null).Serialize(stream, this.root);
                }
            }
        }

        /// <summary>Closes the file; what was not committed is not written.</summary>
        public void Close()
        {
            this.opened = false;
        }

        /// <summary>Makes an index over the named fields of T; a unique one refuses a second object with the same key.</summary>
        public MultiFieldIndex<T> CreateFieldIndex<T>(string[] fieldNames, bool unique) where T : class
        {
            return new MultiFieldIndex<T>(this, fieldNames, unique);
        }

        private static BinaryFormatter Formatter(List<Persistent> loaded)
        {
            return new BinaryFormatter { SurrogateSelector = new FieldSurrogateSelector(loaded) };
        }

        /// <summary>Writes and reads objects of types not marked serializable through their fields.</summary>
        private sealed class FieldSurrogateSelector : ISurrogateSelector, ISerializationSurrogate
        {
            private readonly List<Persistent> loaded;
            private ISurrogateSelector next;

            public FieldSurrogateSelector(List<Persistent> loaded)
            {
                this.loaded = loaded;
            }

            public void ChainSelector(ISurrogateSelector selector) => this.next = selector;

            public ISurrogateSelector GetNextSelector() => this.next;

            public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
            {
                selector = this;
                // Persistent objects always go field by field, so that they can be told when they are loaded.
                if ((type.IsSerializable && !typeof(Persistent).IsAssignableFrom(type)) || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
                {
                    selector = null;
                    return null;
                }

                return this;
            }

            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                foreach (FieldInfo field in Fields(obj.GetType()))
                {
                    info.AddValue(Name(field), field.GetValue(obj));
                }
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                foreach (FieldInfo field in Fields(obj.GetType()))
                {
                    field.SetValue(obj, info.GetValue(Name(field), field.FieldType));
                }

                if (obj is Persistent persistent)
                {
                    this.loaded?.Add(persistent);
                }

                return obj;
            }

            private static string Name(FieldInfo field) => field.DeclaringType.FullName + "." + field.Name;

            private static IEnumerable<FieldInfo> Fields(Type type)
            {
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsNotSerialized)
                        {
                            yield return field;
                        }
                    }
                }
            }
        }
    }
}
