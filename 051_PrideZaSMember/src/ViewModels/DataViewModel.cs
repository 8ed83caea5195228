/*
 * Keeps the data panel's SelectedItem in step with the store. Each notified state is turned into
 * either a placeholder item for a Cbfem selection or the model item found by the selectors. Any
 * failure is logged, and the previous item is left in place.
 */
using System;
using System.Reactive.Linq;
using Prism.Mvvm;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.Codes;
using SyneLin.Connections.Model.Tools;
using SyneLin.IdeaProject;
using PrideZa.Diagnostics;
using PrideZa.SMember;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Selectors;
using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMember.ViewModels
{
    internal sealed class DataViewModel : ReduxViewModelBase
    {
        private object modelItem;
        /// <summary>
        /// Errors are written to the logger context named by the performance log key.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = LogManager.ForContext(Themes.PerformanceLogKey);

        public DataViewModel(IStore<SMemberState> store)
        {
            // The key holds the whole state as well as its selected item, so changes pass this
            // filter whenever the state itself compares unequal, not only on a new selection.
            store
                .DistinctUntilChanged(
                    state => new
                    {
                        State = state,
                        SelectedItem = state.AppStateNotPersistent?.SelectedItem
                    })
                .Subscribe(OnSelectedItemChanged);
        }

        public object SelectedItem
        {
            get => modelItem;
            set => SetProperty(ref modelItem, value);
        }

        private void OnSelectedItemChanged(SMemberState state)
        {
            try
            {
                var selectedItem = state.AppStateNotPersistent?.SelectedItem;
                // A null AppStateNotPersistent or selection does not match here and is handed to
                // GetModelItem.
                if (selectedItem?.Type == SelectedItemType.Cbfem)
                {
                    // A Cbfem selection gets an unnamed, childless Operations item whose GroupId
                    // carries the selected item's Id.
                    SelectedItem = new HierarchicalItem(
                        string.Empty,
                        null,
                        HierarchicalItem.EntityType.Operations)
                    {
                        GroupId = state.AppStateNotPersistent.SelectedItem.Id
                    };
                    return;
                }

                SelectedItem = SelectedItemSelectors.GetModelItem(state);
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Failed to update the selected item", exc, null);
            }
        }
    }
}
