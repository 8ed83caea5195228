/*
 * Ribbon project tab view model that mirrors store state into bindable flags and hosts the launch
 * and BIM import commands. A store subscription recomputes ProjectOrigin, IsCadProject and
 * HasItems, and several command properties forward to ProjectItemCommands. AddCommand runs an
 * external executable on the current project file and waits for it to exit. BimCommand checks
 * plugin and module availability, saves pending changes, runs an ImportAction and dispatches its
 * results and a save as one sequence. Its can-execute predicate restricts only the
 * SingleConnection request.
 */
using PrideZa.Plugin;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using PrideZa.Store.States;
using GALVENO.UI.Common.Mvvm;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;
using Prism.Commands;
using SyneLin.OpenModel;
using PrideZa.AppAutomation;

namespace PrideZa.ViewModels.Ribbon
{
    public class ProjectTabViewModel : ReduxViewModelBase<State>
    {
        /// <summary>
        /// Set from HasProjectItems each time the subscription fires; bound views are notified
        /// through SetProperty.
        /// </summary>
        private bool hasItems;

        private bool isCadProject;

        private OriginType projectOrigin;

        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("codecheck.ribbon.projecttab");

        public ICommand AddCommand { get; }

        public ICommand BimCommand { get; }

        public ICommand CalculateCommand => ProjectItemCommands.CalculateCommand;

        public ICommand DeleteCommand => ProjectItemCommands.DeleteCommand;

        public bool HasItems
        {
            get
            {
                return this.hasItems;
            }
            set
            {
                base.SetProperty<bool>(ref this.hasItems, value, nameof(HasItems));
            }
        }

        public bool IsCadProject
        {
            get
            {
                return this.isCadProject;
            }
            private set
            {
                base.SetProperty<bool>(ref this.isCadProject, value, nameof(IsCadProject));
            }
        }

        public ICommand OpenCommand => ProjectItemCommands.OpenCommand;

        public OriginType ProjectOrigin
        {
            get
            {
                return this.projectOrigin;
            }
            set
            {
                base.SetProperty<OriginType>(ref this.projectOrigin, value, nameof(ProjectOrigin));
            }
        }

        public ICommand ResetCommand => ProjectItemCommands.ResetCommand;

        public ICommand SynchronizeCommand => ProjectItemCommands.SynchronizeCommand;
        public ICommand ProjectSettingsCommand => ProjectItemCommands.ProjectSettingsCommand;

        public ProjectTabViewModel(IStore<State> store, IDialogService dialogService, IBIMPluginClient<IApplicationBIM> pluginHosting, IBimService bimService, IProjectService projectService, IModuleService moduleService)
            : base(store, null)
        {
            // Only changes to Project or FrontendContainers trigger OnStateChanged, so HasItems is
            // recomputed only when one of those two differs.
            IDisposable disposable = store.DistinctUntilChanged((State s) => new
                {
                    s.Project,
                    s.FrontendContainers
                })
                .Subscribe<State>(new Action<State>(this.OnStateChanged));
            // The executable is resolved next to the executing assembly, not from the working
            // directory.
            this.AddCommand = new DelegateCommand<RequestedItemsType?>(delegate(RequestedItemsType? type)
            {
                this.ideaLogger.LogDebug("AddCommand started");
                State state = store.GetState();
                string fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Connection.exe");
                // The full project path is quoted so spaces survive, followed by the project id;
                // for Id 7 the arguments read "\"<full path>\" 7".
                string arguments = string.Format("\"{0}\" {1}", Path.GetFullPath(state.Project.ProjectStorage.FileName), (object)state.Project.ProjectInfo.Id);
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo(fileName, arguments);
                this.ideaLogger.LogDebug(string.Concat(new string[] { "Starting '", fileName, "' with arguments '", arguments, "'" }));
                process.Start();
                // WaitForExit blocks the calling thread, so the command does not return until the
                // external process ends, and only then is the process disposed.
                process.WaitForExit();
                process.Dispose();
                this.ideaLogger.LogDebug("AddCommand finished");
            });
            this.BimCommand = new DelegateCommand<RequestedItemsType?>(delegate(RequestedItemsType? type)
            {
                this.ideaLogger.LogDebug("BimCommand started");
                this.ideaLogger.LogInformation(type.ToString() + " requested from the BIM application", null);
                // A null request type skips the whole import and only logs the finish.
                if (type.HasValue)
                {
                    try
                    {
                        ImportAction importAction = null;
                        // Without a connected BIM plugin the user is shown a message and nothing
                        // is saved or imported.
                        if (pluginHosting.PluginClient == null)
                        {
                            dialogService.ShowMessage(StringRes.BimPluginNotConnected, null, null);
                            this.ideaLogger.LogDebug("BimCommand: BIM application is not connected");
                            return;
                        }
                        // The "Connection" module must pass CheckModule; a failed check returns
                        // before any state is read or saved.
                        if (!ConnectionModuleHelper.CheckModule(moduleService.GetModule("Connection") as IConnectionModule, dialogService))
                        {
                            this.ideaLogger.LogDebug("BimCommand: connection module is not available");
                            return;
                        }
                        BimImportHelper.PrepareImport();
                        State state = store.GetState();
                        // Unsaved project changes are dispatched as a save before the import reads
                        // state.Project.
                        if (projectService.IsProjectModified)
                        {
                            store.Dispatch(projectService.CreateSaveAction(state.Project));
                        }
                        // The last argument is true only when the request is Connections.
                        importAction = new ImportAction(bimService, projectService, state.Project, type.Value.ItemIdentifierTypeToSelectedItemType(), type == RequestedItemsType.Connections);
                        if (importAction.Run())
                        {
                            // The ConditionalAction predicate is a lambda, so ImportInfo is tested
                            // when the sequence runs, not here; the project save is appended after
                            // it in the same dispatch.
                            store.Dispatch(new SequenceAction(new ConditionalAction(importAction.ResultAction, () => importAction.ImportInfo != null, () => new ApplyImportAction(importAction.ImportInfo, bimService, importAction.ProjectOrigin)), projectService.CreateSaveAction(state.Project)));
                        }
                        // The main window is reactivated whether Run returned true or false, but
                        // not when an exception was thrown.
                        Application.Current.MainWindow.Activate();
                    }
                    catch (Exception ex)
                    {
                        this.ideaLogger.LogError("BimCommand failed", ex);
                        // Only the first 100 characters of the exception message are shown: a
                        // 250-character message is cut to 100, and a 40-character one is shown
                        // whole.
                        dialogService.ShowError(string.Format(CultureInfo.CurrentCulture, "Import failed: {0}", ex.Message.Substring(0, Math.Min(100, ex.Message.Length))), null, delegate(IDialogResult _)
                        {
                        });
                    }
                }
                this.ideaLogger.LogDebug("BimCommand finished");
            }, delegate(RequestedItemsType? type)
            {
                // Every type other than SingleConnection, null included, is executable without
                // further checks.
                if (type != RequestedItemsType.SingleConnection)
                {
                    return true;
                }
                // SingleConnection additionally needs licence feature 29, a plugin host, a
                // connected plugin client and a focus-switch flag that is exactly false.
                if (!LicenseFeatures.IsAvailable(29))
                {
                    return false;
                }
                IBIMPluginClient<IApplicationBIM> ibiMPluginClient = pluginHosting;
                if (ibiMPluginClient == null)
                {
                    return false;
                }
                IApplicationBIM pluginClient = ibiMPluginClient.PluginClient;
                bool? flag;
                if (pluginClient == null)
                {
                    flag = null;
                }
                else
                {
                    flag = pluginClient.AllowWindowFocusSwitch;
                }
                bool? allowFocusSwitch = flag;
                bool expectedValue = false;
                // A null flag (no plugin client) gives false, as does true; only a non-null false
                // enables the command.
                return allowFocusSwitch.GetValueOrDefault() == expectedValue && allowFocusSwitch != null;
            });
        }

        /// <summary>
        /// Returns true when the connection-point container exists and holds at least one item, or
        /// when NotContaineredItems is non-empty; a null FrontendContainers or a missing container
        /// counts as empty.
        /// </summary>
        private bool HasProjectItems(State s)
        {
            bool result = false;
            if (s.FrontendContainers != null)
            {
                IContainer<IConnectionPoint> frontendContainerCollection;
                if (s.FrontendContainers.TryGetContainer<IConnectionPoint>(out frontendContainerCollection))
                {
                    result = (frontendContainerCollection.Count > 0);
                }
            }
            ImmutableList<NotContaineredItem> notContaineredItems = s.NotContaineredItems;
            if (notContaineredItems != null && notContaineredItems.Count > 0)
            {
                result = true;
            }
            return result;
        }

        private void OnStateChanged(State state)
        {
            // With no project loaded, ProjectOrigin and IsCadProject keep their previous values,
            // while HasItems is still recomputed.
            if (state.Project != null)
            {
                this.ProjectOrigin = state.Project.ProjectInfo.Origin;
                this.IsCadProject = state.Project.ProjectInfo.SourceApp == SourceAppType.Cad;
            }
            this.HasItems = this.HasProjectItems(state);
        }
    }
}
