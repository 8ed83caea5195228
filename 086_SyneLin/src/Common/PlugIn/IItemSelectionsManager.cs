/*
 * Declares a selection tracker that holds a collection of model item identifiers and a single
 * actual item, both taking an optional plugin parameter. Reads and resets return their results
 * through callbacks or a Task, while ActualItemChanged and SelectedItemsChanged hand subscribers
 * the plugin together with the old and new values. ActualPlugIn can only be set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Common;

namespace SyneLin.Common.PlugIn
{
    public interface IItemSelectionsManager
    {
        IPlugIn ActualPlugIn { set; }

        IEnumerable<ModelItemIdentifier> CollectionItems { get; set; }

        // aktualizuje selection - vola ho explorer...
        void ResetSelectedItems(Action<IEnumerable<ModelItemIdentifier>> callback, IPlugIn plugin = null);

        // updates vybranych itemu v hlavnim exploreru - vola ho ostatni plugins
        Task<IEnumerable<ModelItemIdentifier>> GetSelectionForPlugin(IPlugIn plugin);

        void GetActualItem(Action<ModelItemIdentifier> callback, IPlugIn plugin = null);
        void SetActualItem(ModelItemIdentifier actualItem, IPlugIn plugin = null);

        void Clear();
        void RemovePlugIn(IPlugIn plugin);

        event ActualItemDelegate ActualItemChanged;

        event SelectedItemsDelegate SelectedItemsChanged;
    }

    public delegate void ActualItemDelegate(IPlugIn actualPlugin, ModelItemIdentifier _old, ModelItemIdentifier _new);

    public delegate void SelectedItemsDelegate(IPlugIn actualPlugin, IEnumerable<ModelItemIdentifier> _old,
        IEnumerable<ModelItemIdentifier> _new);
}
