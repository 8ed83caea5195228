using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// Keeps each plug-in's current item and selected items. A call without a plug-in works on
    /// the actual plug-in; with no actual plug-in either, on one shared entry.
    /// </summary>
    public class ItemSelectionsManager : IItemSelectionsManager
    {
        private static readonly object noPlugIn = new object();

        private readonly Dictionary<object, ModelItemIdentifier> actualItems = new Dictionary<object, ModelItemIdentifier>();

        private readonly Dictionary<object, IEnumerable<ModelItemIdentifier>> selectedItems = new Dictionary<object, IEnumerable<ModelItemIdentifier>>();

        private IPlugIn actualPlugIn;

        public IPlugIn ActualPlugIn
        {
            set { actualPlugIn = value; }
        }

        /// <summary>
        /// The items of the main explorer.
        /// </summary>
        public IEnumerable<ModelItemIdentifier> CollectionItems { get; set; }

        public event ActualItemDelegate ActualItemChanged;

        public event SelectedItemsDelegate SelectedItemsChanged;

        /// <summary>
        /// The plug-in's selection becomes the explorer's items; the callback gets it.
        /// </summary>
        public void ResetSelectedItems(Action<IEnumerable<ModelItemIdentifier>> callback, IPlugIn plugin = null)
        {
            object key = Key(plugin);
            IEnumerable<ModelItemIdentifier> old = Selection(key);
            List<ModelItemIdentifier> items = (CollectionItems ?? Enumerable.Empty<ModelItemIdentifier>()).ToList();
            selectedItems[key] = items;
            if (!old.SequenceEqual(items))
            {
                SelectedItemsChanged?.Invoke(plugin ?? actualPlugIn, old, items);
            }
            callback?.Invoke(items);
        }

        public Task<IEnumerable<ModelItemIdentifier>> GetSelectionForPlugin(IPlugIn plugin)
        {
            return Task.FromResult(Selection(Key(plugin)));
        }

        public void GetActualItem(Action<ModelItemIdentifier> callback, IPlugIn plugin = null)
        {
            actualItems.TryGetValue(Key(plugin), out ModelItemIdentifier item);
            callback?.Invoke(item);
        }

        /// <summary>
        /// Stores the plug-in's current item; ActualItemChanged is raised when it differs from the
        /// stored one.
        /// </summary>
        public void SetActualItem(ModelItemIdentifier actualItem, IPlugIn plugin = null)
        {
            object key = Key(plugin);
            actualItems.TryGetValue(key, out ModelItemIdentifier old);
            actualItems[key] = actualItem;
            if (old != actualItem)
            {
                ActualItemChanged?.Invoke(plugin ?? actualPlugIn, old, actualItem);
            }
        }

        public void Clear()
        {
            actualItems.Clear();
            selectedItems.Clear();
        }

        public void RemovePlugIn(IPlugIn plugin)
        {
            if (plugin == null)
            {
                return;
            }
            actualItems.Remove(plugin);
            selectedItems.Remove(plugin);
        }

        private object Key(IPlugIn plugin)
        {
            return (object)plugin ?? (object)actualPlugIn ?? noPlugIn;
        }

        private IEnumerable<ModelItemIdentifier> Selection(object key)
        {
            return selectedItems.TryGetValue(key, out IEnumerable<ModelItemIdentifier> items) ? items : Enumerable.Empty<ModelItemIdentifier>();
        }
    }
}
