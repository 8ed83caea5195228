/*
 * Drives the backstage screen: it lists project folders under a projects directory, filters them
 * by search text and creates, opens, archives and deletes projects. The constructor wires
 * everything: it seeds settings, builds the filtered view, subscribes to store changes and
 * application events, and defines each command as a lambda over the captured services and the unit
 * system read once at startup. Store updates drive the enabled flags and choose the default page,
 * while the AllProjects getter rescans the disk on every read and patches the shared projects
 * collection in place. Refresh works only by raising PropertyChanged, so bindings re-read the
 * getters.
 */
using GALVENO;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using CI.Units;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Events;
using PrideZa.Plugin;
using PrideZa.Services;
using PrideZa.SettingsStore;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.Store;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.States.ProjectSettingsHelper;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace PrideZa.ViewModels
{
    /// <summary>
    /// The backstage view model: lists the projects and creates, opens, archives and deletes them.
    /// </summary>
    internal sealed class RibbonViewModel : ReduxViewModelBase<State>
    {
	    /// <summary>
	    /// Builds the whole view model in one pass; the order matters because later steps read
	    /// values set up by earlier ones, such as ProjectsPath, which reads from the settings view
	    /// model.
	    /// </summary>
	    public RibbonViewModel(
		    IStore<State> store,
		    IEventAggregator eventAggregator,
		    IProjectService projectService,
		    IApplicationCommands applicationCommands,
		    IPresentationService presentationService,
		    IDialogService dialogService,
		    IFileFolderDialogService fileFolderDialogService,
		    IBIMPluginClient<IApplicationBIM> automationHosting,
		    ISharedSettingsFactory sharedSettingsFactory,
		    IModuleService moduleService)
	    : base(store, dialogService)
    {
		    projects = new ObservableCollection<ProjectRecord>();
		    // The default view wraps the same projects collection, so in-place edits to it show
		    // through the filter without rebinding.
		    projectsView = CollectionViewSource.GetDefaultView(projects);
		    // Keeps a project when its folder name contains the search text, ignoring case; a null
		    // search matches everything, e.g. folder "C:\P\Bridge01" with text "DGE" gives index 2
		    // and is shown.
		    projectsView.Filter = p => Path.GetFileName((p as ProjectRecord).PartDirs).IndexOf(SearchText ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
		    EUnitSystem unitSystem;
		    // Falls back to Metric when the stored value is not a valid unit system name; the
		    // result is captured by the create and open commands below and never re-read.
		    if (!Enum.TryParse(Settings.UserSettings.GlobalSettings, out unitSystem))
		    {
			    unitSystem = EUnitSystem.Metric;
		    }

		    ProjectSettingsCBT projectSettings = Settings.ProjectSettings;
		    // When no project settings are stored yet, defaults are created and written back so
		    // later reads of Settings see the same instance.
		    if (projectSettings == null)
		    {
			    projectSettings = ProjectSettingsFactory.Create(CountryCode.ECEN, MaterialType.Steel);
			    Settings.ProjectSettings = projectSettings;
		    }

		    // Must run before InitializeProjectsDir, whose ProjectsPath getter and setter go
		    // through this view model.
		    ProjectSettingsViewModel = new ProjectSettingsVM(projectSettings, store);
		    InitializeProjectsDir();

		    // True only when the given path equals the path of the project now open in the store;
		    // a null or empty path is never treated as open, so commands stay executable for a
		    // null record.
		    bool IsOpenedProject(string path)
		    {
			    if (string.IsNullOrEmpty(path))
			    {
				    return false;
			    }

			    return store.GetState().Project?.ProjectLocation?.Path == path;
		    }

		    // Mirrors the store's busy flag; the anonymous key compares by value, so only real
		    // changes of IsBusy pass through.
		    store.DistinctUntilChanged(s => new { s.IsBusy }).Subscribe(s => IsBusy = s.IsBusy);
		    // On any change of the store's project settings, the settings view model's current
		    // settings are copied into Settings.
		    store.DistinctUntilChanged(s => s.Settings.ProjectSettings).Subscribe(_ => Settings.ProjectSettings = ProjectSettingsViewModel.ProjectSettings);

		    // Recomputes the enabled flags and the default page whenever the open project or the
		    // BIM connection changes.
		    store.DistinctUntilChanged(s => new { s.Project, s.IsBimConnected }).Subscribe(s =>
		    {
			    ArchiveProjectCommand?.RaiseCanExecuteChanged();
			    CloseBackstageCommand?.RaiseCanExecuteChanged();
			    DeleteProjectCommand?.RaiseCanExecuteChanged();
			    // New is disabled only while a BIM application is connected and a project is
			    // already open.
			    IsNewEnabled = !s.IsBimConnected || s.Project == null;
			    IsBimConnected = s.IsBimConnected;
			    IsProjectOpened = s.Project != null;
			    if (s.Project?.ProjectInfo != null)
			    {
				    ProjectOrigin = s.Project.ProjectInfo.Origin;
			    }

			    // Page choice: Info when a project is open, otherwise Open if the scan finds any
			    // project, otherwise New; reading AllProjects here rescans the disk and may change
			    // SelectedProject.
			    if (s.Project != null)
			    {
				    DefaultPage = BackstagePage.Info;
				    return;
			    }

			    if (AllProjects.Any())
			    {
				    DefaultPage = BackstagePage.Open;
				    return;
			    }

			    DefaultPage = BackstagePage.New;
		    });

		    // Archives a project folder chosen by the user; disabled for the project that is
		    // currently open.
		    ArchiveProjectCommand = new DelegateCommand<ProjectRecord>(r =>
		    {
			    // The save dialog proposes the project's folder name; the callback receives an
			    // empty path on cancel, which is ignored.
			    fileFolderDialogService?.ShowSaveDialog(FileFolderDialogHelper.ZipFilter, string.Empty, Path.GetFileName(r.PartDirs), (archivePath) =>
			    {
				    ideaLogger.LogTrace($"{nameof(ArchiveProjectCommand)} executed");
				    try
				    {
					    if (!string.IsNullOrEmpty(archivePath))
					    {
						    // Arguments are packed as key=value pairs ending in semicolons, e.g.
						    // "archive=D:\b.zip;project=C:\P\Bridge;".
						    string archiveArguments = $"archive={archivePath};project={r.PartDirs};";
						    ArchiveService.Execute(archiveArguments, archiveArguments);
						    Message = Properties.Resources.STR_PROJECT_ARCHIVED + ": " + archivePath;
					    }
				    }
				    catch (Exception ex)
				    {
					    ideaLogger.LogError("Cannot create project archive.", ex);
				    }
			    });
		    }, r => !IsOpenedProject(r?.PartDirs)).ObservesProperty(() => SelectedProject);


		    BackstageCommand = new DelegateCommand<string>(OnBackstage);

		    // The backstage can be closed only while a project is open, since otherwise there is
		    // nothing behind it to return to.
		    CloseBackstageCommand = new DelegateCommand(() => eventAggregator.GetEvent<CloseBackstageEvent>().Publish(), () => store.GetState().Project != null);

		    CreateProjectCommand = new DelegateCommand(() =>
		    {
			    ideaLogger.LogTrace($"{nameof(CreateProjectCommand)} executed");
			    // The chosen settings are dispatched before validation, so they reach the store
			    // even when creation is then rejected.
			    store.Dispatch(new SetProjectSettingsAction(ProjectSettingsViewModel.ProjectSettings));
			    try
			    {
				    if (!ProjectNameValidator.IsValid(ProjectSettingsViewModel.ProjectName))
				    {
					    ideaLogger.LogInformation($"Project name '{ProjectSettingsViewModel.ProjectName}' is not valid.");
					    ShowError(ProjectNameValidator.GetMessage(ProjectSettingsViewModel.ProjectName), null);
					    return;
				    }

				    string projectPath = Path.Combine(ProjectsPath, ProjectSettingsViewModel.ProjectName);
				    ideaLogger.LogInformation($"Project path: {projectPath}");
				    // Refuses to create into an existing folder, so an existing project is never
				    // overwritten.
				    if (new DirectoryInfo(projectPath).Exists)
				    {
					    ideaLogger.LogInformation($"Project path: {projectPath} already exists");
					    ShowError(string.Format(Properties.Resources.STR_PROJECT_EXISTS, ProjectSettingsViewModel.ProjectName), null);
					    return;
				    }

				    State state = store.GetState();
				    // Short-circuits: the close confirmation is asked only when a project is open,
				    // and creation stops if the user declines.
				    if (state.Project == null || ProjectCloseHelper.ConfirmClose(applicationCommands.SaveCommand, applicationCommands.SaveAsCommand, dialogService))
				    {
					    ProjectCleanup.Run();
					    IApplicationBIM applicationBim = automationHosting?.ApplicationBIM;
					    // Without a connected BIM application, sourceApp and sourceAppName keep
					    // whatever values earlier runs left in the fields.
					    if (applicationBim != null)
					    {
						    sourceApp = automationHosting.ApplicationBIM.IsCAD() ? SourceAppType.CAD : SourceAppType.FEA;
						    sourceAppName = automationHosting.ApplicationBIM.GetApplicationName();
					    }

					    // With a project open, close and create go out as one sequence so the old
					    // project is closed before the new one is created.
					    if (state.Project != null)
					    {
						    store.Dispatch(new SequenceAction(new CloseProjectAction(CloseProjectOptions.Default), projectService.CreateProject(sharedSettingsFactory, state.Settings.ProjectSettings, projectPath, CurrentDrawingArea, sourceApp, sourceAppName, unitSystem)));
					    }
					    else
					    {
						    store.Dispatch(projectService.CreateProject(sharedSettingsFactory, state.Settings.ProjectSettings, projectPath, CurrentDrawingArea, sourceApp, sourceAppName, unitSystem));
					    }

					    // The backstage is closed only after the create action was dispatched
					    // without an exception.
					    eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
				    }
			    }
			    catch (Exception ex)
			    {
				    ideaLogger.LogWarning("Failed to create new project.", ex);
				    ShowError(Properties.Resources.STR_CREATE_PROJECT_FAILED + ": " + ex.Message, null);
			    }
		    });

		    // Deletes a project folder after a yes/no question; the open project is refused with a
		    // warning instead.
		    DeleteProjectCommand = new DelegateCommand<ProjectRecord>(r =>
		    {
			    ideaLogger.LogTrace($"{nameof(DeleteProjectCommand)} executed");
			    try
			    {
				    string openedProjectPath = store.GetState()?.Project?.ProjectLocation?.Path;
				    if (openedProjectPath == r.PartDirs)
				    {
					    dialogService.ShowWarning(Properties.Resources.STR_DELETE_OPENED_PROJECT);
				    }
				    else
				    {
					    dialogService.ShowQuestion(Properties.Resources.STR_DELETE_PROJECT_WARNING + " " + r.PartDirs, null, MessageBoxButton.YesNo, (res) =>
					    {
						    if (res.Result == ButtonResult.Yes)
						    {
							    try
							    {
								    ProjectService.RemoveProject(r.PartDirs);
							    }
							    catch (Exception ex)
							    {
								    ideaLogger.LogWarning($"Error: Cannot remove project {r.PartDirs}.", ex);
							    }

							    RefreshProjectsCommand.Execute(null);
						    }
					    });
				    }
			    }
			    catch (Exception ex)
			    {
				    ideaLogger.LogError("Delete project", ex);
			    }
		    }, r => !IsOpenedProject(r?.PartDirs)).ObservesProperty(() => SelectedProject);

		    // Opens the selected project, closing the current one first after confirmation, then
		    // shows the main window and closes the backstage.
		    OpenProjectCommand = new DelegateCommand<ProjectRecord>(r =>
		    {
			    State state = store.GetState();
			    ideaLogger.LogTrace($"{nameof(OpenProjectCommand)} executed");
			    try
			    {
				    if (state.Project == null || ProjectCloseHelper.ConfirmClose(applicationCommands.SaveCommand, applicationCommands.SaveAsCommand, dialogService))
				    {
					    ProjectCleanup.Run();
					    // Same close-then-open sequencing as for create, so only one project is
					    // ever open in the store.
					    if (state.Project != null)
					    {
						    store.Dispatch(new SequenceAction(new CloseProjectAction(CloseProjectOptions.Default), projectService.OpenProject(sharedSettingsFactory, r.PartDirs, unitSystem)));
					    }
					    else
					    {
						    store.Dispatch(projectService.OpenProject(sharedSettingsFactory, r.PartDirs, unitSystem));
					    }

					    presentationService.ShowMainWindow();
					    eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
				    }
			    }
			    catch (Exception ex)
			    {
				    dialogService.ShowNotification(ex.Message);
				    ideaLogger.LogError("Error loading project", ex);
			    }
		    });

		    // Raising the notifications makes bindings re-read AllProjects, which rescans the
		    // projects folder, and SelectedProject, which that scan may have changed.
		    RefreshProjectsCommand = new DelegateCommand(() =>
		    {
			    ideaLogger.LogTrace($"{nameof(RefreshProjectsCommand)} executed");
			    try
			    {
				    OnPropertyChanged(nameof(AllProjects));
				    OnPropertyChanged(nameof(SelectedProject));
			    }
			    catch (Exception ex)
			    {
				    ideaLogger.LogError("Project directory refresh.", ex);
			    }
		    });

		    SetProjectsPathCommand = new DelegateCommand(() =>
		    {
			    // The folder dialog starts at the current projects path; a blank or whitespace
			    // result counts as cancel.
			    fileFolderDialogService?.ShowFolderDialog(ProjectsPath, Properties.Resources.STR_SELECT_PROJECTS_DIR, dir =>
			    {
				    ideaLogger.LogTrace($"{nameof(SetProjectsPathCommand)} executed");
				    try
				    {
					    if (!string.IsNullOrWhiteSpace(dir))
					    {
						    // The chosen folder is normalized to a full path before being stored
						    // and announced to subscribers.
						    dir = Path.GetFullPath(dir);
						    ProjectsPath = dir;
						    eventAggregator.GetEvent<ProjectsDirChangedEvent>().Publish();
					    }
				    }
				    catch (Exception ex)
				    {
					    ideaLogger.LogError("Cannot set the projects directory.", ex);
				    }
			    });
		    });

		    // Any change of the projects folder, from this or another view model, refreshes the
		    // list and the bound path on the UI thread.
		    eventAggregator.GetEvent<ProjectsDirChangedEvent>().Subscribe(() =>
		    {
			    RefreshProjectsCommand.Execute(null);
			    OnPropertyChanged(nameof(ProjectsPath));
		    }, ThreadOption.UIThread);
		    // Another part of the application can preset location, origin and project name for the
		    // next project through this event.
		    var projectNameChanged = eventAggregator.GetEvent<SetProjectNameEvent>().Subscribe(e =>
		    {
			    ProjectsPath = e.Location;
			    ProjectOrigin = e.Origin;
			    ProjectSettingsViewModel.ProjectName = e.ProjectName;
		    }, ThreadOption.UIThread);
		    // IsAnyModuleActive becomes true as soon as one module has the Started flag; an empty
		    // module list gives false.
		    var moduleChangedEvent = eventAggregator.GetEvent<ModulStatusEvent>().Subscribe(module =>
		    {
			    foreach (IModule item in moduleService.Modules)
			    {
				    if (item.Status.HasFlag(ModuleStatus.Started))
				    {
					    IsAnyModuleActive = true;
					    return;
				    }
			    }

			    IsAnyModuleActive = false;
		    }, ThreadOption.UIThread);
	    }
		/// <summary>
		/// Shared by all instances; every command logs through it.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = LoggerProvider.GetLogger("Checkbot.RibbonViewModel", LoggerCreationOptions.Default);
        /// <summary>
        /// The single collection instance handed to bindings; scans patch it in place rather than
        /// replacing it.
        /// </summary>
        private readonly ObservableCollection<ProjectRecord> projects;
        private readonly ICollectionView projectsView;
        private bool busy;
        private BackstagePage defaultPage;
        private bool isBimConnected;
        private bool isProjectOpened;
        private bool isNewEnabled;
        private string message;
        private OriginType projectOrigin;
        private string searchText;
        /// <summary>
        /// Holds the selected record itself, not just its path.
        /// </summary>
        private ProjectRecord selectedProjectPath;
        private SourceAppType sourceApp;
        private string sourceAppName;
        private bool isAnyModuleActive;
        private ProjectSettingsVM _projectSettingsViewModel;

        /// <summary>
        /// Gets the parts of the project selected in the combobox.
        /// </summary>
        public IEnumerable AllProjectParts
        {
            get
            {
                // Returns an empty list when no project is selected.
                if (SelectedProject == null)
                {
                    return Enumerable.Empty<ProjectRecord>();
                }

                // Lists the immediate subfolders of the selected project lazily, so the disk is
                // read only when the binding enumerates the result.
                IEnumerable<string> partDirs = Directory.EnumerateDirectories(SelectedProject.PartDirs);
                return partDirs.Select(path =>
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    // Part records take their times from the file system and carry no name.
                    return new ProjectRecord() { PartDirs = path, Created = directory.CreationTime, LastModified = directory.LastWriteTime };
                });
            }
        }

        /// <summary>
        /// Gets all projects in the combobox (home page).
        /// </summary>
        public IEnumerable<ProjectRecord> AllProjects
        {
            get
            {
                // Each subfolder is read as a project; folders whose project info cannot be loaded
                // become null and are dropped below.
                IEnumerable<ProjectRecord> allProjects = Directory.GetDirectories(ProjectsPath).Select(dir =>
                {
                    try
                    {
                        ProjectLocationInfo projectLocation = new ProjectLocationInfo();
                        projectLocation.Load(dir, null);
                        ProjectInfo projectInfo = ProjectService.ReadProjectInfoFromProjectLocationInfo(projectLocation);
                        return new ProjectRecord()
                        {
                            PartDirs = dir,
                            Created = projectInfo.Created.ToLocalTime(),
                            LastModified = projectInfo.LastModified.ToLocalTime(),
                            Name = projectInfo.ProjectName
                        };
                    }
                    catch
                    {
                        return null;
                    }
                });

				ProjectRecord[] array = allProjects.Where(p => p != null).ToArray();
				// Keeps the current selection if a project with the same path still exists,
				// otherwise picks the most recently modified one; e.g. if the selected folder was
				// deleted and the remaining ones changed Monday and Wednesday, Wednesday's is
				// selected.
				ProjectRecord lastUsedSelectedProject = array.Length == 0
					? null
					: Array.Find(array, p => p.PartDirs == SelectedProject?.PartDirs) ?? array.MaxBy((ProjectRecord p) => p.LastModified);
				// Assigning here also raises the change notification for AllProjectParts through
				// the setter.
				SelectedProject = lastUsedSelectedProject;
				// Computes the differences between the old and new lists and applies them to the
				// existing collection, so bound views keep their instance.
				IEnumerable<ComparisonDiff> diffs = CollectionComparisonHelper.Compare(projects, array);
				CollectionComparisonHelper.ApplyDiffs(projects, array, diffs);
				return projects;
            }
        }

        /// <summary>
        /// Flag only for MainWindow 
        /// </summary>
        public bool IsAnyModuleActive
        {
            get { return isAnyModuleActive; }
            set { SetProperty(ref isAnyModuleActive, value, nameof(IsAnyModuleActive)); }
        }

        /// <summary>
        /// Gets the command to archive a project.
        /// </summary>
        public DelegateCommand<ProjectRecord> ArchiveProjectCommand { get; }

        /// <summary>
        /// Gets the command to navigate on the backstage.
        /// </summary>
        public ICommand BackstageCommand { get; }

        public bool CanConcrete
        {
            // Returns true only when neither of the two license features checked here is
            // restricted.
            get
            {
                if (LicenseFeatures.IsRestricted(50))
                {
                    return false;
                }

                if (LicenseFeatures.IsRestricted(52))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the command to close the backstage.
        /// </summary>
        public DelegateCommand CloseBackstageCommand { get; }

        /// <summary>
        /// The command to create a new project.
        /// </summary>
        public DelegateCommand CreateProjectCommand { get; }

        /// <summary>
        /// Gets the page that will be loaded on show backstage.
        /// </summary>
        public BackstagePage DefaultPage
        {
            get { return defaultPage; }
            // The extra callback writes the new page to the debug log.
            set { SetProperty(ref defaultPage, value, () => ideaLogger.LogDebug(value.ToString()), nameof(DefaultPage)); }
        }

        /// <summary>
        /// The command to delete a project.
        /// </summary>
        public DelegateCommand<ProjectRecord> DeleteProjectCommand { get; }

        /// <summary>
        /// Gets whether a BIM software is running.
        /// </summary>
        public bool IsBimConnected
        {
            get { return isBimConnected; }
            set
            {
                SetProperty(ref isBimConnected, value, nameof(IsBimConnected));
            }
        }

        /// <summary>
        /// Gets or sets whether the application is busy.
        /// </summary>
        public bool IsBusy
        {
            get { return busy; }
            set { SetProperty(ref busy, value, nameof(IsBusy)); }
        }

        /// <summary>
        /// Gets whether a project is opened.
        /// </summary>
        public bool IsProjectOpened
        {
            get { return isProjectOpened; }
            set
            {
                SetProperty(ref isProjectOpened, value, nameof(IsProjectOpened));
            }
        }

        /// <summary>
        /// Gets whether opening a new project is enabled. Both, BIM project and standalone CBT project.
        /// </summary>
        public bool IsNewEnabled
        {
            get { return isNewEnabled; }
            set { SetProperty(ref isNewEnabled, value, nameof(IsNewEnabled)); }
        }

        /// <summary>
        /// Gets or sets a message shown to the user.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                // Raises the change notification on every assignment, even for the same text, so a
                // repeated message is still announced.
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// Gets the command to open a project.
        /// </summary>
        public ICommand OpenProjectCommand { get; }

        /// <summary>
        /// Which action raised opening the project - creating new project, opening and existing one etc.
        /// </summary>
        public OriginType ProjectOrigin
        {
            get { return projectOrigin; }
            set { SetProperty(ref projectOrigin, value, nameof(ProjectOrigin)); }
        }

        /// <summary>
        /// Gets or sets the location of the projects.
        /// </summary>
        public string ProjectsPath
        {
            // The path lives in the settings view model; this property only forwards to it.
            get { return ProjectSettingsViewModel.ProjectsPath; }
            set
            {
                // A folder that does not exist is rejected with an error and the stored path stays
                // unchanged.
                if (!Directory.Exists(value))
                {
                    ShowError(Properties.Resources.STR_PROJECTS_DIR_NOT_FOUND + ": " + value, null);
                    return;
                }

                ProjectSettingsViewModel.ProjectsPath = value;
                Settings.UserSettings.ProjectsPath = ProjectsPath;
                // Saving of the user settings is started without waiting for it to finish.
                Settings.SaveAppUserSettingsAsync(Settings.UserSettings);
            }
        }

        /// <summary>
        /// Gets the view model of the project settings.
        /// </summary>
        public ProjectSettingsVM ProjectSettingsViewModel
        {
            get { return _projectSettingsViewModel; }
            private set
            {
                SetProperty(ref _projectSettingsViewModel, value, nameof(ProjectSettingsViewModel));
                // The change notification is raised a second time after SetProperty, so bindings
                // are notified even when the same instance is assigned again.
                OnPropertyChanged(nameof(ProjectSettingsViewModel));
            }
        }

        /// <summary>
        /// Gets the command bound to the refresh button located in the backstage.
        /// </summary>
        public ICommand RefreshProjectsCommand { get; }

        /// <summary>
        /// Gets or sets the text used to filter the projects by their name.
        /// </summary>
        public string SearchText
        {
            get { return searchText; }
            set
            {
                SetProperty(ref searchText, value, nameof(SearchText));
                // Refreshing re-runs the filter over the projects collection.
                projectsView.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the project currently selected in the combobox.
        /// </summary>
        public ProjectRecord SelectedProject
        {
            get { return selectedProjectPath; }

            set
            {
                // The selection change also notifies AllProjectParts, so the parts list is read
                // again for the new project.
                SetProperty(ref selectedProjectPath, value, nameof(SelectedProject));
                OnPropertyChanged(nameof(AllProjectParts));
            }
        }

        /// <summary>
        /// Gets the command to set the path to projects.
        /// </summary>
        public ICommand SetProjectsPathCommand { get; }

        /// <summary>
        /// Returns the formatted location message for a non-blank path, or the empty-location
        /// message when the path is null or whitespace.
        /// </summary>
        private static string GetProjectNameValidationWarning(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                return string.Format(Properties.Resources.STR_PROJECT_LOCATION, path);
            }

            return Properties.Resources.STR_PROJECT_LOCATION_EMPTY;
        }

        private void InitializeProjectsDir()
        {
            // Runs only when no projects path is set; the default is a "Projects" folder under the
            // user's personal folder, created if missing so the setter's existence check passes
            // and the path is saved.
            if (string.IsNullOrWhiteSpace(ProjectsPath))
            {
                // Get default location.
                string loc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Projects");
                if (!Directory.Exists(loc))
                {
                    Directory.CreateDirectory(loc);
                }

                this.ProjectsPath = loc;
            }
        }

        /// <summary>
        /// Only the "RunIdea" parameter triggers an action; any other value is ignored.
        /// </summary>
        private void OnBackstage(string obj)
        {
            if (obj == "RunIdea")
            {
                Configurator.Open();
            }
        }
    }
}
