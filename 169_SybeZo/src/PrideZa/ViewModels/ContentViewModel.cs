/*
 * Shows the current project's connection points and substructures as grouped tree items for
 * binding, and provides commands to open, reset, calculate, delete, synchronize and configure
 * them. The constructor subscribes to the Redux store. Project or storage changes rebuild Items,
 * selection changes map the store's selection back onto a tree item, and CanSynchronize changes
 * refresh command state. Each command reads store.Current() when it runs and dispatches action
 * sequences, many of which end with the project service's AfterSynchronization action. Selection
 * flows both ways: setting SelectedItem dispatches a select action, and the store's selection is
 * written back to the field directly so no new dispatch is triggered.
 */
using CI.Common.Store.Actions;
using CI.DataModel;
using CI.MainAppResources.Localization;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Modules;
using PrideZa.Plugin.DebugOutput;
using PrideZa.Services;
using PrideZa.SettingsStore.Services;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// View model for the project tree, driven by the base class's store and dialogService, which
	/// the members below use throughout.
	/// </summary>
	public sealed class ContentViewModel : ReduxViewModelBase<Store.States.State>
	{
		private readonly IBimService bimService;

		private readonly IProjectService projectService;

		private readonly IStructuralModelService structuralModelService;

		private readonly IAppSettingsProvider settingsProvider;

		/// <summary>
		/// Set in OnStateChanged from the project's SourceApp, and read by most CanExecute checks.
		/// </summary>
		private bool isCadProject;

		private bool isFeaProject;

		/// <summary>
		/// Rebuilt as a new collection on each project or storage change, and null while no project
		/// is loaded.
		/// </summary>
		private ObservableCollection<ProjectGroup> items;

		private ProjectLocationInfo locationInfo;

		private ProjectInfo projectInfo;

		private string projectName;

		/// <summary>
		/// Holds a ProjectItem, a ProjectGroup or any other tree node object; it is never set back
		/// to null through the property.
		/// </summary>
		private object selectedItem;

		private IIdeaLogger ideaLogger;

        public ContentViewModel(
			Redux.IStore<Store.States.State> store,
			IDialogService ds,
			IBimService bimService,
			IStructuralModelService structuralModelService,
			IProjectService projectService,
			IModuleService moduleService,
			IConnHiddenCalcService connHiddenCalcService,
			IMemberHiddenCalcService memberHiddenCalcService,
			IAppSettingsProvider settingsProvider)
			: base(store,ds)
		{
			this.bimService = bimService;
			this.structuralModelService = structuralModelService;
			this.projectService = projectService;
			this.settingsProvider = settingsProvider;
            ideaLogger = new DebugOutputLogger("UI Plugin ContentViewModel");

            // The anonymous-type key compares Project and Storage by value, so a change to either
            // reference triggers a full rebuild in OnStateChanged.
            store
				.DistinctUntilChanged(s => new { s.Project, s.Storage })
				.Subscribe(OnStateChanged);

            store.DistinctUntilChanged(s => new { s.SelectedItem }).Subscribe(OnSelectedItemChanged);
            // The synchronize command's CanExecute reads CanSynchronize from the store and does
            // not observe a property, so requery must be forced here when that flag changes.
            store
				.DistinctUntilChanged(s => new { s.CanSynchronize })
				.Subscribe(_ =>
				{
					RaisePropertyChanged("Items");
					CommandManager.InvalidateRequerySuggested();
				});
			// Tries the connection module first, for a licensed and configured connection point.
			// Otherwise it tries the member module for a substructure, and only a configured
			// substructure is started.
			OpenCommand = new DelegateCommand(() =>
			{
				try
				{
					ideaLogger.LogDebug("OpenCommand");
					State state = store.Current();
					// A selected group or any non-ProjectItem node makes the command a no-op.
					ProjectItem selItem = SelectedItem as ProjectItem;
					if (selItem == null)
					{
						ideaLogger.LogInformation("OpenCommand");
						return;
					}
					IConnectionModule moduleConnection = moduleService.GetModule("CONModule") as IConnectionModule;
					IMemberModule moduleMember = moduleService.GetModule("PrideZa.MemberDesign") as IMemberModule;
					IConnectionPoint cp = selItem.ModelObject as IConnectionPoint;
					if (cp != null && ModuleLicenseChecker.CanRun(moduleConnection, ds) &&
					    cp.IsConfigured())
					{
						var startParams = new ModuleStartParam<IConnectionPoint>()
						                  {
							                  Project = state.Project,
							                  ModelObject = cp,
							                  iLinkMode = true
						                  };
						moduleConnection.Start(startParams);
						ideaLogger.LogInformation($"{cp.Name} opened in {moduleConnection.Name}");
					}
					else if (selItem.ModelObject is ISubStructure subStructure && ModuleLicenseChecker.CanRun(moduleMember, ds))
					{
						if (subStructure.IsConfigured())
						{
							// Only a true result from Register dispatches AfterSynchronization
							// before the member module starts.
							if (projectService.Register() == true)
							{
								store.Dispatch(projectService.AfterSynchronization(state.Project));
							}
	
							var startParams = new ModuleStartParam<ISubStructure>()
							                  {
								                  Project = state.Project,
								                  ModelObject = subStructure,
							                  };

							moduleMember.Start(startParams);
							ideaLogger.LogInformation($"{subStructure.Name} opened in {moduleMember.Name}");
						}
					}
				}
				catch (FileNotFoundException ex)
				{
					ideaLogger.LogError("OpenCommand", ex);
                    dialogService.ShowErrorDialog(string.Format(Resources.FileNotFoundMessage, ex.FileName), null, null);
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("OpenCommand", ex);
					dialogService.ShowErrorDialog(Resources.SorryMessage, ex.Message, null);
				}
				
			}, () =>
			{
				// Opening is offered only in CAD projects. IsConfigured throws ArgumentException
				// when the selected model object is neither a connection point nor a substructure.
				if (IsCadProject)
				{
					return IsConfigured(SelectedItemFake?.ModelObject);
				}

				return false;
			})
			.ObservesProperty(() => SelectedItem);
			ResetCommand = new DelegateCommand(() =>
			{
				try
				{
					ideaLogger.LogDebug("ResetCommand");
					State state = store.Current();
                    // The reset action is built from the storage and location captured at click
                    // time, and the project service's post-synchronization action is appended.
                    store.Dispatch(ActionFactory.CreateActionSequence(new ResetResultsAction(structuralModelService, state.Storage, SelectedItemFake.ModelObject, false, state.Project.LocationInfo))
                        .CombineWith(projectService.AfterSynchronization(state.Project)));
                }
				catch (Exception ex)
				{
					ideaLogger.LogError("ResetCommand", ex);
					// Unlike OpenCommand, the error is logged and rethrown instead of being shown
					// in a dialog.
					throw;
				}

			}, () =>
			{
				// Besides the checks OpenCommand makes, reset also requires at least one group in
				// Items.
				if (IsCadProject && HasItems)
				{
					return IsConfigured(SelectedItemFake?.ModelObject);
				}

				return false;
			})
			.ObservesProperty(() => SelectedItem);
			// With the parameter "All" (case-insensitive), every item of every group is
			// calculated; any other value calculates only the selected item.
			DelegateCommand<string> calculateCommand = new DelegateCommand<string>(async (p) =>
			{
				try
				{
					if (p?.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase) == true)
					{
						ideaLogger.LogDebug("CalculateCommand (default)");
						ConnectionResultsWindowManager.CloseAll();

						// SynchronizationContext.Current is read before the first await, on the
						// invoking thread, so its Post can marshal work back to it.
						// ConfigureAwait(false) lets the catch block run on any thread.
						await store.Dispatch(CalculationActionFactory.CalculateAll(
							Items.SelectMany(group => group.Items).Select(pr => pr?.ModelObject),
							moduleService,
							connHiddenCalcService,
							SynchronizationContext.Current.Post)).ConfigureAwait(false);
					}
					else
					{
						ideaLogger.LogDebug("CalculateCommand");

						await store.Dispatch(CalculationActionFactory.Calculate(
							SelectedItemFake?.ModelObject,
							moduleService,
							connHiddenCalcService,
							SynchronizationContext.Current.Post)).ConfigureAwait(false);
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("CalculateCommand", ex);
					throw;
				}

			}, (p) =>
			{
				// "All" depends on the CalculateAll feature flag and a CAD project. A single
				// calculation is offered only for a configured connection point, so a selected
				// substructure cannot be calculated here.
				if (p != null && p.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase))
				{
					if (!FeatureService.IsEnabled(AppFeature.CalculateAll))
					{
						return false;
					}

					return IsCadProject;
				}

				if (IsCadProject && SelectedItemFake?.ModelObject is IConnectionPoint)
				{
					return IsConfigured(SelectedItemFake?.ModelObject);
				}

				return false;
			})
			.ObservesProperty(() => SelectedItem);
			DelegateCommand<string> deleteCommand = new DelegateCommand<string>((p) =>
			{
				try
				{
					ideaLogger.LogDebug("DeleteCommand");
					// "All" only opens a confirmation dialog; the deletion happens in
					// OnDeleteAllConfirmed.
					if (p != null && p.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase))
					{
						DeleteAll();
						return;
					}

					// CanExecute guarantees a non-null ProjectItem for single deletion. Item types
					// other than the two cases below do nothing.
					switch (SelectedItemFake.ItemType)
					{
                        case SelectedItemType.ConnectionPoint:
							ideaLogger.LogInformation($"Delete ({SelectedItemType.ConnectionPoint})");
							DeleteConnectionPoint((IConnectionPoint)SelectedItemFake.ModelObject);
							break;
                        case SelectedItemType.Substructure:
							ideaLogger.LogInformation($"Delete ({SelectedItemType.Substructure})");
							DeleteSubstructure((ISubStructure)SelectedItemFake.ModelObject);
							break;
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("DeleteCommand", ex);
					throw;
				}
			}, (p) =>
			{
				if (p != null && p.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase))
				{
					return IsCadProject;
				}

				if (IsCadProject)
				{
					return (SelectedItemFake)!=null;
				}

				return false;
			})
			.ObservesProperty(() => SelectedItem);
			DelegateCommand<string> synchronizeCommand = new DelegateCommand<string>((p) =>
			{
				try
				{
					ideaLogger.LogDebug("SynchronizeCommand");

					// Nothing runs unless the connection module passes the license check.
					if (!ModuleLicenseChecker.CanRun(moduleService.GetModule("CONModule") as IConnectionModule, ds))
					{
						return;
					}

					State state = store.Current();
                    Store.States.SelectedItem selItemInfo = state.SelectedItem;

					if (p != null && p.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase))
					{
						// A null selection tells the synchronize action to cover the whole project
						// instead of the selected item.
						selItemInfo = null;
						ideaLogger.LogInformation("Update Project Data");
                    }

					// Result windows are closed before the synchronized data replaces what they
					// show.
					ConnectionResultsWindowManager.CloseAll();

					if (projectService.Register() == true)
					{
						store.Dispatch(projectService.AfterSynchronization(state.Project));
                    }

                    var synchronizeAction = SynchronizationService.CreateSynchronizeActionByCIP(
						bimService,
						projectService,
						state.Project,
						selItemInfo);

					// An action without data is not dispatched, so a no-change synchronization
					// leaves the store untouched.
					if (synchronizeAction.AnyData())
					{
						// The selection check uses the state captured before synchronizing. When
						// an item was selected, a clone of it is re-selected against the storage
						// the synchronize action produced.
						store.Dispatch(ActionFactory.CreateActionSequence(synchronizeAction)
							.CombineWith(
								() => state.SelectedItem != null,
								() => ActionFactory.CreateSelectItemAction(state.SelectedItem.Clone(), bimService, synchronizeAction.Storage))
							.CombineWith(projectService.AfterSynchronization(state.Project)));
                    }
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("SynchronizeCommand", ex);
					string message = ex.Message;
					// Only the first 100 characters of the exception text are shown: a
					// 250-character message is cut to 100, while a 40-character message appears
					// whole.
					dialogService.ShowErrorDialog(
						Resources.SynchronizationError + "\n" + message.Substring(0, Math.Min(100, message.Length)),
						null,
						_ => { });
				}
			}, (p) =>
			{
				// "All" has the same gating as calculate-all. A single synchronization depends on
				// the store's CanSynchronize flag in a CAD project.
				if (p != null && p.Equals(ProjectItemCommands.All, StringComparison.OrdinalIgnoreCase))
				{
					if (FeatureService.IsEnabled(AppFeature.CalculateAll))
					{
						return IsCadProject;
					}

					return false;
				}

				if (IsCadProject)
				{
					return store.Current().CanSynchronize;
				}

				return false;
			});
			DelegateCommand<string> projectSettingsCommand = new DelegateCommand<string>((p) =>
			{
				try
				{
					ideaLogger.LogDebug("ProjectSettingsCommand");
					State state = store.Current();
					// A settings service is fetched for the current project's path each time, so
					// the dialog edits that project's settings.
					IAppSettingsService appSettings = settingsProvider.GetAppSettingsService(state.Project.LocationInfo.ProjectPath);
					ShowSettingsDialog(appSettings, CodeTypeConverter.Convert(state.Project.ProjectInfo.DesignCode));
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("ProjectSettingsCommand", ex);
					throw;
				}
			}, (p) => true);
			// The commands are registered under ProjectItemCommands keys so other views can invoke
			// them; only OpenCommand and ResetCommand are also exposed as properties.
			ApplicationCommands.RegisterCommand(ProjectItemCommands.CalculateCommand, calculateCommand);
			ApplicationCommands.RegisterCommand(ProjectItemCommands.DeleteCommand, deleteCommand);
			ApplicationCommands.RegisterCommand(ProjectItemCommands.OpenCommand, OpenCommand);
			ApplicationCommands.RegisterCommand(ProjectItemCommands.ResetCommand, ResetCommand);
			ApplicationCommands.RegisterCommand(ProjectItemCommands.SynchronizeCommand, synchronizeCommand);
			ApplicationCommands.RegisterCommand(ProjectItemCommands.ProjectSettingsCommand, projectSettingsCommand);
		}

		/// <summary>
		/// Opens the project settings window modally, owned by the application's main window, for
		/// the given code type.
		/// </summary>
		private void ShowSettingsDialog(IAppSettingsService appSettings, CodeType codeType)
		{
			var settingsViewModel = new ProjectSettingsViewModel(appSettings, codeType);
			var settingsWindow = new ProjectSettingsWindow(settingsViewModel, appSettings);
			WindowHelper.ShowDialog(settingsWindow, Application.Current.MainWindow);
		}

		public bool IsCadProject
		{
			get
			{
				return this.isCadProject;
			}

			private set
			{
				SetProperty(ref this.isCadProject, value);
			}
		}

		/// <summary>
		/// Asks the BIM service on every read, with no change notification; a null service gives
		/// false.
		/// </summary>
		public bool IsFEA
		{
			get
			{
				return (bimService?.IsIntegratedWithFEA()) == true;
			}
		} 

		/// <summary>
		/// Set in OnStateChanged for FEA-sourced projects; unlike IsCadProject its setter is
		/// public.
		/// </summary>
		public bool IsFeaProject
		{
			get
			{
				return this.isFeaProject;
			}

			set
			{
				SetProperty(ref this.isFeaProject, value);
			}
		}

		public ObservableCollection<ProjectGroup> Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.SetProperty(ref this.items, value);
			}
		}

		public ProjectLocationInfo LocationInfo
		{
			get
			{
				return this.locationInfo;
			}
			set
			{
				this.SetProperty(ref this.locationInfo, value);
			}
		}

		public DelegateCommand OpenCommand
		{
			get;
		}

		public ProjectInfo ProjectInfo
		{
			get
			{
				return this.projectInfo;
			}
			set
			{
				this.SetProperty(ref this.projectInfo, value);
			}
		}

		public string ProjectName
		{
			get
			{
				return this.projectName;
			}
			set
			{
				this.SetProperty(ref this.projectName, value);
			}
		}

		public DelegateCommand ResetCommand
		{
			get;
		}

		public object SelectedItem
		{
			get
			{
				return this.selectedItem;
			}
			set
			{
                // hack for databinding to TreeView
				if (value == null)
				{
					// Ignoring null keeps the last node selected when the tree clears its
					// selection, so the store's selection is not lost.
					return;
				}

				// SetProperty calls OnChanged only when the value actually differs, which keeps
				// the select action from being re-dispatched for the same node.
				this.SetProperty(ref this.selectedItem, value, this.OnChanged);
			}
		}

		/// <summary>
		/// Null when a group or any non-ProjectItem node is selected; commands rely on this to
		/// detect an item selection.
		/// </summary>
		public ProjectItem SelectedItemFake
		{
			get
			{
				return (this.SelectedItem as ProjectItem);
            }
		}

        private bool HasItems
		{
			get
			{
                var items = Items;
                if (items == null)
				{
					return false;
				}

				return items.Count > 0;
			}
		}

		/// <summary>
		/// Calculates one configured connection point in the background. It deletes old results,
		/// marks the store as preparing, and when results arrive it writes a summary file,
		/// refreshes the item data and re-selects the item. The preparing flag is cleared whether
		/// or not results came back.
		/// </summary>
		private static void CalculateItem(IModelItem item, Redux.IStore<Store.States.State> store, IModuleService moduleService, IConnHiddenCalcService connHiddenCalcService, IMemberHiddenCalcService memberHiddenCalcService)
		{
			if (item == null)
			{
				return;
			}

			var state = store.Current();
			if (item is IConnectionPoint selectedConnection)
			{
				if (!selectedConnection.IsConfigured())
				{
					return;
				}

				ConnectionResultsWindowManager.CloseAll();

				var itemData = moduleService.GetProjectItemData(state.Project, selectedConnection, false) as ProjItemConnectionData;
				RemoveResults(itemData);

				// Re-selecting a clone of the current selection makes views reload the item while
				// its old results are gone.
				store.Dispatch(ActionFactory.CreateActionSequence(ActionFactory.CreateSelectItemAction(state.SelectedItem.Clone(), null, null))
					.CombineWith(ActionFactory.CreateSetIsPreparingCalculationAction(true)));

				connHiddenCalcService.CalculateAsync(itemData.FileName).ContinueWith(task =>
				{
					ConnectionResultsData results = task.Result;
					var actions = new ActionSequence();
					// Null results or an empty check list skip writing results, but the preparing
					// flag is still cleared below.
					if (results != null && results.ConnectionCheckRes.Count > 0)
					{
						CreateConnectionResults(itemData, results);
						moduleService.GetProjectItemData(state.Project, selectedConnection, true);
						actions.Add(ActionFactory.CreateSelectItemAction(state.SelectedItem.Clone(), null, null));
					}

					store.Dispatch(actions.CombineWith(ActionFactory.CreateSetIsPreparingCalculationAction(false)));
				});
			}
		}

		/// <summary>
		/// Serializes a summary of only the first check result to the item's results file, creating
		/// the directory first. With three results, only index 0 is written. Callers must ensure at
		/// least one result.
		/// </summary>
		private static void CreateConnectionResults(ProjItemConnectionData itemData, ConnectionResultsData res)
		{
			ConnectionCheckRes check = new ConnectionCheckRes()
			{
				ConnectionID = res.ConnectionCheckRes[0].ConnectionID,
				Name = res.ConnectionCheckRes[0].Name,
				CheckResSummary = res.ConnectionCheckRes[0].CheckResSummary
			};
			if (!Directory.Exists(itemData.ResultsDirectory))
			{
				Directory.CreateDirectory(itemData.ResultsDirectory);
			}

			using (FileStream fs = new FileStream(itemData.ResultsFilePath, FileMode.OpenOrCreate, FileAccess.Write))
			{
				new XmlSerializer(typeof(ConnectionCheckRes)).Serialize(fs, check);
			}
		}

		/// <summary>
		/// Picks the item to select after deleting one. In [A, B, C], deleting B gives C and
		/// deleting C gives B. A single-item container, or an item not in the list, gives null.
		/// </summary>
		private static T GetNextItem<T>(IContainer<T> container, T item) where T : class, IModelItem
		{
			var items = container.ToList();

			if (items.Count <= 1)
			{
				return null;
			}

			int index = items.IndexOf(item);
			if (index >= 0)
			{
				if (index == items.Count - 1)
				{
					return items[index - 1];
				}

				return items[index + 1];
			}

			return null;
		}

		/// <summary>
		/// Reports whether a connection point or substructure is configured; null gives false.
		/// </summary>
		private static bool IsConfigured(IModelItem data)
		{
			if (data == null)
			{
				return false;
			}
			if (data is IConnectionPoint cp)
			{
				return cp.IsConfigured();
			}

			if (data is ISubStructure subStructure)
			{
				return subStructure.IsConfigured();
			}

            // Any other model type throws, which propagates out of the CanExecute checks that call
            // this method.
            throw new ArgumentException(nameof(data));
		}

		/// <summary>
		/// Removes the item's results directory if it exists, so a new calculation starts without
		/// stale files.
		/// </summary>
		private static void RemoveResults(ProjItemConnectionData itemData)
		{
			if (Directory.Exists(itemData.ResultsDirectory))
			{
				FileSystemHelper.DeleteDirectory(itemData.ResultsDirectory);
			}
		}

		private void DeleteAll()
		{
            dialogService.ShowQuestionDialog(
						LocalizationConstants.ClearMessage,
						null,
						false,
						OnDeleteAllConfirmed);
        }

        /// <summary>
        /// A connection point used in any substructure's topology, matched by Id, cannot be
        /// deleted; a warning is shown instead.
        /// </summary>
        private void DeleteConnectionPoint(IConnectionPoint connectionPoint)
		{
			var state = store.Current();
            var storage = state.Storage;
			if (storage.GetContainer<ISubStructure>().Any(s => s.Topology.ConnectionPoints.Any(cp => cp.Id == connectionPoint.Id)))
			{
				dialogService.ShowWarningDialog(Resources.CannotDeleteMessage, null, null);
				return;
			}

			dialogService.ShowQuestionDialog(
					Resources.MessageDeleteSelectedConnection,
					null,
					false,
					r =>
					{
						if (r.Result == ButtonResult.Yes)
						{
							// The next item is computed from the storage captured before deletion.
							// When there is none, the selection falls back to SelectedItem.None.
							var nextItem = GetNextItem(storage.GetContainer<IConnectionPoint>(), connectionPoint);
							var selectedItem = nextItem != null ? new Store.States.SelectedItem(nextItem.Id, SelectedItemType.ConnectionPoint, nextItem.DisplayName) : Store.States.SelectedItem.None;
							// Order matters: delete first, then select in the same storage, then
							// the post-synchronization step.
							store.Dispatch(ActionFactory.CreateActionSequence(ConnectionServices.DeleteConnectionAction(structuralModelService, storage, connectionPoint, ProjectSettings))
								.CombineWith(ActionFactory.CreateSelectItemAction(selectedItem, bimService, storage))
								.CombineWith(projectService.AfterSynchronization(state.Project)));
						}
                    });
        }

        /// <summary>
        /// Unlike connection deletion, the state is read inside the callback, after the user
        /// confirms. When no other substructure remains, the last connection point is selected
        /// instead, or nothing if none exist.
        /// </summary>
        private void DeleteSubstructure(ISubStructure subStructure)
		{
            dialogService.ShowQuestionDialog(
						Resources.MessageDeleteSelectedMember,
						null,
						false,
						r =>
			{
				if (r.Result == ButtonResult.Yes)
				{
					var state = store.Current();
                    var storage = state.Storage;
					var innerSubStructures = storage.GetContainer<ISubStructure>();
					Store.States.SelectedItem nextSelectedItem = Store.States.SelectedItem.None;
                    var nextItem = GetNextItem(innerSubStructures, subStructure);
					if (nextItem == null)
					{
						var lastCp = storage.GetContainer<IConnectionPoint>().LastOrDefault();
						if (lastCp != null)
						{
							nextSelectedItem = new Store.States.SelectedItem(lastCp.Id, SelectedItemType.ConnectionPoint, lastCp.DisplayName);
						}
					}
					else
					{
						nextSelectedItem = new Store.States.SelectedItem(nextItem.Id, SelectedItemType.Substructure, nextItem.DisplayName);
					}

					store.Dispatch(ActionFactory.CreateActionSequence(SubstructureServices.DeleteSubstructureAction(structuralModelService, storage, subStructure))
						.CombineWith(ActionFactory.CreateSelectItemAction(nextSelectedItem, bimService, storage))
						.CombineWith(projectService.AfterSynchronization(state.Project)));
					}
                });
                }

		/// <summary>
		/// Pushes a tree selection into the store. A project item dispatches a select action with
		/// its Id, type, Name and Key. A group runs the store-to-tree mapping directly.
		/// </summary>
		private void OnChanged()
		{
			var state = store.Current();

			if (this.SelectedItem is ProjectItem selectedProjItem)
			{
				store.Dispatch(ActionFactory.CreateSelectItemAction(
					new Store.States.SelectedItem(selectedProjItem.Id, selectedProjItem.ItemType, selectedProjItem.Name, selectedProjItem.Key),
					bimService,
					state.Storage));
            }

			if (this.SelectedItem is ProjectGroup)
			{
				OnSelectedItemChanged(state);
			}
		}

		private void OnSelectedGroupItemChanged(State obj)
		{
        }

		/// <summary>
		/// Routes by the kind of node currently selected; a null Items collection means no project
		/// and nothing to map.
		/// </summary>
		private void OnSelectedItemChanged(Store.States.State obj)
		{
			if (this.Items == null)
			{
				return;
			}

            switch (this.SelectedItem)
            {
                case ProjectItem _:
					OnSelectedProjectItemChanged(obj);
					break;
                case ProjectGroup _:
					OnSelectedGroupItemChanged(obj);
					break;
            }
		}

		/// <summary>
		/// Maps the store's selection onto a tree node. It uses the store's selection when set,
		/// otherwise the selected ProjectItem. Assigning the field directly and raising
		/// PropertyChanged skips OnChanged and avoids a dispatch loop.
		/// </summary>
		private void OnSelectedProjectItemChanged(State obj)
		{
			if (this.Items == null)
			{
				return;
			}

			Store.States.SelectedItem selectedItemInfo = null;

			if (obj.SelectedItem == null)
			{
				if (this.SelectedItem is ProjectItem selectedProjItem)
				{
					selectedItemInfo = new Store.States.SelectedItem(selectedProjItem.Id, selectedProjItem.ItemType, selectedProjItem.Name, selectedProjItem.Key);
				}
			}
			else
			{
				selectedItemInfo = obj.SelectedItem;
			}

			foreach (var projGroup in this.Items)
			{
				// A substructure selection skips the connection-point group, so an Id shared with
				// a connection point cannot match the wrong item.
				if (projGroup.GroupOption == SelectedItemType.ConnectionPoint && selectedItemInfo != null)
				{
					if (selectedItemInfo.Type == SelectedItemType.Substructure)
					{
						continue;
					}
				}

				foreach (var projItem in projGroup.Items)
				{
					// Without a Key, only top-level items are matched, by Id. With a Key,
					// top-level items and then their children are matched by Key.
					if (string.IsNullOrEmpty(selectedItemInfo?.Key))
					{
						if (projItem.Id == selectedItemInfo?.Id)
						{
							this.selectedItem = projItem;
							this.RaisePropertyChanged(nameof(this.SelectedItem));
							return;
						}
					}
					else
					{
						if (projItem.Key == selectedItemInfo?.Key)
						{
							this.selectedItem = projItem;
							this.RaisePropertyChanged(nameof(this.SelectedItem));
							return;
						}

						if (projItem.Children != null)
						{
							foreach (var child in projItem.Children)
							{
								if (string.IsNullOrEmpty(selectedItemInfo?.Key))
								{
									if (child.Id == selectedItemInfo?.Id)
									{
										this.selectedItem = child;
										this.RaisePropertyChanged(nameof(this.SelectedItem));
										return;
									}
								}
								else if (child.Key == selectedItemInfo?.Key)
								{
									this.selectedItem = child;
									this.RaisePropertyChanged(nameof(this.SelectedItem));
									return;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the tree from the project and storage. Each group is built from its storage
		/// container, empty groups are dropped, and the store's selection is then re-applied to the
		/// new nodes.
		/// </summary>
		private void OnStateChanged(Store.States.State state)
		{
			CommandManager.InvalidateRequerySuggested();

			if (state.Project != null)
			{
				this.LocationInfo = state.Project.LocationInfo;
				this.ProjectInfo = state.Project.ProjectInfo;
				this.ProjectName = ProjectService.GetProjectName(state.Project);
				this.IsCadProject = state.Project.ProjectInfo.SourceApp == SourceAppType.Cad;
				this.IsFeaProject = state.Project.ProjectInfo.SourceApp == SourceAppType.Fea;

				List<ProjectGroup> projectItems = new List<ProjectGroup>();
				
				// Unconfigured connection points are always listed. Configured ones are left out
				// when ModelItemHelper reports they contain IMatConcrete.
				var portal = state.Storage.GetContainer<IConnectionPoint>();
				if (portal != null && portal.Any())
				{
					var collectionPortal = new ProjectGroup
					{
						Items = new ObservableCollection<ProjectItem>(portal
							.Where(x => !x.IsConfigured() || !ModelItemHelper.ContainsAnyOf(new List<Type> { typeof(IMatConcrete) }, x))
							.Select((i) => new ProjectItem(i)
							{
								IsConfigured = i.IsConfigured(),
								Title = $"{i.Id}",
								IsTreeNode = false
							})),
						Header = Resources.CheckedConnections,
						GroupOption = SelectedItemType.ConnectionPoint
					};

					// Only Add notifications are reported. The group is looked up again in Items,
					// and its item Ids are dispatched in their current order.
					collectionPortal.Items.CollectionChanged += (sender, args) =>
					{
						if (args.Action != NotifyCollectionChangedAction.Add)
						{
							return;
						}

						ObservableCollection<ProjectItem> groupItems = Items.FirstOrDefault(x => x.GroupOption == SelectedItemType.ConnectionPoint)?.Items;
						store.Dispatch(new UpdateItemsOrderAction(SelectedItemType.ConnectionPoint, groupItems.Select(temp => temp.Id).ToList()));
					};
					// The concrete filter can leave the group empty, in which case it is not
					// shown.
					if (collectionPortal.Items.Count != 0)
					{
						projectItems.Add(collectionPortal);
					}
				}

				var frame = state.Storage.GetContainer<ISubStructure>();

				if (frame != null && frame.Any())
				{
					var collectionFrame = new ProjectGroup
					{
						Items = new ObservableCollection<ProjectItem>(frame.Select((i) => new ProjectItem(i)
						{
							IsConfigured = i.IsConfigured(),
							Title = $"{i.Id}",
							IsTreeNode = false
						})),
						Header = Resources.CheckedMembers,
						GroupOption = SelectedItemType.Substructure
					};

					// Children of substructure items are marked as tree nodes, while top-level
					// items stay IsTreeNode false.
					foreach (var projItem in collectionFrame.Items)
					{
						foreach (var child in projItem.Children)
						{
							child.IsTreeNode = true;
						}
					}

					collectionFrame.Items.CollectionChanged += (sender, args) =>
					{
						if (args.Action != NotifyCollectionChangedAction.Add)
						{
							return;
						}

						ObservableCollection<ProjectItem> groupItems = Items.FirstOrDefault(x => x.GroupOption == SelectedItemType.Substructure)?.Items;
						store.Dispatch(new UpdateItemsOrderAction(SelectedItemType.Substructure, groupItems.Select(temp => temp.Id).ToList()));
					};
					if (collectionFrame.Items.Count != 0)
					{
						projectItems.Add(collectionFrame);
					}
				}

                this.Items = new ObservableCollection<ProjectGroup>(projectItems);
            }
			else
			{
				this.Items = null;
			}
			
			// The new nodes are different objects, so the store's selection must be mapped onto
			// them again.
			OnSelectedItemChanged(state);
		}

		/// <summary>
		/// Substructures are deleted before connections. Each later action takes the storage
		/// produced by the previous one, and the selection is cleared against the final storage.
		/// </summary>
		private void OnDeleteAllConfirmed(IDialogResult r)
		{
			if (r.Result != ButtonResult.Yes)
			{
				return;
			}

			var state = store.Current();
			var storage = state.Storage;
			var deleteSubstructures = new DeleteAllSubstructuresAction(structuralModelService, storage);
			var deleteConnections = new DeleteAllConnectionsAction(structuralModelService, deleteSubstructures.Storage, ProjectSettings);
			store.Dispatch(ActionFactory.CreateActionSequence(deleteSubstructures)
				.CombineWith(deleteConnections)
				.CombineWith(ActionFactory.CreateSelectItemAction(Store.States.SelectedItem.None, bimService, deleteConnections.Storage))
				.CombineWith(projectService.AfterSynchronization(state.Project)));
		}
	}
}
