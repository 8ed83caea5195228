using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Keeps a dictionary of data items by id together with one wrapper W for each item. Adding,
    /// removing and updating go through it, so the dictionary and the wrappers stay in step, and
    /// each change is raised through <see cref="OnChanged"/>.
    /// </summary>
    public class DiWrapperDictionary<T, W> : IDiWrapperCollection where T : class where W : DiWrapper<T>
    {
        private readonly Dictionary<int, W> myWrappers = new Dictionary<int, W>();
        private int myActualId;

        /// <summary>
        /// With registre the collection is registered in the container as IDiWrapperCollection under its id.
        /// </summary>
        public DiWrapperDictionary(IUnityContainer container, IDictionary<int, T> data, string id, bool registre)
        {
            Container = container ?? new UnityContainer();
            ID = id;
            if (registre && id != null)
                Container.RegisterInstance<IDiWrapperCollection>(id, this);
            Initialize(data);
        }

        /// <summary>A collection that is registered in the container under its id.</summary>
        public DiWrapperDictionary(IUnityContainer container, IDictionary<int, T> data, string id) : this(container, data, id, true)
        {
        }

        public IUnityContainer Container { get; private set; }

        public string ID { get; private set; }

        /// <summary>The wrapped data items by id.</summary>
        public IDictionary<int, T> Data { get; private set; }

        public int Count => myWrappers.Count;

        /// <summary>The wrappers in the order of their ids.</summary>
        public List<W> List => myWrappers.OrderBy(p => p.Key).Select(p => p.Value).ToList();

        public IEnumerable<W> Items => List;

        IEnumerable<IDiWrapper> IDiWrapperCollection.Items => List;

        public IEnumerable<W> Wrappers => List;

        IEnumerable<IDiWrapper> IDiWrapperCollection.Wrappers => List;

        public event DiCollectionChangedDelegate OnChanged;

        public event Action<IDiWrapperCollection, int, int> OnChangedActualId;

        public int ActualId
        {
            get { return myActualId; }
            set
            {
                if (myActualId == value)
                    return;
                int old = myActualId;
                myActualId = value;
                OnChangedActualId?.Invoke(this, old, value);
            }
        }

        public W ActualItem => GetData(myActualId);

        /// <summary>Takes the items of the dictionary (a new one for null) and wraps each.</summary>
        public void Initialize(IDictionary<int, T> data)
        {
            Data = data ?? new Dictionary<int, T>();
            myWrappers.Clear();
            foreach (KeyValuePair<int, T> item in Data)
                myWrappers[item.Key] = CreateWrapper(item.Value, item.Key, this);
        }

        /// <summary>
        /// Takes new data: an item whose id is held already is copied into the held item (its wrapper
        /// stays), an item with a new id gets a wrapper, and a held item whose id the data lacks is
        /// removed. Each change is raised.
        /// </summary>
        public void UpdateSource(IDictionary<int, T> data)
        {
            if (data == null)
                return;
            foreach (int id in myWrappers.Keys.Where(k => !data.ContainsKey(k)).ToList())
            {
                myWrappers.Remove(id);
                Data.Remove(id);
                if (myActualId == id)
                    ActualId = 0;
                Raise(DiCollectionChangedArgs.eAction.Delete, id);
            }
            foreach (KeyValuePair<int, T> item in data)
            {
                W wrapper = GetData(item.Key);
                if (wrapper != null)
                {
                    wrapper.Copy(item.Value, wrapper.GetReal());
                    wrapper.KeepSource();
                    Raise(DiCollectionChangedArgs.eAction.Modify, item.Key);
                }
                else
                {
                    Data[item.Key] = item.Value;
                    myWrappers[item.Key] = CreateWrapper(item.Value, item.Key, this);
                    Raise(DiCollectionChangedArgs.eAction.New, item.Key);
                }
            }
        }

        /// <summary>Removes every item.</summary>
        public void Clean()
        {
            Data.Clear();
            myWrappers.Clear();
            myActualId = 0;
        }

        public W GetData(int id)
        {
            W wrapper;
            return myWrappers.TryGetValue(id, out wrapper) ? wrapper : null;
        }

        IDiWrapper IDiWrapperCollection.GetData(int id) => GetData(id);

        public V GetData<V>(int id) where V : class, IDiWrapper => GetData(id) as V;

        /// <summary>The wrapper of the item with the id; null when there is none.</summary>
        public W this[int id] => GetData(id);

        IDiWrapper IDiWrapperCollection.this[int id] => GetData(id);

        public IDiWrapper GetWr(int id) => GetData(id);

        public IDiWrapper GetWrapper(int id) => GetData(id);

        public IDiWrapper FindObject(int id) => GetData(id);

        /// <summary>The item with the id; a new item is added under that id when there is none.</summary>
        public W SelectOrCreate(int id)
        {
            W wrapper = GetData(id);
            if (wrapper == null)
            {
                T value = (T)Activator.CreateInstance(typeof(T));
                wrapper = CreateWrapper(value, id, null);
                Insert(wrapper, id);
            }
            return wrapper;
        }

        public IDiWrapper CreateCopy(object data)
        {
            W source = CreateWrapper((T)data, 0, null);
            T value = (T)Activator.CreateInstance(typeof(T));
            source.Copy((T)data, value);
            return CreateWrapper(value, 0, null);
        }

        public int Add(IDiWrapper wrapper, Action<int> callback)
        {
            int id = NewId();
            Insert((W)wrapper, id);
            callback?.Invoke(id);
            return id;
        }

        public int AddCopy(IDiWrapper wrapper)
        {
            int id = NewId();
            W copy = (W)CreateCopy(wrapper.GetData());
            Insert(copy, id);
            copy.CopyFull(wrapper);
            return id;
        }

        public void RemoveData(IDiWrapper wrapper)
        {
            int id = wrapper.Id;
            if (!myWrappers.ContainsKey(id))
                return;
            wrapper.BeforeDelete();
            myWrappers.Remove(id);
            Data.Remove(id);
            if (myActualId == id)
                ActualId = 0;
            Raise(DiCollectionChangedArgs.eAction.Delete, id);
        }

        public bool Remove(IDiWrapper wrapper)
        {
            if (wrapper == null || !myWrappers.ContainsKey(wrapper.Id))
                return false;
            RemoveData(wrapper);
            return true;
        }

        public void UpdateItem(int id)
        {
            W wrapper = GetData(id);
            if (wrapper == null)
                return;
            wrapper.AfterModify();
            Raise(DiCollectionChangedArgs.eAction.Modify, id);
        }

        public void ApplyRecord(bool delete, int id, object value)
        {
            bool exists = myWrappers.ContainsKey(id);
            if (delete)
            {
                if (!exists)
                    return;
                myWrappers.Remove(id);
                Data.Remove(id);
                if (myActualId == id)
                    ActualId = 0;
                Raise(DiCollectionChangedArgs.eAction.Delete, id);
                return;
            }
            if (exists)
            {
                // The held item takes the values, so that its wrapper and whoever holds it stay in step.
                W wrapper = myWrappers[id];
                wrapper.Copy((T)value, wrapper.GetReal());
                wrapper.KeepSource();
                Raise(DiCollectionChangedArgs.eAction.Modify, id);
                return;
            }
            Data[id] = (T)value;
            myWrappers[id] = CreateWrapper((T)value, id, this);
            Raise(DiCollectionChangedArgs.eAction.New, id);
        }

        /// <summary>The id that the next item added gets.</summary>
        public int FutureItemId => NewId();

        /// <summary>The wrapper of the item with the id (null when there is none).</summary>
        public W GetAt(int id) => GetData(id);

        /// <summary>A copy of the item with the id, standing outside the collection.</summary>
        public IDiWrapper CloneAt(int id)
        {
            W wrapper = GetData(id);
            return wrapper == null ? null : CreateCopy(wrapper.GetReal());
        }

        /// <summary>Adds the wrapper's item (a new, default item for null) and gives back its id.</summary>
        public int AddItem(W wrapper)
        {
            if (wrapper == null)
                wrapper = CreateWrapper((T)Activator.CreateInstance(typeof(T)), 0, null);
            return Add(wrapper, null);
        }

        /// <summary>Adds a copy of the wrapper's item and gives back the copy's id.</summary>
        public int CopyItem(W wrapper) => AddCopy(wrapper);

        public void DeleteItem(W wrapper) => RemoveData(wrapper);

        IEnumerable<IDiWrapper> IDiWrapperCollection.Values => List;

        int IDiWrapperCollection.AddItem(IDiWrapper wrapper) => AddItem((W)wrapper);

        /// <summary>Removes this collection's item with the wrapper's id (the wrapper may be another collection's).</summary>
        void IDiWrapperCollection.DeleteItem(IDiWrapper wrapper)
        {
            W own = wrapper == null ? null : GetData(wrapper.Id);
            if (own != null)
                RemoveData(own);
        }

        /// <summary>Whether an item has the id.</summary>
        public bool IsId(int id) => myWrappers.ContainsKey(id);

        /// <summary>The item with the id changed: the change is raised.</summary>
        public void CanUpdate(int id) => UpdateItem(id);

        private int NewId() => myWrappers.Count == 0 ? 1 : myWrappers.Keys.Max() + 1;

        private void Insert(W wrapper, int id)
        {
            T value = wrapper.GetReal();
            wrapper.SetDataAndParents(value, id, this, true);
            Data[id] = value;
            myWrappers[id] = wrapper;
            wrapper.AfterAdd();
            Raise(DiCollectionChangedArgs.eAction.New, id);
        }

        /// <summary>A wrapper over the item; without a parent it stands outside the collection.</summary>
        private W CreateWrapper(T value, int id, IDiWrapperCollection parent)
        {
            W wrapper = Container.Resolve<W>();
            wrapper.SetDataAndParents(value, id, parent, false);
            return wrapper;
        }

        private void Raise(DiCollectionChangedArgs.eAction action, int id)
        {
            OnChanged?.Invoke(this, new DiCollectionChangedArgs(action, id));
        }

        /// <summary>The ids of the items.</summary>
        public IEnumerable<int> Keys => myWrappers.Keys;
    }
}
