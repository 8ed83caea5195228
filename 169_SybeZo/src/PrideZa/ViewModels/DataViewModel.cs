/*
 * Keeps SelectedItem, a ProjectItem wrapper, in line with the store's current selection. Store
 * updates that change the selection or the plugin data build a new wrapper from module data.
 * Change events from the connection and member modules refetch the data with the flag set to true
 * and push it into the existing wrapper. That happens only when the module's current object has
 * the selected item's Guid.
 */
using System;
using System.Reactive.Subjects;
using PrideZa.AppAutomation;
using PrideZa.Store.States;
using PrideZa.Store.Model;
using Redux;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using System.Reactive.Linq;
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.ViewModels
{
    public class DataViewModel : ReduxViewModelBase<State>
    {
        private ProjectItem selectedItem;
        private readonly IModuleService moduleService;

        public DataViewModel(IStore<State> store, IModuleService moduleService) : base(store, null)
        {
	        this.moduleService = moduleService;

            // The anonymous type compares by its members' values, so a state change that leaves
            // both the selection and the plugin data equal does not rebuild the wrapper.
            store.DistinctUntilChanged(s => new { s.SelectedItem, s.PluginData })
                .Subscribe(OnStateChanged);

            // Connection module
            var connControlService = moduleService.GetModule(ModuleIds.Connection) as IConnectionModule;
            connControlService.ConnResultsChanged += (_, __) =>
            {
                var connstate = store.GetState();
                if (connstate.SelectedItem?.Type == SelectedItemType.ConnectionPoint)
                {
                    IConnectionPoint connectionPoint = connControlService.CurrentConnectionPoint;
                    // The Guid check stops results for a different connection point from replacing
                    // the data shown for the selected one.
                    if (connectionPoint.Guid == connstate.SelectedItem.Guid)
                    {
                        object dataInvalidation = moduleService.GetItemData(
                            connstate.Plugin,
                            connectionPoint,
                            true);

                        SelectedItem?.SetData(dataInvalidation, true);
                    }
                }
            };

			// Member module
			var memberControlService = moduleService.GetModule(ModuleIds.Member) as IMemberModule;
			// This handler follows the same pattern as the connection handler, but for
			// substructures and the member module's current substructure.
			memberControlService.ModuleChanged += (_, __) =>
			{
				var memstate = store.GetState();
				if (memstate.SelectedItem?.Type == SelectedItemType.SubStructure)
				{
					ISubStructure subStructure = memberControlService.CurrentSubStructure;
					if (subStructure.Guid == memstate.SelectedItem.Guid)
					{
						object dataInvalidation = moduleService.GetItemData(
							memstate.Plugin,
							subStructure,
							true);

						SelectedItem?.SetData(dataInvalidation, true);
					}
				}
			};
		}

        public ProjectItem SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }

        private void OnStateChanged(State obj)
        {
            // When there is no plugin or no selection, the previous SelectedItem is kept rather
            // than cleared.
            if (obj.Plugin == null || obj.SelectedItem == null)
                return;

            IModelItem pluginData = null;

            switch (obj.SelectedItem.Type)
            {
                // Only an explicit None selection clears the wrapper.
                case SelectedItemType.None:
                    SelectedItem = null;
                    return;
                case SelectedItemType.ConnectionPoint:
                    pluginData = obj.PluginData.GetContainer<IConnectionPoint>().GetItem(obj.SelectedItem.Guid);
                    break;
                case SelectedItemType.SubStructure:
                    pluginData = obj.PluginData.GetContainer<ISubStructure>().GetItem(obj.SelectedItem.Guid);
                    break;
                // For other types pluginData stays null and is still passed to GetItemData and
                // ProjectItem.
                default:
                    break;
            }

			object data = moduleService.GetItemData(
				obj.Plugin,
				pluginData,
				false);

            ProjectItem projectItem = new ProjectItem(pluginData);
            projectItem.SetData(data, false);

			SelectedItem = projectItem;
        }
    }
}
