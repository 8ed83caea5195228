/*
 * Lists a project's connection points and substructures from a Redux store as two groups,
 * connections and members, and exposes commands to calculate, delete, reset, open, synchronize,
 * configure, merge and disconnect them. Two store subscriptions drive the view: one rebuilds Items
 * when the active project or container storage changes, and one mirrors the store's selection into
 * SelectedItems. Setting SelectedItems from the view dispatches a selection change back to the
 * store. Most changing commands first ask the dialog service to close the connection and member
 * module windows and stop if that fails. They then dispatch chained action sequences, often ending
 * with a save action. Merge, disconnect and finish run configuration wizards inside undoable
 * transactions on the active project's structural model.
 */
using AnalysisModel;
using GALVENO;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using CI.Units;
using SyneLin;
using SyneLin.Controls;
using SyneLin.Wizard;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Checkbot.Helpers;
using PrideZa.Configurator.ViewModels;
using PrideZa.Diagnostics;
using PrideZa.Resources;
using PrideZa.Services;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.SettingsUI;
using PrideZa.Store.Actions;
using PrideZa.Store.Helpers;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// ReduxViewModelBase
	/// </summary>
	public class ModelEntitiesViewModel : ReduxViewModelBase<State>
	{
		/// <summary>
		/// The check bot configurator logger
		/// </summary>
		private static readonly IIdeaLogger checkBotConfiguratorLogger = LoggerFactory.CreateLogger($"CheckbotConfigurator");

		/// <summary>
		/// The idea logger
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = LoggerFactory.CreateLogger($"Checkbot");

		private readonly IConnHiddenCalcService _connHiddenCalcService;
		private readonly IModuleService _moduleService;
		private readonly IBimService bimService;
		private readonly IProjectService projectService;
		private readonly IStructuralModelService structuralModelService;

		private bool isBimConnected = default;
		private readonly IConnProjectCreator conProjectCreator;
		private bool isCadProject = default;
		private bool isFeaProject = default;
		/// <summary>
		/// Connection and member groups shown in the tree; null when there is no active project or
		/// container storage, and a group is left out when it has no items.
		/// </summary>
		private ObservableCollection<ProjectGroup> items = default;
		private ProjectLocationInfo locationInfo = default;
		private ProjectInfo projectInfo = default;
		private string projectName = default;
		/// <summary>
		/// Holds ProjectItem instances. OnSelectedItemChanged refills this same list in place,
		/// while the SelectedItems setter replaces it and pushes the new selection to the store.
		/// </summary>
		private List<object> selectedItems = default;
		/// <summary>
		/// Store subscriptions that ContentViewUnloaded disposes and sets to null, and that
		/// ContentViewLoaded recreates only when they are null, so a view that is loaded twice
		/// never holds two subscriptions.
		/// </summary>
		private IDisposable storeStateChangedHandle;
		private IDisposable storeSubscribeHandle;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelEntitiesViewModel"/> class.
		/// </summary>
		/// <param name="store">Store from Redux.</param>
		/// <param name="ds">Dialog service</param>
		/// <param name="bimService">Bim service</param>
		/// <param name="structuralModelService">structural model service</param>
		/// <param name="projectService"></param>
		/// <param name="moduleService"></param>
		/// <param name="connHiddenCalcService"></param>
		/// <param name="settingsEditor"></param>
		/// <param name="sharedSettingsFactory"></param>
		/// <param name="conProjectCreator"></param>
		public ModelEntitiesViewModel(IStore<State> store, IDialogService ds, IBimService bimService, IStructuralModelService structuralModelService, IProjectService projectService, IModuleService moduleService, IConnHiddenCalcService connHiddenCalcService, IAppSettingsEditor settingsEditor, ISharedSettingsFactory sharedSettingsFactory, IConnProjectCreator conProjectCreator)
			: base(store, ds)
		{
			_moduleService = moduleService;
			_connHiddenCalcService = connHiddenCalcService;

			selectedItems = new List<object>();
			this.bimService = bimService;
			this.structuralModelService = structuralModelService;
			this.projectService = projectService;
			this.conProjectCreator = conProjectCreator;

			// DistinctUntilChanged compares the anonymous objects by their property values, so
			// OnStateChanged runs only when ActiveProject or ContainerStorage differs from the
			// last emitted pair, and not on every dispatch.
			storeStateChangedHandle = store.DistinctUntilChanged(s => new { s.ActiveProject, s.ContainerStorage }).Subscribe(OnStateChanged);
			storeSubscribeHandle = store.DistinctUntilChanged(s => new { s.SelectedItem }).Subscribe(OnSelectedItemChanged);
			// The result of this subscription is not kept, so ContentViewUnloaded does not stop
			// it. It requeries command availability and copies InProgress into IsInProgress, which
			// several CanExecute predicates read.
			store.DistinctUntilChanged(s => new { s.InProgress }).Subscribe(s =>
			{
				OnPropertyChanged(nameof(IsCheckBotApp));
				CommandManager.InvalidateRequerySuggested();
				IsInProgress = s.InProgress;
			});

			// The module is cast with as, so the constructor requires it to implement
			// IConnectionModule; otherwise the event subscription below throws a
			// NullReferenceException.
			IConnectionModule connControlService = moduleService.GetModule(ModuleGuids.CHECK_CONNECTION) as IConnectionModule;
			// After the connection module's view is dispatched, the current connection's bounds
			// are refreshed, every member item is re-evaluated, and CalculateCommand is requeried.
			// Failures are only logged, so the code that raised the event does not see them.
			connControlService.ViewDispatched += (a, _) =>
			{
				try
				{
					ReinitializeProjectItem(connControlService.CurrentItem, SelectedItemType.Connection);
					ReinitializeSubstructures();
					CalculateCommand.RaiseCanExecuteChanged();
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("Refreshing the connection item failed", ex);
				}
			};

			IMemberModule memberControlService = moduleService.GetModule(ModuleGuids.CHECK_MEMBER) as IMemberModule;
			// Same refresh for the member module, limited to the current member item.
			memberControlService.ViewDispatched += (a, _) =>
			{
				try
				{
					ReinitializeProjectItem(memberControlService.CurrentItem, SelectedItemType.Member);
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("Refreshing the member item failed", ex);
				}
			};

			// The parameter picks a group type, and null means every group. Execution sends every
			// item of those groups to Calculate, members and unconfigured items included.
			// CanExecute needs the executor check to pass and at least one configured connection
			// point in those groups.
			CalculateAllCommand = new DelegateCommand<SelectedItemType?>(
				type => Calculate(GetItems(type).Select(i => i.BimItem)),
				type =>
				{
					if (!ServerInfo.IsExecutorAvailable(28))
					{
						return false;
					}

					return GetItems(type).Any(pi => pi.IsConfigured && pi.BimItem is IConnectionPoint);
				});
			// Execution takes its items from GetModelItems, but CanExecute judges SelectedItems.
			// The selection must start with a connection point, all selected items must be of the
			// same type as AreItemsOfSameType reports, and every selected item must be configured.
			CalculateCommand = new DelegateCommand<string>(
				p =>
				{
					IEnumerable<IModelItem> items = GetModelItems(p);
					Calculate(items);
				},
				p =>
				{
					if (!ServerInfo.IsExecutorAvailable(28))
					{
						return false;
					}

					// Non-ProjectItem entries in SelectedItems are ignored by OfType.
					ProjectItem[] items = SelectedItems.OfType<ProjectItem>().ToArray();

					IModelItem[] modelItems = items.Select(i => i.BimItem).ToArray();

					if (HasItems && modelItems.Length > 0 && modelItems[0] is IConnectionPoint && modelItems.AreItemsOfSameType())
					{
						return AllConfigured(items);
					}

					return false;
				}).ObservesProperty(() => SelectedItems);

			// Deletes every item of the chosen group type, or of all groups when the parameter is
			// null, once both module windows are closed; Delete then asks the user to confirm.
			DeleteAllCommand = new DelegateCommand<SelectedItemType?>(
					type =>
					{
						if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
						{
							ideaLogger.LogDebug("Command DeleteAllCommand: module windows can't be closed.");
							return;
						}
						Delete(GetItems(type).Select(i => i.BimItem));
					},
					type => HasItems);
			// Deletes either every listed item, for the parameter "picker", or the store's current
			// selection for any other parameter.
			DeleteCommand = new DelegateCommand<string>(
				p =>
				{
					if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
					{
						ideaLogger.LogDebug("Command DeleteCommand: module windows can't be closed.");
						return;
					}
					IEnumerable<IModelItem> items = GetModelItems(p);
					Delete(items);
				},
				p =>
				{
					// Null and every parameter other than "picker" (compared without case) need a
					// non-empty selection. For example, "Picker" needs only some listed item,
					// while "selection" needs SelectedItems.Count > 0.
					if (p == null || !p.Equals("picker", StringComparison.OrdinalIgnoreCase))
					{
						return SelectedItems.Count > 0;
					}

					return HasItems;
				})
				.ObservesProperty(() => SelectedItems);
			// Hands the single selected item to the module that matches its type by setting that
			// module's AttachedInputParam. Unconfigured items, and items whose other module window
			// cannot be closed, are left unopened without a message.
			OpenCommand = new DelegateCommand(
					() =>
					{
						try
						{
							ideaLogger.LogTrace("Command OpenCommand");
							State state = store.GetState();
							ProjectItem item = SelectedItems.FirstOrDefault() as ProjectItem;
							if (item is null)
							{
								ideaLogger.LogDebug($"Command OpenCommand: Can't find primary project item.");
								return;
							}

							// Open module for a configured connection
							if (item.BimItem is IConnectionPoint cp && ds.CloseModuleWindows(new IModule[] { memberControlService }) && cp.IsConfigured())
							{
								// Reached only when the item is a connection point, the member
								// module window closed, and the point is configured, because &&
								// stops at the first false test. If closing fails, the second test
								// below does not match a connection point either.
								ModuleStartParam<IConnectionPoint> conParam = new ModuleStartParam<IConnectionPoint>
								{
									Project = state.ActiveProject,
									BimItem = cp,
									Parameter = true
								};
								connControlService.AttachedInputParam = conParam;
								ideaLogger.LogDebug(string.Concat(cp.ToString(), " - launching ", connControlService.Name, "."));
								return;
							}

							// Open module for a configured member
							if (item.BimItem is ISubStructure ss && ds.CloseModuleWindows(new IModule[] { connControlService }) && ss.IsConfigured())
							{
								// Pending project changes are dispatched as a save action before
								// the member module receives the project.
								if (projectService.HasUnsavedChanges)
								{
									_ = store.Dispatch(projectService.GetSaveAction(state.ActiveProject));
								}

								ModuleStartParam<ISubStructure> param = new ModuleStartParam<ISubStructure>
								{
									Project = state.ActiveProject,
									BimItem = ss
								};
								memberControlService.AttachedInputParam = param;
								ideaLogger.LogDebug(string.Concat(ss.ToString(), " - launching ", memberControlService.Name, "."));
							}
						}
						catch (FileNotFoundException fnfe)
						{
							ideaLogger.LogError("Command OpenCommand failed", fnfe);
							dialogService.ShowError(string.Format(SR.FileNotFound, fnfe.FileName));
						}
						catch (Exception exc)
						{
							ideaLogger.LogError("Command OpenCommand failed", exc);
							dialogService.ShowError(string.Format(SR.OperationFailed, exc.Message));
						}
					},
					() => HasItems && SelectedItems.Count == 1)
					.ObservesProperty(() => SelectedItems);
			// Enabled only while no process runs and at least one item of the chosen groups is
			// configured.
			ResetAllCommand = new DelegateCommand<SelectedItemType?>(
					type =>
					{
						if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
						{
							ideaLogger.LogDebug("Command ResetAllCommand: module windows can't be closed.");
							return;
						}
						Reset(GetItems(type).Select(i => i.BimItem));
					},
					type => !IsInProgress && GetItems(type).Any(pi => pi.IsConfigured));
			// Resets the items GetModelItems returns for the parameter, after both module windows
			// are closed.
			ResetCommand = new DelegateCommand<string>(
					p =>
					{
						if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
						{
							ideaLogger.LogDebug("Command ResetCommand: module windows can't be closed.");
							return;
						}
						IEnumerable<IModelItem> items = GetModelItems(p);
						Reset(items);
					},
					p => HasItems && SelectedItems.Count != 0 && !IsInProgress)
					.ObservesProperty(() => SelectedItems);
			// Assigning through the property setter raises OnChanged, so selecting all items here
			// is also dispatched to the store.
			SelectAllCommand = new DelegateCommand<SelectedItemType?>(
					type => SelectedItems = GetItems(type).OfType<object>().ToList());
			// Synchronizes the project with its source model: it saves pending changes, builds a
			// synchronize action, and dispatches it only when it reports changes.
			SynchronizeCommand = new DelegateCommand<string>(
					p =>
					{
						try
						{
							ideaLogger.LogTrace("CheckBot.CommandModelItem.Synch");
							if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
							{
								ideaLogger.LogDebug("Command SynchronizeCommand: module windows can't be closed.");
								return;
							}
							MessageLog.Clear();
							State state = store.GetState();
							if (projectService.HasUnsavedChanges)
							{
								_ = store.Dispatch(projectService.GetSaveAction(state.ActiveProject));
							}

							// Stays null unless IsCommandForSelection is true, which happens only
							// for the parameter "all" in any case; every other parameter reaches
							// GetSynchronizeAction with null.
							ImmutableList<SelectedItem> items = null;

							if (IsCommandForSelection(p))
							{
								ideaLogger.LogDebug($"Synchronize selection");
								if (state.SelectedItem != null)
								{
									items = state.SelectedItem.Where(x => typeof(IConnectionPoint).IsAssignableFrom(x.SelectedItemType) || typeof(ISubStructure).IsAssignableFrom(x.SelectedItemType)).ToImmutableList();
								}
								else
								{
									ideaLogger.LogWarning($"state.SelectedItem is null");
									items = ImmutableList<SelectedItem>.Empty;
								}
							}

							// An empty filtered list is turned back into null. For example, "all"
							// with only design members selected leaves no items, and so passes
							// null just as any other parameter does.
							if (items != null)
							{
								items = items.Where(x => typeof(IConnectionPoint).IsAssignableFrom(x.SelectedItemType) || typeof(ISubStructure).IsAssignableFrom(x.SelectedItemType)).ToImmutableList();
								if (items.Count == 0)
								{
									items = null;
								}
							}

							SynchronizeAction synchronizeAction = bimService.GetSynchronizeAction(projectService, state.ActiveProject, items);
							if (synchronizeAction.HasChanges)
							{
								// Sequence: the synchronization itself; then, if the store had a
								// selection when the command started, that selection applied again
								// against the new container storage; then a save of the project.
								_ = store.Dispatch(synchronizeAction
									.AsSequence()
									.AsCondition(
										() => state.SelectedItem != null,
										() => SelectionHelper.ChangeSelection(state.SelectedItem.ToImmutableList(), bimService, synchronizeAction.ContainerStorage))
									.AsSequenceWith(projectService.GetSaveAction(state.ActiveProject)));
							}
						}
						catch (IdeaException ie)
						{
							dialogService.ShowWarning(ie.Message);
							ideaLogger.LogDebug(string.Concat("Command CommandModelItem.Synch failed: ", ie.Message, "."));
						}
						catch (Exception exc)
						{
							ideaLogger.LogError("Command CommandModelItem.Synch failed", exc);
							// Only the first 100 characters of the message are shown. A
							// 250-character message is cut to 100, and a 40-character one is shown
							// whole.
							dialogService.ShowError(string.Concat(SR.SynchronizationFailed, ": ", exc.Message.Substring(0, Math.Min(100, exc.Message.Length))), null, _ => { });
						}
					},
					p =>
					{
						// Disabled when the executor check fails, when the parameter is "all" but
						// nothing is selected, when no items are listed, or while the store
						// reports a process in progress.
						State state = store.GetState();
						if (!ServerInfo.IsExecutorAvailable(28))
						{
							return false;
						}

						if (IsCommandForSelection(p) && SelectedItems.Count == 0)
						{
							return false;
						}

						return HasItems && !state.InProgress;
					})
					.ObservesProperty(() => SelectedItems);
			// Opens the project settings editor for the active project's code type, always in
			// metric units and with a steel flag taken from the project's material type. Accepted
			// edits are dispatched to the store, and failures are logged and rethrown.
			ProjectSettingsCommand = new DelegateCommand(() =>
			{
				try
				{
					ideaLogger.LogTrace("Command ProjectSettingsCommand");
					State state = store.GetState();
					bool isSteel = state.ProjectSettings.MaterialType == MaterialType.Steel;
					IAppSettings settings = sharedSettingsFactory.GetAppSettings(SettingsHelper.GetSettingsKey(state.ActiveProject.ProjectInfo.CodeType), EUnitSystem.Metric, isSteel, TitleHelper.GetProjectSettingsTitle(state.ActiveProject.Name));
					ideaLogger.LogDebug("Project settings command invoked");
					// Edit returning true means the user accepted the dialog; on cancel nothing is
					// dispatched.
					if (settingsEditor.Edit(settings))
					{
						ideaLogger.LogDebug("Project settings changed");
						_ = store.Dispatch(SelectionHelper.ChangeProjectSettings(settings));
					}
					else
					{
						ideaLogger.LogDebug("Project settings cancel operation");
					}
				}
				catch (Exception exc)
				{
					ideaLogger.LogError("Command ProjectSettingsCommand failed", exc);
					throw;
				}
			});
			// Merges collinear design members. The first selected design member and the collinear
			// members found for it are listed in a merge dialog. The checked entries are validated
			// against the substructures, and the connection points between them are updated by
			// wizards and then removed. Finally the selection moves to the first checked member.
			MergeMembersCommand = new DelegateCommand(() =>
			{
				try
				{
					ideaLogger.LogTrace("CheckBot.CommandModelItem.MergeMembers");
					if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
					{
						ideaLogger.LogDebug("Command MergeMembersCommand: module windows can't be closed.");
						return;
					}
					State state = store.GetState();
					// Execution needs only a non-empty selection whose first entry is a design
					// member, while CanExecute below requires exactly one selected item.
					if (state.SelectedItem.Count > 0 && typeof(IDesignMember).IsAssignableFrom(state.SelectedItem[0].SelectedItemType))
					{
						IContainer<IDesignMember> container = state.ContainerStorage.GetContainer<IDesignMember>();
						List<IDesignMember> desingMembersList = MemberHelper.GetCollinearMembers(container.ToList().Find(i => i.Id == state.SelectedItem[0].Id), container.ToList()).ToList();

						// Items keep the order GetCollinearMembers returns. Only the entry for the
						// selected member has IsMax and IsMin set, and each entry's ElementCenter
						// is the origin of its first member's local coordinate system at position
						// 0.
						List<MergeItem> sortedListOfSelectedDms = new List<MergeItem>();
						foreach (IDesignMember i in desingMembersList)
						{
							IMatrix44 lcs = ModelHelper.GetLocalCoordinateSystem(i.Members[0] as Member1D, 0d);

							sortedListOfSelectedDms.Add(
								 new MergeItem
								 {
									 IsMax = i.Id == state.SelectedItem[0].Id,
									 IsMin = i.Id == state.SelectedItem[0].Id,
									 Name = i.ToString(),
									 ElementId = i.Id,
									 IsChecked = false,
									 ElementCenter = lcs.Origin,
								 });
						}

						// link the neighbouring items
						for (int i = 0; i < sortedListOfSelectedDms.Count; i++)
						{
							// Links each entry to its neighbours, so the first has no Previous and
							// the last has no Next; for three entries A, B, C, B points back to A
							// and forward to C.
							MergeItem dm = sortedListOfSelectedDms[i];
							dm.Previous = i > 0 ? sortedListOfSelectedDms[i - 1] : null;
							dm.Next = i + 1 < sortedListOfSelectedDms.Count ? sortedListOfSelectedDms[i + 1] : null;
						}
						// With only the selected member itself there is nothing to merge, so no
						// dialog is shown.
						if (sortedListOfSelectedDms.Count > 1)
						{
							DialogParameters parameters = new DialogParameters();
							parameters.Add(nameof(MergeMembersVM.MergeMembersList), sortedListOfSelectedDms);
							dialogService?.ShowDialog(WindowId.MergeMembersDialog, parameters, (result) =>
							{
								if (result.Result == ButtonResult.OK)
								{
									List<MergeItem> list = result.Parameters.GetValue<List<MergeItem>>(nameof(MergeMembersVM.MergeMembersList));

									// Only the entries the user checked in the dialog take part in
									// the merge.
									list = list.FindAll(t => t.IsChecked);

									// When CanMergeMembers rejects the checked ids against the
									// substructures, the checked names are listed in an error and
									// nothing is changed.
									if (!SubStructureHelper.CanMergeMembers(state.ContainerStorage.GetContainer<ISubStructure>().ToList(), list.Select(x => x.ElementId).ToList()))
									{
										dialogService.ShowError(string.Concat(new string[] { SR.CannotMergeMembers, "\n", string.Join(", ", list.Select(c => c.Name).ToArray()), "\n", SR.MembersAreInSubstructure }));
										return;
									}

									IContainer<IConnectionPoint> connectionPoints = state.ContainerStorage.GetContainer<IConnectionPoint>();
									List<IModelItem> listOffoundpoints = GetConnectionPointBetweenDesignMembers(desingMembersList, list, connectionPoints);
									string conNames = "";
									bool showDialog = false;
									// Only configured connection points are named in the warning;
									// unconfigured ones between the members are updated and
									// removed without asking.
									listOffoundpoints.ForEach(foundPoint =>
									{
										if (foundPoint is IConnectionPoint connectionPoint && connectionPoint.IsConfigured())
										{
											conNames = string.Concat(conNames, foundPoint.ToString(), ", ");
											showDialog = true;
										}
									});
									// After the merge the selection moves to the first checked
									// member, which is list[0].
									SelectedItem newSelectedItem = new SelectedItem(list[0].ElementId, typeof(IDesignMember), "");

									if (showDialog)
									{
										// OK merges and dispatches the removal and the new
										// selection; any other answer leaves the model unchanged.
										dialogService.ShowQuestion(string.Format(SR.ConfiguredConnectionsWillBeLost, conNames), SR.WarningHeader, MessageBoxButton.OKCancel, res =>
										{
											if (res.Result == ButtonResult.OK)
											{
												MergeMembers(store, listOffoundpoints, list);
												_ = store.Dispatch(structuralModelService.GetRemoveConnectionPointsAction(state.ContainerStorage, listOffoundpoints, true, state.ActiveProject.Name)
													.AsSequence()
													.AsSequenceWith(SelectionHelper.ChangeSelectedItem(newSelectedItem, bimService, state.ContainerStorage)));
											}
										});
										// Returning here keeps the unconditional merge below from
										// running while the question is still open.
										return;
									}

									// No configured connection lies between the checked members,
									// so they are merged without asking.
									MergeMembers(store, listOffoundpoints, list);
									_ = store.Dispatch(structuralModelService.GetRemoveConnectionPointsAction(state.ContainerStorage, listOffoundpoints, true, state.ActiveProject.Name)
										.AsSequence()
										.AsSequenceWith(SelectionHelper.ChangeSelectedItem(newSelectedItem, bimService, state.ContainerStorage)));
								}
							});
						}
					}
				}
				catch (Exception exc)
				{
					ideaLogger.LogError("Command MergeMembersCommand failed", exc);
					dialogService.ShowError(string.Concat(SR.MergeMembersFailed, ": ", exc.Message.Substring(0, Math.Min(100, exc.Message.Length))), null, _ => { });
				}
			}, () =>
			{
				if (IsInProgress)
				{
					return false;
				}
				State state = store.GetState();
				if (state.SelectedItem.Count == 1 && typeof(IDesignMember).IsAssignableFrom(state.SelectedItem[0].SelectedItemType))
				{
					IContainer<IDesignMember> container = state.ContainerStorage.GetContainer<IDesignMember>();
					return MemberHelper.GetCollinearMembers(container.ToList().Find(i => i.Id == state.SelectedItem[0].Id), container.ToList()).ToList().Count > 1;
				}
				return false;
			}).ObservesProperty(() => SelectedItems);

			// Disconnects the first selected design member: DisConnectMember updates the
			// connections at its inner joints, then the member is selected again and every
			// connection point attached to it is removed.
			DisconnectMembersCommand = new DelegateCommand(() =>
			{
				try
				{
					ideaLogger.LogTrace("CheckBot.CommandModelItem.DisconnectMembers");
					if (!ds.CloseModuleWindows(new IModule[] { connControlService, memberControlService }))
					{
						ideaLogger.LogDebug("Command DisconnectMembersCommand: module windows can't be closed.");
						return;
					}
					State state = store.GetState();
					if (state.SelectedItem.Count > 0 && typeof(IDesignMember).IsAssignableFrom(state.SelectedItem[0].SelectedItemType))
					{
						IContainer<IDesignMember> container = state.ContainerStorage.GetContainer<IDesignMember>();
						List<IModelItem> listOffoundpoints = DisConnectMember(store, container.ToList().Find(i => i.Id == state.SelectedItem[0].Id));

						// Unlike merging, the selection is changed before the connection points
						// are removed.
						_ = store.Dispatch(SelectionHelper.ChangeSelectedItem(new SelectedItem(state.SelectedItem[0].Id, typeof(IDesignMember), ""), bimService, state.ContainerStorage)
							.AsSequence()
							.AsSequenceWith(structuralModelService.GetRemoveConnectionPointsAction(state.ContainerStorage, listOffoundpoints, true, state.ActiveProject.Name)));
					}
				}
				catch (Exception exc)
				{
					ideaLogger.LogError("Command DisconnectMembersCommand failed", exc);
					dialogService.ShowError(string.Concat(SR.DisconnectMembersFailed, ": ", exc.Message.Substring(0, Math.Min(100, exc.Message.Length))), null, _ => { });
				}
			}, () =>
			{
				// Enabled only when no process runs and exactly one item is selected, and that
				// item's type is a design member type.
				if (IsInProgress)
				{
					return false;
				}
				State state = store.GetState();
				if (state.SelectedItem.Count == 1)
				{
					return typeof(IDesignMember).IsAssignableFrom(state.SelectedItem[0].SelectedItemType);
				}
				return false;
			}).ObservesProperty(() => SelectedItems);
			// Runs Finish for the first selected item and then dispatches an update for it
			// whatever Finish returns; with no ProjectItem selected, the update receives null.
			FinishCommand = new DelegateCommand(() =>
			{
				State state = store.GetState();
				ProjectItem selectedProjectItem = SelectedItems.FirstOrDefault() as ProjectItem;
				_ = Finish(state, selectedProjectItem);
				_ = store.Dispatch(structuralModelService.GetUpdateItemAction(state.ContainerStorage, selectedProjectItem?.BimItem, true, state.ActiveProject.Name));
			}, () => HasItems && !IsInProgress).ObservesProperty(() => SelectedItems);

			// Registers these commands with ProjectItem under their ProjectItemCommands keys, so
			// commands raised from an item reach this view model; the All variants and
			// SelectAllCommand are not registered.
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.CalculateCommand, CalculateCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.DeleteCommand, DeleteCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.OpenCommand, OpenCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.ResetCommand, ResetCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.MergeMembersCommand, MergeMembersCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.DisconnectMembersCommand, DisconnectMembersCommand);
			_moduleService = moduleService;
			_connHiddenCalcService = connHiddenCalcService;
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.SynchronizeCommand, SynchronizeCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.ProjectSettingsCommand, ProjectSettingsCommand);
			_ = ProjectItem.AddCommandHandler(ProjectItemCommands.FinishCommand, FinishCommand);
		}

		#endregion Constructors

		/// <summary>
		/// Runs the configuration wizard for a project item that is not configured yet.
		/// </summary>
		public virtual bool Finish(State state, ProjectItem projectItem)
		{
			// Returns false only when there is no active project or no item; every other path
			// returns true, including an already configured item, a missing InputParam and a
			// wizard that throws.
			ideaLogger.LogTrace("Finish");
			IIdeaProject project = state?.ActiveProject;
			if (project != null && projectItem != null)
			{
				IServiceInputParam inputParam = project.InputParam;
				if (inputParam != null)
				{
					// TryEnter without a timeout returns at once, so the work below runs even when
					// another thread holds the lock; Exit is called only when the lock was taken.
					bool lockTaken = Monitor.TryEnter(inputParam);
					try
					{
						// The branch that matches the item type ends the transaction in its
						// finally block; otherwise it is ended after both checks.
						inputParam.StructuralModel.TransactionManager.BeginTransaction(TransactionType.Undoable);
						// An undoable transaction is open at this point; each wizard branch ends
						// it in its finally block, and the fall-through path ends it below.
						if (projectItem.BimItem is IConnectionPoint cp && !cp.IsConfigured())
						{
							// Builds the connection wizard for the point's Id and completes it
							// with Finish, owned by the active window; a failure is shown as a
							// warning and logged, yet the method still returns true.
							BIMWizardVMConnection wizard = new BIMWizardVMConnection(project, store, dialogService)
							{
								Owner = WindowHelper.GetActiveWindow()
							};
							wizard.Initialize(project, cp.Id);
							try
							{
								_ = wizard.Finish();
								return true;
							}
							catch (Exception ex)
							{
								dialogService.ShowWarning(ex.Message);
								checkBotConfiguratorLogger.LogError(string.Format("Configuration of connection {0} (Id {1}) failed: {2}", cp.ToString(), cp.Id, ex.Message));
								return true;
							}
							finally
							{
								inputParam.StructuralModel.TransactionManager.EndTransaction();
							}
						}

						if (projectItem.BimItem is ISubStructure ss && !ss.IsConfigured())
						{
							// Same flow for an unconfigured substructure, using the member wizard.
							BIMWizardVMSMember wizard = new BIMWizardVMSMember(project, store)
							{
								Owner = WindowHelper.GetActiveWindow()
							};
							wizard.Initialize(project, ss);
							try
							{
								_ = wizard.Finish();
								return true;
							}
							catch (Exception ex)
							{
								dialogService.ShowWarning(ex.Message);
								checkBotConfiguratorLogger.LogError(string.Format("Configuration of member {0} (Id {1}) failed: {2}", ss.ToString(), ss.Id, ex.Message));
								return true;
							}
							finally
							{
								inputParam.StructuralModel.TransactionManager.EndTransaction();
							}
						}

						// Reached when the item is neither an unconfigured connection point nor an
						// unconfigured substructure, so the empty transaction is still closed.
						inputParam.StructuralModel.TransactionManager.EndTransaction();
					}
					finally
					{
						if (lockTaken)
						{
							Monitor.Exit(inputParam);
						}
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Opens the load definition wizard for the given project item.
		/// </summary>
		public void DefineLoads(State state, ProjectItem projectItem)
		{
			// Shows the load wizard for a project built by CreateFakeProject, without an owner
			// window handle and with an empty callback.
			ideaLogger.LogTrace("DefineLoads");
			IIdeaProject project = CreateFakeProject(state);
			if (project != null && projectItem != null)
			{
				BIMWizardVMLoad wizard = new BIMWizardVMLoad(null, null, 0, null, null);
				wizard.SetProject(project);
				wizard.Initialize(project);
				wizard.LoadData();

				// Connection is the default, so any item that is neither a connection point nor a
				// substructure is also treated as a connection.
				IDEAStructureType structureType = IDEAStructureType.Connection;
				if (projectItem.BimItem is IConnectionPoint)
				{
					structureType = IDEAStructureType.Connection;
				}
				else if (projectItem.BimItem is ISubStructure)
				{
					structureType = IDEAStructureType.Member;
				}

				BIMLoadController controller = new BIMLoadController(wizard, structureType, null, null);
				IntPtr ownerHandle = IntPtr.Zero;
				controller.CreateWizard(ownerHandle, args => { }).Show(false, false, false);
			}
		}

		private static void DisposeAnalysisModel(IServiceInputParam serviceInputParam)
		{
			// Disposes the analysis model if there is one and clears the reference, so a later
			// OpenAnalysisModel loads it again.
			ideaLogger.LogDebug("Disposing analysis model");
			serviceInputParam.AnalysisModel?.Dispose();
			serviceInputParam.AnalysisModel = null;
		}

		/// <summary>
		/// Returns true only when this call loaded the model, and false when one was already
		/// present, so a caller can tell whether it should call DisposeAnalysisModel afterwards.
		/// </summary>
		private static bool OpenAnalysisModel(IServiceInputParam serviceInputParam)
		{
			if (serviceInputParam.AnalysisModel == null)
			{
				ideaLogger.LogDebug("Opening analysis model");
				// Uses the first linear analysis descriptor; its file is looked up under the
				// working directory's analysis model directory.
				IAnalysisModelDescriptor descriptor = serviceInputParam.StructuralModel.AnalysisModels.GetDescriptors(AnalysisType.Linear).FirstOrDefault();
				string path = Path.Combine(serviceInputParam.WorkingDirectory, DefaultFileNames.AnalysisModelDirectory, descriptor.FileName);
				ISolverResultManager resultManager = serviceInputParam.ResultsProvider.GetSolverResultManager(descriptor);
				serviceInputParam.AnalysisModel = AnalysisModelSerializer.Load(path);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Updates each connection point in list for a merge. A point gets its own undoable
		/// transaction and wizard, which picks the bearing member, updates the merged members,
		/// resets the point in the connection module and finishes. Items that are not connection
		/// points are skipped.
		/// </summary>
		private void MergeMembers(IStore<State> store, List<IModelItem> list, List<MergeItem> mergeItems)
		{
			State state = store.GetState();
			IServiceInputParam inputParam = state.ActiveProject.InputParam;
			// As in Finish, the monitor is only tried, and the loop runs whether or not it was
			// acquired.
			bool lockTaken = Monitor.TryEnter(inputParam);
			try
			{
				foreach (IModelItem item in list)
				{
					if (item is IConnectionPoint cp)
					{
						inputParam.StructuralModel.TransactionManager.BeginTransaction(TransactionType.Undoable);
						BIMWizardVMConnection wizard = new BIMWizardVMConnection(state?.ActiveProject, store, dialogService)
						{
							Owner = WindowHelper.GetActiveWindow()
						};
						wizard.Initialize(state?.ActiveProject, cp.Id);
						try
						{
							// The first beam, in wizard order, that is either the selected member
							// or one of the merge items becomes the bearing member; when none
							// match, the first beam is used.
							foreach (BeamVM beam in wizard.Beams)
							{
								if (beam.Member.Id == state.SelectedItem[0].Id)
								{
									wizard.BearingMember = beam;
									break;
								}

								if (mergeItems.Exists(mI => mI.ElementId == beam.Member.Id))
								{
									wizard.BearingMember = beam;
									break;
								}
							}

							if (wizard.BearingMember == null)
							{
								wizard.BearingMember = wizard.Beams[0];
							}

							wizard.UpdateMergedMembers();
							(_moduleService.GetModule(ModuleGuids.CHECK_CONNECTION) as IConnectionModule).ResetConnection(cp);
							_ = wizard.Finish();
						}
						catch (Exception ex)
						{
							dialogService.ShowWarning(ex.Message);
							checkBotConfiguratorLogger.LogError(string.Format("Update of connection {0} (Id {1}) failed: {2}", cp.ToString(), cp.Id, ex.Message));
						}
						finally
						{
							inputParam.StructuralModel.TransactionManager.EndTransaction();
						}
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(inputParam);
				}
			}
		}

		/// <summary>
		/// Updates the connection points at the design member's inner joints and returns every
		/// connection point that lists the member, inner or not, so the caller can remove them all.
		/// </summary>
		private List<IModelItem> DisConnectMember(IStore<State> store, IDesignMember desingMember)
		{
			State state = store.GetState();
			IContainer<IConnectionPoint> connectionPoints = state.ContainerStorage.GetContainer<IConnectionPoint>();
			List<IModelItem> listOffoundpoints = new List<IModelItem>();
			List<IModelItem> innerPoints = new List<IModelItem>();
			IServiceInputParam inputParam = state.ActiveProject.InputParam;
			bool lockTaken = Monitor.TryEnter(inputParam);
			try
			{
				IConnectionPoint lastFoundPoint = null;
				// Collects every connection point with a connected member whose Id equals the
				// design member's Id.
				foreach (IConnectionPoint cp in connectionPoints)
				{
					List<IConnectedMember> connectedMembers = cp.ConnectedMembers.ToList();
					if (connectedMembers.Exists(cm => cm.Member.Id == desingMember.Id))
					{
						lastFoundPoint = cp;
						listOffoundpoints.Add(lastFoundPoint);
					}
				}

				// Picks the joints between consecutive 1D members: the first contributes its last
				// element's end point, the last its first element's start point, and the middle
				// members both. For members A, B, C over nodes n0 to n3, this gives n1 and n2 and
				// leaves out n0 and n3.
				for (int r = 0; r < desingMember.Members.Count(); r++)
				{
					IMember1D member = desingMember.Members[r] as IMember1D;
					if (r == 0)
					{
						IPoint3D ptEnd = member.Elements[member.Elements.Count - 1].Segment.EndPoint;
						// A connection point is matched to a joint by comparing the Id of its Node
						// with the Id of the segment point.
						IModelItem endPoint = listOffoundpoints.FirstOrDefault(c => ((c as IConnectionPoint).Node as IModelItem).Id == (ptEnd as IModelItem).Id);
						if (endPoint != null && !innerPoints.Contains(endPoint))
						{
							innerPoints.Add(endPoint);
						}
					}
					else if (r == desingMember.Members.Count() - 1)
					{
						IPoint3D ptBeg = member.Elements[0].Segment.StartPoint;
						IModelItem beginPoint = listOffoundpoints.FirstOrDefault(c => ((c as IConnectionPoint).Node as IModelItem).Id == (ptBeg as IModelItem).Id);
						if (beginPoint != null && !innerPoints.Contains(beginPoint))
						{
							innerPoints.Add(beginPoint);
						}
					}
					else
					{
						IPoint3D ptBeg = member.Elements[0].Segment.StartPoint;
						IModelItem point = listOffoundpoints.FirstOrDefault(c => ((c as IConnectionPoint).Node as IModelItem).Id == (ptBeg as IModelItem).Id);
						if (point != null && !innerPoints.Contains(point))
						{
							innerPoints.Add(point);
						}

						IPoint3D ptEnd = member.Elements[member.Elements.Count - 1].Segment.EndPoint;
						point = listOffoundpoints.FirstOrDefault(c => ((c as IConnectionPoint).Node as IModelItem).Id == (ptEnd as IModelItem).Id);
						if (point != null && !innerPoints.Contains(point))
						{
							innerPoints.Add(point);
						}
					}
				}

				// Each inner point gets its own undoable transaction and wizard; failures are
				// shown and logged, and the loop goes on.
				foreach (IModelItem item in innerPoints)
				{
					inputParam.StructuralModel.TransactionManager.BeginTransaction(TransactionType.Undoable);
					BIMWizardVMConnection wizard = new BIMWizardVMConnection(state?.ActiveProject, store, dialogService)
					{
						Owner = WindowHelper.GetActiveWindow()
					};
					wizard.Initialize(state?.ActiveProject, item.Id);
					try
					{
						// There is no break, so the last beam that matches the selected member
						// becomes the bearing member; when none match, the first beam is used.
						foreach (BeamVM beam in wizard.Beams)
						{
							if (beam.Member.Id == state.SelectedItem[0].Id)
							{
								wizard.BearingMember = beam;
							}
						}

						if (wizard.BearingMember == null)
						{
							wizard.BearingMember = wizard.Beams[0];
						}

						wizard.UpdateDisconnectedMembers();
						(_moduleService.GetModule(ModuleGuids.CHECK_CONNECTION) as IConnectionModule).ResetConnection(item as IConnectionPoint);
						_ = wizard.Finish();
					}
					catch (Exception ex)
					{
						dialogService.ShowWarning(ex.Message);
						checkBotConfiguratorLogger.LogError(string.Format("Update of connection {0} (Id {1}) failed: {2}", item.ToString(), item.Id, ex.Message));
					}
					finally
					{
						inputParam.StructuralModel.TransactionManager.EndTransaction();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(inputParam);
				}
			}

			return listOffoundpoints;
		}

		/// <summary>
		/// Builds a project over the Clone() of the store's container storage. A structural model
		/// proxy over the active model gets freshly rebuilt indexes and the clone's settings,
		/// libraries and loads. It is wrapped in input data derived from the active project's input
		/// parameters, with the same name and project info.
		/// </summary>
		private IIdeaProject CreateFakeProject(State state)
		{
			ContainerStorageImmutable containerStorage = state.ContainerStorage.Clone();
			StructuralModelProxyImmutable model = new StructuralModelProxyImmutable(containerStorage, state.ActiveProject.InputParam.StructuralModel);
			StructModelIndexFactory indexFactory = new StructModelIndexFactory(containerStorage);
			StructModelIndexes indexes = new StructModelIndexes(containerStorage, "FakeProject", indexFactory);
			model.Indexes = indexes;
			model.Indexes.Rebuild();
			model.Settings = containerStorage.Settings;
			model.Libraries = containerStorage.Libraries;
			model.Loads = containerStorage.Loads;
			ServiceInputData inputData = new ServiceInputData(state.ActiveProject.InputParam);
			inputData.StructuralModel = model;
			return ProjectFactory.Create(inputData, state.ActiveProject.Name, state.ActiveProject.ProjectInfo);
		}

		#region Public Delegates

		public ICommand CalculateAllCommand { get; }

		public DelegateCommand<string> CalculateCommand { get; }

		public ICommand DeleteAllCommand { get; }

		public DelegateCommand<string> DeleteCommand { get; }

		public DelegateCommand DisconnectMembersCommand { get; }

		public DelegateCommand FinishCommand { get; }

		#endregion Public Delegates

		#region Public Properties

		public bool IsBimConnected
		{
			get => isBimConnected;
			set => _ = SetProperty(ref isBimConnected, value);
		}
		public bool IsCadProject
		{
			get => isCadProject;
			private set => SetProperty(ref isCadProject, value);
		}

		/// <summary>
		/// False when there is no bim service.
		/// </summary>
		public bool IsFEA => bimService?.IsFEA ?? false;

		/// <summary>
		/// Set in OnStateChanged from the active project's source application type, as IsCadProject
		/// is.
		/// </summary>
		public bool IsFeaProject
		{
			get => isFeaProject;
			set => _ = SetProperty(ref isFeaProject, value);
		}

		/// <summary>
		/// Gets or sets the Items.
		/// </summary>
		public ObservableCollection<ProjectGroup> Items
		{
			get => items;
			set => SetProperty(ref items, value);
		}

		public ProjectLocationInfo LocationInfo
		{
			get => locationInfo;
			set => SetProperty(ref locationInfo, value);
		}
		public DelegateCommand MergeMembersCommand { get; }
		public DelegateCommand OpenCommand { get; }

		public ProjectInfo ProjectInfo
		{
			get => projectInfo;
			set => SetProperty(ref projectInfo, value);
		}

		public string ProjectName
		{
			get => projectName;
			set => _ = SetProperty(ref projectName, value);
		}

		public DelegateCommand ProjectSettingsCommand { get; }

		public ICommand ResetAllCommand { get; }

		public DelegateCommand<string> ResetCommand { get; }

		public ICommand SelectAllCommand { get; }

		public List<object> SelectedItems
		{
			get => selectedItems;
			// Prism's SetProperty calls OnChanged only when the new list differs from the current
			// one, so assigning the same list instance dispatches nothing.
			set => _ = SetProperty(ref selectedItems, value, () => OnChanged());
		}

		public DelegateCommand<string> SynchronizeCommand { get; }

		#endregion Public Properties

		#region Private Properties

		/// <summary>
		/// False when Items is null, because the lifted comparison of null with 0 is false.
		/// </summary>
		private bool HasItems => Items?.Count > 0;

		#endregion Private Properties

		/// <summary>
		/// True only for "all" in any case; null and every other value give false.
		/// </summary>
		private static bool IsCommandForSelection(string p) => string.Equals(p, "all", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// The constructor already subscribes, so this recreates the subscriptions only after
		/// ContentViewUnloaded has disposed them.
		/// </summary>
		public void ContentViewLoaded(object sender, EventArgs args)
		{
			if (storeSubscribeHandle is null)
			{
				storeSubscribeHandle = store.DistinctUntilChanged(s => new { s.SelectedItem }).Subscribe(OnSelectedItemChanged);
			}
			if (storeStateChangedHandle is null)
			{
				storeStateChangedHandle = store.DistinctUntilChanged(s => new { s.ActiveProject, s.ContainerStorage }).Subscribe(OnStateChanged);
			}
		}

		/// <summary>
		/// Disposes both store subscriptions and clears the handles, so the view stops following
		/// the store until it is loaded again.
		/// </summary>
		public void ContentViewUnloaded(object sender, EventArgs args)
		{
			if (storeSubscribeHandle != null)
			{
				storeSubscribeHandle.Dispose();
				storeSubscribeHandle = null;
			}
			if (storeStateChangedHandle != null)
			{
				storeStateChangedHandle.Dispose();
				storeStateChangedHandle = null;
			}
		}
		#region Private Methods

		/// <summary>
		/// True for an empty sequence, since All has nothing to reject.
		/// </summary>
		private static bool AllConfigured(IEnumerable<ProjectItem> projectItems) => projectItems.All(i => i.IsConfigured);

		/// <summary>
		/// Finds the connection points that join neighbouring design members of the given row.
		/// </summary>
		/// <param name="desingMembersList">All dms of the bim model</param>
		/// <param name="sortedListOfSelectedDms">Selected desing members (e.g. MergeItems) </param>
		/// <param name="connectionPoits">Connection points of the model</param>
		private static List<IModelItem> GetConnectionPointBetweenDesignMembers(List<IDesignMember> desingMembersList, List<MergeItem> sortedListOfSelectedDms, IContainer<IConnectionPoint> connectionPoits)
		{
			// For each adjacent pair of checked entries, the nearest design member with members is
			// found at or left of i, and the nearest at or right of i + 1. The first connection
			// point connected to both is taken. For [A, B with no members, C], both i = 0 and i =
			// 1 end up with the pair A and C.
			List<IModelItem> listOffoundpoints = new List<IModelItem>();

			for (int i = 0; i < sortedListOfSelectedDms.Count - 1; i++)
			{
				IDesignMember firstDmember = null;
				IDesignMember secondDmember = null;
				int j = i;
				int k = i;
				for (; j >= 0; j--)
				{
					MergeItem firstItem = sortedListOfSelectedDms[j];
					firstDmember = desingMembersList.ToList().Find(d => d.Id == firstItem.ElementId);
					if (firstDmember.Members.Count > 0) { break; }
				}
				for (; k + 1 < sortedListOfSelectedDms.Count; k++)
				{
					MergeItem secondItem = sortedListOfSelectedDms[k + 1];
					secondDmember = desingMembersList.ToList().Find(d => d.Id == secondItem.ElementId);
					if (secondDmember.Members.Count > 0) { break; }
				}
				if (firstDmember != null && secondDmember != null)
				{
					foreach (IConnectionPoint cp in connectionPoits)
					{
						if (cp.ConnectedMembers.ToList().Exists(cm => cm.Member.Id == firstDmember.Id) &&
							cp.ConnectedMembers.ToList().Exists(cm => cm.Member.Id == secondDmember.Id))
						{
							listOffoundpoints.Add(cp);
							// Only one connection point per pair is taken.
							break;
						}
					}
				}
			}

			return listOffoundpoints;
		}

		/// <summary>
		/// Picks the item to select after several items are removed. The index of the first removed
		/// item in the container is used as an index into the remaining items, or the last
		/// remaining item is taken when that index is too large. For [a, b, c, d, e] with b and c
		/// removed, index 1 gives d; with d and e removed, index 3 is too large for [a, b, c], so c
		/// is returned.
		/// </summary>
		private static T GetNextItem<T>(IContainer<T> container, IEnumerable<T> items) where T : class, IModelItem
		{
			List<T> itemList = container.ToList();

			// A container with one item or none has nothing left to select.
			if (itemList.Count <= 1)
			{
				return null;
			}

			T firstSelectedItem = items.FirstOrDefault();

			if (firstSelectedItem == null)
			{
				return null;
			}

			int itemIndex = itemList.IndexOf(firstSelectedItem);

			if (itemIndex >= 0)
			{
				// Except compares with the default equality of the items.
				List<T> nonSelectedItems = itemList.Except(items).ToList();

				if (itemIndex < nonSelectedItems.Count)
				{
					return nonSelectedItems[itemIndex];
				}

				return nonSelectedItems.LastOrDefault();
			}

			return null;
		}

		/// <summary>
		/// Returns the item after the given one, or the one before it when the given item is last.
		/// For [a, b, c], a gives b and c gives b; an item not in the container or a container with
		/// one item or none gives null.
		/// </summary>
		private static T GetNextItem<T>(IContainer<T> container, T item) where T : class, IModelItem
		{
			List<T> itemList = container.ToList();

			if (itemList.Count <= 1)
			{
				return null;
			}

			int itemIndex = itemList.IndexOf(item);

			if (itemIndex >= 0)
			{
				if (itemIndex == itemList.Count - 1)
				{
					// The chosen item is last.
					return itemList[itemIndex - 1];
				}
				else
				{
					return itemList[itemIndex + 1];
				}
			}

			return null;
		}

		private bool AllConfigured() => SelectedItems.OfType<ProjectItem>().All(i => i.IsConfigured);

		/// <summary>
		/// async void, so the caller cannot await it. MessageLog is cleared before the process
		/// starts, and the current SynchronizationContext's Post is handed to the process, so the
		/// method must be called on a thread that has a context.
		/// </summary>
		private async void Calculate(IEnumerable<IModelItem> items)
		{
			try
			{
				ideaLogger.LogTrace("CheckBot.CommandModelItem.Calculate");
				MessageLog.Clear();
				await store.Dispatch(ProcessHelper.StartProcess(items, _moduleService, _connHiddenCalcService, SynchronizationContext.Current.Post)).ConfigureAwait(false);
			}
			catch (Exception excCalc)
			{
				ideaLogger.LogWarning("CheckBot.CommandModelItem.Calculate failed", excCalc);
				// Because the method is async void, a rethrown exception surfaces on the
				// synchronization context captured at the start rather than at the caller.
				throw;
			}
		}

		/// <summary>
		/// Deletes the given items after the user confirms it.
		/// </summary>
		private void Delete(IEnumerable<IModelItem> items)
		{
			// Nothing happens, and no confirmation appears, for an empty item list.
			if (!items.Any())
			{
				return;
			}
			ideaLogger.LogTrace("CheckBot.CommandModelItem.Delete");

			dialogService.ShowDialog(WindowId.DeleteItemDialog, null, false, (r) =>
				{
					if (r.Result == ButtonResult.Yes)
					{
						try
						{
							State state = store.GetState();
							ContainerStorageImmutable container = state.ContainerStorage;
							SelectedItem nextSelectedItem = SelectedItem.None;

							IModelItem nextSelectedModelItem = null;
							// Take(2) checks for exactly one item without counting the whole
							// sequence. One item gets its neighbour in its own container; several
							// items get the next connection point when any connection point is
							// among them, and otherwise the next substructure.
							if (items.Take(2).Count() == 1)
							{
								// ==> Selection of a single item
								IModelItem selectedItem = items.First();
								if (selectedItem is IConnectionPoint selectedCp)
								{
									nextSelectedModelItem = GetNextItem(container.GetContainer<IConnectionPoint>(), selectedCp);
								}
								else if (selectedItem is ISubStructure selectedSubstructure)
								{
									nextSelectedModelItem = GetNextItem(container.GetContainer<ISubStructure>(), selectedSubstructure);
								}
							}
							else if (items.Any(i => i is IConnectionPoint))
							{
								nextSelectedModelItem = GetNextItem(container.GetContainer<IConnectionPoint>(), items.OfType<IConnectionPoint>());
							}
							else if (items.Any(i => i is ISubStructure))
							{
								nextSelectedModelItem = GetNextItem(container.GetContainer<ISubStructure>(), items.OfType<ISubStructure>());
							}

							nextSelectedItem = nextSelectedModelItem != null
								? new SelectedItem(nextSelectedModelItem.Id, nextSelectedModelItem.GetType(), nextSelectedModelItem.Name)
								: SelectedItem.None;

							ISubStructure[] selectedSubstructures = items.OfType<ISubStructure>().ToArray();
							// Substructures are deleted first, and the container storage of the
							// result is used for the connection deletion that follows.
							DeleteSubstructureAction selectedSubstructuresAction = structuralModelService.GetDeleteSubstructuresAction(container, selectedSubstructures);
							IContainer<ISubStructure> substructuresContainer = selectedSubstructuresAction.ContainerStorage.GetContainer<ISubStructure>();

							IConnectionPoint[] selectedConnections = items.OfType<IConnectionPoint>().ToArray();

							// Connections used by any of the remaining substructures will not be deleted.
							IConnectionPoint[] connectionsNotToDelete = selectedConnections.Where(c => substructuresContainer.Any(s => s.Structure.ConnectionPoints.Any(cp => cp.Id == c.Id))).ToArray();
							// For example, when connections 1 and 2 are selected and a remaining
							// substructure still uses connection 2, only connection 1 is deleted,
							// and connection 2 is named in the notification below.
							IEnumerable<IConnectionPoint> connectionsToDelete = selectedConnections.Except(connectionsNotToDelete);

							DeleteConnectionAction deleteConnectionsAction = structuralModelService.GetDeleteConnectionsAction(selectedSubstructuresAction.ContainerStorage, connectionsToDelete);

							// ==> Join them into a single sequence of actions and dispatch them.
							_ = store.Dispatch(selectedSubstructuresAction
												.AsSequence()
												.AsSequenceWith(deleteConnectionsAction)
												.AsSequenceWith(SelectionHelper.ChangeSelectedItem(nextSelectedItem, bimService, deleteConnectionsAction.ContainerStorage))
												.AsSequenceWith(projectService.GetSaveAction(state.ActiveProject)));

							if (connectionsNotToDelete.Length != 0)
							{
								dialogService.ShowNotification(string.Concat(SR.CannotDeleteConnection, ": ", string.Join(", ", connectionsNotToDelete.Select(c => c.ToString()))));
							}
						}
						catch (Exception exc)
						{
							ideaLogger.LogError("CheckBot.CommandModelItem.Delete failed", exc);
							// Logged and rethrown from inside the dialog callback.
							throw;
						}
					}
				});
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <param name="type">The type.</param>
		private IEnumerable<ProjectItem> GetItems(SelectedItemType? type)
		{
			// A null type returns the items of every group; otherwise only groups of that type
			// contribute.
			IEnumerable<ProjectGroup> groups = Items;
			if (type.HasValue)
			{
				groups = groups.Where(g => g.GroupType == type.Value);
			}
			return groups.SelectMany(g => g.Items);
		}

		/// <summary>
		/// Gets the model items.
		/// </summary>
		/// <param name="param">The command parameter.</param>
		private IEnumerable<IModelItem> GetModelItems(string param)
		{
			// "picker", compared without case, means every listed item; any other value, null
			// included, uses the store's selection as DesignHelper resolves it.
			if (param != null && param.Equals("picker", StringComparison.OrdinalIgnoreCase))
			{
				return GetItems(null).Select(i => i.BimItem);
			}

			State state = store.GetState();
			return DesignHelper.GetModelItemsToDisplayInCMorCB(state.ContainerStorage, state.SelectedItem);
		}

		/// <summary>
		/// Sends a message to change the selected item.
		/// </summary>
		private void OnChanged()
		{
			State state = store.GetState();
			// An empty or null selection dispatches nothing, so clearing the selection in the view
			// does not clear it in the store.
			if (SelectedItems?.Count > 0)
			{
				ImmutableList<SelectedItem> items = SelectedItems.OfType<ProjectItem>().ToSelectedItems().ToImmutableList();
				_ = store.Dispatch(SelectionHelper.ChangeSelection(items, bimService, state.ContainerStorage));
			}
		}

		private void OnSelectedItemChanged(State obj)
		{
			if (Items == null)
			{
				return;
			}

			// The existing list is refilled directly instead of through the setter, so OnChanged
			// is not called and the store's selection is not dispatched back to the store.
			selectedItems.Clear();
			foreach (ProjectGroup group in Items)
			{
				foreach (ProjectItem subItem in group.Items)
				{
					// An item matches when its Id is equal and the selected type is assignable
					// from the runtime type of its model item.
					if (obj.SelectedItem.Exists(i => i.Id == subItem.Id && i.SelectedItemType.IsAssignableFrom(subItem.BimItem.GetType())))
					{
						selectedItems.Add(subItem);
					}
				}
			}

			// raise notification to reflect that selected items change
			OnPropertyChanged(nameof(SelectedItems));
		}

		/// <summary>
		/// Called when the state changed.
		/// </summary>
		/// <param name="state">The state.</param>
		private void OnStateChanged(State state)
		{
			// Rebuilds the whole tree from the active project's container storage whenever the
			// project or the storage changes; without both, Items becomes null. FormInitialize
			// runs in either case.
			if (state.ActiveProject != null && state.ContainerStorage != null)
			{
				ProjectName = state.ActiveProject.Name;
				ProjectInfo = state.ActiveProject.ProjectInfo;
				LocationInfo = ProjectService.GetLocationInfo(state.ActiveProject);
				IsFeaProject = state.ActiveProject.ProjectInfo.SourceAppType == SourceAppType.FEA;
				IsCadProject = state.ActiveProject.ProjectInfo.SourceAppType == SourceAppType.CAD;

				ContainerStorageImmutable containerStorage = state.ContainerStorage;
				List<ProjectGroup> groups = new List<ProjectGroup>(2);

				if (containerStorage.TryGetContainer(out IContainer<IConnectionPoint> connectionPoints))
				{
					// A connection point is listed when it is unconfigured or contains no concrete
					// material, so only configured connections with concrete are hidden; an
					// unconfigured connection with concrete is still shown.
					IEnumerable<ProjectItem> connections = connectionPoints.Where(x => !x.IsConfigured() || !MaterialHelper.ContainsMaterial(typeof(IMatConcrete), x)).Select(i =>
					{
						object itemBounds = ModelHelper.GetStructureBounds(_moduleService, state.ActiveProject, i, false);
						ProjectItem item = new ProjectItem(store, i)
						{
							DisplayName = string.Format("Connection {0}", i.Id),
							IsSelected = false
						};
						item.InitialzeItem(itemBounds, false);
						return item;
					});

					// The ObservableCollection constructor enumerates the Select at once, so the
					// items and their bounds are created here.
					ProjectGroup connectionGroup = new ProjectGroup
					{
						Items = new ObservableCollection<ProjectItem>(connections),
						Header = SR.Connections,
						GroupType = SelectedItemType.Connection
					};
					if (connectionGroup.Items.Count > 0)
					{
						groups.Add(connectionGroup);
					}
				}

				if (containerStorage.TryGetContainer(out IContainer<ISubStructure> subStructures))
				{
					IEnumerable<ProjectItem> members = subStructures.Select(i =>
					{
						object itemBounds = ModelHelper.GetStructureBounds(_moduleService, state.ActiveProject, i, false);
						ProjectItem item = new ProjectItem(store, i)
						{
							DisplayName = string.Format("Member {0}", i.Id),
							IsSelected = false
						};
						item.InitialzeItem(itemBounds, false);
						// Member items get their configured state from DesignHelper; connection
						// items are not given one in this method.
						item.IsConfigured = DesignHelper.IsProjectItemConfigured(_moduleService, state.ActiveProject, i);
						return item;
					});

					ProjectGroup memberGroup = new ProjectGroup
					{
						Items = new ObservableCollection<ProjectItem>(members),
						Header = SR.Members,
						GroupType = SelectedItemType.Member
					};
					if (memberGroup.Items.Count > 0)
					{
						groups.Add(memberGroup);
					}
				}

				Items = new ObservableCollection<ProjectGroup>(groups);
			}
			else
			{
				Items = null;
			}
			FormInitialize(state);
		}

		/// <summary>
		/// Reinitializes the substructures.
		/// </summary>
		private void ReinitializeSubstructures()
		{
			State state = store.GetState();
			// Recomputes the bounds and configured state of every member item with the flag set to
			// true, unlike the initial build, which passes false.
			IEnumerable<ProjectItem> items = Items.Where(g => g.GroupType == SelectedItemType.Member).SelectMany(i => i.Items);
			foreach (ProjectItem item in items)
			{
				ISubStructure modelMember = item.BimItem as ISubStructure;
				object bounds = ModelHelper.GetStructureBounds(_moduleService, state.ActiveProject, modelMember, true);
				item.InitialzeItem(bounds, true);
				item.IsConfigured = DesignHelper.IsProjectItemConfigured(_moduleService, state.ActiveProject, modelMember);
			}
		}

		private void ReinitializeProjectItem(IModelItem currentItem, SelectedItemType itemType)
		{
			State state = store.GetState();
			// Bounds are computed before the item is looked up, even when no listed item has the
			// current item's Id.
			object bounds = ModelHelper.GetStructureBounds(_moduleService, state.ActiveProject, currentItem, true);
			ProjectItem item = GetItems(itemType).FirstOrDefault(i => i.BimItem.Id == currentItem.Id);
			if (item != null)
			{
				item.InitialzeItem(bounds, true);
			}

			// Only member items have their configured state refreshed; connection items keep
			// theirs.
			if (item != null && itemType == SelectedItemType.Member)
			{
				item.IsConfigured = DesignHelper.IsProjectItemConfigured(_moduleService, state.ActiveProject, currentItem as ISubStructure);
			}
		}

		#endregion Private Methods

		/// <summary>
		/// Resets the given items.
		/// </summary>
		private void Reset(IEnumerable<IModelItem> items)
		{
			try
			{
				ideaLogger.LogTrace("CheckBot.CommandModelItem.Reset");
				State state = store.GetState();
				// Dispatches the reset action built from the store's structural model and the
				// project creator, followed by a save; unlike Delete, a failure is shown to the
				// user and not rethrown.
				_ = store.Dispatch(structuralModelService.GetResetAction(state.StructuralModel, items, state.ActiveProject, conProjectCreator)
					.AsSequence()
					.AsSequenceWith(projectService.GetSaveAction(state.ActiveProject)));
			}
			catch (Exception exc)
			{
				ideaLogger.LogWarning("CheckBot.CommandModelItem.Reset failed", exc);
				dialogService.ShowError(string.Format(SR.OperationFailed, exc.Message));
			}
		}
	}
}
