/*
 * Holds a selection and, when a BIM service is supplied, pushes the first selected item to it at
 * construction.
 */
using System.Collections.Immutable;
using CI.DataModel;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;
using System;
using System.Linq;

namespace PrideZa.Store.Actions
{
    public class SelectItemsAction : IAction
    {

        public SelectItemsAction(ImmutableList<SelectedItem> selectedItems, IBimService bimService, IContainerStorage storage)
        {
            SelectedItems = selectedItems;

            if (bimService != null)
            {
                // An empty list sends SelectedItem.None. A null list sends null, because ?. skips
                // the whole chain.
                bimService.Select(SelectedItems?.DefaultIfEmpty(SelectedItem.None).First(), storage);
            }
        }

        /// <summary>
        /// Null or SelectedItem.None becomes an empty list, which the main constructor then reports
        /// to BIM as None.
        /// </summary>
        public SelectItemsAction(SelectedItem selectedItem, IBimService bimService, IContainerStorage storage) : this(selectedItem == null || selectedItem == SelectedItem.None ? ImmutableList.Create<SelectedItem>() : ImmutableList.Create<SelectedItem>(selectedItem), bimService, storage)
        {

        }

        internal ImmutableList<SelectedItem> SelectedItems { get; }

        public override string ToString() { return string.Join(";", SelectedItems.Select(i => i == null ? "" : $"{i.Id} {i.Type}").ToArray()); }
    }

}
