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
        /// The list is static, so all instances and views share the same stirrup items.
        /// </summary>
        static ObservableCollection<StirrupVMData> presentedData = new ObservableCollection<StirrupVMData>();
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
            presentedData.Clear();
            foreach (IOneStirrup s in data)
            {
                StirrupVMData newItem = new(s, mprlControler);
                presentedData.Add(newItem);
                // Reference equality selects the wrapper; without a match the earlier selection is
                // kept.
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
            // Every change rebuilds all wrappers, so SelectedItem can point to a wrapper no longer
            // in the list.
            presentedData.Clear();
            foreach (IOneStirrup s in sender as IList<IOneStirrup>)
            {
                presentedData.Add(new StirrupVMData(s, mprlControler));
            }
            PresentedData.Refresh();
        }
        #endregion
    }
}
