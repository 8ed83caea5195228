/*
 * Keeps a list of deflection limit items and passes any change in one of them on as a change of
 * the whole collection. Each item's PropertyChanged is hooked to ItemPropertyChanged, which raises
 * this object's own PropertyChanged. The constructors and the Items setter keep that hookup
 * current. A copy rebuilds every item and hooks the new ones to the new collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.DataModel;
using System.ComponentModel;

namespace GALVENO.Services.SteelSetup.SetupEC
{
    public class DeflectionLimits : IDeflectionLimits, ICopyable, INotifyPropertyChanged
    {

        #region Constructors

        public DeflectionLimits(IList<DeflectionLimitItem> items)
        {
            this.items = items;
            foreach (var item in items)
            {
                item.PropertyChanged += this.ItemPropertyChanged;
            }
        }

        /// <summary>The SIA setup's form: its items listed by their interface.</summary>
        public DeflectionLimits(IList<IDeflectionLimitItem> items)
            : this(items.Cast<DeflectionLimitItem>().ToList())
        {
        }
        #endregion

        #region Properties

        public IList<DeflectionLimitItem> Items
        {            
            get
            {
                return items;
            }
            set
            {
                // Unhook the old items first, so changes to them no longer raise events on this
                // collection.
                if (items != null)
                {
                    foreach (var item in items) item.PropertyChanged -= this.ItemPropertyChanged;
                }
                items = value;
                if (items != null)
                {
                    foreach (var item in items) item.PropertyChanged += this.ItemPropertyChanged;
                }
            }           
        }
        #endregion

        #region Methods
       
        public object GetShallowCopy()
        {                       
            var copiedList = new List<DeflectionLimitItem>(Items.Count);
            // Each item is rebuilt through its copy constructor, so the copy listens to its own
            // new items, not the original ones.
            foreach (var item in Items) copiedList.Add(new DeflectionLimitItem(item));
            return new DeflectionLimits(copiedList);
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;        
        #endregion

        #region Private Methods

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name tells listeners that any property of the collection may have
            // changed.
            OnPropertyChanged("");
        }

        void OnPropertyChanged(string name)
        {
            // Reading the handler into a local first means an unsubscribe between the null check
            // and the call cannot make the call fail.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
        #endregion


        private IList<DeflectionLimitItem> items;
    }
}
