/*
 * Backs an operation member group node: its command opens an operation dialog for the selected
 * design member and dispatches the returned command data to the Redux store, while a store
 * subscription keeps Name in step with the selected member. The command reads the current state
 * each time it runs, not state cached at construction.
 */
using CI.ProjectData;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using PrideZa.SMember.ViewModels.Dock;
using PrideZa.SettingsStore;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;

namespace PrideZa.SMember.ViewModels.Structure
{
	public class OperationMemberGroupViewModel : ReduxViewModelBase
	{
		public ICommand AddOperationCommand { get; }

		public string Name { get; set; }

		public OperationMemberGroupViewModel(IStore<SMemberState> store, IDialogService ds)
			: base(store, ds)
		{
			AddOperationCommand = new DelegateCommand(delegate
			{
				SMemberState state = store.GetState();
				// The selected item's Id is used as the design member id for looking up its
				// operations.
				int id = state.GetAppStateNotPersistent().GetSelectedItem().Id;
				IDesignMemberOperations dmo = state.GetDesignMemberOperations(id);
				// When the state holds no operations for this member, a new set tied to the id is
				// created; it reaches the store only through the dispatch below.
				if (dmo == null)
				{
					dmo = new DesignMemberOperations();
					dmo.DesignMemberId = id;
				}
				// With no dialog service nothing opens and nothing is dispatched.
				dialogService?.ShowEx("OperationDialogView", new DialogParameters
				{
					{ "operation", dmo },
					{ "SMemberState", state },
					{ "mirrored", id }
				}, delegate(IDialogResult result)
				{
					// Only OK dispatches; any other result leaves the store unchanged.
					if (result.Result == ButtonResult.OK)
					{
						ConnectionCmdData connectionCmdData = result.Parameters.GetValue<ConnectionCmdData>("ConOperation");
						store.Dispatch(new AddCommandAction(dmo, connectionCmdData));
					}
				});
			});
			SubscribeStoreChanges();
		}

		protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			// DistinctUntilChanged re-runs the handler only when the selected item changes, not on
			// every state update.
			return store.DistinctUntilChanged((SMemberState s) => s.GetAppStateNotPersistent()?.GetSelectedItem()).Subscribe(delegate(SMemberState s)
			{
				SelectedItem selectedItem = s.GetAppStateNotPersistent().GetSelectedItem();
				// For other item types Name keeps its previous value, though a change is still
				// raised.
				if (selectedItem != null && selectedItem.Type == SelectedItemType.OperationMemberGroup)
				{
					ISubStructure subStructure = s.GetInputModel()?.GetSubStructure();
					IDesignMemberInSubStructure cont;
					if (subStructure is ISubStructureGeometry subStructureGeo && subStructureGeo.FindDesignMemberWithId(s.GetAppStateNotPersistent().GetSelectedItem().Id, out cont))
					{
						Name = cont.DesignMember.Name;
					}
					else
					{
						// Empty when the substructure is not a geometry substructure or has no
						// design member with the selected id.
						Name = string.Empty;
					}
				}
				// Name is a plain auto-property, so the view learns of the new value only through
				// this notification.
				RaisePropertyChanged(nameof(Name));
			});
		}
	}
}
