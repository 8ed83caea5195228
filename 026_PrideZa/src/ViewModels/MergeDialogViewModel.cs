/*
 * Takes the MergeItem list passed under MergeItemsKey, walks outward from the first master along
 * PrevItem and NextItem, and marks IsDissabled on every item from the first AxisX change onward.
 * Each shown item's PropertyChanged then drives selection along the chain toward and away from the
 * master. MergeIssueText shows a settings hint when any item is disabled, and OK returns the same
 * list.
 */
using PrideZa.SettingsUI.ViewModels;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using CI.Geometry;
using CI.Geometry3D;
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.Plugin;

namespace PrideZa.ViewModels
{
    /// <summary>
    /// MergeDialogViewModel
    /// </summary>
    public class MergeDialogViewModel : DialogViewModelBase
    {


        public const string MergeItemsKey = "mergeItems";

        #region Fields

        private ObservableCollection<MergeItem> _items;

        #endregion Fields

        #region Ctors

        public MergeDialogViewModel()
        {
            this.MergeCommand = new DelegateCommand(OnMerge);
        }

        #endregion Ctors

        #region Properties

        public ICommand MergeCommand { get; set; }

        public ObservableCollection<MergeItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public string MergeIssueText
        {
            get
            {
                if (Items == null)
                    return string.Empty;

                bool hasIssue = this.Items.ToList().Exists(i => i.IsDissabled);
                if (!hasIssue)
                    return string.Empty;

                return CAZSettings.Instance.HintMergeVerticalBars;
            }
        }

        #endregion Properties

        #region Dialog Methods


        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Expects a List<MergeItem> under MergeItemsKey; these same instances are shown and
            // later returned.
            List<MergeItem> assignedItems = parameters.GetValue<List<MergeItem>>(MergeItemsKey);

            Items = new ObservableCollection<MergeItem>();

            // Only the first master starts the walk, once per side; true means no axis change has
            // been seen yet.
            foreach (var masterItem in assignedItems)
            {
                if (masterItem.IsMaster)
                {
                    CheckNeighborMergeItem(masterItem.NextItem, masterItem, true);
                    CheckNeighborMergeItem(masterItem.PrevItem, masterItem, true);
                    break;
                }
            }


            foreach (var item in assignedItems)
            {
                Items.Add(item);
                item.PropertyChanged += Item_PropertyChanged;
            }

            // IsDissabled raises no notification, so the computed hint is refreshed here by hand.
            RaisePropertyChanged(nameof(MergeIssueText));
        }

        private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (sender is MergeItem item)
            {
                // Example, chain M-B-C with C.PrevItem = B: selecting C walks PrevItem to B and
                // then M, which returns true, so B becomes selected; the NextItem walk hits C's
                // null link and changes nothing.
                bool prev = SetSelectedValueBetweenItemAndsMaster(item, item.IsSelected, i => i.PrevItem);
                bool next = SetSelectedValueBetweenItemAndsMaster(item, item.IsSelected, i => i.NextItem);
            }
        }

        /// <summary>
        /// Returns the state the chain settles on past mergeItem: true at the master, and an item
        /// takes isSelected only when the item beyond it ended with that same value.
        /// </summary>
        private bool SetSelectedValueBetweenItemAndsMaster(MergeItem mergeItem, bool isSelected,
            Func<MergeItem, MergeItem?> selectNext)
        {
            if (mergeItem.IsMaster)
                return true;

            if (selectNext(mergeItem) != null)
            {
                if (SetSelectedValueBetweenItemAndsMaster(selectNext(mergeItem), isSelected, selectNext) == isSelected)
                {
                    mergeItem.IsSelected = isSelected;
                    return mergeItem.IsSelected;
                }

                return mergeItem.IsSelected;
            }

            // Chain end without the master: only deselection is written, so deselecting clears
            // every item out to this end.
            if (!isSelected)
                mergeItem.IsSelected = isSelected;

            return mergeItem.IsSelected;
        }

        public override void RaiseRequestClose(IDialogResult dialogResult)
        {
            if (dialogResult.Result == ButtonResult.OK)
            {
                dialogResult.Parameters.Add(MergeItemsKey, Items.ToList());
            }
            base.RaiseRequestClose(dialogResult);
        }

        private void OnMerge()
        {
            RaiseRequestClose(new DialogResult(ButtonResult.OK));
        }

        #endregion Dialog Methods

        #region Private Methods

        /// <summary>
        /// nextItem is the item just visited and checkItem the one beyond it;
        /// prevItemsHasSameDirection stays false once any step changed AxisX.
        /// </summary>
        private void CheckNeighborMergeItem(MergeItem? checkItem, MergeItem nextItem, bool prevItemsHasSameDirection)
        {
            if (checkItem == null)
                return;

            // Axes count as equal within 0.0001 per MathCloseTo.
            if (!checkItem.AxisX.MathCloseTo(nextItem.AxisX, 0.0001))
            {
                prevItemsHasSameDirection = false;
            }


            if (!prevItemsHasSameDirection)
            {
                checkItem.IsDissabled = true;
            }

            // Id tells which link leads back to the item just visited, so the walk continues
            // outward; if neither link does, it stops.
            if (checkItem.PrevItem?.Id == nextItem.Id)
            {
                CheckNeighborMergeItem(checkItem.NextItem, checkItem, prevItemsHasSameDirection);
            }
            else if (checkItem.NextItem?.Id == nextItem.Id)
            {
                CheckNeighborMergeItem(checkItem.PrevItem, checkItem, prevItemsHasSameDirection);
            }
        }

        #endregion Private Methods
    }
}
