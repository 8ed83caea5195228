/*
 * Wraps a list of edge-cover objects in EdgeCoverVMData items and exposes them through a WPF
 * collection view for binding. Initialize first detaches any earlier list. It then builds one
 * wrapper per item, selects the wrapper of the given item and subscribes to the list's change
 * notifications. Each later change rebuilds all wrappers from the list and refreshes the view. The
 * wrapper collection is static, so every instance of the class fills and clears the same
 * collection, and Release stops listening to the list.
 */
using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public class EdgesCoverVMColection : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Static, so initializing a second instance clears and refills the items the first one
        /// shows.
        /// </summary>
        static ObservableCollection<EdgeCoverVMData> presentedData = new ObservableCollection<EdgeCoverVMData>();
        public System.ComponentModel.ICollectionView PresentedData { get; private set; }
        private EdgeCoverVMData selectedItem;
        /// <summary>
        /// Selected presented object.
        /// </summary>
        public EdgeCoverVMData SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                if (this.selectedItem != value)
                {
                    this.selectedItem = value; this.OnPropertyChanged("SelectedItem");
                }

            }
        }

        private IList<GALVENO.Services.Concrete.ReinforcedSection.ICssEdgeCover> EdgeData { get; set; }

        /// <summary>
        /// Creates and initializes view-model presentation of data.
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="selected">selected item in data</param>
        public void Initialize(IList<GALVENO.Services.Concrete.ReinforcedSection.ICssEdgeCover> data, GALVENO.Services.Concrete.ReinforcedSection.ICssEdgeCover selected)
        {
            // Unsubscribes from a previously attached list first, so an old list cannot keep
            // triggering rebuilds after a new one is shown.
            Release();
            // Kept so Release can unsubscribe later; data must implement INotifyCollectionChanged,
            // because the subscription at the end of this method casts to it and otherwise throws
            // InvalidCastException.
            EdgeData = data;
            presentedData.Clear();
            foreach (var item in data)
            {
                var newItem = new EdgeCoverVMData(item);
                presentedData.Add(newItem);
                // Reference comparison; if selected is not in data, SelectedItem keeps its earlier
                // value.
                if (item == selected)
                {
                    SelectedItem = newItem;

                }
            }
            //create data presentation
            this.PresentedData = CollectionViewSource.GetDefaultView(presentedData);
        
            ((INotifyCollectionChanged)EdgeData).CollectionChanged += Data_CollectionChanged;
        }

        public void Release()
        {
            if (EdgeData != null)
            {
                ((INotifyCollectionChanged)EdgeData).CollectionChanged -= Data_CollectionChanged;
                EdgeData = null;
            }
        }

        private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Ignores the kind of change and rebuilds every wrapper from the sender list, so an
            // add, a removal or a move all end the same way.
            presentedData.Clear();
            foreach (var item in sender as IList<ICssEdgeCover>)
            {
                presentedData.Add(new EdgeCoverVMData(item));
            }//foreach
            PresentedData.Refresh();
        }
    }
}
