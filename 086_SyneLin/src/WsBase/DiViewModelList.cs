using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The view models (VM) of the items of a wrapper collection, or of the listed ids of it, kept
    /// in step with the collection: a new item that passes <see cref="AddingFilter"/> gets its view
    /// model, a deleted one loses it and a modified one is refreshed. Each view model is resolved
    /// from a child container that holds its wrapper as the "DataInput" registration.
    /// </summary>
    public class DiViewModelList<VM> : DiViewModelBase, IDisposable where VM : class, IDiViewModel
    {
        private readonly IUnityContainer myContainer;
        private IDiWrapperCollection myCollection;
        private int myActualId;
        private string myHeader;

        public DiViewModelList(IUnityContainer container, IDiWrapperCollection collection, IEnumerable<int> ids)
            : base(container)
        {
            myContainer = container;
            Items = new ObservableCollection<VM>();
            if (collection != null)
                Initialize(collection, ids);
        }

        public ObservableCollection<VM> Items { get; private set; }

        /// <summary>The list's title where an editor shows several lists side by side.</summary>
        public string Header
        {
            get { return myHeader; }
            set { myHeader = value; OnPropertyChanged(nameof(Header)); }
        }

        /// <summary>Raised with the view model of an item that the collection added.</summary>
        public event Action<VM> OnAfterAdd;

        public IDiWrapperCollection Collection => myCollection;

        /// <summary>The wrappers' collection (the same as <see cref="Collection"/>).</summary>
        public IDiWrapperCollection Data => myCollection;

        /// <summary>The view models (the same as <see cref="Items"/>).</summary>
        public ObservableCollection<VM> List => Items;

        /// <summary>Raised with the collection, the old and the new actual id when the actual item changes.</summary>
        public event Action<IDiWrapperCollection, int, int> OnChangedActualId;

        public IEnumerator<VM> GetEnumerator() => Items.GetEnumerator();

        public bool IsInitialized => myCollection != null;

        /// <summary>Whether the list holds no view model.</summary>
        public bool IsEmpty => Items.Count == 0;

        /// <summary>Decides whether an item that the collection gains joins the list.</summary>
        public Func<IDiWrapperCollection, int, bool> AddingFilter { get; set; }

        /// <summary>The actual item changed: the old actual item, then the new one.</summary>
        public event Action<VM, VM> OnChangedActualItem;

        public int ActualId
        {
            get { return myActualId; }
            set
            {
                if (myActualId == value)
                    return;
                VM old = ActualItem;
                int oldId = myActualId;
                myActualId = value;
                OnChangedActualItem?.Invoke(old, ActualItem);
                OnChangedActualId?.Invoke(myCollection, oldId, value);
            }
        }

        /// <summary>The same as <see cref="ActualId"/>.</summary>
        public int ActualItemId => ActualId;

        /// <summary>The same as <see cref="ActualId"/>.</summary>
        public int ActualItemID
        {
            get { return ActualId; }
            set { ActualId = value; }
        }

        /// <summary>The same as <see cref="ActualItem"/>.</summary>
        public VM ActualItemS => ActualItem;

        /// <summary>The same as <see cref="ActualItem"/>.</summary>
        public VM Actual => ActualItem;

        /// <summary>Makes the item with the id the actual one (0: none).</summary>
        public void SetActualItem(int id)
        {
            ActualId = id;
        }

        /// <summary>Builds the list again from the collection's items with the ids (all for null).</summary>
        public void LoadData(IEnumerable<int> ids)
        {
            Update(ids);
        }

        /// <summary>Empties the list; the collection stays joined.</summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>Empties the list (the same as <see cref="Clear"/>).</summary>
        public void Clean() => Clear();

        /// <summary>Shows the view models of the ids again (of all the collection's items for null).</summary>
        public void Refresh(IEnumerable<int> ids) => Update(ids);

        public VM ActualItem
        {
            get { return Find(myActualId); }
            set { ActualId = value == null ? 0 : value.Id; }
        }

        public VM Find(int id) => Items.FirstOrDefault(vm => vm.Id == id);

        /// <summary>Takes the collection's items with the ids (all of them for null).</summary>
        public void Initialize(IDiWrapperCollection collection, IEnumerable<int> ids)
        {
            if (myCollection != null)
                myCollection.OnChanged -= Collection_OnChanged;
            myCollection = collection;
            myCollection.OnChanged += Collection_OnChanged;
            Update(ids);
        }

        /// <summary>Builds the list again from the items that pass the filter.</summary>
        public void Update()
        {
            Update(null);
        }

        /// <summary>Builds the list again from the items with the ids (all for null).</summary>
        public void Update(IEnumerable<int> ids)
        {
            Items.Clear();
            if (myCollection == null)
                return;
            IEnumerable<int> list = ids ?? myCollection.Items.Select(w => w.Id).Where(id => AddingFilter == null || AddingFilter(myCollection, id));
            foreach (int id in list.ToList())
            {
                IDiWrapper wrapper = myCollection.GetData(id);
                if (wrapper != null)
                    Items.Add(Create(wrapper));
            }
        }

        private VM Create(IDiWrapper wrapper)
        {
            IUnityContainer child = (myContainer ?? wrapper.Container).CreateChildContainer();
            child.RegisterInstance<IDiWrapper>("DataInput", wrapper);
            return child.Resolve<VM>();
        }

        private void Collection_OnChanged(object sender, DiCollectionChangedArgs e)
        {
            VM vm = Find(e.IdItem);
            switch (e.Action)
            {
                case DiCollectionChangedArgs.eAction.New:
                    if (vm == null && (AddingFilter == null || AddingFilter(myCollection, e.IdItem)))
                    {
                        vm = Create(myCollection.GetData(e.IdItem));
                        Items.Add(vm);
                        vm.AfterAdd();
                        OnAfterAdd?.Invoke(vm);
                    }
                    break;
                case DiCollectionChangedArgs.eAction.Delete:
                    if (vm != null)
                    {
                        Items.Remove(vm);
                        vm.AfterDelete();
                        if (myActualId == e.IdItem)
                            ActualId = 0;
                    }
                    break;
                default:
                    if (vm != null)
                    {
                        vm.AfterModify();
                        vm.AllPropertyRefresh();
                    }
                    break;
            }
        }

        public void Dispose()
        {
            if (myCollection != null)
                myCollection.OnChanged -= Collection_OnChanged;
            myCollection = null;
            Items.Clear();
        }

        /// <summary>A list over all of the collection's items (101's check task makes its tables so).</summary>
        public DiViewModelList(IUnityContainer container, IDiWrapperCollection collection)
            : this(container, collection, null)
        {
        }

        /// <summary>Shows the view models of all the collection's items again (101's design task refreshes its lists so).</summary>
        public void Refresh() => Update();
    }
}
