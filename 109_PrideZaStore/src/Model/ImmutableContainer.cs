/*
 * Exposes the items of one entity type in a ContainerStorageImmutable as an IContainer keyed by
 * integer id. The container keeps no items itself. Every read asks the storage for its current
 * immutable dictionary of InterfaceT. Every write builds a new dictionary from that one and hands
 * it back through SetDictionary, so dictionaries obtained earlier are left untouched. Items
 * deriving from ElementBase are bound to the storage's provider and given their id as they are
 * added. Copying, XML reading, the synchronisation members and removal by item throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using CI.DataModel;
using System.Xml.Serialization;
using System.Collections.Immutable;
using System.Collections.Specialized;
using GALVENO;

namespace PrideZa.Store.Model
{
    /// <summary>
    /// Implementation of IContainer where storage is shared through all undo/redo versions of current storage.
    /// This class uses only readonly dictionaries.
    /// </summary>
    public class ImmutableContainer<InterfaceT> : IContainer<InterfaceT>
        where InterfaceT : class
    {
        private readonly ContainerStorageImmutable containerStorage;

        /// <summary>
        /// Set from the type's GUID, the same value that Add and AddWithId put into each item's
        /// ItemInContainerId and that TryGetValue(object) uses to look up the dictionary.
        /// </summary>
        private Guid containerId;

        public ImmutableContainer(ContainerStorageImmutable storage)
        {
            containerStorage = storage;
            containerId = (typeof(InterfaceT)).GUID;
        }

        /// <summary>
        /// Construction over a plain IContainerStorage is refused with InvalidOperationException;
        /// only the ContainerStorageImmutable overload yields a usable container.
        /// </summary>
        public ImmutableContainer(IContainerStorage storage)
        {
            throw new InvalidOperationException();
        }

        public void Copy(IContainer source)
        {
            throw new NotSupportedException();
        }


        public Guid ContainerId => containerId;

        /// <summary>
        /// Reports 0 while the storage holds no dictionary for this type yet.
        /// </summary>
        public int Count => GetImmutableDict()?.Count ?? 0;

        public object SyncRoot => throw new NotSupportedException();

        public bool IsSynchronized => throw new NotSupportedException();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Add(InterfaceT item)
        {
            // With no dictionary yet, an empty one is started, so the first item gets id 1.
            var immutableDict = containerStorage.GetImmutableDict<InterfaceT>();
            if (immutableDict == null)
            {
                immutableDict = ImmutableDictionary.Create<int, InterfaceT>();
            }
            // Ids are one past the largest key, not the count: with keys 1, 2 and 5 the next id is
            // 6, so gaps left by Remove are not reused.
            var id = (immutableDict.Count > 0 ? immutableDict.Keys.Max() : 0) + 1;

            // Items that are not ElementBase are still stored under the new id, but no Id is
            // written into them.
            var eb = item as ElementBase;
            var guid = (typeof(InterfaceT)).GUID;
            if (eb != null)
            {
                eb.Initialize(containerStorage.StorageProvider, new ItemInContainerId(guid, id));
                eb.Id = id;
            }

            // ImmutableDictionary.Add returns a new dictionary; only the SetDictionary call makes
            // the item visible through the storage.
            var newDict = immutableDict.Add(id, item);
            containerStorage.SetDictionary(newDict);
            return id;
        }

        /// <summary>
        /// An object that is not an InterfaceT reaches the typed Add as null and is stored as a
        /// null entry.
        /// </summary>
        public int Add(object item)
        {
            return Add(item as InterfaceT);
        }


        /// <summary>
        /// The caller chooses the id here; SetItem replaces any item already stored under it, and
        /// true is returned in every case.
        /// </summary>
        public bool AddWithId(InterfaceT item, int id)
        {
            var eb = item as ElementBase;
            if (eb != null)
            {
                var guid = (typeof(InterfaceT)).GUID;
                eb.Initialize(containerStorage.StorageProvider, new ItemInContainerId(guid, id));
                eb.Id = id;
                eb.ContainerID = guid;
            }

            var immutableDict = containerStorage.GetImmutableDict<InterfaceT>();
            if (immutableDict == null)
            {
                immutableDict = ImmutableDictionary.Create<int, InterfaceT>();
                containerStorage.SetDictionary(immutableDict);
            }
            var newDict = immutableDict.SetItem(id, item);
            containerStorage.SetDictionary(newDict);
            return true;
        }

        public bool AddWithId(object item, int id)
        {
            return AddWithId(item as InterfaceT, id);
        }


        public void Clear()
        {
            // When the type has no dictionary the storage is left as it is; otherwise an empty
            // dictionary replaces the current one.
            var newDict = containerStorage.GetImmutableDict<InterfaceT>()?.Clear();
            if (newDict != null)
                containerStorage.SetDictionary(newDict);
        }

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The result is the storage's dictionary at this moment, or null when the type has none
        /// yet.
        /// </summary>
        public IReadOnlyDictionary<int, InterfaceT> GetElements()
        {
            return (IReadOnlyDictionary<int, InterfaceT>)GetImmutableDict();
        }

        /// <summary>The items under their ids, as <see cref="GetElements"/>.</summary>
        public IReadOnlyDictionary<int, InterfaceT> Items => GetElements();

        public IEnumerator<InterfaceT> GetEnumerator()
        {
            IDictionary<int, InterfaceT> dict = GetImmutableDict();
            if (dict == null)
            {
                // With no dictionary an empty enumerator is returned, so a foreach over a new
                // container yields nothing instead of failing.
                var nullEnum = new List<InterfaceT>().GetEnumerator();
                return nullEnum;
            }
            return dict.Values.GetEnumerator();
        }

        public Type GetContItemType()
        {
            return typeof(InterfaceT);
        }

        public InterfaceT this[int id] => GetValue(id);

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an id that is not present.
        /// </summary>
        public InterfaceT GetValue(int id)
        {
            return GetImmutableDict()[id];
        }


        /// <summary>
        /// A null name yields the TObject type name plus "Container", for example "BeamContainer"
        /// for a type named Beam; any other name is returned as given.
        /// </summary>
        public string GetXmlName<TObject>(string name) where TObject : class
        {
            if (name == null)
            {
                var ie = typeof(TObject);
                var xmlName = ie.Name + "Container";
                return xmlName;
            }
            return name;
        }



        public void ReadXElement<TObject>(XElement source, XmlSerializer ser = null, string customName = null, bool clear = true) where TObject : class
        {
            throw new NotSupportedException();
        }

        public void Refresh(bool completeRefresh = false)
        {
            // nothing implemented
        }

        public void Remove(InterfaceT item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ImmutableDictionary.Remove returns an equal dictionary when the id is absent, and the
        /// method reports true either way.
        /// </summary>
        public bool Remove(int id)
        {
            var immuntableDict = containerStorage.GetImmutableDict<InterfaceT>();
            var newDict = immuntableDict.Remove(id);
            containerStorage.SetDictionary(newDict);

            return true;
        }

        /// <summary>
        /// This overload looks the dictionary up non-generically by the type's GUID and returns
        /// false when the dictionary is missing or lacks the id.
        /// </summary>
        public bool TryGetValue(int id, out object value)
        {
            value = null;

            IDictionary immutableDict = containerStorage.GetDictionary((typeof(InterfaceT)).GUID);
            if (immutableDict == null)
                return false;
            if (!immutableDict.Contains(id))
                return false;
            value = immutableDict[id];

            return true;
        }

        /// <summary>
        /// The typed overload gives default(InterfaceT), which is null for this class constraint,
        /// when the type has no dictionary yet.
        /// </summary>
        public bool TryGetValue(int id, out InterfaceT value)
        {
            ImmutableDictionary<int, InterfaceT> immutableDict = containerStorage.GetImmutableDict<InterfaceT>();
            if (immutableDict == null)
            {
                value = default(InterfaceT);
                return false;
            }

            return immutableDict.TryGetValue(id, out value);
        }


        /// <summary>
        /// Returns null rather than an element when the type has no dictionary; otherwise
        /// serialization goes to DictionaryExtension under the name from GetXmlName.
        /// </summary>
        public XElement WriteXElement<TObject>(XmlSerializer ser = null, string customName = null) where TObject : class
        {
            string xmlName = GetXmlName<TObject>(customName);

            var immuntableDict = containerStorage.GetImmutableDict<InterfaceT>((typeof(InterfaceT)).GUID);

            if (immuntableDict == null)
                return null;
            return GALVENO.DictionaryExtension.WriteXElement<int, InterfaceT, TObject>(immuntableDict, ser, xmlName);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Single path through which Count, GetElements, GetEnumerator and GetValue fetch the
        /// dictionary, so each call sees the latest version set in the storage.
        /// </summary>
        private IDictionary<int, InterfaceT> GetImmutableDict()
        {
            return containerStorage.GetImmutableDict<InterfaceT>();
        }
    }
}
