using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Presenter for looped bar layers
    /// </summary>
    public class LoopedBarLayersVMCollection : NotifyPropertyChangedImpl
    {
        #region Private members

        LoopedBarLayersVM selectedItem;
        internal Func<bool?> OnClearSelectedItemLocal = null;

        /// <summary>
        /// Provides corellation between mprl library storage and project storage
        /// </summary>
        IMprlItemToProjectControl mprlControler;

        #endregion

        #region Creation and initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public LoopedBarLayersVMCollection(IMprlItemToProjectControl mprlControler)
        {
            this.mprlControler = mprlControler;
            Links2D = false;
            OnClearSelectedItemLocal = null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The list belongs to this instance, so each collection shows only its own items.
        /// </summary>
        ObservableCollection<LoopedBarLayersVM> presentedData = new ObservableCollection<LoopedBarLayersVM>();
        /// <summary>
        /// Presenter for list of looped bar layers
        /// </summary>
        public ICollectionView PresentedData { get; private set; }

        /// <summary>
        /// Item selected in list
        /// </summary>
        public LoopedBarLayersVM SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                    // The callback runs only when a non-null item is selected; clearing the
                    // selection does not call it.
                    if (OnClearSelectedItemLocal is not null && selectedItem is not null)
                    {
                        OnClearSelectedItemLocal();
                    }
                }
            }
        }

        /// <summary>
        /// If list contains 2D links
        /// </summary>
        public bool Links2D { get; private set; }

        /// <summary>
        /// Source data
        /// </summary>
        IList<IShearLoopedBars> LoopedBarLayersData { get; set; }

        #endregion

        #region Public methods -----------------------------------------------------------------

        /// <summary>
        /// Initialization
        /// </summary>
        public void Initialize(IList<IShearLoopedBars> data, IShearLoopedBars selected, Func<bool?> OnClearSelectedItem)
        {
            // The callback is stored before items are built, so selecting the matching item during
            // the loop already invokes it.
            OnClearSelectedItemLocal = OnClearSelectedItem;
            // Detaching first keeps a previous source list from still rebuilding this list's items
            // after the new data is set.
            Release();
            LoopedBarLayersData = data;
            presentedData.Clear();
            foreach (IShearLoopedBars l in data)
            {
                LoopedBarLayersVM newItem = new(l, mprlControler);
                presentedData.Add(newItem);
                // Matching is by reference; if no item equals selected, the previous selection is
                // kept.
                if (l == selected)
                {
                    SelectedItem = newItem;
                }
            }
            PresentedData = CollectionViewSource.GetDefaultView(presentedData);
            (data as INotifyCollectionChanged).CollectionChanged += Data_CollectionChanged;

            Links2D = false;
            if (LoopedBarLayersData is not null && LoopedBarLayersData.Count > 0)
            {
                IShearLoopedBars findLink = LoopedBarLayersData.FirstOrDefault();
                if (findLink is not null)
                {
                    // Only the first layer decides the flag; a mixed list is treated by that first
                    // item's type alone.
                    Links2D = findLink is IShearLoopedBars2D;
                }
            }
        }

        /// <summary>
        /// Releasing
        /// </summary>
        public void Release()
        {
            if (LoopedBarLayersData is not null)
            {
                (LoopedBarLayersData as INotifyCollectionChanged).CollectionChanged -= Data_CollectionChanged;
                LoopedBarLayersData = null;
            }
        }

        /// <summary>
        /// Refresh data
        /// </summary>
        public void RefreshPresenterData(LoopedBarLayersVM selItem)
        {
            SelectedItem = selItem;
            if (PresentedData is not null)
            {
                PresentedData.Refresh();
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Occurs when some of item is changed
        /// </summary>
        private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the source, including one item's replacement, rebuilds every wrapper,
            // so the previously selected wrapper no longer belongs to the list.
            presentedData.Clear();
            foreach (IShearLoopedBars l in sender as IList<IShearLoopedBars>)
            {
                presentedData.Add(new LoopedBarLayersVM(l, mprlControler));
            }
            PresentedData.Refresh();
        }
        #endregion
    }
}
