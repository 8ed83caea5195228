/*
 * Backs the project tab of the ribbon. It offers commands that import from a connected BIM plugin
 * or from a file, add connection points or substructures by picking in the 3D scene, configure
 * result classes and show the conversion table. It also exposes label toggles and load display
 * state. Model changes are made by building Redux actions and dispatching them to the store, often
 * as a chain in which each action is computed from the previous action's output container. Two
 * store subscriptions set up in the constructor keep the view model in step: one refreshes the
 * project flags, load list and HasItems when the active project or input changes, and the other
 * re-queries BimCommand's availability when the plugin connection flag changes.
 */
namespace PrideZa.ViewModels.Ribbon
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows.Input;
    using CI.Common;
    using CI.Common.CheckMember;
    using CI.DataModel;
    using CI.Geometry3D;
    using GALVENO.ServicePresentationManager.Selection;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI;
    using GALVENO.UI.Common.Commands;
    using GALVENO.UI.Common.Commands.Selection;
    using GALVENO.UI.Common.Dialogs;
    using GALVENO.UI.Common.Mvvm;
    using GALVENO.UI.Common.Selection;
    using GALVENO.UI.Results;
    using SyneLin;
    using SyneLin.ConnectionPresenter;
    using PrideZa.AppAutomation;
    using PrideZa.Diagnostics;
    using PrideZa.Plugin;
    using PrideZa.Services;
    using PrideZa.Services.Scene3D;
    using PrideZa.Store.Actions;
    using PrideZa.Store.Model;
    using PrideZa.Store.Presentation;
    using PrideZa.Store.Services;
    using PrideZa.Store.States;
    using PrideZa.ViewModels.Common;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Services.Dialogs;
    using Redux;

    /// <summary>
    /// Receives the store and the dialog service through the base class. Of the other services,
    /// some are kept in fields for the private helpers, while the plugin host, file dialog, module
    /// and conversion services are only captured by the command lambdas built in the constructor.
    /// </summary>
    public class ProjectTabViewModel : ReduxViewModelBase<State>
    {
        /// <summary>
        /// Each command handler logs its execution and any failure to this logger before it shows a
        /// dialog to the user.
        /// </summary>
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("codecheck.ribbon.projecttab");
        private readonly IBimService _bimService;

        private readonly IProjectService _projectService;

        private readonly IPresentationService _presentationService;

        private readonly IEventAggregator _eventAggregator;

        private readonly ISelectionController _selectionController;

        private readonly IConnProjectCreator _connProjectCreator;

        private readonly IStructuralModelService _structuralModelService;

        /// <summary>
        /// Backs HasItems, which gates LoadConfiguratorCommand. OnStateChanged recomputes it on
        /// every change of active project or input, including when there is no active project.
        /// </summary>
        private bool hasItems;
        /// <summary>
        /// Mirrors the internal forces settings held in the outline context. Assigning the property
        /// also writes the value back to the store.
        /// </summary>
        private InternalForcesSettings internalForcesSettings;
        private ICollectionView loadList;
        private OriginType projectOrigin;
        private bool isCadProject;
        private bool isFeaProject;
        private bool isStandalone;

        public ProjectTabViewModel(IStore<State> store, IProjectService projectService, IPresentationService presentationService,
            IDialogService dialogService, IFileFolderDialogService fileFolderDialogService, IBIMPluginClient<IApplicationBIM> pluginHosting, IBimService bimService, IStructuralModelService structuralModelService, IConnProjectCreator connProjectCreator, IModuleService moduleService,
            IConversionService conversionService, IEventAggregator eventAggregator, ISelectionController selectionController)
            : base(store, dialogService)
        {
            _bimService = bimService;
            _projectService = projectService;
            _presentationService = presentationService;
            _eventAggregator = eventAggregator;
            _selectionController = selectionController;
            _connProjectCreator = connProjectCreator;
            _structuralModelService = structuralModelService;

            // OnStateChanged runs only when the pair of active project and input differs from the
            // previous pair. The anonymous type compares both members, so a change of either one
            // triggers a refresh.
            this.store.DistinctUntilChanged(s => new { Project = s.ActiveProject(), Input = s.Input() })
                .Subscribe(this.OnStateChanged);

            // BimCommand's can-execute predicate reads the plugin connection flag, so its enabled
            // state must be re-queried whenever that flag changes.
            this.store.DistinctUntilChanged(s => new { IsPluginConnected = s.IsPluginConnected() })
                .Subscribe(s =>
                {
                    this.ideaLogger.LogTrace(string.Format("IsRAMEnabled={0}", s.IsPluginConnected()));

                    // The pattern test also covers the case where BimCommand has not been assigned
                    // yet, because this subscription is created before BimCommand is built below.
                    if (this.BimCommand is DelegateCommand<RequestedItemsType?> delegateCommand)
                    {
                        delegateCommand.RaiseCanExecuteChanged();
                    }
                });

            // Substructure starts member picking. Any other value, including null, starts
            // connection point picking. The command is always enabled.
            this.AddCommand = new DelegateCommand<RequestedItemsType?>(
                (type) =>
                {
                    this.ideaLogger.LogDebug("Add command executed");
                    if (type == RequestedItemsType.Substructure)
                    {
                        this.AddMember();
                    }
                    else
                    {
                        this.AddConnectionPoint();
                    }
                },
                _ => true);

            // Imports the elements currently selected in the CAD application through the plugin. A
            // null type skips the whole try block and only writes the final debug log.
            this.BimCommand = new DelegateCommand<RequestedItemsType?>(
                (type) =>
                {
                    if (type.HasValue)
                    {
                        try
                        {
                            // Without a connected plugin the user only gets an info dialog, and
                            // nothing else is touched.
                            if (pluginHosting.Plugin == null)
                            {
                                dialogService.ShowInfoDialog(Strings.BimPluginNotConnected);
                                this.ideaLogger.LogDebug("BimCommand - executed - PluginHosting.Plugin == null");
                                return;
                            }

                            // The selection check receives the connection and member selection
                            // modules. A module that does not implement the cast interface ends up
                            // as null in the array.
                            IConnectionModule connectionModule = moduleService.GetModule<ISelectableModule>("ConnectionsSelection") as IConnectionModule;
                            IMemberModule memberModule = moduleService.GetModule<ISelectableModule>("MemberBIM") as IMemberModule;
                            if (!dialogService.IsCadElementsSelected(new IModule[] { connectionModule, memberModule }))
                            {
                                this.ideaLogger.LogDebug("BimCommand- executed - no idea element selected");
                                return;
                            }

                            FileImportOptions.Apply();
                            State state = this.store.State;
                            // When StoreService() returns true, the exporter action for the active
                            // project is dispatched before the import, using the state captured on
                            // the line above.
                            if (this._projectService.StoreService())
                            {
                                this.store.Dispatch(this._projectService.TryGetExporter(state.ActiveProject()));
                            }

                            this.ideaLogger.LogInformation(string.Format("BimCommand - executed: ImportType={0}", type) + " - executed");
                            // The requested type is converted to the plugin's item type. The final
                            // argument is true only for Connections and false for any other type.
                            DispatchImportAction(this._bimService.ImportCAD(this._projectService, state.ActiveProject(), type.GetValueOrDefault().ToSelectedItemType(), type == RequestedItemsType.Connections));
                            // The import session is cleared only after a successful import. Every
                            // catch path below leaves it untouched.
                            BimImportSession.Instance.Current.Clear();
                        }
                        catch (CI.Common.IdeaException ex)
                        {
                            // Domain errors and input errors are shown as warnings. Like the
                            // cancellation path, this catch returns early, so the final debug log
                            // does not run.
                            this.dialogService.ShowWarnDialog(ex.Message);
                            this.ideaLogger.LogDebug("BimCommand - executed - ex: " + ex.Message);
                            return;
                        }
                        catch (InvalidInputException ex)
                        {
                            this.dialogService.ShowWarnDialog(ex.Message);
                            this.ideaLogger.LogDebug("BimCommand - executed - ex: " + ex.Message);
                            return;
                        }
                        catch (OperationCanceledException ex)
                        {
                            this.ideaLogger.LogWarning("BimCommand - OperationCanceledException", ex);
                            this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex.Message);
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Unexpected errors are logged with an extra attachment. When the
                            // exception's Data holds a "folder" entry, that project folder is
                            // packed into a zip and attached to the log entry.
                            this.ideaLogger.LogError("BimCommand - executed - ex", ex, (appendAttachments) =>
                            {
                                if (ex.Data.Contains("folder"))
                                {
                                    appendAttachments.AddAttachment("BIM", "Project.zip", BimHelper.PackBimFiles(BimHelper.Instance.GetProjectFolder(ex.Data["folder"] as string)));
                                }
                            });
                            // Unlike the other catch paths, this one does not return, so the
                            // closing debug log below still runs after the error dialog.
                            this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex.Message, null, _ => { });
                        }
                    }

                    this.ideaLogger.LogDebug("BimCommand - executed");
                },
                (type) =>
                {
                    // A substructure import also needs the licensed feature. Every type,
                    // substructure included, also needs the plugin to be connected.
                    if (type == RequestedItemsType.Substructure)
                    {
                        if (!LicenseHelper.IsFeatureAvailable(LicenseFeature.Substructure))
                        {
                            return false;
                        }
                    }

                    bool isConnected = this.store.State.IsPluginConnected();
                    this.ideaLogger.LogTrace("IsConnected=" + (isConnected ? "True" : "False"));
                    return isConnected;
                });

            // Imports a model from a file the user chooses. The dialog filter is picked from the
            // import type.
            this.ImportCommand = new DelegateCommand<ImportType?>(type =>
            {
                this.ideaLogger.LogInformation(type.ToString() + " - executed");
                try
                {
                    // The state is read before the dialog opens. The import callback uses this
                    // same captured state, not whatever state is current when the file is chosen.
                    State state = this.store.State;

                    if (this._projectService.StoreService())
                    {
                        this.store.Dispatch(this._projectService.TryGetExporter(state.ActiveProject()));
                    }

                    fileFolderDialogService.ShowOpenDialog(GetFileDialogFilter(type), null, filePath =>
                    {
                        // A null path means no file was chosen, and nothing is imported or
                        // dispatched.
                        if (filePath != null)
                        {
                            FileImportOptions.Apply();
                            this.ideaLogger.LogInformation(string.Format("ImportCommand - Import succeeded for {0}", type) + " - executed");
                            // A null import type falls back to the enum's default value here. The
                            // dialog filter for null is string.Empty.
                            var importAction = bimService.Import(this._projectService, state.ActiveProject(), filePath, type.GetValueOrDefault());

                            DispatchImportAction(importAction);
                        }
                    });
                }
                catch (OperationCanceledException ex)
                {
                    this.ideaLogger.LogWarning("ImportCommand - executed - ex", ex);
                    this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex.Message);
                }
                catch (Exception ex)
                {
                    this.ideaLogger.LogError("ImportCommand - executed - ex", ex);
                    this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex.Message);
                }
            });

            // Opens the configurator dialog without blocking and passes the whole current state as
            // a parameter. The command is enabled only while HasItems is true, and
            // ObservesProperty re-evaluates that whenever HasItems changes.
            this.LoadConfiguratorCommand = new DelegateCommand(() =>
                {
                    this.ideaLogger.LogInformation(nameof(ConfiguratorDialog) + " - executed");
                    try
                    {
                        State state = this.store.State;
                        // When there is no dialog service, the command does nothing beyond its log
                        // entry.
                        if (this.dialogService != null)
                        {
                            string dialogName = $"{nameof(ConfiguratorDialog)}";
                            DialogParameters parameters = new DialogParameters();
                            parameters.Add(Strings.ProjectData, state);

                            this.dialogService.ShowNonBlockingDialog(
                                dialogName,
                                parameters,
                                result =>
                                {
                                    // Only an OK result applies anything. The four values are read
                                    // back under the same string keys that the dialog result
                                    // parameters use.
                                    if (result.Result == ButtonResult.OK)
                                    {
                                        IEnumerable<IResultClass> loadCombins = (result.Parameters.GetValue<IEnumerable<IResultClass>>(Strings.CodeCheckProperties));
                                        IEnumerable<IResultClass> designCodes = (result.Parameters.GetValue<IEnumerable<IResultClass>>(Strings.CriteriaProperties));
                                        List<int> selectedResults = (result.Parameters.GetValue<List<int>>(Strings.MaterialSelectedResults));
                                        IEnumerable<ICombiInput> designMembers = (result.Parameters.GetValue<IEnumerable<ICombiInput>>(Strings.ProjectChanged));

                                        // SetResultClassesAction is built against the current
                                        // input. The member update is built from its output
                                        // container, so both are dispatched as one chain, in that
                                        // order.
                                        SetResultClassesAction sr = new SetResultClassesAction(loadCombins, designCodes, selectedResults, this.store.State.Input(), structuralModelService);
                                        this.store.Dispatch(sr.LinkAction().LinkAction(SMemberAction.UpdateCMForResultClass(designMembers, sr.OutContainerStoreImmutable, structuralModelService)));
                                    }
                                });
                        }
                    }
                    catch (Exception ex1)
                    {
                        this.ideaLogger.LogError("LoadConfiguratorCommand - error", ex1);
                        this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex1.Message);
                    }
                },
                () => this.HasItems)
                .ObservesProperty(() => this.HasItems);

            // Hands the active project's conversion table to the service and then shows it. A
            // missing active project throws inside the try block and ends in an error dialog.
            this.ConversionTableCommand = new DelegateCommand(() =>
            {
                this.ideaLogger.LogInformation("ConversionTableCommand - executed");
                try
                {
                    State state = this.store.State;
                    conversionService.SetConversionTable(state.ActiveProject().ProjectInfo.ConversionTable);
                    conversionService.ShowConversionTable();
                }
                catch (Exception ex)
                {
                    this.ideaLogger.LogError("ConversionTableCommand - executed - ex", ex);
                    this.dialogService.ShowErrorDialog(Strings.ErrorTitle + ": " + ex.Message);
                }
            });
        }

        //// Commands
        public ICommand AddCommand { get; }

        public ICommand BimCommand { get; }

        public ICommand LoadConfiguratorCommand { get; set; }

        /// <summary>
        /// Calculate, delete and the other expression-bodied commands further down are read from
        /// ProjectItemCommands on each access rather than created in the constructor.
        /// </summary>
        public ICommand CalculateCommand => ProjectItemCommands.CalculateCommand;

        public ICommand DeleteCommand => ProjectItemCommands.DeleteCommand;

        //// Properties
        public bool HasItems
        {
            get
            {
                return this.hasItems;
            }

            set
            {
                this.SetProperty(ref this.hasItems, value);
            }
        }
        public ICommand ImportCommand { get; }

        public ICommand ConversionTableCommand { get; set; }

        /// <summary>
        /// Each label toggle reads its flag from the non-persistent app state but writes through
        /// the persistent working UI settings. The setter negates the stored flag rather than using
        /// the assigned value, then dispatches the modified drawing setup as a whole.
        /// </summary>
        public bool DisplayNodeLabel
        {
            // The null-conditional chain makes a missing state, app state or drawing setup read as
            // false.
            get => this.store.State?.AppStateNotPersistent()?.DrawingSetup()?.ShowConnectionPointLabel == true;
            set
            {
                DrawingSetup drawingSetup = this.store.State.OutlineContext().UISettingWorkingPersistent().DrawingSetup();
                drawingSetup.ShowConnectionPointLabel = !drawingSetup.ShowConnectionPointLabel;
                this.store.Dispatch(PresentationActions.CreateDrawingSetupAction(drawingSetup));
            }
        }

        public bool DisplayMemberLabel
        {
            get => this.store.State?.AppStateNotPersistent()?.DrawingSetup()?.ShowCheckMemberLabel == true;
            set
            {
                DrawingSetup drawingSetup = this.store.State.OutlineContext().UISettingWorkingPersistent().DrawingSetup();
                drawingSetup.ShowCheckMemberLabel = !drawingSetup.ShowCheckMemberLabel;
                this.store.Dispatch(PresentationActions.CreateDrawingSetupAction(drawingSetup));
            }
        }

        public bool DisplayConnectionLabel
        {
            get => this.store.State?.AppStateNotPersistent()?.DrawingSetup()?.ShowCBComponentLabel == true;
            set
            {
                DrawingSetup drawingSetup = this.store.State.OutlineContext().UISettingWorkingPersistent().DrawingSetup();
                drawingSetup.ShowCBComponentLabel = !drawingSetup.ShowCBComponentLabel;
                this.store.Dispatch(PresentationActions.CreateDrawingSetupAction(drawingSetup));
            }
        }

        public bool DisplayLCSLabel
        {
            get => this.store.State?.AppStateNotPersistent()?.DrawingSetup()?.ShowCheckMemberLCS == true;
            set
            {
                DrawingSetup drawingSetup = this.store.State.OutlineContext().UISettingWorkingPersistent().DrawingSetup();
                drawingSetup.ShowCheckMemberLCS = !drawingSetup.ShowCheckMemberLCS;
                this.store.Dispatch(PresentationActions.CreateDrawingSetupAction(drawingSetup));
            }
        }

        /// <summary>
        /// The change callback passed to SetProperty copies the new settings into the results
        /// drawing setup and dispatches it. Because of this, the assignment made in OnStateChanged
        /// can also send an action back to the store.
        /// </summary>
        public InternalForcesSettings InternalForcesSettings
        {
            get => this.internalForcesSettings;
            set => this.SetProperty(
                ref this.internalForcesSettings,
                value,
                () =>
                {
                    ResultsDrawingSetup resultsDrawingSetup = this.store.State.OutlineContext().ResultsSettings().ResultsDrawingSetup();
                    resultsDrawingSetup.InternalForcesSettings = value;
                    this.store.Dispatch(PresentationActions.CreateResultsDrawingSetupAction(resultsDrawingSetup));
                });
        }

        public ICollectionView LoadList
        {
            get => this.loadList;
            set => this.SetProperty(ref this.loadList, value);
        }

        public bool IsCadProject
        {
            get => this.isCadProject;

            private set
            {
                this.SetProperty(ref this.isCadProject, value);
            }
        }

        public bool IsFeaProject
        {
            get => this.isFeaProject;

            private set
            {
                this.SetProperty(ref this.isFeaProject, value);
            }
        }

        public bool IsStandalone
        {
            get => this.isStandalone;

            // This setter also raises a change notification for LoadConfiguratorCommand on every
            // assignment, not only when IsStandalone actually changes.
            private set
            {
                this.SetProperty(ref this.isStandalone, value);
                this.RaisePropertyChanged(nameof(this.LoadConfiguratorCommand));
            }
        }

        /// <summary>
        /// Computed on each read: true only for a standalone project when
        /// ConfiguratorDialog.IsRamInstalled() also returns true. No change notification is raised
        /// for it.
        /// </summary>
        public bool IsRAMEnabled => this.IsStandalone && ConfiguratorDialog.IsRamInstalled();

        public ICommand OpenCommand => ProjectItemCommands.OpenCommand;

        public OriginType ProjectOrigin
        {
            get => this.projectOrigin;

            set
            {
                this.SetProperty(ref this.projectOrigin, value);
            }
        }

        public ICommand ProjectSettingsCommand => ProjectItemCommands.ProjectSettingsCommand;

        public ICommand ResetCommand => ProjectItemCommands.ResetCommand;

        public ICommand SynchronizeCommand => ProjectItemCommands.SynchronizeCommand;

        public ICommand MergeCommand => ProjectItemCommands.MergeMembersCommand;

        public ICommand DivideCommand => ProjectItemCommands.DisconnectMembersCommand;

        //// Implementation

        private static string GetFileDialogFilter(ImportType? type)
        {
            // Xml, Xlsx and Ram each map to their dialog filter. A null type, or any other
            // ImportType value, returns string.Empty.
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case ImportType.Xml:
                        return FileFolderDialogHelper.XmlFilter;
                    case ImportType.Xlsx:
                        return FileFolderDialogHelper.XlsxFilter;
                    case ImportType.Ram:
                        return FileFolderDialogHelper.RamFilter;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Lets the user pick one point in the scene and creates a connection point there. The
        /// creation and the exporter are dispatched as one chain when the selection command
        /// completes.
        /// </summary>
        private void AddConnectionPoint()
        {
            var state = this.store.State;

            try
            {
                // The rendering mode is switched to AddCheckMember for a single redraw and then
                // restored on the same settings object. The scene shows the picking view while the
                // stored mode ends up unchanged.
                var cpMode = state.OutlineContext().UISettingWorkingPersistent().RenderingMode;
                state.OutlineContext().UISettingWorkingPersistent().RenderingMode = RenderingMode.AddCheckMember;
                this._presentationService.UpdateVisual(state, false);
                state.OutlineContext().UISettingWorkingPersistent().RenderingMode = cpMode;

                // The state is re-read after the redraw, so the selector is built from the store's
                // current connection points.
                state = this.store.State;
                var selector = new NodeItemSelector(state.Input().ConnectionPoints.Values.ToArray());
                SelectionCommandContext command = new SelectionCommandContext();
                command.SceneViewControl = _selectionController;
                command.ModelItemSelector = selector;

                // The picked point is handled in the OnCommandAction callback. ExecuteCommand at
                // the end of the try block starts the single connection point selection.
                MultiSelectionCommand sceneCommand = new MultiSelectionCommand(this._eventAggregator, command, new DesignCodeResolver());
                sceneCommand.OnCommandAction += (object a, CommandActionEventArg arg) =>
                {
                    try
                    {
                        // Only a completed command creates anything. Any other status falls
                        // straight through to the redraw in the finally block.
                        if (arg.CommandStatus == CommandStatus.Completed)
                        {
                            ideaLogger.LogDebug("CommandStatus == CommandStatus.Completed");

                            if (selector.SelectedItems().Count() > 0)
                            {
                                // Only the first selected item is used, and only when it is a
                                // StructureNodeVM. Any other item type leads to no action.
                                StructureNodeVM selectedPoint = selector.SelectedItems().ToList().First() as StructureNodeVM;
                                if (selectedPoint != null)
                                {
                                    ideaLogger.LogDebug(string.Format("Create Connection with XYZ={0}, WorkPlane.XAxis={1}, WorkPlane.YAxis={2}, WorkPlane.Origin={3}", selectedPoint.Id, selectedPoint.XYZ.X, selectedPoint.XYZ.X, selectedPoint.XYZ.X));
                                    var all = state.Input().GetContainer<IDesignMember>();
                                    // All design members are passed to the helper so it can work
                                    // out which connection properties are allowed at the picked
                                    // coordinates.
                                    var cps = NetworkHelper.AllowedConnectionProperties(selectedPoint.XYZ, all.ToList());

                                    ideaLogger.LogDebug(string.Format("All allowed connection points count = {0}", cps.Count()));

                                    var action = CreateConnectionPointAction.CreateConnectionPoint(this._structuralModelService, this._connProjectCreator, state.Input(), selectedPoint.XYZ, cps.ToList(),
                                        state.ActiveProject());
                                    // The exporter is requested while the chain is being built. It
                                    // therefore receives the active project as it is before the
                                    // connection point action runs.
                                    this.store.Dispatch(action.LinkAction().LinkAction(this._projectService.TryGetExporter(this.store.State.ActiveProject())));
                                }
                            }
                            else
                            {
                                ideaLogger.LogDebug("AddConnectionPoint - command terminated");
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        this.ideaLogger.LogError("AddConnectionPoint - error when create sm", ex);

                        // Exception messages are cut to at most 100 characters. For example, a
                        // 250-character message shows its first 100 characters, and a 40-character
                        // message shows in full.
                        this.dialogService.ShowErrorDialog(Strings.AddConnectionPointError + ": " + ex.Message.Substring(0, Math.Min(100, ex.Message.Length)));
                        return;
                    }
                    finally
                    {
                        // state is a captured local shared with the enclosing method. Reassigning
                        // it here also changes what later callbacks of the same command read.
                        state = this.store.State;
                        this._presentationService.UpdateVisual(state, false);
                    }
                };

                sceneCommand.ExecuteCommand(SelectionMode.SingleConnectionPoint);
                this.ideaLogger.LogDebug("AddConnectionPoint - command executed");
            }
            catch (Exception ex)
            {
                // A failure while setting up the command still redraws, using the state that was
                // last read.
                this.ideaLogger.LogError("AddConnectionPoint - error when create sm", ex);

                this.dialogService.ShowErrorDialog(Strings.AddConnectionPointError + ": " + ex.Message.Substring(0, Math.Min(100, ex.Message.Length)));
                this._presentationService.UpdateVisual(state, false);
            }
        }

        /// <summary>
        /// Lets the user pick members and builds an extra substructure from them. Connection points
        /// are created first at any picked member end that has none, and loads are updated after
        /// each structural change.
        /// </summary>
        private void AddMember()
        {
            var state = this.store.State;

            try
            {
                var cpMode = state.OutlineContext().UISettingWorkingPersistent().RenderingMode;
                // The rendering mode is switched to the substructure view for a single redraw and
                // then restored, the same way as in AddConnectionPoint.
                state.OutlineContext().UISettingWorkingPersistent().RenderingMode = RenderingMode.CreateSubstructure;
                this._presentationService.UpdateVisual(state, false);
                state.OutlineContext().UISettingWorkingPersistent().RenderingMode = cpMode;

                state = this.store.State;
                var selector = new MembersSelector(null);
                var command = new SelectionCommandContext();
                command.SceneViewControl = _selectionController;
                command.ModelItemSelector = selector;
                MultiSelectionCommand SceneCommand = new MultiSelectionCommand(this._eventAggregator, command, new SMemberMenuResolver());
                SceneCommand.OnCommandAction += (object a, CommandActionEventArg arg) =>
                {
                    try
                    {
                        if (arg.CommandStatus == CommandStatus.Completed)
                        {
                            ideaLogger.LogDebug("CommandStatus == CommandStatus.Completed");

                            // Each selected design member contributes both of its end points.
                            // Selected items that are not design members are ignored.
                            if (selector.SelectedItems().Count() > 0)
                            {
                                var cmContainer = state.Input().GetContainer<IDesignMember>();
                                var connectionPointsContainer = state.Input().GetContainer<IConnectionPoint>();

                                var members = new List<IModelItem>();
                                var listItems = new List<IModelItem>();
                                var createNewConnectionPoints = new List<ValueTuple<IPoint3D, List<IModelItem>>>();

                                foreach (var item in selector.SelectedItems())
                                {
                                    var dm = item as IDesignMember;
                                    if (dm != null)
                                    {
                                        listItems.Add(dm);
                                        var endPoints = dm.GetEndPoints();

                                        // Both ends go through the same helper, which fills
                                        // members and createNewConnectionPoints and prevents
                                        // duplicates across all picked members.
                                        PrepareNodeForAddingToTheSubstructure(state, cmContainer, members, createNewConnectionPoints, endPoints.Item1);
                                        PrepareNodeForAddingToTheSubstructure(state, cmContainer, members, createNewConnectionPoints, endPoints.Item2);
                                    }
                                }

                                // Empty actions keep the chain below the same in shape whether or
                                // not new connection points are needed.
                                IAction dispacthCreateConnectionPointAction = EmptyAction.EmptyActionInstance;
                                IAction dispacthUpdateLoadCase = EmptyAction.EmptyActionInstance;

                                ContainerStorageImmutable container = state.Input();
                                // When new points are needed, the load update is computed from the
                                // connection point action's output. The substructure is then built
                                // from the load update's output container, so each action depends
                                // on the one before it.
                                if (createNewConnectionPoints.Count > 0)
                                {
                                    dispacthCreateConnectionPointAction = CreateConnectionPointAction.CreateConnectionPoint(
                                        this._structuralModelService, this._connProjectCreator, state.Input(),
                                        createNewConnectionPoints,
                                        state.ActiveProject());

                                    dispacthUpdateLoadCase = UpdateLoadAction.UpdateLoad(this._structuralModelService,
                                        (dispacthCreateConnectionPointAction as CreateConnectionPointAction).OutContainerStoreImmutable,
                                        (dispacthCreateConnectionPointAction as CreateConnectionPointAction).CreatedItems, state.ActiveProject(), this._connProjectCreator);

                                    container = (dispacthUpdateLoadCase as UpdateLoadAction).OutContainerStoreImmutable;
                                }

                                // listItems holds the picked members. members holds the connection
                                // points at their ends, whether existing or about to be created.
                                var dispacthAddSMember = CreateSubstructureAction.CreateAdditionalSubstructure(this._structuralModelService, this._connProjectCreator, container,
                                    members,
                                    listItems,
                                    state.ActiveProject());

                                var substructureItems = new List<IModelItem>();
                                substructureItems.Add(dispacthAddSMember.Substructure);
                                // The substructure's loads are updated against the container that
                                // the substructure action produces, with the new substructure as
                                // the only affected item.
                                var dispacthUpdateSubstructureLoad = UpdateLoadAction.UpdateLoad(this._structuralModelService, dispacthAddSMember.OutContainerStoreImmutable, substructureItems, state.ActiveProject(), this._connProjectCreator);

                                // The actions are dispatched as one chain in the order they were
                                // computed. The trailing exporter receives the project that is
                                // active before the chain runs.
                                this.store.Dispatch(dispacthCreateConnectionPointAction.LinkAction()
                                    .LinkAction(dispacthUpdateLoadCase)
                                    .LinkAction(dispacthAddSMember)
                                    .LinkAction(dispacthUpdateSubstructureLoad)
                                    .LinkAction(this._projectService.TryGetExporter(this.store.State.ActiveProject())));
                            }
                            else
                            {
                                this.ideaLogger.LogDebug("AddMember - command terminated");
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        this.ideaLogger.LogError("AddMember - error when create sm", ex);
                        this.dialogService.ShowErrorDialog(Strings.AddMemberError + ": " + ex.Message.Substring(0, Math.Min(100, ex.Message.Length)));
                        return;
                    }
                    finally
                    {
                        state = this.store.State;
                        this._presentationService.UpdateVisual(state, false);
                    }
                };

                SceneCommand.ExecuteCommand(SelectionMode.SingleMember);
                this.ideaLogger.LogDebug("AddMember - command executed");
            }
            catch (Exception ex)
            {
                this.ideaLogger.LogError("AddMember - error when create sm", ex);
                this.dialogService.ShowErrorDialog(Strings.AddMemberError + ": " + ex.Message.Substring(0, Math.Min(100, ex.Message.Length)));
                this._presentationService.UpdateVisual(state, false);
            }
        }

        /// <summary>
        /// Sorts one member end into either an existing connection point or a new one to create.
        /// Example: two picked members share an end node that has no connection point. The first
        /// call queues the node and adds it to the substructure list; the second call finds the
        /// same Id already queued and adds nothing.
        /// </summary>
        private static void PrepareNodeForAddingToTheSubstructure(
            State state,
            IContainer<IDesignMember> cms,
            List<IModelItem> connectionPointsInSubstructure,
            List<ValueTuple<IPoint3D, List<IModelItem>>> createNewConnectionPoitns,
            IPoint3D node)
        {

            var cp = node.FindConnectionPoint(state);
            if (cp == null)
            {
                // Nodes already queued for creation are recognised by their model item Id.
                if (!createNewConnectionPoitns.Exists(ncp => (ncp.Item1 as IModelItem).Id == (node as IModelItem).Id))
                {
                    // Each queued node carries the connection properties allowed at it, computed
                    // from every design member in the container.
                    createNewConnectionPoitns.Add(new ValueTuple<IPoint3D, List<IModelItem>>(node, NetworkHelper.AllowedConnectionProperties(node, cms.ToList()).ToList()));
                    connectionPointsInSubstructure.Add(node as IModelItem);
                }
            }
            else
            {
                // An existing connection point is added only once, even when several picked
                // members end on it.
                if (!connectionPointsInSubstructure.Contains(cp))
                {
                    connectionPointsInSubstructure.Add(cp);
                }
            }
        }

        /// <summary>
        /// Returns true when the input has a non-empty connection point container or there is at
        /// least one not-containered item. A null input or a missing container leaves only the
        /// second check.
        /// </summary>
        private bool HasProjectItems(State s)
        {
            bool hasProjectItems = false;

            if (s.Input() != null)
            {
                if (s.Input().TryGetContainer<IConnectionPoint>(out var connectionPointsContainer))
                {
                    hasProjectItems = connectionPointsContainer.Count > 0;
                }
            }

            if ((s.NotContaineredItems()?.Count ?? 0) > 0)
            {
                hasProjectItems = true;
            }

            return hasProjectItems;
        }

        /// <summary>
        /// Builds the load list from load cases, then load combinations, then result classes, and
        /// skips any of them that is null. The combined list is wrapped by CreateDragCollection.
        /// </summary>
        private ICollectionView GetLoadList()
        {
            State state = this.store.State;

            List<IModelItem> items = new List<IModelItem>();

            if (state.Input()?.LoadCases is var loadCases && loadCases != null)
            {
                items.AddRange(loadCases.Values);
            }

            if (state.Input()?.LoadCombinations is var loadCombinations && loadCombinations != null)
            {
                items.AddRange(loadCombinations.Values);
            }

            if (state.Input()?.ResultClasses is var resultClasses && resultClasses != null)
            {
                items.AddRange(resultClasses.Values);
            }

            return items.CreateDragCollection();
        }

        /// <summary>
        /// Without an active project, the origin, source flags, forces settings and load list keep
        /// their previous values. HasItems is recomputed on every call.
        /// </summary>
        private void OnStateChanged(State state)
        {
            if( state.ActiveProject() != null)
            {
                this.ProjectOrigin = state.ActiveProject().ProjectInfo.OriginType;
                this.IsCadProject = state.ActiveProject().ProjectInfo.SourceApp == SourceAppType.CAD;
                this.IsFeaProject = state.ActiveProject().ProjectInfo.SourceApp == SourceAppType.FEA;
                // IsStandalone is true only when the project records no source application; CAD
                // and FEA projects set their own flags instead.
                this.IsStandalone = state.ActiveProject().ProjectInfo.SourceApp == SourceAppType.None;
                this.InternalForcesSettings = state.OutlineContext().ResultsSettings().InternalForcesSettings;

                this.LoadList = this.GetLoadList();
            }

            this.HasItems = this.HasProjectItems(state);
        }

        /// <summary>
        /// A valid import action is dispatched first. ImportedProjectAction follows only when a
        /// project was imported, and the exporter comes last, requested with the project active
        /// before the chain runs. The whole project is then redrawn.
        /// </summary>
        private void DispatchImportAction(ImportActionBase importAction)
        {
            if (ImportActionBase.IsValid(importAction))
            {
                this.store.Dispatch(importAction.LinkAction()
                    .LinkActionIf(() => importAction.ImportedProject != null, () => ImportedProjectAction.Create(importAction.ImportedProject, this._bimService, importAction.ImportOptions))
                    .LinkAction(this._projectService.TryGetExporter(this.store.State.ActiveProject())));

                this._presentationService.UpdateProjectVisual();
                return;
            }

            // An invalid action shows an error only when it carries a non-blank message. Otherwise
            // it is dropped without any feedback to the user.
            if (!string.IsNullOrWhiteSpace(importAction.ErrorMessage))
            {
                this.dialogService.ShowErrorDialog(importAction.ErrorMessage, Strings.ErrorTitle);
            }
        }
    }
}
