/*
 * Keeps the data panel's selection in step with the Redux store and drives load updates. The
 * constructor subscribes OnStateChanged to changes of the store's selection or model.
 * OnStateChanged turns each selected entry into a ProjectItem with loaded module data through
 * GetProjectItem, then sets the configurability, actuality and reset flags from the first item.
 * Handlers on the connection and member modules' ProjectChanged events reload data for selected
 * items whose id matches the module's current item. UpdateLoadCommand may register the selected
 * connection, cancels any running update and dispatches a calculation. The drag-drop behaviour
 * accepts drops only from the control the drag started in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Modules;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using PrideZa.Store;
using PrideZa.Store.Presentation;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Telerik.Windows.DragDrop.Behaviors;
using PrideZa.Properties;

namespace PrideZa.ViewModels
{
    public class DataViewModel : ReduxViewModelBase<State>
    {
        private static readonly IIdeaLogger ideaLogger = IdeaLoggerFactory.GetLogger("DataViewModel");

        private ObservableCollection<ProjectItem> selectedItems;
        private bool isCadProject;
        private bool isConfigured;
        private bool selectable;
        private bool isResultClassesUnActual;
        private bool isResetVisible;
        private ProjectItem selectedItem;

        /// <summary>
        ///     Gets or sets the selected item in the tree view
        /// </summary>
        public ProjectItem SelectedItem
        {
            get => selectedItem;

            set
            {
                SetProperty(ref selectedItem, value);
            }
        }

        /// <summary>
        /// Replaced by a new collection on each state change instead of being changed in place; the
        /// module event handlers find items here by their DataContent Id.
        /// </summary>
        public ObservableCollection<ProjectItem> SelectedItems
        {
            get => selectedItems;
            set { SetProperty(ref selectedItems, value); }
        }

        public ICommand CalculateCommand => ProjectItemCommands.CalculateCommand;

        public ICommand DeleteCommand => ProjectItemCommands.DeleteCommand;

        public ICommand FinishCommand => ProjectItemCommands.FinishCommand;

        /// <summary>
        /// Built in the constructor because it needs the module, structural model and project
        /// services passed there; the other commands forward to ProjectItemCommands.
        /// </summary>
        public ICommand UpdateLoadCommand { get; }

        public ICommand OpenCommand => ProjectItemCommands.OpenCommand;

        public ICommand ResetCommand => ProjectItemCommands.ResetCommand;

        public bool IsCadProject { get => isCadProject; private set => SetProperty(ref isCadProject, value); }

        /// <summary>
        /// True when the first selected item is configured, or is neither a connection point nor a
        /// substructure; also set to true when nothing is selected.
        /// </summary>
        public bool SelectedItemIsConfigured_or_IsNotConfigurable
        {
            get => isConfigured;
            set { SetProperty(ref isConfigured, value); }
        }

        /// <summary>
        /// True only when the first resolved selected item is a connection point or a substructure.
        /// </summary>
        public bool SelectedItemIsConfigurable
        {
            get => selectable;
            set { SetProperty(ref selectable, value); }
        }

        /// <summary>
        /// True when any selected connection point or substructure is in the UnActual state.
        /// </summary>
        public bool IsResultClassesUnActual
        {
            get => isResultClassesUnActual;
            set { SetProperty(ref isResultClassesUnActual, value); }
        }

        /// <summary>
        /// Set to true only for configurable items in a project whose source application is not
        /// CAD.
        /// </summary>
        public bool IsResetVisible { get => isResetVisible; set => SetProperty(ref isResetVisible, value); }

        private readonly IModuleService moduleService;

        public DataViewModel(IStore<State> store, IModuleService moduleService, IDialogService ds,
            IStructuralModelService structuralModelService, IProjectService projectService,
            IConnProjectCreator connProjectCreator) : base(store, ds)
        {
            this.moduleService = moduleService;
            // The anonymous type compares its members with Equals, so OnStateChanged runs only
            // when the selection or the model changes, not on every dispatch.
            store.DistinctUntilChanged(s => new { s.SelectedItems, s.Model })
                .Subscribe(OnStateChanged);

            // If the module does not implement IConnectionModule, the as cast gives null and the
            // event subscription on the next line throws.
            var connControlService =
                moduleService.GetModule(ModuleType.Connection) as IConnectionModule;
            connControlService.ProjectChanged += (a, _) =>
            {
                // The state is read once per event, so every selected item is checked against the
                // same snapshot.
                var states = store.GetState();
                try
                {
                    states.SelectedItems.ForEach(selItem =>
                    {
                        // Only connection point selections are compared with the module's current
                        // item; null entries fail the type test and are skipped.
                        if (typeof(IConnectionPoint) == selItem?.Type)
                        {
                            var currentItem = connControlService.CurrentItem;
                            ideaLogger.LogDebug(string.Format("Current connection item: {0}", connControlService.CurrentItem.Name));
                            if (currentItem.Id == selItem.Id)
                            {
                                // The data is loaded here with the flag true, while GetProjectItem
                                // loads selection data with false.
                                object data = moduleService.GetItemData(states.ActivatorFactory, currentItem, true);
                                var selectedProjetItem = SelectedItems.FirstOrDefault(i => i.DataContent.Id == currentItem.Id);
                                // This return ends the lambda for this selected item only; ForEach
                                // goes on with the next one.
                                if (selectedProjetItem == null)
                                    return;

                                selectedProjetItem.UpdateData(data, true);
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError(
                        "ConnectionModule_ProjectChanged: Exception in scanning configurability", ex);
                }

                // This runs after the try block, so the layout is refreshed even when the data
                // refresh threw.
                DrawingSetup drawingSetup = states.Layout.Settings.DrawingSetup;
                store.Dispatch(new PerformLayoutAction(drawingSetup));
            };

            var memberControlService =
                moduleService.GetModule(ModuleType.Member) as IMemberModule;
            memberControlService.ProjectChanged += (a, _) =>
            {
                try
                {
                    var states = store.GetState();
                    states.SelectedItems.ForEach(selItem =>
                    {
                        if (typeof(ISubStructure) == selItem?.Type)
                        {
                            // Mirrors the connection handler for substructure selections, and also
                            // refreshes the item's summary.
                            var currentMI = memberControlService.CurrentItem;
                            ideaLogger.LogDebug(string.Format("Current member item: {0}", memberControlService.CurrentItem.Name));
                            if (currentMI.Id == selItem.Id)
                            {
                                object data = moduleService.GetItemData(states.ActivatorFactory, currentMI, true);
                                ProjectItem selectedProjetItem = SelectedItems.FirstOrDefault(i => i.DataContent.Id == currentMI.Id);
                                if (selectedProjetItem != null)
                                {
                                    selectedProjetItem.UpdateData(data, true);
                                    selectedProjetItem.Summary = moduleService.GetItemSummary(states.ActivatorFactory, currentMI);
                                }

                                // Dispatched whenever the ids match, even if no ProjectItem was
                                // found. The result is Ok when the member results are valid and
                                // NotOk otherwise. Data of another type makes the as cast null,
                                // and the exception that follows is caught and logged below.
                                store.Dispatch(new SetSubStructureResultAction(currentMI.Id,
                                    (data as ProjItemMemberData).Results.IsValid ? SubStructureResult.Ok : SubStructureResult.NotOk));
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError(
                        "MemberModule_ProjectChanged: Exception in scanning configurability", ex);
                }
            };

            UpdateLoadCommand = new DelegateCommand(() =>
            {
                // The command stops when CalculateApiIntanses returns false for the dialog service
                // and both modules.
                if (!DesignApiServices.CalculateApiIntanses(ds, connControlService, memberControlService))
                {
                    ideaLogger.LogInformation("DesignApiServices.CalculateApiIntanses return false");
                    return;
                }

                try
                {
                    // Take the first selected project item and register its connection view
                    State dropState = store.GetState();
                    var selectedProjItem = SelectedItems.FirstOrDefault();

                    if (selectedProjItem != null &&
                        selectedProjItem.ItemType == SelectedItemType.ConnectionPoint)
                    {
                        // The id comes from the store's first selected entry, while the type test
                        // used the first ProjectItem. Both come from the same selection, but
                        // entries that failed to resolve in OnStateChanged are missing from
                        // SelectedItems.
                        IConnectionPoint conn = dropState.StructuralModel.GetContainer<IConnectionPoint>()[dropState.SelectedItems[0].Id];
                        // UnActual connections are not registered, but the calculation below still
                        // runs.
                        if (conn != null && conn.State != ConnectionPointState.UnActual)
                        {
                            IContainer<IResultClass> resClsCont = dropState.StructuralModel.GetContainer<IResultClass>();
                            int resClsId = 0;
                            // Example: a connection with result classes 7 and 9 uses 7. One with
                            // none falls back to the model's first result class; if the model has
                            // none, First throws and the catch reports it.
                            if (conn.ResultClasses.Count > 0)
                            {
                                resClsId = conn.ResultClasses[0].Id;
                            }
                            else
                            {
                                resClsId = resClsCont.First().Id;
                            }

                            // If no result class has this id, registration is skipped and the
                            // calculation still goes ahead.
                            if (resClsCont.TryGetValue(resClsId, out var resCls))
                            {
                                store.Dispatch(structuralModelService.CreateRegisterConnectionAction(
                                    dropState.StructuralModel, conn, resCls));
                            }
                        }
                    }

                    // A deferred query, evaluated only when enumerated, so it reflects
                    // SelectedItems at that moment.
                    IEnumerable<CI.DataModel.IModelItem> selItems =
                        from i in SelectedItems select i.DataContent;
                    // The state is read again because the registration dispatch above may have
                    // replaced it.
                    State state = store.GetState();

                    // A running update is cancelled first, and the state is read again, so the
                    // calculation starts from the state left after the cancellation.
                    if (state.Calculation.Results.States.Any(c => c.IsUpdating))
                    {
                        ideaLogger.LogInformation("DesignApiServices.CalculateApiIntanses return false");
                        store.Dispatch(projectService.CreateCancelUpdateAction(state.ActivatorFactory));
                        state = store.GetState();
                        store.Dispatch(structuralModelService.CreateCalculationAction(
                            state.StructuralModel, selItems, state.ActivatorFactory, connProjectCreator));
                    }
                    else
                    {
                        store.Dispatch(structuralModelService.CreateCalculationAction(
                            state.StructuralModel, selItems, state.ActivatorFactory, connProjectCreator));
                    }
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError("UpdateLoadCommand has thrown exception", ex);
                    // Any failure during registration or calculation is shown to the user with the
                    // exception message, not rethrown.
                    dialogService.ShowMessage(string.Format(Resources.UpdateFailedMessage, ex.Message));
                }
            }
            );
        }

        private void OnStateChanged(State state)
        {
            try
            {
                // With no activator or an empty selection, the lists are cleared and configured is
                // set to true. SelectedItemIsConfigurable, IsResetVisible, IsCadProject and
                // IsResultClassesUnActual keep their previous values.
                if (state.ActivatorFactory == null || state.SelectedItems == null || state.SelectedItems.Count == 0)
                {
                    SelectedItemIsConfigured_or_IsNotConfigurable = true;
                    SelectedItems = new ObservableCollection<ProjectItem>();
                    SelectedItem = null;
                    return;
                }

                // Needs SourceAppAutomationInterface on the activator factory; a null there throws
                // and is caught below.
                IsCadProject = state.ActivatorFactory.SourceAppAutomationInterface.ProductType ==
                               SourceAppType.Cad;

                // Entries whose model item cannot be found give null and are dropped, so
                // SelectedItems can be shorter than the store's selection.
                var currentItems = from selItem in state.SelectedItems
                                   let item = GetProjectItem(state, selItem)
                                   where item != null
                                   select item;

                SelectedItems = new ObservableCollection<ProjectItem>(currentItems);
                // Example: one resolved item becomes SelectedItem, while zero or two leave it
                // null, so multi-selection shows no single item.
                SelectedItem = SelectedItems.Count == 1 ? SelectedItems[0] : null;
                IsResultClassesUnActual = SelectedItems.Any(i =>
                {
                    switch (i.DataContent)
                    {
                        case IConnectionPoint connectionPoint:
                            return connectionPoint.State == ConnectionPointState.UnActual;

                        case ISubStructure subStructure:
                            return subStructure.State == SubStructureState.UnActual;

                        default:
                            return false;
                    }
                });

                // When no selected item resolved, the current item is null and is handled like an
                // item that is not configurable.
                var currentItem = SelectedItems.FirstOrDefault()?.DataContent;

                bool configurable = true;
                bool value;

                // Example: a first item that is an unconfigured connection point gives value false
                // and configurable true, so reset is shown unless the project is CAD. Any other
                // type or null gives true and false, so reset is hidden.
                switch (currentItem)
                {
                    case IConnectionPoint connectionPoint:
                        value = connectionPoint.IsConfigured;
                        break;

                    case ISubStructure subStructure:
                        value = subStructure.IsConfigured;
                        break;

                    default:
                        configurable = false;
                        value = true;
                        break;
                }

                SelectedItemIsConfigured_or_IsNotConfigurable = value;
                SelectedItemIsConfigurable = configurable;
                IsResetVisible = configurable && !IsCadProject;
            }
            catch (Exception e)
            {
                // Errors are only logged, so properties set before the failure keep their new
                // values and the rest keep their old ones.
                ideaLogger.LogError("OnStateChanged(State) has thrown exception", e);
            }
        }

        private ProjectItem GetProjectItem(State state, SelectedItem selItem)
        {
            // A selected entry with no matching model item yields null, and the query in
            // OnStateChanged filters it out.
            var modelItem = ProjectTreeDataHelper.FindModelItem(state.StructuralModel, selItem);
            if (modelItem == null)
            {
                return null;
            }

            object data = moduleService.GetItemData(state.ActivatorFactory, modelItem, false);
            ideaLogger.LogInformation(string.Format("Loading data of item {0}", modelItem.Name));

            ProjectItem projectItem = ProjectTreeDataHelper.GetProjectItem(store, modelItem);
            // If an opened item that matches the selection by id and type gets no data, the user
            // is told and the item is returned with its earlier data instead of being cleared.
            if (selItem.Id == projectItem.Id &&
                selItem.Type.IsAssignableFrom(projectItem.DataContent.GetType()) &&
                projectItem.IsOpened && data == null)
            {
                dialogService.ShowMessage(string.Format(Resources.ItemDataNotAvailableMessage, projectItem.Name));
                ideaLogger.LogDebug(string.Format("Data of item {0} ({1}) are not available", modelItem.Name, modelItem.Id));
                return projectItem;
            }

            // Otherwise the loaded data replaces the item's data, including null for an item that
            // is not opened.
            projectItem.UpdateData(data, false);
            ideaLogger.LogInformation(string.Format("Data of item {0} loaded", modelItem.Name));
            return projectItem;
        }
    }

    public class IdeaDragDropBehaviour : ListBoxDragDropBehavior
    {
        public IdeaDragDropBehaviour() {}

        /// <summary>
        /// A drop is allowed only when the drag started in the same control, so items can be
        /// rearranged inside the list but not dragged in from another control.
        /// </summary>
        public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            return state.IsSameControl;
        }
    }
}
