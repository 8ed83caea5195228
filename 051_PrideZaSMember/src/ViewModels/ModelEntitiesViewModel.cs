/*
 * Builds and maintains the tree shown for a sub-structure: top-level groups for members, related
 * members, loads, connection points and either connection checks or bending diagrams, filled from
 * the Redux store state. The constructor subscribes to the store, and each distinct state runs
 * OnStateChanged, which rebuilds the top level for the material profile and then fills each
 * group's children. User actions in the tree (context menu, copy, delete, adding members or
 * connection points, toggling an operation, selecting a node) never edit the tree directly; they
 * dispatch store actions, and the new state comes back through the same subscription.
 */
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using PrideZa.Structure;
using PrideZa.SMember.Commands;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Selectors;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;

namespace PrideZa.SMember.ViewModels
{
	internal sealed class ModelEntitiesViewModel : ReduxViewModelBase
	{
		/// <summary>
		/// Pairs a tree model with an on/off flag; the constructor writes the field directly, so
		/// the initial value never runs OnChanged, while later changes through IsActive pass
		/// OnChanged to SetProperty as its callback.
		/// </summary>
		internal class ModelWithActivity : GALVENO.UI.Common.Mvvm.ViewModelBase
		{
			private bool active;

			public bool IsActive
			{
				get
				{
					return active;
				}
				set
				{
					SetProperty<bool>(ref active, value, OnChanged, "IsActive");
				}
			}

			public object Model { get; }

			public ModelWithActivity(bool active, object model)
				: base(null)
			{
				this.active = active;
				Model = model;
			}

			protected virtual void OnChanged()
			{
			}
		}

		/// <summary>
		/// Ties the activity flag of one connection command to the design member that owns it, so a
		/// toggle can be turned into a store action for that member.
		/// </summary>
		internal sealed class Operation : ModelWithActivity
		{
			private readonly int designMemberId;

			private readonly Action<bool, ConnectionCmdData, int> onChanged;

			public Operation(bool active, ConnectionCmdData model, int designMemberId, Action<bool, ConnectionCmdData, int> onChanged)
				: base(active, model)
			{
				this.designMemberId = designMemberId;
				this.onChanged = onChanged;
			}

			/// <summary>
			/// Model is passed as ConnectionCmdData because the constructor only accepts that type.
			/// </summary>
			protected override void OnChanged()
			{
				onChanged(IsActive, Model as ConnectionCmdData, designMemberId);
			}
		}

		private static readonly IIdeaLogger ideaLogger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The current* fields keep the sequences used for the last tree build; SetItems compares
		/// against them by reference to decide whether a group must be replaced.
		/// </summary>
		private IEnumerable<IConnectionPoint> currentConnectionPoints;

		private IEnumerable<IStructureLoadCase> currentLoadCases;

		private IEnumerable<IDesignMemberOperations> currentOperations;

		private IEnumerable<IDesignMemberInSubStructure> currentRealDesignMembers;

		private IEnumerable<IDesignMemberInSubStructure> currentTheoreticalDesignMembers;

		private IEnumerable<IReinforcementGroup> currentReinforcementGroup;

		private object selectedItem;

		public ObservableCollection<HierarchicalItem> Items { get; } = new ObservableCollection<HierarchicalItem>();

		public ICommand AddRelatedMemberContCommand { get; }

		public ICommand AddRelatedMemberEndedCommand { get; }

		public ICommand AddRelativeConnectionPointCommand { get; }

		public ICommand ContextMenuCommand { get; }

		public ICommand CopyCommand { get; }

		public ICommand DeleteCommand { get; }

		public object SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				SetProperty(ref selectedItem, value, OnSelectedItemChanged);
			}
		}

		public ModelEntitiesViewModel(IStore<SMemberState> store, IDialogService ds) : base(store, ds)
		{
			((IObservable<SMemberState>)store).DistinctUntilChanged((SMemberState state) => new
			{
				State = state,
				SelectedItem = state.SelectedItem(),
				Model = state.Input()?.SubStructure(),
				MaterialType = state.Profile()
			}).Subscribe(OnStateChanged);
			// Both related-member commands dispatch the same action with a fixed X-axis vector and
			// differ only in isCont.
			AddRelatedMemberEndedCommand = new DelegateCommand<IConnectionPoint>(delegate(IConnectionPoint cp)
			{
				store.Dispatch(new AddRelatedMemberAction(cp, isCont: false, new Vector3D(1.0, 0.0, 0.0)));
			});
			AddRelatedMemberContCommand = new DelegateCommand<IConnectionPoint>(delegate(IConnectionPoint cp)
			{
				store.Dispatch(new AddRelatedMemberAction(cp, isCont: true, new Vector3D(1.0, 0.0, 0.0)));
			});
			AddRelativeConnectionPointCommand = new DelegateCommand<IDesignMemberInSubStructure>(delegate(IDesignMemberInSubStructure dm)
			{
				store.Dispatch(new AddConnectionPointAction(dm));
			});
			ContextMenuCommand = new DelegateCommand<HierarchicalItem>(OnContextMenu);
			CopyCommand = new DelegateCommand<object>(OnCopy, CanCopy);
			DeleteCommand = new DelegateCommand<object>(OnDelete, CanDelete);
		}

		/// <summary>
		/// Looks the id up first among the design members and then among the related ones; if
		/// neither holds it, the name is an empty string.
		/// </summary>
		private static string GetDesignMemberName(int designMemberId, ISubStructureGeometry geometry)
		{
			if (!geometry.TryGetDesignMember(designMemberId, out IDesignMemberInSubStructure dm) && !geometry.TryGetRelatedDesignMember(designMemberId, out dm))
			{
				return string.Empty;
			}
			return dm.DesignMemberType().LocalizeEx();
		}

		/// <summary>
		/// Any type other than eRealMember yields the related members. A null sub-structure gives
		/// null, which SetItems treats as leaving that group as InitializeFirstLevel built it.
		/// </summary>
		private static IEnumerable<IDesignMemberInSubStructure> GetDesignMembers(ISubStructure subStructure, ConnectedMemberType type)
		{
			if (type != ConnectedMemberType.eRealMember)
			{
				if (subStructure != null)
				{
					return subStructure.Geometry().GetRelatedDesignMembers();
				}
				return null;
			}
			if (subStructure != null)
			{
				return subStructure.Geometry().GetDesignMembers();
			}
			return null;
		}

		private static int GetFirstDesignMemberId(ISubStructure subStructure)
		{
			// Falls back to id 1 when there are no design members.
			return subStructure.Geometry().GetDesignMembers().FirstOrDefault()?.Id ?? 1;
		}

		/// <summary>
		/// Copy and delete are only enabled for load cases; OnCopy additionally acts only on an
		/// IStructureLoadCase.
		/// </summary>
		private bool CanCopy(object arg)
		{
			return arg is ILoadCase;
		}

		private bool CanDelete(object arg)
		{
			return arg is ILoadCase;
		}

		private IEnumerable<IStructureLoadCase> GetLoadCases(ISubStructure subStructure)
		{
			if (subStructure == null)
			{
				return null;
			}
			return subStructure.GetLoadEffects();
		}

		/// <summary>
		/// With more than one design member, each operations entry becomes its own named group
		/// whose ItemId is the member id. Otherwise the first entry's operations are placed
		/// directly under the group, or null if there are no entries. The Select is deferred, so
		/// names are looked up when the tree enumerates it.
		/// </summary>
		private IEnumerable GetOperations(IEnumerable<IDesignMemberOperations> designMemberOperations, ISubStructureGeometry geometry)
		{
			if (designMemberOperations == null || geometry == null)
			{
				return null;
			}
			if (geometry.GetDesignMembers().Count() > 1)
			{
				return designMemberOperations.Select(delegate(IDesignMemberOperations item)
				{
					HierarchicalItem hierarchicalItem = GetDesignMemberName(item.Id, geometry).Item(item.Operations, HierarchicalItem.EntityType.Operations);
					hierarchicalItem.ItemId = item.Id;
					return hierarchicalItem;
				});
			}
			return designMemberOperations.FirstOrDefault()?.Operations;
		}

		/// <summary>
		/// Dispatches an action according to which top-level group the menu was opened on; the
		/// Connections group has no action here.
		/// </summary>
		private void OnContextMenu(HierarchicalItem item)
		{
			SMemberState state = base.store.GetState();
			switch (item.Id)
			{
			case HierarchicalItem.EntityType.Operations:
			{
				// A positive ItemId marks a per-member group from GetOperations; the flat
				// single-member layout leaves it at 0, so the first design member is used instead.
				int designMemberId = ((item.ItemId > 0) ? item.ItemId : GetFirstDesignMemberId(state.Input().SubStructure()));
				IDesignMemberOperations designMemberOperations = state.DesignMemberOperations(designMemberId);
				if (designMemberOperations == null)
				{
					// A member with no stored operations still gets an empty entry carrying its
					// id, so the dialog always receives a model and the result can be tied to that
					// member.
					designMemberOperations = new DesignMemberOperations();
					((DesignMemberOperations)designMemberOperations).Id = designMemberId;
				}
				IDesignMemberOperations dmo = designMemberOperations;
				dialogService?.ShowDialog("AddConnectionDialog", new DialogParameters
				{
					{"Model", dmo},
					{"DisplayMode", state.ApplicationResources().DisplayMode()},
					{
						"ItemGroupId",
						designMemberId
					}
				}, delegate(IDialogResult result)
				{
					// Only OK adds the connection; any other result dispatches nothing.
					if (result.Result == ButtonResult.OK)
					{
						ConnectionCmdData value = result.Parameters.GetValue<ConnectionCmdData>("ConnectionCmdDataResult");
						base.store.Dispatch(new AddConnectionAction(dmo.Id, value));
					}
				});
				break;
			}
			case HierarchicalItem.EntityType.Loads:
			{
				AddLoadCaseAction action = state.Input().CreateLoadCaseAction(state.ApplicationResources().LoadCaseResources(), new ProjectTree());
				// Creating and selecting the new load case go out in one dispatch, so the tree and
				// the selection update together.
				base.store.Dispatch(action.SetSelected(SelectedExtensions.New(action.LoadCase.Id, SelectedItemType.BaseLoad)));
				break;
			}
			case HierarchicalItem.EntityType.Reinforcement:
			{
				int itemGroupId = ((item.ItemId > 0) ? item.ItemId : GetFirstDesignMemberId(state.Input().SubStructure()));
				// Searches the design members first and the related members second for the id;
				// when neither matches, no dialog action is dispatched.
				IDesignMemberInSubStructure designMemberInSubStructure = state.Input()?.SubStructure().Geometry().GetDesignMembers().FirstOrDefault((IDesignMemberInSubStructure member) => member.Id == itemGroupId) ?? state.Input()?.SubStructure().Geometry().GetRelatedDesignMembers().FirstOrDefault((IDesignMemberInSubStructure member) => member.Id == itemGroupId);
				if (designMemberInSubStructure != null)
				{
					base.store.Dispatch(new BenderDialogAction(designMemberInSubStructure, default(FloatPointExtension), default(FloatPointExtension)));
				}
				break;
			}
			case HierarchicalItem.EntityType.Connections:
				break;
			}
		}

		/// <summary>
		/// The copy is selected as part of the same dispatch, like a newly created load case.
		/// </summary>
		private void OnCopy(object arg)
		{
			if (arg is IStructureLoadCase loadCase)
			{
				SMemberState state = base.store.GetState();
				CopyLoadCaseAction action = loadCase.CopyLoadCaseAction(state.ApplicationResources().LoadCaseResources(), new ProjectTree());
				base.store.Dispatch(action.SetSelected(SelectedExtensions.New(action.LoadCase.Id, SelectedItemType.BaseLoad)));
			}
		}

		private void OnDelete(object arg)
		{
			if (arg is ILoadCase loadCase)
			{
				SMemberState state = base.store.GetState();
				base.store.Dispatch(loadCase.DeleteLoadCaseAction(state.ApplicationResources().LoadCaseResources(), new ProjectTree()));
			}
		}

		/// <summary>
		/// A shallow copy is changed and dispatched instead of the model held in the tree, so the
		/// modification reaches the state only through ModifyConnectionAction.
		/// </summary>
		private void OnOperationActivityChanged(bool active, ConnectionCmdData model, int designMemberId)
		{
			ConnectionCmdData modelCopy = ModelItemHelper.CreateShallowCopy(model);
			modelCopy.RefreshData(active);
			base.store.Dispatch(new ModifyConnectionAction(designMemberId, modelCopy));
		}

		/// <summary>
		/// Turns a selection made in the tree into a store selection. A null selection dispatches
		/// nothing, so the store keeps its previous selection.
		/// </summary>
		private void OnSelectedItemChanged()
		{
			SMemberState state = base.store.GetState();
			if (selectedItem == null)
			{
				return;
			}
			SelectedItem selected;
			// A per-member operations group is selected as an Operation with the member id, e.g.
			// ItemId 3 gives an Operation selection for member 3.
			if (selectedItem is HierarchicalItem { Id: HierarchicalItem.EntityType.Operations } hierarchicalItem && hierarchicalItem.ItemId > 0)
			{
				selected = SelectedExtensions.New(hierarchicalItem.ItemId, SelectedItemType.Operation);
			}
			else
			{
				// Wrapped models are unwrapped so the store resolves the model itself rather than
				// its wrapper.
				ModelWithActivity modelWithActivity = selectedItem as ModelWithActivity;
				selected = state.Select((modelWithActivity != null) ? modelWithActivity.Model : selectedItem);
			}
			// Items the store cannot map give type None and are not dispatched.
			if (selected.Type() != SelectedItemType.None)
			{
				base.store.Dispatch(selected.SetSelected());
			}
		}

		/// <summary>
		/// Runs on every distinct state. Order matters: the top level must be rebuilt first,
		/// because SetItems and the material-specific steps replace groups by finding their index
		/// among the freshly added items.
		/// </summary>
		private void OnStateChanged(SMemberState state)
		{
			try
			{
				ISubStructure subStructure = state.Input()?.SubStructure();
				InitializeFirstLevel(state.Profile());
				currentRealDesignMembers = SetItems(currentRealDesignMembers, GetDesignMembers(subStructure, ConnectedMemberType.eRealMember), "Beams", HierarchicalItem.EntityType.DesignMembers);
				currentTheoreticalDesignMembers = SetItems(currentTheoreticalDesignMembers, GetDesignMembers(subStructure, ConnectedMemberType.eUvt), "Related members", HierarchicalItem.EntityType.RelatedMembers);
				currentLoadCases = SetItems(currentLoadCases, GetLoadCases(subStructure), "Loads", HierarchicalItem.EntityType.Loads);
				currentConnectionPoints = SetItems(currentConnectionPoints, subStructure?.Geometry()?.GetConnectionPoints(), "Cross Section Node", HierarchicalItem.EntityType.Connections);
				// Pure steel fills the connection check group, concrete the bending diagram group;
				// InitializeFirstLevel has already left out the other one.
				if (state.Profile() == MaterialType.ePureSteel)
				{
					SetMemberOperations(state, subStructure);
				}
				if (state.Profile() == MaterialType.eConcrete)
				{
					SetReinforcedDesignMembers(state, subStructure);
				}
				// An Operation selection is mapped back to the per-member group whose ItemId
				// matches, found among the children of the fifth top-level item; any other
				// selection is used as the store holds it.
				object selection = ((state.SelectedItem()?.Type() ?? SelectedItemType.None) == SelectedItemType.Operation) ? Items[4].Items.OfType<HierarchicalItem>().FirstOrDefault((HierarchicalItem i) => i.ItemId == state.SelectedItem().ItemId()) : ((object)state.SelectedItem());
				// This SetProperty overload takes no callback, so restoring the selection from
				// state does not run OnSelectedItemChanged and dispatch it back.
				SetProperty(ref selectedItem, selection, nameof(SelectedItem));
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed so a failing build does not escape the
				// subscription callback.
				ideaLogger.LogThrown("Exception in show graphics method", ex);
			}
		}

		/// <summary>
		/// Adds one placeholder group per EntityType value in enum order, skipping Count and the
		/// group hidden for the profile; e.g. for concrete, Operations is left out and
		/// Reinforcement stays.
		/// </summary>
		private void InitializeFirstLevel(MaterialType profile)
		{
			Items.Clear();
			HierarchicalItem.EntityType[] array;
			switch (profile)
			{
			// Every profile other than concrete hides Reinforcement. Concrete hides Operations
			// instead.
			default:
				array = new HierarchicalItem.EntityType[1] { HierarchicalItem.EntityType.Reinforcement };
				break;
			case MaterialType.eConcrete:
				array = new HierarchicalItem.EntityType[1] { HierarchicalItem.EntityType.Operations };
				break;
			}
			foreach (HierarchicalItem.EntityType item in Enum.GetValues(typeof(HierarchicalItem.EntityType)).Cast<HierarchicalItem.EntityType>())
			{
				if (item != HierarchicalItem.EntityType.Count && !array.Contains(item))
				{
					Items.Add(item.Name());
				}
			}
		}

		/// <summary>
		/// Replaces the group for entity with one holding newItems when there was no previous
		/// sequence or the reference changed; the same reference leaves the group as it is. The
		/// returned value becomes the caller's new current sequence, and null newItems returns null
		/// without touching the tree.
		/// </summary>
		private IEnumerable<T> SetItems<T>(IEnumerable<T> currentItems, IEnumerable<T> newItems, string name, HierarchicalItem.EntityType entity)
		{
			if (newItems == null)
			{
				return null;
			}
			int index = Items.FirstIndexOf((HierarchicalItem e) => e.Id == entity);
			if (currentItems != null)
			{
				if (currentItems != newItems)
				{
					Items.Replace(index, name.Item(newItems, entity));
				}
			}
			else
			{
				Items.Replace(index, name.Item(newItems, entity));
			}
			return newItems;
		}

		/// <summary>
		/// Fills the connection check group. With more than one design member, each member lacking
		/// an operations entry gets an empty one, so every member has its own group; e.g. members
		/// 1, 2, 3 with operations only for 2 add entries for 1 and 3, and the groups appear
		/// ordered 1, 2, 3.
		/// </summary>
		private void SetMemberOperations(SMemberState state, ISubStructure subStructure)
		{
			// The list is extended in place below, so entries added here are part of what is
			// stored in currentOperations.
			IList<IDesignMemberOperations> operations = state.DesignMemberOperations(subStructure);
			if (subStructure != null && subStructure.Geometry()?.GetDesignMembers()?.HasMoreThanOneItem() == true)
			{
				foreach (IDesignMemberInSubStructure item in from dm in subStructure?.Geometry()?.GetDesignMembers()
					where !operations.Any((IDesignMemberOperations o) => o.Id == dm.Id)
					select dm)
				{
					operations.Add(new DesignMemberOperations
					{
						Id = item.Id
					});
				}
			}
			int index = Items.FirstIndexOf((HierarchicalItem e) => e.Id == HierarchicalItem.EntityType.Operations);
			Items.Replace(index, "Connection Check".Item(this.GetOperations(operations.OrderBy((IDesignMemberOperations o) => o.Id), subStructure?.Geometry()), HierarchicalItem.EntityType.Operations));
			currentOperations = operations.ToArray();
		}

		/// <summary>
		/// Builds one bending diagram item per pair of member and reinforced member whose ids
		/// match, each holding that member's single bar groups followed by its stirrup groups.
		/// </summary>
		private void SetReinforcedDesignMembers(SMemberState state, ISubStructure subStructure)
		{
			IList<IReinforcedDesignMember> reinforcedMembers = state.ReinforcedDesignMembers();
			List<HierarchicalItem> reinforcementItems = new List<HierarchicalItem>();
			List<IReinforcementGroup> reinforcementGroups = new List<IReinforcementGroup>();
			IList<IDesignMemberInSubStructure> designMembers = subStructure?.Geometry()?.GetDesignMembers();
			IList<IDesignMemberInSubStructure> relatedDesignMembers = subStructure?.Geometry()?.GetRelatedDesignMembers();
			// For BIM-to-connections models only the design members are matched, without the
			// related ones.
			bool isBimToConnections = state.Input().StructureModelType() == StructureModelType.eBimToConnections;
			// Both member lists must be present, even in the BIM-to-connections case, or the group
			// is left empty.
			if (designMembers != null && relatedDesignMembers != null)
			{
				IEnumerable<IDesignMemberInSubStructure> members = designMembers.Concat(relatedDesignMembers);
				if (isBimToConnections)
				{
					members = designMembers;
				}
				if (members != null)
				{
					foreach (IDesignMemberInSubStructure member in members)
					{
						foreach (IReinforcedDesignMember reinforcedMember in reinforcedMembers)
						{
							// Members are matched by their design member type id, not by their own
							// id.
							if (member.DesignMemberType().Id != reinforcedMember.DesignMember.Id)
							{
								continue;
							}
							List<IReinforcementGroup> unitedGroup = new List<IReinforcementGroup>();
							foreach (KeyValuePair<int, IRebarSingleGroup> singleGroup in reinforcedMember.RebarSingle)
							{
								// Each group is converted to the reinforcement model type of the
								// matched member before it is shown.
								singleGroup.Value.ConvertToReinforcementModelType(member.DesignMemberType().Id);
								unitedGroup.Add(singleGroup.Value);
							}
							foreach (KeyValuePair<int, IRebarStirrupGroup> stirrupGroup in reinforcedMember.StirrupRebarRows)
							{
								stirrupGroup.Value.ConvertToReinforcementModelType(member.DesignMemberType().Id);
								unitedGroup.Add(stirrupGroup.Value);
							}
							HierarchicalItem hierarchicalItem = member.DesignMemberType().LocalizeEx().Item(unitedGroup, HierarchicalItem.EntityType.Reinforcement);
							// The item's ItemId carries the design member type id.
							hierarchicalItem.ItemId = member.DesignMemberType().Id;
							reinforcementGroups.AddRange(unitedGroup);
							reinforcementItems.Add(hierarchicalItem);
						}
					}
				}
			}
			int index = Items.FirstIndexOf((HierarchicalItem e) => e.Id == HierarchicalItem.EntityType.Reinforcement);
			// The group is always replaced, even with no items, so switching material or losing
			// members clears earlier diagrams.
			Items.Replace(index, "Bending Diagram".Item(reinforcementItems, HierarchicalItem.EntityType.Reinforcement));
			currentReinforcementGroup = reinforcementGroups;
		}
	}
}
