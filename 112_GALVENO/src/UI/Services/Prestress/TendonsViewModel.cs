/*
 * Holds view models for the tendons of the current design member and tracks which one is the
 * actual tendon and which are selected. CreateInstance builds the items from the bonded and
 * pretensioned containers. It stores them in this observable collection and in a map keyed by
 * tendon Id and ContainerID, then sets each item's parent. Selection changes through ActualTendon,
 * the typed Selected setters or SelectTendon, and each path updates both selection fields, raises
 * notifications and selection events, and adjusts the tab indexes. Collection changes re-raise
 * notifications for the derived lists, visibilities and layout type.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using CI.Common.CheckMember;
    using CI.DataModel;
    using GALVENO.Prestress.DataControler;
    using GALVENO.Prestress.TendonDesignerProject;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Libraries;
    using GALVENO.StructModel.Structure;
    using GALVENO.StructModelPresentation.Prestress.Commands;

    /// <summary>
    /// The collection itself is the ordered list shown in the UI, while tendonsViewMap gives lookup
    /// from a model tendon to its item; AddNewTendon and RemoveTendon update both so they hold the
    /// same items.
    /// </summary>
    public class TendonsViewModel : ObservableCollection<TendonViewModel>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Maps each model tendon to its view model; built by CreateInstance with TendonComparer,
        /// so a different ITendon instance with the same Id and ContainerID finds the same entry.
        /// </summary>
        private IDictionary<ITendon, TendonViewModel> tendonsViewMap;
        private IDesignMember actualDesignMember;
        /// <summary>
        /// The single actual tendon; null until something is selected or after SelectTendon(null).
        /// </summary>
        private TendonViewModel selectedTendon;
        /// <summary>
        /// The multi-selection; null until the first selection change, after which it is always a
        /// fresh list rather than the caller's collection.
        /// </summary>
        private IEnumerable<TendonViewModel> selectedTendons;
        private bool disposed;
        private IStructuralModel structuralModel;
        private IModeler modeler;
        private TendonDesignerViewModel mainViewModel;
        private IContainer bondedTendons;
        private IContainer pretensionedTendons;
        /// <summary>
        /// Tab indexes changed by SetActualTabIndex according to whether the actual tendon is
        /// bonded or pretensioned.
        /// </summary>
        private int actualTabIndex;
        private int actualTabLoadBalanceIndex;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Private, so instances come only from CreateInstance, which also sets each item's parent
        /// after construction.
        /// </summary>
        private TendonsViewModel(
            TendonDesignerViewModel mainViewModel,
            IStructuralModel structuralModel,
            IContainer bondedTendons,
            IContainer pretensionedTendons,
            IDictionary<ITendon, TendonViewModel> tendonsViewMap,
            IDesignMember actualDesignMember,
            IModeler modeler)
            : base(tendonsViewMap.Values)
        {
            this.structuralModel = structuralModel;
            this.bondedTendons = bondedTendons;
            this.pretensionedTendons = pretensionedTendons;
            this.tendonsViewMap = tendonsViewMap;
            this.modeler = modeler;

            this.actualDesignMember = actualDesignMember;

            this.mainViewModel = mainViewModel;

            this.actualTabIndex = 0;
            this.actualTabLoadBalanceIndex = 0;
        }

        #endregion Constructors

        #region Delegates

        /// <param name="sender">The parameter of type object describes the sender of delegate.</param>
        /// <param name="oldValue">The parameter of type IEnumerable<TendonViewModel> describes the old value.</param>
        /// <param name="newValue">The parameter of type IEnumerable<TendonViewModel> describes the new value.</param>
        public delegate void MultiSelectionChangeEventHandler(object sender, IEnumerable<TendonViewModel> oldValue, IEnumerable<TendonViewModel> newValue);

        /// <param name="sender">The parameter of type object describes the sender of delegate.</param>
        /// <param name="oldValue">The parameter of type TendonViewModel describes the old value.</param>
        /// <param name="newValue">The parameter of type TendonViewModel describes the new value.</param>
        public delegate void SelectionChangeEventHandler(object sender, TendonViewModel oldValue, TendonViewModel newValue);

        #endregion Delegates

        #region Events

        /// <summary>
        /// Raised with the previous and the new actual tendon.
        /// </summary>
        public event SelectionChangeEventHandler SelectionChanged;

        /// <summary>
        /// Raised with copies of the previous and new multi-selection lists, so handlers can
        /// compare them.
        /// </summary>
        public event MultiSelectionChangeEventHandler MultiSelectionChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Filtered views evaluated on each read; OnCollectionChanged notifies them so bindings
        /// re-read after adds and removes.
        /// </summary>
        public IEnumerable BondedTendons => this.OfType<BondedTendonViewModel>();

        public IEnumerable PretensionedTendons => this.OfType<PretensionedTendonGroupViewModel>();

        public TendonViewModel ActualTendon
        {
            get => this.selectedTendon;

            set
            {
                // Reassigning the current tendon does nothing, so no notifications or events fire.
                if (this.selectedTendon == value)
                {
                    return;
                }

                TendonViewModel oldValue = this.selectedTendon;
                // A null value is ignored and leaves the current selection in place;
                // SelectTendon(null) is the path that clears the actual tendon.
                if (value == null)
                {
                    return;
                }

                this.selectedTendon = value;
                // Without SelectionChanged subscribers the field changes silently, with no
                // property notifications and no tab index update.
                if (this.SelectionChanged == null)
                {
                    return;
                }

                // The multi-selection is reset unless it is already exactly the one new tendon;
                // for example, selecting A while {A, B} is selected replaces it with {A} and
                // raises MultiSelectionChanged.
                if (this.selectedTendons == null || !this.selectedTendons.Any() || this.selectedTendons.Count() > 1 || this.selectedTendons.ElementAt(0) != this.selectedTendon)
                {
                    IList<TendonViewModel> oldTendons;
                    if (this.selectedTendons != null)
                    {
                        // Copied before replacement so the event receives the old selection
                        // unchanged.
                        oldTendons = new List<TendonViewModel>(this.selectedTendons);
                    }
                    else
                    {
                        oldTendons = new List<TendonViewModel>();
                    }

                    this.selectedTendons = new List<TendonViewModel>() { this.selectedTendon };
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedBondedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedPretensionedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedTendons"));

                    if (this.MultiSelectionChanged != null)
                    {
                        this.MultiSelectionChanged.Invoke(this, oldTendons, this.selectedTendons);
                    }
                }

                // The actual tendon and its typed views change together, so all of them are
                // notified, including the enabled flags that depend on the tendon's kind.
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualBondedTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualPretensionedTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsEnabledPretensionedTendonData"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsEnabledBondedTendonData"));

                // Raised after the notifications, so handlers already see the new values; the tab
                // indexes are adjusted only after that.
                this.SelectionChanged.Invoke(this, oldValue, this.selectedTendon);
                this.SetActualTabIndex();
            }
        }

        /// <summary>
        /// Returns a new list on each read, so changing the result does not change the selection.
        /// </summary>
        public IList<object> SelectedTendons
        {
            get
            {
                if (this.selectedTendons == null)
                {
                    return new List<object>();
                }

                return new List<object>(this.selectedTendons);
            }
        }

        public TendonViewModel ActualBondedTendon
        {
            // Null when the actual tendon is not bonded.
            get => this.selectedTendon as BondedTendonViewModel;

            // A non-bonded value becomes null and is then ignored by ActualTendon.
            set => this.ActualTendon = value as BondedTendonViewModel;
        }

        public IList<object> SelectedBondedTendons
        {
            get
            {
                if (this.selectedTendons == null)
                {
                    return new List<object>();
                }

                // Only the bonded items of the multi-selection.
                return new List<object>(this.selectedTendons.OfType<BondedTendonViewModel>());
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                // Remembered so the actual tendon is kept when it is still among the new
                // selection.
                TendonViewModel tendon = this.ActualBondedTendon;
                bool exeptSelections = this.selectedTendons != null && value != null;

                if (exeptSelections)
                {
                    // When the counts differ, exeptSelections becomes false and the selection
                    // is replaced. When the counts are equal, the set comparison below decides. So
                    // different-sized sets are always reassigned.
                    exeptSelections = this.selectedTendons.Count() == value.Count();
                    if (exeptSelections)
                    {
                        // Except compares by reference and ignores duplicates. For example,
                        // Except alone treats {A, A} and {A} as the same set.
                        exeptSelections = !this.selectedTendons.Except(value).Any() && !value.Except(this.selectedTendons).Any();
                    }
                }

                if (!exeptSelections)
                {
                    IList<TendonViewModel> oldTendons;
                    if (this.selectedTendons != null)
                    {
                        oldTendons = new List<TendonViewModel>(this.selectedTendons);
                    }
                    else
                    {
                        oldTendons = new List<TendonViewModel>();
                    }

                    // All TendonViewModel items are kept, not just bonded ones, so this stores a
                    // mixed selection exactly as the bound control supplies it.
                    this.selectedTendons = new List<TendonViewModel>(value.OfType<TendonViewModel>());
                    // When the actual tendon is not among the new items, the first new item
                    // becomes actual. If SelectionChanged has subscribers and the new list has
                    // more than one item, that assignment reduces selectedTendons to just the
                    // first item. An empty list gives null, which ActualTendon ignores.
                    if (this.selectedTendons != null && !this.selectedTendons.Contains(tendon))
                    {
                        this.ActualTendon = this.selectedTendons.FirstOrDefault();
                    }

                    // Raised after the selection and the actual tendon are settled, so listeners
                    // see the final state.
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedBondedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedPretensionedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedTendons"));

                    if (this.MultiSelectionChanged != null)
                    {
                        this.MultiSelectionChanged.Invoke(this, oldTendons, this.selectedTendons);
                    }
                }
            }
        }

        public TendonViewModel ActualPretensionedTendon
        {
            // Null when the actual tendon is not a pretensioned group.
            get => this.selectedTendon as PretensionedTendonGroupViewModel;

            // A value of another kind becomes null and is then ignored by ActualTendon.
            set => this.ActualTendon = value as PretensionedTendonGroupViewModel;
        }

        public IList<object> SelectedPretensionedTendons
        {
            get
            {
                if (this.selectedTendons == null)
                {
                    return new List<object>();
                }

                // Only the pretensioned group items of the multi-selection.
                return new List<object>(this.selectedTendons.OfType<PretensionedTendonGroupViewModel>());
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                // Works like the bonded setter, but it keeps the actual tendon only when that
                // tendon is a pretensioned group.
                TendonViewModel tendon = this.ActualPretensionedTendon;
                bool exeptSelections = this.selectedTendons != null && value != null;

                if (exeptSelections)
                {
                    // Different counts always replace the selection; equal counts fall through to
                    // the set comparison below.
                    exeptSelections = this.selectedTendons.Count() == value.Count();
                    if (exeptSelections)
                    {
                        // Except compares by reference and ignores duplicates, so only a change in
                        // membership counts as a change.
                        exeptSelections = !this.selectedTendons.Except(value).Any() && !value.Except(this.selectedTendons).Any();
                    }
                }

                if (!exeptSelections)
                {
                    IList<TendonViewModel> oldTendons;
                    if (this.selectedTendons != null)
                    {
                        oldTendons = new List<TendonViewModel>(this.selectedTendons);
                    }
                    else
                    {
                        oldTendons = new List<TendonViewModel>();
                    }

                    this.selectedTendons = new List<TendonViewModel>(value.OfType<TendonViewModel>());
                    // When the actual tendon is not in the new list, the first item becomes
                    // actual; an empty list gives null, which ActualTendon ignores.
                    if (this.selectedTendons != null && !this.selectedTendons.Contains(tendon))
                    {
                        this.ActualTendon = this.selectedTendons.FirstOrDefault();
                    }

                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedBondedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedPretensionedTendons"));
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedTendons"));

                    if (this.MultiSelectionChanged != null)
                    {
                        this.MultiSelectionChanged.Invoke(this, oldTendons, this.selectedTendons);
                    }
                }
            }
        }

        public int ActualTabIndex
        {
            get => this.actualTabIndex;

            set
            {
                // An unchanged value causes no notification and no refresh.
                if (value != this.actualTabIndex)
                {
                    this.actualTabIndex = value;
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTabIndex"));
                    // Each real tab change asks the main view model to refresh the equivalent load
                    // document.
                    this.MainViewModel.RefreshDocumentEquivalentLoad();
                }
            }
        }

        public int ActualTabLoadBalanceIndex
        {
            get => this.actualTabLoadBalanceIndex;

            set
            {
                if (value != this.actualTabLoadBalanceIndex)
                {
                    this.actualTabLoadBalanceIndex = value;
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTabLoadBalanceIndex"));
                }
            }
        }

        /// <summary>
        /// Enables editing only when the actual tendon is bonded; notified whenever the actual
        /// tendon changes.
        /// </summary>
        public bool IsEnabledBondedTendonData => this.ActualBondedTendon != null;

        public bool IsEnabledPretensionedTendonData => this.ActualPretensionedTendon != null;

        public IDesignMember ActualDesignMember
        {
            get => this.actualDesignMember;

            set
            {
                // Assigning the same member does nothing.
                if (this.actualDesignMember == value)
                {
                    return;
                }

                this.actualDesignMember = value;
                // The member is stored either way, but the tendon reset and the ActualDesignMember
                // notification happen only when SelectionChanged has subscribers.
                if (this.SelectionChanged != null)
                {
                    var action = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    // ActualTendon ignores null, so this assignment leaves the actual tendon
                    // unchanged.
                    this.ActualTendon = null;

                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualDesignMember"));
                }
            }
        }

        public TendonLayoutType LayoutType
        {
            get
            {
                // Built anew on each read from the kinds of items now in the collection.
                bool isBondedTendonExist = this.Any(t => t is BondedTendonViewModel);
                bool isPretensionedTenndonExist = this.Any(t => t is PretensionedTendonGroupViewModel);
                // Codes: 0 when empty, 1 bonded only, 2 pretensioned only, 3 both; for example,
                // one bonded and one pretensioned item give 3.
                int typ = 0;
                if (isBondedTendonExist && isPretensionedTenndonExist)
                {
                    typ = 3;
                }
                else if (isPretensionedTenndonExist)
                {
                    typ = 2;
                }
                else if (isBondedTendonExist)
                {
                    typ = 1;
                }

                // Shares the main view model's tendons and command, so each layout instance acts
                // on the same data.
                return new TendonLayoutType(this.MainViewModel, typ);
            }
        }

        public System.Windows.Visibility VisibilityBondedTendons => this.Any(t => t is BondedTendonViewModel) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility VisibilityPretensionedTendons => this.Any(t => t is PretensionedTendonGroupViewModel) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Collapses the tendon area when the collection is empty.
        /// </summary>
        public System.Windows.Visibility VisibilityTendons => this.Count > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        public TendonDesignerViewModel MainViewModel
        {
            get => this.mainViewModel;

            set { }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the view models, then the collection, then sets each item's parent; the parent
        /// cannot be set earlier because the collection does not exist until the constructor runs.
        /// </summary>
        public static TendonsViewModel CreateInstance(
            TendonDesignerViewModel mainViewModel,
            IStructuralModel structuralModel,
            IContainer bondedTendons,
            IContainer pretensionedTendons,
            IDesignMember actualDesignMember,
            IModeler modeler,
            IMprlItemToProjectControl mprlControler)
        {
            // TendonComparer makes the key Id plus ContainerID, so a second tendon with the same
            // pair makes Add throw.
            var newTendonsMap = new Dictionary<ITendon, TendonViewModel>(new TendonComparer());
            // Bonded tendons are added before pretensioned ones; with a null container or design
            // member a call adds nothing.
            CreateTendonsViewModels(structuralModel, bondedTendons, item => newTendonsMap.Add(item.Tendon, item), actualDesignMember, modeler, mprlControler);
            CreateTendonsViewModels(structuralModel, pretensionedTendons, item => newTendonsMap.Add(item.Tendon, item), actualDesignMember, modeler, mprlControler);
            TendonsViewModel newTendonsViewModel = new TendonsViewModel(mainViewModel, structuralModel, bondedTendons, pretensionedTendons, newTendonsMap, actualDesignMember, modeler);
            // Each item gets this instance as parent so it can reach its owning collection.
            foreach (TendonViewModel item in newTendonsViewModel)
            {
                item.SetParent(newTendonsViewModel);
            }

            return newTendonsViewModel;
        }

        /// <summary>
        /// Standard dispose pattern; the finalizer is suppressed because Dispose(true) has already
        /// run.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Selects the tendon.
        /// </summary>
        /// <param name="tendon">The tendon.</param>
        /// <param name="notifyAlways">if set to <c>true</c> [notify always].</param>
        public void SelectTendon(ITendon tendon, bool notifyAlways = false)
        {
            TendonViewModel tendonToSelect = null;
            // A null tendon continues with tendonToSelect null and clears the selection; a tendon
            // missing from the map is ignored.
            if (tendon != null && !this.tendonsViewMap.TryGetValue(tendon, out tendonToSelect))
            {
                return;
            }

            TendonViewModel oldValue = this.ActualTendon;
            // The non-short-circuit OR evaluates both sides; notifyAlways makes the notifications
            // and events fire even when the same tendon is already actual.
            if (this.selectedTendon != tendonToSelect | notifyAlways)
            {
                IList<TendonViewModel> oldTendons;
                if (this.selectedTendons != null)
                {
                    oldTendons = new List<TendonViewModel>(this.selectedTendons);
                }
                else
                {
                    oldTendons = new List<TendonViewModel>();
                }

                // The field is set directly, bypassing ActualTendon, so null is accepted here and
                // no early return depends on SelectionChanged subscribers.
                this.selectedTendon = tendonToSelect;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualBondedTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualPretensionedTendon"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsEnabledPretensionedTendonData"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsEnabledBondedTendonData"));
                if (this.SelectionChanged != null)
                {
                    // Raised before selectedTendons is replaced, so SelectionChanged handlers
                    // still see the previous multi-selection.
                    this.SelectionChanged.Invoke(this, oldValue, tendonToSelect);
                }

                // The tab indexes depend only on the actual tendon, so they can be set before the
                // multi-selection is rebuilt.
                this.SetActualTabIndex();
                // With a null tendon the selection becomes an empty list.
                this.selectedTendons = this.selectedTendon == null ? new List<TendonViewModel>() : new List<TendonViewModel>() { this.selectedTendon };
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedBondedTendons"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedPretensionedTendons"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SelectedTendons"));

                if (this.MultiSelectionChanged != null)
                {
                    this.MultiSelectionChanged.Invoke(this, oldTendons, this.selectedTendons);
                }
            }
        }

        /// <summary>
        /// Re-raises both tab notifications without changing values, so bindings re-read the
        /// current indexes.
        /// </summary>
        public void NotifyTabIndex()
        {
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTabIndex"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ActualTabLoadBalanceIndex"));
        }

        /// <summary>
        /// ObservableCollection exposes PropertyChanged only as a protected event, so these methods
        /// let outside code subscribe and unsubscribe.
        /// </summary>
        public void RegisterPropertyChanged(System.ComponentModel.PropertyChangedEventHandler handler) =>
        this.PropertyChanged += handler;

        public void UnregisterPropertyChanged(System.ComponentModel.PropertyChangedEventHandler handler) =>
        this.PropertyChanged -= handler;

        /// <summary>
        /// Each item's Index depends on its position, so every item is notified after an insert or
        /// a removal.
        /// </summary>
        private void RefreshIndexes()
        {
            foreach (TendonViewModel item in this)
            {
                item.NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Wraps each tendon of the container in the view model for its runtime type and passes it
        /// to the action; the container a tendon comes from does not decide its kind.
        /// </summary>
        private static void CreateTendonsViewModels(
            IStructuralModel structuralModel,
            IEnumerable tendons,
            Action<TendonViewModel> action,
            IDesignMember actualDesignMember,
            IModeler modeler,
            IMprlItemToProjectControl mprlControler)
        {
            if (tendons == null)
            {
                return;
            }

            if (actualDesignMember == null)
            {
                return;
            }

            // The design member's prestressed attribute lists which tendons belong to it; tendons
            // not in that list are skipped.
            GALVENO.Services.Prestress.IPrestressedAttribute prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(structuralModel, actualDesignMember, true);
            foreach (ITendon tendon in tendons)
            {
                if (prestressedAttribute.Tendons.Contains(tendon))
                {
                    if (tendon is IBondedTendon)
                    {
                        action.Invoke(new BondedTendonViewModel(structuralModel, ((IBondedTendon)tendon), modeler, mprlControler));
                    }
                    else if (tendon is IPretensionedTendonGroup)
                    {
                        action.Invoke(new PretensionedTendonGroupViewModel(structuralModel, ((IPretensionedTendonGroup)tendon), modeler, mprlControler));
                    }
                    else
                    {
                        // A tendon that is neither bonded nor a pretensioned group stops the whole
                        // build with an exception.
                        throw new NotImplementedException("action by the tendon type");
                    }
                }
            }
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Items are released through the collection and then again through the map,
                    // since both hold them.
                    foreach (TendonViewModel item in this)
                    {
                        item.Release();
                    }

                    this.structuralModel = null;
                    this.bondedTendons = null;
                    this.pretensionedTendons = null;
                    foreach (KeyValuePair<ITendon, TendonViewModel> vm in this.tendonsViewMap)
                    {
                        vm.Value.Release();
                    }

                    this.tendonsViewMap.Clear();
                    // Fields are nulled so this instance stops holding the model, modeler and main
                    // view model.
                    this.tendonsViewMap = null;
                    this.modeler = null;
                    this.actualDesignMember = null;
                    this.mainViewModel = null;
                }

                // there are no unmanaged resources to release, but
                // if we add them, they need to be released here.
            }

            this.disposed = true;
        }

        /// <summary>
        /// Raises the <see cref="E:INotifyCollectionChanged.CollectionChanged" /> event.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base event is raised first, then notifications for every property computed from
            // the collection's contents.
            base.OnCollectionChanged(e);
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("BondedTendons"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PretensionedTendons"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("VisibilityTendons"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("VisibilityBondedTendons"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("VisibilityPretensionedTendons"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("LayoutType"));
        }

        /// <summary>
        /// Sets the parent, inserts by kind, records the item in the map and renumbers; all four
        /// steps keep the collection and map aligned.
        /// </summary>
        internal void AddNewTendon(TendonViewModel item)
        {
            item.SetParent(this);
            if (item is BondedTendonViewModel)
            {
                // Bonded items stay grouped before pretensioned ones; for example, [B1, B2, P1]
                // gives index 1, so the new item goes to position 2. With no bonded item the index
                // is -1 and the item goes to position 0.
                int lastKnownTendonIndex = this.LastBondedTendonIndex();
                this.Insert(lastKnownTendonIndex + 1, item);
            }
            else if (item is PretensionedTendonGroupViewModel)
            {
                // Pretensioned groups always go to the end.
                this.Add(item);
            }
            else
            {
                throw new NotImplementedException("unexpected tendon VM type");
            }

            // Runs after the insert, so a duplicate Id and ContainerID pair throws here while the
            // item is already in the collection.
            this.tendonsViewMap.Add(item.Tendon, item);
            this.RefreshIndexes();
        }

        /// <summary>
        /// Detaches the item, removes it from the collection and map, renumbers the rest, and
        /// releases the item last once nothing here refers to it.
        /// </summary>
        internal void RemoveTendon(TendonViewModel item)
        {
            item.SetParent(null);
            this.Remove(item);
            this.tendonsViewMap.Remove(item.Tendon);
            this.RefreshIndexes();
            item.Release();
        }

        /// <summary>
        /// LastOrDefault gives null when no bonded item exists, and IndexOf(null) then returns -1.
        /// </summary>
        private int LastBondedTendonIndex() => this.IndexOf(this.LastOrDefault(t => t is BondedTendonViewModel));

        /// <summary>
        /// Keeps the tab indexes valid for the kind of actual tendon. A pretensioned group moves
        /// tabs 1 or 2 to 3, a bonded tendon moves tab 3 to 2, and no actual tendon resets both
        /// indexes to 0. For example, ActualTabIndex 1 with a pretensioned group becomes 3.
        /// </summary>
        private void SetActualTabIndex()
        {
            if (this.ActualPretensionedTendon != null)
            {
                if (this.ActualTabIndex == 1 || this.ActualTabIndex == 2)
                {
                    this.ActualTabIndex = 3;
                }

                if (this.ActualTabLoadBalanceIndex == 1 || this.ActualTabLoadBalanceIndex == 2)
                {
                    this.ActualTabLoadBalanceIndex = 3;
                }
            }
            else if (this.ActualBondedTendon != null)
            {
                if (this.ActualTabIndex == 3)
                {
                    this.ActualTabIndex = 2;
                }

                if (this.ActualTabLoadBalanceIndex == 3)
                {
                    this.ActualTabLoadBalanceIndex = 2;
                }
            }
            else
            {
                this.ActualTabIndex = 0;
                this.ActualTabLoadBalanceIndex = 0;
            }
        }

        #endregion Methods

        #region Classes

        /// <summary>
        /// Treats two tendons as equal when both Id and ContainerID match, whatever the instances.
        /// </summary>
        private class TendonComparer : IEqualityComparer<ITendon>
        {
            public bool Equals(ITendon x, ITendon y)
            {
                // A null never equals anything, not even another null.
                if (x == null || y == null)
                {
                    return false;
                }

                if (x.Id != y.Id)
                {
                    return false;
                }

                return x.ContainerID == y.ContainerID;
            }

            public int GetHashCode(ITendon obj)
            {
                if (obj == null)
                {
                    return 0;
                }

                // The hash is built from the same two values as Equals, so equal tendons hash
                // equally; pairs whose text joins to the same string share a hash but Equals still
                // separates them.
                return (obj.ContainerID.ToString() + obj.Id.ToString()).ToLower().GetHashCode();
            }
        }

        #endregion Classes
    }
}
