/*
 * Keeps an observable list of design member view models, a map from each design member's Id to its
 * view model, and the current selection. CreateInstance builds the view models, the map and the
 * collection together and wires them up. AddNewDesignMember and RemoveDesignMember keep the list,
 * the map, the parent link and the event subscription in step. Property changes of the collection
 * and of its items pass through MyPropertyChanged and are re-raised as
 * DesignMemberPropertyChanged, and Dispose undoes the subscriptions and releases the items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using CI.Common;
using CI.DataModel;
using System.Collections;
using GALVENO.StructModel;
using GALVENO.Prestress.TendonDesignerProject;
using Unity;
using CI.Common.CheckMember;
using System.Windows.Input;
using System.Windows;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.Properties;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    public class DesignMembersViewModel : ObservableCollection<DesignMemberViewModel>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Lookup from design member Id to view model. It holds the same items as the collection
        /// and is updated together with it.
        /// </summary>
        private IDictionary<int, DesignMemberViewModel> designMembersViewMap;
        private DesignMemberViewModel selectedDesignMember;
        private bool disposed;
        private IStructuralModel structuralModel;
        private IUnityContainer container;
        private IModeler modeler;
        private Window mainWindow;
        private TendonDesignerViewModel mainViewModel;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The constructor is private, so instances come only from CreateInstance, which fills the
        /// map first. The base constructor copies the map's values as the initial items. The object
        /// also subscribes to its own PropertyChanged so that collection-level changes are
        /// forwarded too.
        /// </summary>
        private DesignMembersViewModel(IStructuralModel structuralModel, IUnityContainer container, CI.DataModel.IContainer designMembers,
            IDictionary<int, DesignMemberViewModel> designMembersViewMap, IModeler modeler, Window window, TendonDesignerViewModel mainViewModel) : base(designMembersViewMap.Values)
        {
            this.structuralModel = structuralModel;
            DesignMembers = designMembers;
            this.designMembersViewMap = designMembersViewMap;
            this.container = container;
            this.modeler = modeler;
            mainWindow = window;
            this.mainViewModel = mainViewModel;
            ((INotifyCollectionChanged)designMembers).CollectionChanged += OnCollectionChanged;
            PropertyChanged += MyPropertyChanged;
        }

        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler DesignMemberPropertyChanged;

        public delegate void SelectionChangeEventHandler(object sender, DesignMemberViewModel oldValue, DesignMemberViewModel newValue);

        public event SelectionChangeEventHandler SelectionChanged;

        #endregion Events

        #region Properties

        public string MembersToolTip
        {
            get
            {
                string pMembersToolTip = Resources.ListMembersTT;
                // When the modeler offers DisplayMemberNumber, the second line uses the
                // detail-name text; otherwise it uses the detail-number text.
                if (mainViewModel.Project.Modeler.GetFunctionality().Contains(TDFunction.DisplayMemberNumber))
                {
                    pMembersToolTip += "\n";
                    pMembersToolTip += Resources.ListMembersDetailNameTT;
                }
                else
                {
                    pMembersToolTip += "\n";
                    pMembersToolTip += Resources.ListMembersDetailNumberTT;
                }
                return pMembersToolTip;
            }
        }

        public DesignMemberViewModel ActualDesignMember
        {
            get
            {
                // Each read asks the selected member to check its prestressed attribute data, so
                // even a plain binding refresh runs that check.
                if (selectedDesignMember != null)
                {
                    selectedDesignMember.CheckPrestressedAtributeData();
                }
                return selectedDesignMember;
            }
            set
            {
                // Uses reference comparison, so setting the same instance again raises nothing.
                if (ReferenceEquals(selectedDesignMember, value))
                {
                    return;
                }
                var old = selectedDesignMember;
                selectedDesignMember = value;
                // With no SelectionChanged subscriber, the field is updated and only the
                // property-change notification is raised.
                if (SelectionChanged == null)
                {
                    OnPropertyChanged(new PropertyChangedEventArgs("ActualDesignMember"));
                    return;
                }
                // Saves the previous override cursor and shows a wait cursor while the
                // SelectionChanged handlers run, then restores the saved cursor after the property
                // notification.
                var tmpMouse = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                SelectionChanged.Invoke(this, old, selectedDesignMember);
                OnPropertyChanged(new PropertyChangedEventArgs("ActualDesignMember"));
                Mouse.OverrideCursor = tmpMouse;
            }
        }

        public CI.DataModel.IContainer DesignMembers { get; private set; }

        public TendonDesignerViewModel MainViewModel { get { return mainViewModel; } }

        #endregion Properties

        #region Methods

        public static DesignMembersViewModel CreateInstance(IStructuralModel structuralModel, IUnityContainer container, CI.DataModel.IContainer designMembers, IModeler modeler, Window window, TendonDesignerViewModel mainViewModel)
        {
            var newDesignMembersMap = new Dictionary<int, DesignMemberViewModel>();
            // Dictionary.Add throws ArgumentException when two design members share an Id, so Ids
            // must be unique.
            CreateDesignMembersViewModels(structuralModel, container, designMembers, item => newDesignMembersMap.Add(item.DesignMember.Id, item), modeler, window);
            var vm = new DesignMembersViewModel(structuralModel, container, designMembers, newDesignMembersMap, modeler, window, mainViewModel);
            // Parent links and forwarding subscriptions are set after the collection exists,
            // because SetParent receives the finished instance.
            foreach (var v in vm)
            {
                v.SetParent(vm);
                v.PropertyChanged += vm.MyPropertyChanged;
            }
            return vm;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public void SelectDesignMember(int id)
        {
            DesignMemberViewModel pValue;
            // An Id that is not in the map clears the selection rather than keeping the old one.
            if (!designMembersViewMap.TryGetValue(id, out pValue))
            {
                ActualDesignMember = null;
                return;
            }
            ActualDesignMember = pValue;
        }

        private void RefreshIndexes()
        {
            // Adding or removing an item shifts positions, so every item is told that its Index
            // may have changed.
            foreach (var vm in this)
            {
                vm.NotifyPropertyChanged("Index");
            }
        }

        private static void CreateDesignMembersViewModels(IStructuralModel structuralModel, IUnityContainer container, IEnumerable designMembers, Action<DesignMemberViewModel> action, IModeler modeler, Window window)
        {
            // Each element is cast to IDesignMember, so an element of another type throws
            // InvalidCastException. Every view model is created with 0 as its last argument.
            foreach (IDesignMember pDesignMember in designMembers)
            {
                action(new DesignMemberViewModel(structuralModel, container, pDesignMember, modeler, window, 0d));
            }
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    PropertyChanged -= MyPropertyChanged;
                    ((INotifyCollectionChanged)DesignMembers).CollectionChanged -= OnCollectionChanged;

                    structuralModel = null;
                    DesignMembers = null;

                    // Each view model is unsubscribed and released before the map reference is
                    // dropped. The collection items themselves are not removed.
                    foreach (var viewModelKeyValuePair in designMembersViewMap)
                    {
                        viewModelKeyValuePair.Value.PropertyChanged -= MyPropertyChanged;
                        viewModelKeyValuePair.Value.Release();
                    }
                    designMembersViewMap = null;

                    container = null;
                    modeler = null;
                    mainWindow = null;
                    mainViewModel = null;
                }
                disposed = true;
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
        }

        internal void AddNewDesignMember(DesignMemberViewModel item)
        {
            // Links the item to this parent, adds it to the list, maps it by Id and subscribes to
            // it, then refreshes indexes. An Id already in the map makes Dictionary.Add throw.
            item.SetParent(this);
            Add(item);
            designMembersViewMap.Add(item.DesignMember.Id, item);
            item.PropertyChanged += MyPropertyChanged;
            RefreshIndexes();
        }

        internal void RemoveDesignMember(DesignMemberViewModel item)
        {
            // Mirrors AddNewDesignMember in reverse order, so the item is released only after it
            // has left the map and the list.
            item.SetParent(null);
            item.PropertyChanged -= MyPropertyChanged;
            designMembersViewMap.Remove(item.DesignMember.Id);
            Remove(item);
            item.Release();
            RefreshIndexes();
        }

        private void MyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This type test works as a null check on the event. The forwarded args keep the
            // original sender (an item or this collection) and the original event args.
            if (this.DesignMemberPropertyChanged is PropertyChangedEventHandler)
            {
                this.DesignMemberPropertyChanged(this, new ForwardedPropertyChangedEventArgs(e.PropertyName, sender, e));
            }
        }

        #endregion Methods
    }
}
