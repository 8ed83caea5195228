using System;
using System.Collections.Generic;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// The data wrapper of a data contract D: the wrapper collections of its items, registered by
    /// their IDs and built in the wrapper's own container (where the items' wrappers resolve their
    /// siblings). Each change of an item is raised as <see cref="OnChangedData"/>.
    /// </summary>
    public class WrController<D> : IWrController<D> where D : class
    {
        private readonly Dictionary<string, IDiWrapperCollection> myChildren = new Dictionary<string, IDiWrapperCollection>();

        public WrController(IUrService ur)
        {
            UndoRedo = ur;
            Container = new UnityContainer();
        }

        public IUnityContainer Container { get; private set; }

        public IUnityContainer Context => Container;

        public IUrService UndoRedo { get; private set; }

        public D Data { get; private set; }

        public D DataContract => Data;

        /// <summary>The registered collections.</summary>
        public IEnumerable<IDiWrapperCollection> Children => myChildren.Values;

        public event Action<object, DataChangedEventArg> OnChangedData;

        /// <summary>Registers the collection under its ID; its changes are raised from now on.</summary>
        public void AddChild(IDiWrapperCollection collection)
        {
            myChildren[collection.ID] = collection;
            collection.OnChanged += Collection_OnChanged;
        }

        public void AddCollection(IDiWrapperCollection collection) => AddChild(collection);

        public void RegistreWrapperCollection(IDiWrapperCollection collection) => AddChild(collection);

        public void RegUndoContainer(IDiWrapperCollection collection) => AddChild(collection);

        public IDiWrapperCollection GetChild(string id)
        {
            IDiWrapperCollection collection;
            return id != null && myChildren.TryGetValue(id, out collection) ? collection : null;
        }

        public IDiWrapperCollection GetChildKey(string id) => GetChild(id);

        protected void SetDataCore(D data)
        {
            Data = data;
        }

        /// <summary>Takes the data contract; a derived wrapper fills its collections from it.</summary>
        public virtual void InitializeData(D data)
        {
            SetDataCore(data);
        }

        /// <summary>Called for each change of an item of a registered collection.</summary>
        public virtual void OnDataChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
        {
        }

        /// <summary>Raises the change at once; a data recorder keeps it for its transaction instead.</summary>
        protected virtual void OnCollectionChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
        {
            DataChangedEventArg changes = new DataChangedEventArg();
            Insert(changes, collection.ID, arg.Action, arg.IdItem);
            RaiseChangedData(changes);
        }

        protected void RaiseChangedData(DataChangedEventArg changes)
        {
            OnChangedData?.Invoke(this, changes);
        }

        protected static void Insert(DataChangedEventArg changes, string id, DiCollectionChangedArgs.eAction action, int item)
        {
            if (action == DiCollectionChangedArgs.eAction.New)
                changes.InsertAdd(id, item);
            else if (action == DiCollectionChangedArgs.eAction.Delete)
                changes.InsertDelete(id, item);
            else
                changes.InsertModif(id, item);
        }

        private void Collection_OnChanged(object sender, DiCollectionChangedArgs e)
        {
            IDiWrapperCollection collection = (IDiWrapperCollection)sender;
            OnDataChanged(collection, e);
            OnCollectionChanged(collection, e);
        }
    }
}
