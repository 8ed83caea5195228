using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Presenter for stirrups
    /// </summary>
    public class StirrupsVMCollection : NotifyPropertyChangedImpl
    {
        #region Private members

        StirrupVMData selectedItem;

        /// <summary>
        /// Provides corellation between mprl library storage and project storage
        /// </summary>
        IMprlItemToProjectControl mprlControler;

        #endregion

        #region Creation and initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public StirrupsVMCollection(IMprlItemToProjectControl mprlControler)
        {
            this.mprlControler = mprlControler;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The list belongs to this instance, so each view shows only its own stirrup items.
        /// </summary>
        ObservableCollection<StirrupVMData> presentedData = new ObservableCollection<StirrupVMData>();
        /// <summary>
        /// Source stirrups in the same order as presented wrappers
        /// </summary>
        List<IOneStirrup> presentedStirrups = new List<IOneStirrup>();
        /// <summary>
        /// Presenter for list of stirrups
        /// </summary>
        public ICollectionView PresentedData { get; private set; }

        /// <summary>
        /// Item selected in list
        /// </summary>
        public StirrupVMData SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        /// <summary>
        /// Source data
        /// </summary>
        IList<IOneStirrup> StirrupsData { get; set; }

        #endregion

        #region Public methods -----------------------------------------------------------------

        /// <summary>
        /// Initialization
        /// </summary>
        public void Initialize(IList<IOneStirrup> data, IOneStirrup selected)
        {
            // The old source is detached before the new one is attached so only one list triggers
            // rebuilds.
            Release();
            StirrupsData = data;
            SelectedItem = null;
            presentedData.Clear();
            presentedStirrups.Clear();
            foreach (IOneStirrup s in data)
            {
                StirrupVMData newItem = new(s, mprlControler);
                presentedData.Add(newItem);
                presentedStirrups.Add(s);
                // Reference equality selects the wrapper; without a match nothing is selected.
                if (s == selected)
                {
                    SelectedItem = newItem;
                }
            }
            PresentedData = CollectionViewSource.GetDefaultView(presentedData);
            (data as INotifyCollectionChanged).CollectionChanged += Data_CollectionChanged;
        }

        /// <summary>
        /// Releasing
        /// </summary>
        public void Release()
        {
            if (StirrupsData is not null)
            {
                (StirrupsData as INotifyCollectionChanged).CollectionChanged -= Data_CollectionChanged;
                StirrupsData = null;
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Occurs when some of item is changed
        /// </summary>
        private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change rebuilds all wrappers; the selection moves to the new wrapper of the same
            // stirrup.
            int selectedIndex = presentedData.IndexOf(selectedItem);
            IOneStirrup selectedStirrup = selectedIndex >= 0 ? presentedStirrups[selectedIndex] : null;
            StirrupVMData newSelected = null;
            presentedData.Clear();
            presentedStirrups.Clear();
            foreach (IOneStirrup s in sender as IList<IOneStirrup>)
            {
                StirrupVMData newItem = new StirrupVMData(s, mprlControler);
                presentedData.Add(newItem);
                presentedStirrups.Add(s);
                if (selectedStirrup != null && s == selectedStirrup)
                {
                    newSelected = newItem;
                }
            }
            SelectedItem = newSelected;
            PresentedData.Refresh();
        }
        #endregion
    }
}
