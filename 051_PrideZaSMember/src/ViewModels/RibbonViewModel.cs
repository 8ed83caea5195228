/*
 * A view model for the ribbon and the backstage, built on a Redux store of SMemberState. The
 * constructor subscribes to two projections of the store, each taken with DistinctUntilChanged. It
 * also builds the archive, delete, open, refresh and projects-folder commands. Commands that
 * change the application send action sequences to the store through ReferenceProvider, while
 * dialogs and Prism events handle user prompts and closing the backstage. AllProjects rescans the
 * projects folder on each read and merges the result into one shared collection, which a filtered
 * view shows by SearchText. OnStateChanged records the last rendering and results settings per
 * view, and the SelectedView setter reads those fields back in ApplyRulesForSelectedView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using SyneLin;
using SyneLin.OpenModel.Structure;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks;
using PrideZa.Diagnostics;
using PrideZa.Public;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.SettingsUI.Controls.Analysis;
using PrideZa.SettingsUI.Controls.Design;
using PrideZa.SMember.Automation;
using PrideZa.SMember.Services;
using PrideZa.SMember.Utilities;
using PrideZa.SMember.Views;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using RenderingMode = PrideZa.SMemberStore.States.RenderingMode;
using PrideZa.SMemberStore.Views;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;

using GALVENO;
using CI.Common;
using CI.Common.Store;
using CI.Common.Store.Actions;
using CI.Common.Store.History;
using GALVENO.UI;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Helpers;
using GALVENO.UI.Common.Views;
using SyneLin.WsBase;

namespace PrideZa.SMember.ViewModels;

internal sealed class RibbonViewModel : ReduxViewModelBase
{
    /// <summary>
    /// Logger passed to the logging calls inside the commands and to the DefaultPage change
    /// callback.
    /// </summary>
    private readonly IIdeaLogger ideaLogger;
    /// <summary>
    /// Backing list that AllProjects returns. The getter updates it in place through a diff instead
    /// of replacing it, so bindings keep the same instance.
    /// </summary>
    private readonly ObservableCollection<ProjectRecord> projects = new ObservableCollection<ProjectRecord>();
    /// <summary>
    /// View over projects, created in the constructor with its filter attached. The SearchText
    /// setter passes it on after every change.
    /// </summary>
    private readonly ICollectionView projectsView;

    private bool isWizardDefault;

    private string message;

    private string searchText;

    private ProjectRecord selectedProjectPath;

    private BackstagePage defaultPage;

    private bool isProjectOpened;

    /// <summary>
    /// Last view taken from the state in OnStateChanged. The SelectedView setter overwrites it and
    /// then applies the rules for the new value.
    /// </summary>
    private SelectedViewEnum selectedView;
    /// <summary>
    /// Rendering mode last seen while the Design view was active. ApplyRulesForSelectedView
    /// restores it when Design is selected while the current mode is (RenderingMode)3.
    /// </summary>
    private RenderingMode design_LastRenderingMode;
    /// <summary>
    /// Rendering mode last seen in CheckResults. While in Design it follows the current mode, but
    /// only until it holds (RenderingMode)3, so that value survives trips through Design.
    /// </summary>
    private RenderingMode check_LastRenderingMode;
    /// <summary>
    /// The results settings below are recorded only in CheckResults. They are restored only
    /// together with rendering mode (RenderingMode)3.
    /// </summary>
    private ResultsType check_LastResultsType;
    private ConcretePresentationValueType check_LastConcreteChecktResultsType;
    private ResultsLevel check_LastResultsLevel;

    /// <summary>
    /// Formatter used only by OpenProjectCommand to build its three rejection messages, each with
    /// the arguments (byte)1 and '\0'.
    /// </summary>
    private AspectCollection enc;

    /// <summary>
    /// Subscriptions are registered before the commands are assigned. A notification that arrives
    /// before the assignments below therefore sees null commands, which is why the first handler
    /// checks each one.
    /// </summary>
    public RibbonViewModel(IProjectService projectService, IPresentationService presentationService, ICheckService checkService, IStore<SMemberState> store, IEventAggregator eventAggregator, IApplicationCommands applicationCommands, IDialogService dialogService, IFileFolderDialogService fileFolderDialogService, IStateHistory<SMemberState> stateHistory, IConnControlServiceMember connControlService, ISharedSettingsFactory sharedSettingsFactory)
        : base(store, dialogService)
    {
        DiskHelper.UpdateDirectory(this);
        // Fires only when the key derived from the open project (OutlineType.UpdateDirectory(s),
        // the same value read as IIdeaProject elsewhere) changes, not on every state change.
        store.DistinctUntilChanged((SMemberState s) => ActionCollectionDirectorySerializer.UpdateDirectory(OutlineType.UpdateDirectory(s))).Subscribe(delegate (SMemberState s)
        {
            // Each of the three commands goes through the same call, skipped while still
            // unassigned.
            if (ArchiveProjectCommand != null)
            {
                DockingPaneLayoutXmlFileInvoker.ExitAddin(ArchiveProjectCommand);
            }

            if (CloseBackstageCommand != null)
            {
                DockingPaneLayoutXmlFileInvoker.ExitAddin(CloseBackstageCommand);
            }

            if (DeleteProjectCommand != null)
            {
                DockingPaneLayoutXmlFileInvoker.ExitAddin(DeleteProjectCommand);
            }

            // The first flag is true while a project is open. The second is true only when no
            // project is open and the project list is empty.
            StubDesignerDirectorySerializer.UpdateDirectory(this, OutlineType.UpdateDirectory(s) != null);
            DriveOptionsDirectorySerializer.UpdateDirectory(this, OutlineType.UpdateDirectory(s) == null && !MenuItemServiceDirectorySerializer.UpdateDirectory(this).Any());
            // The page follows the project state: 4 when a project is open, 1 when none is open
            // but projects exist, 2 when none is open and the list is empty. For example, no open
            // project with two listed records gives page 1.
            if (OutlineType.UpdateDirectory(s) != null)
            {
                DockingPaneOptionsDirectorySerializer.UpdateDirectory(this, (BackstagePage)4);
            }
            else if (MenuItemServiceDirectorySerializer.UpdateDirectory(this).Any())
            {
                DockingPaneOptionsDirectorySerializer.UpdateDirectory(this, (BackstagePage)1);
            }
            else
            {
                DockingPaneOptionsDirectorySerializer.UpdateDirectory(this, (BackstagePage)2);
            }

            // Sends tab index 0 with the tab-selection event on each change of the open project.
            ConnectionCollectionDirectorySerializer.UpdateDirectory(eventAggregator.GetEvent<SetSelectedTabIndexEvent>(), 0);
            // Both subscriptions end with this call and pass it the new state.
            FunctionHelperDirectorySerializer.UpdateDirectory(this, s);
        });
        // Second subscription, keyed on a projection of DatabaseSite.UpdateDirectory(s). It only
        // forwards the state to the shared update call.
        store.DistinctUntilChanged((SMemberState s) => LineResolverDirectorySerializer.UpdateDirectory(DatabaseSite.UpdateDirectory(s))).Subscribe(delegate (SMemberState s)
        {
            FunctionHelperDirectorySerializer.UpdateDirectory(this, s);
        });
        // Logs the request and needs the file/folder dialog service. Without the service the
        // command does nothing.
        ArchiveProjectCommand = new DelegateCommand<ProjectRecord>(delegate (ProjectRecord r)
        {
            ActivityStack.UpdateDirectory(ideaLogger, PaneManager.UpdateDirectory(Page.UpdateDirectory(54990), Page.UpdateDirectory(5140)), null, null);
            if (fileFolderDialogService == null)
            {
                return;
            }

            // Asks for a target with the zip filter. The suggested name comes from the record, and
            // the callback runs with the chosen path.
            AspectListDirectorySerializer.UpdateDirectory(fileFolderDialogService, FileFolderDialogHelper.ZipFilter, string.Empty, ClientConverter.UpdateDirectory(ViewToken.UpdateDirectory(r)), delegate (string archivePath)
            {
                // A path that MethodEventArgs.UpdateDirectory accepts ends the callback without
                // logging or writing.
                if (!MethodEventArgs.UpdateDirectory(archivePath))
                {
                    DatabaseStream.UpdateDirectory(ideaLogger, BookmarkSet.UpdateDirectory(Page.UpdateDirectory(55108), archivePath, Page.UpdateDirectory(55147), ViewToken.UpdateDirectory(r), Page.UpdateDirectory(47464)));
                    string @do = BookmarkSet.UpdateDirectory(Page.UpdateDirectory(55160), archivePath, Page.UpdateDirectory(55179), ViewToken.UpdateDirectory(r), Page.UpdateDirectory(55186));
                    // The composed string is passed as both arguments.
                    PcitureResolverDirectorySerializer.UpdateDirectory(@do, @do);
                    SymbolListDirectorySerializer.UpdateDirectory(this, DialogQueue.UpdateDirectory(DomainHelperDirectorySerializer.UpdateDirectory(), Page.UpdateDirectory(21674), archivePath));
                }
            });
        }, delegate (ProjectRecord r)
        {
            // Disabled for the currently open project. ObservesProperty re-queries this when
            // SelectedProject changes.
            string b = ((r == null) ? null : ViewToken.ExitAddin(r));
            return !IsOpenedProjectPath(b);
        }).ObservesProperty(() => SelectedProject);
        BackstageCommand = new DelegateCommand<string>(OnBackstage);
        // Publishes CloseBackstageEvent. The command can run only while the store holds an open
        // project.
        CloseBackstageCommand = new DelegateCommand(delegate
        {
            SelectionInfo.UpdateDirectory(eventAggregator.GetEvent<CloseBackstageEvent>());
        }, () => OutlineType.UpdateDirectory(store.GetState()) != null);
        DeleteProjectCommand = new DelegateCommand<ProjectRecord>(delegate (ProjectRecord r)
        {
            ActivityStack.UpdateDirectory(ideaLogger, PaneManager.UpdateDirectory(Page.UpdateDirectory(55005), Page.UpdateDirectory(5140)), null, null);
            // The null-propagating chain gives a null openedPath when there is no state, no
            // project or no location info.
            SMemberState state = store.GetState();
            IIdeaProject project = (state == null) ? null : OutlineType.ExitAddin(state);
            ProjectLocationInfo projectLocationInfo = (project == null) ? null : NetworkEditor.UpdateDirectory(project);
            string openedPath = (projectLocationInfo == null) ? null : PackageDesigner.UpdateDirectory(projectLocationInfo);
            // Deleting the open project is refused with a dialog before any confirmation is asked.
            if (ConditionInfo.UpdateDirectory(openedPath, ViewToken.UpdateDirectory(r)))
            {
                ContextListDirectorySerializer.UpdateDirectory(dialogService, DirectoryEventArgsDirectorySerializer.UpdateDirectory());
            }
            else
            {
                // Yes/No confirmation. Any answer other than Yes leaves everything unchanged.
                DeviceSettings.UpdateDirectory(dialogService, DialogQueue.UpdateDirectory(DomainManagerDirectorySerializer.UpdateDirectory(), Page.UpdateDirectory(55032), ViewToken.UpdateDirectory(r)), null, MessageBoxButton.YesNo, delegate (IDialogResult res)
                {
                    if (EmulatorToken.UpdateDirectory(res) == ButtonResult.Yes)
                    {
                        DatabaseStream.UpdateDirectory(ideaLogger, DialogQueue.UpdateDirectory(Page.UpdateDirectory(55219), ViewToken.UpdateDirectory(r), Page.UpdateDirectory(47464)));
                        try
                        {
                            // If the deletion call throws, the error is shown and the return skips
                            // the refresh at 182.
                            GroupEventArgsXmlFileInvoker.UpdateDirectory(ViewToken.UpdateDirectory(r));
                        }
                        catch (Exception ex)
                        {
                            ConfigTable.UpdateDirectory(dialogService, CommandDesigner.UpdateDirectory(ex));
                            return;
                        }

                        // The same refresh call runs when ProjectsDirChangedEvent is received. It
                        // runs here only after a deletion that succeeded.
                        DomainService.UpdateDirectory(SolutionSettingsDirectorySerializer.UpdateDirectory(this));
                    }
                });
            }
        }, delegate (ProjectRecord r)
        {
            string b = ((r == null) ? null : ViewToken.ExitAddin(r));
            return !IsOpenedProjectPath(b);
        }).ObservesProperty(() => SelectedProject);
        OpenProjectCommand = new DelegateCommand<ProjectRecord>(delegate (ProjectRecord r)
        {
            ActivityStack.UpdateDirectory(ideaLogger, PaneManager.UpdateDirectory(Page.UpdateDirectory(55037), Page.UpdateDirectory(5140)), null, null);
            try
            {
                SMemberState state = store.GetState();
                // With a project already open, the ActionProvider call decides whether to go on.
                // If it returns false, nothing is loaded and the current project stays.
                if (OutlineType.UpdateDirectory(state) != null && !ActionProvider.UpdateDirectory(TreeNodeManager.UpdateDirectory(applicationCommands), PcitureAttribute.UpdateDirectory(applicationCommands), dialogService))
                {
                    return;
                }

                ToolboxLoader.UpdateDirectory();
                OpenProjectAction openProjectAction;
                // An IdeaException while building the open action is shown directly. Any other
                // exception reaches the outer catch, where it is logged first.
                try
                {
                    openProjectAction = ActivatorEditor.UpdateDirectory(projectService, sharedSettingsFactory, ViewToken.UpdateDirectory(r), default(ApplicationMode));
                }
                catch (IdeaException ex)
                {
                    ConfigTable.UpdateDirectory(dialogService, CommandDesigner.UpdateDirectory(ex));
                    return;
                }

                // The action must be non-null and pass the DeploymentEditor check. Otherwise a
                // message naming the record's path is shown at 270.
                if (openProjectAction != null && DeploymentEditor.UpdateDirectory(openProjectAction))
                {
                    // Material type 2 needs check 29, type 1 needs check 12, and type 0 needs
                    // both. Any other value leaves flag3 false. For example, type 0 with 29 true
                    // and 12 false gives flag3 = !(true && false) = true, and the open is
                    // rejected.
                    MaterialType materialType = PcitureScopeDirectorySerializer.UpdateDirectory(openProjectAction);
                    bool flag = ImageList.UpdateDirectory(29);
                    bool flag2 = ImageList.UpdateDirectory(12);
                    bool flag3 = false;
                    switch (materialType)
                    {
                        case (MaterialType)2:
                            flag3 = !flag;
                            break;
                        case (MaterialType)1:
                            flag3 = !flag2;
                            break;
                        case (MaterialType)0:
                            flag3 = !(flag && flag2);
                            break;
                    }

                    if (flag3)
                    {
                        ConfigTable.UpdateDirectory(dialogService, MenuItemCollection.UpdateDirectory(ToolboxList.UpdateDirectory(DriveStream.UpdateDirectory(), enc.UpdateDirectory(ApromErrorCode.UpdateDirectory(), (byte)1, '\0'))));
                        return;
                    }

                    // When check 52 is set, the value from the action must equal (CountryCode)5.
                    // When check 50 is set, it must equal (CountryCode)12. With both set, no
                    // single value meets both conditions, so one of the two messages is shown.
                    bool flag4 = ImageList.UpdateDirectory(50);
                    bool flag5 = ImageList.UpdateDirectory(52);
                    if (flag4 || flag5)
                    {
                        if (flag5 && CommandScope.UpdateDirectory(EditorInvoker.UpdateDirectory(TemplateOptions.UpdateDirectory(openProjectAction))) != (CountryCode)5)
                        {
                            ConfigTable.UpdateDirectory(dialogService, ToolboxList.UpdateDirectory(DriveStream.UpdateDirectory(), enc.UpdateDirectory(DataTableFactory.UpdateDirectory(), (byte)1, '\0')));
                            return;
                        }

                        if (flag4 && CommandScope.UpdateDirectory(EditorInvoker.UpdateDirectory(TemplateOptions.UpdateDirectory(openProjectAction))) != (CountryCode)12)
                        {
                            ConfigTable.UpdateDirectory(dialogService, ToolboxList.UpdateDirectory(DriveStream.UpdateDirectory(), enc.UpdateDirectory(ConnectionInvokerDirectorySerializer.UpdateDirectory(), (byte)1, '\0')));
                            return;
                        }
                    }

                    // With a project already open, the sequence starts from a step built from
                    // stateHistory and connControlService, and the open action is appended to it.
                    // Otherwise the open action starts the sequence. Both paths append a step
                    // built with checkService.
                    if (OutlineType.UpdateDirectory(state) != null)
                    {
                        ReferenceProvider.UpdateDirectory(store, DriveManager.UpdateDirectory(DriveManager.UpdateDirectory(QueueType.UpdateDirectory(EditorSet.UpdateDirectory(stateHistory, connControlService)), openProjectAction), SolutionToken.UpdateDirectory(ResourceLoader.UpdateDirectory(MethodService.UpdateDirectory(MethodOptionsDirectorySerializer.UpdateDirectory(openProjectAction))), checkService)));
                    }
                    else
                    {
                        ReferenceProvider.UpdateDirectory(store, DriveManager.UpdateDirectory(QueueType.UpdateDirectory(openProjectAction), SolutionToken.UpdateDirectory(ResourceLoader.UpdateDirectory(MethodService.UpdateDirectory(MethodOptionsDirectorySerializer.UpdateDirectory(openProjectAction))), checkService)));
                    }

                    // Runs only after the sequence is dispatched, and is followed by closing the
                    // backstage.
                    DomainSettings.UpdateDirectory(presentationService);
                    SelectionInfo.UpdateDirectory(eventAggregator.GetEvent<CloseBackstageEvent>());
                }
                else
                {
                    ConfigTable.UpdateDirectory(dialogService, OptionsOptions.UpdateDirectory(ComponentResolver.UpdateDirectory(), ClientConverter.UpdateDirectory(ViewToken.UpdateDirectory(r))));
                }
            }
            catch (Exception ex2)
            {
                // The outer catch logs the exception, then shows it with an extra argument from
                // NodeProvider.
                ReferenceType.UpdateDirectory(ideaLogger, Page.UpdateDirectory(32321), ex2, null);
                ConfigTable.UpdateDirectory(dialogService, CommandDesigner.UpdateDirectory(ex2), NodeProvider.UpdateDirectory());
            }
        });
        // Calls ViewManager.UpdateDirectory for two names. This is the call the Message setter
        // makes after it stores its value, and the second name is the one SelectedProject's setter
        // passes to SetProperty.
        RefreshProjectsCommand = new DelegateCommand(delegate
        {
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(55060));
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(22187));
        });
        SetProjectsPathCommand = new DelegateCommand(delegate
        {
            // Without the dialog service, the projects folder cannot be changed.
            if (fileFolderDialogService == null)
            {
                return;
            }

            // The folder dialog starts from the value returned by
            // SelectionDesigner.UpdateDirectory(this). That value also drives AllProjects and
            // InitializeSettings.
            DriveStackDirectorySerializer.UpdateDirectory(fileFolderDialogService, SelectionDesigner.UpdateDirectory(this), AssemblyOptionsDirectorySerializer.UpdateDirectory(), delegate (string dir)
            {
                // An accepted folder is normalised, stored and persisted, and then
                // ProjectsDirChangedEvent is published. The folder is stored before the event so
                // that subscribers read the new value.
                if (!ViewConverter.UpdateDirectory(dir))
                {
                    dir = LineCollectionDirectorySerializer.UpdateDirectory(dir);
                    BitmapQueue.UpdateDirectory(MethodStack.UpdateDirectory(), dir);
                    StreamTokenDirectorySerializer.UpdateDirectory(MethodStack.UpdateDirectory());
                    SelectionInfo.UpdateDirectory(eventAggregator.GetEvent<ProjectsDirChangedEvent>());
                }
            });
        });
        // ThreadOption.UIThread makes Prism run this handler on the UI thread, whichever thread
        // published the event.
        eventAggregator.GetEvent<ProjectsDirChangedEvent>().Subscribe(delegate
        {
            DomainService.UpdateDirectory(SolutionSettingsDirectorySerializer.UpdateDirectory(this));
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(55083));
        }, ThreadOption.UIThread);
        projectsView = DatabaseFactory.UpdateDirectory(projects);
        // A record passes the filter when the call, given the record's path text and a value read
        // from this view model with OrdinalIgnoreCase, returns zero or more.
        MemoryStream.UpdateDirectory(projectsView, (object p) => ToolbarTreeDirectorySerializer.UpdateDirectory(ClientConverter.UpdateDirectory(ViewToken.UpdateDirectory(p as ProjectRecord)), VectorDictionaryDirectorySerializer.UpdateDirectory(this), StringComparison.OrdinalIgnoreCase) >= 0);

        // Local function that captures store. The archive and delete can-execute checks use it to
        // spot the open project.
        bool IsOpenedProjectPath(string path)
        {
            // A path accepted by MethodEventArgs.UpdateDirectory never counts as open.
            if (MethodEventArgs.UpdateDirectory(path))
            {
                return false;
            }

            IIdeaProject project = OutlineType.UpdateDirectory(store.GetState());
            ProjectLocationInfo projectLocationInfo = (project == null) ? null : NetworkEditor.UpdateDirectory(project);
            string openedPath = (projectLocationInfo == null) ? null : PackageDesigner.UpdateDirectory(projectLocationInfo);
            // With no open project, openedPath is null and the comparison gets null as its first
            // argument.
            return ConditionInfo.UpdateDirectory(openedPath, path);
        }
    }

    /// <summary>
    /// Lazy Select: each enumeration builds new ProjectRecord instances from the paths derived from
    /// the selected project. Nothing is cached.
    /// </summary>
    public IEnumerable AllProjectParts => FunctionEditor.UpdateDirectory(ViewToken.UpdateDirectory(Addin.UpdateDirectory(this))).Select(delegate (string path)
    {
        DirectoryInfo d = SolutionOptionsXmlFileInvoker.UpdateDirectory(path);
        ProjectRecord projectRecord = ReferenceInfoDirectorySerializer.UpdateDirectory();
        XmlFileListDirectorySerializer.UpdateDirectory(projectRecord, path);
        SymbolEventArgsDirectorySerializer.UpdateDirectory(projectRecord, ToolboxTypeDirectorySerializer.UpdateDirectory(d));
        ProcessQueueDirectorySerializer.UpdateDirectory(projectRecord, DiskSiteXmlFileInvoker.UpdateDirectory(d));
        return projectRecord;
    });

    /// <summary>
    /// Every read rescans the folder. For example, three folders where one fails to load give an
    /// array of two records, because the catch returns null and Where drops it.
    /// </summary>
    public IEnumerable<ProjectRecord> AllProjects
    {
        get
        {
            ProjectRecord[] array = ComponentSettings.UpdateDirectory(SelectionDesigner.UpdateDirectory(this)).Select(delegate (string dir)
            {
                try
                {
                    ProjectLocationInfo projectLocationInfo = DirectoryCollection.UpdateDirectory();
                    PageSerializer.UpdateDirectory(projectLocationInfo, dir, null);
                    ProjectInfo projectInfo = PaneStreamXmlFileInvoker.UpdateDirectory(projectLocationInfo);
                    ProjectRecord projectRecord = ReferenceInfoDirectorySerializer.UpdateDirectory();
                    XmlFileListDirectorySerializer.UpdateDirectory(projectRecord, dir);
                    DateTime value = MemoryLayoutDirectorySerializer.UpdateDirectory(projectInfo);
                    SymbolEventArgsDirectorySerializer.UpdateDirectory(projectRecord, ProcessEventArgsDirectorySerializer.UpdateDirectory(ref value));
                    ProjectRecord projectRecord2 = projectRecord;
                    value = QueueHelperDirectorySerializer.UpdateDirectory(projectInfo);
                    ProcessQueueDirectorySerializer.UpdateDirectory(projectRecord2, ProcessEventArgsDirectorySerializer.UpdateDirectory(ref value));
                    ActivityProviderDirectorySerializer.UpdateDirectory(projectRecord, CommandScope.UpdateDirectory(projectInfo));
                    return projectRecord;
                }
                catch
                {
                    return null;
                }
            }).Where((ProjectRecord i) => i != null).ToArray();
            // The record matching the selected project's path is kept if present. Otherwise the
            // one with the largest NodeInvoker.ExitAddin value is used, and an empty scan passes
            // null.
            ActionHelper.UpdateDirectory(this, (array.Length != 0) ? (Array.Find(array, delegate (ProjectRecord p)
            {
                ProjectRecord selected = Addin.UpdateDirectory(this);
                return ConditionInfo.UpdateDirectory(ViewToken.UpdateDirectory(p), (selected == null) ? null : ViewToken.ExitAddin(selected));
            }) ?? array.MaxBy((ProjectRecord p) => NodeInvoker.ExitAddin(p))) : null);
            // The old and new lists are compared, and only the differences are applied to
            // projects, so records that are still present are not re-added.
            IEnumerable<ComparisonDiff> diffs = CollectionComparisonHelper.Compare<ProjectRecord>(projects, array);
            CollectionComparisonHelper.ApplyDiffs<ProjectRecord>(projects, array, diffs);
            return projects;
        }
    }

    public DelegateCommand<ProjectRecord> ArchiveProjectCommand { get; }

    public ICommand BackstageCommand { get; }

    public DelegateCommand CloseBackstageCommand { get; }

    public DelegateCommand<ProjectRecord> DeleteProjectCommand { get; }

    /// <summary>
    /// The settable commands below have no assignment in this class. They stay null until assigned
    /// from outside.
    /// </summary>
    public ICommand EditCommand { get; set; }

    public ICommand ChangeCommand { get; set; }

    public ICommand CopyCommand { get; set; }

    public ICommand DeleteCommand { get; set; }

    public ICommand CleanCommand { get; set; }

    public ICommand ActionCommand { get; set; }

    public ICommand AddCommand { get; set; }

    public ICommand SaveCommand { get; set; }

    public BackstagePage DefaultPage
    {
        get
        {
            return defaultPage;
        }
        set
        {
            // The callback logs the page name, and SetProperty runs it as part of storing the new
            // value.
            SetProperty(ref defaultPage, value, delegate
            {
                DeviceResolverDirectorySerializer.UpdateDirectory(ideaLogger, value.ToString());
            }, Page.UpdateDirectory(22066));
        }
    }

    public bool IsProjectOpened
    {
        get
        {
            return isProjectOpened;
        }
        set
        {
            SetProperty(ref isProjectOpened, value, Page.UpdateDirectory(22089));
        }
    }

    public bool IsWizardDefault
    {
        get
        {
            return isWizardDefault;
        }
        set
        {
            SetProperty(ref isWizardDefault, value, Page.UpdateDirectory(22120));
        }
    }

    public string Message
    {
        get
        {
            return message;
        }
        set
        {
            // Stored without an equality check, so every assignment raises the notification.
            message = value;
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(22151));
        }
    }

    public ICommand OpenProjectCommand { get; }

    /// <summary>
    /// Read from MethodStack on every access rather than cached.
    /// </summary>
    public string ProjectsPath => ContextConverter.UpdateDirectory(MethodStack.UpdateDirectory());

    public ICommand RefreshProjectsCommand { get; }

    public string SearchText
    {
        get
        {
            return searchText;
        }
        set
        {
            // The view refresh runs after every assignment, so the filter is applied again with
            // the new text.
            SetProperty(ref searchText, value, Page.UpdateDirectory(22166));
            NetworkCollection.UpdateDirectory(projectsView);
        }
    }

    public ProjectRecord SelectedProject
    {
        get
        {
            return selectedProjectPath;
        }
        set
        {
            // After the value is stored, a notification is raised for a second property name.
            SetProperty(ref selectedProjectPath, value, Page.UpdateDirectory(22187));
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(22218));
        }
    }

    public SelectedViewEnum SelectedView
    {
        get
        {
            return selectedView;
        }
        set
        {
            // Order matters: the field is stored, the rules are dispatched to the store, and then
            // the same name is notified again.
            SetProperty(ref selectedView, value, Page.UpdateDirectory(22249));
            ApplyRulesForSelectedView(value);
            ViewManager.UpdateDirectory(this, Page.UpdateDirectory(22249));
        }
    }

    public ICommand SetProjectsPathCommand { get; }

    /// <summary>
    /// The sequence always starts from a step for selView and is always dispatched. Drawing and
    /// results steps are appended only when a setting was restored.
    /// </summary>
    private void ApplyRulesForSelectedView(SelectedViewEnum selView)
    {
        bool renderingModeChanged = false;
        bool resultsModeChanged = false;
        SMemberState state = ViewDictionary.UpdateDirectory(store);
        ActionSequence actionSequence = QueueType.UpdateDirectory(BookmarkService.UpdateDirectory(selView));
        DrawingSetup drawingSetup = ActivatorCollection.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
        ResultsDrawingSetup resultsDrawingSetup = ServerList.UpdateDirectory(DomainConverter.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
        if (selView == SelectedViewEnum.Design)
        {
            // Leaving mode 3 for Design brings back the remembered design mode. For example,
            // current mode 3 with design_LastRenderingMode 1 sets mode 1 and appends one drawing
            // step.
            if (PathProvider.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state))) == (RenderingMode)3)
            {
                ComponentQueue.UpdateDirectory(drawingSetup, design_LastRenderingMode);
                renderingModeChanged = true;
            }
        }
        else if (selView == SelectedViewEnum.CheckResults && PathProvider.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state))) != (RenderingMode)3)
        {
            // A remembered mode 3 is restored only if the ActivityAttribute check passes for the
            // current setup. In that case the remembered results type, concrete result type and
            // level are restored with it.
            if (check_LastRenderingMode == (RenderingMode)3)
            {
                SetupAnalysisType setupAnalysisType = SolutionFactory.UpdateDirectory(DomainConverter.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
                if (ActivityAttribute.UpdateDirectory(DirectoryTable.UpdateDirectory(ref setupAnalysisType), state))
                {
                    ComponentQueue.UpdateDirectory(drawingSetup, (RenderingMode)3);
                    renderingModeChanged = true;
                    ToolbarContext.UpdateDirectory(resultsDrawingSetup, check_LastResultsType);
                    // The concrete settings are edited in a local through ref calls. They reach
                    // resultsDrawingSetup only when FormScope writes them back.
                    ConcreteDrawingSettings drawConcreteSettings = PluginOptions.UpdateDirectory(resultsDrawingSetup);
                    NodeLoader.UpdateDirectory(ref drawConcreteSettings, check_LastConcreteChecktResultsType);
                    PageOptions.UpdateDirectory(ref drawConcreteSettings, check_LastResultsLevel);
                    FormScope.UpdateDirectory(resultsDrawingSetup, drawConcreteSettings);
                    resultsModeChanged = true;
                }
            }
            else
            {
                // Any other remembered check mode is restored without touching the results
                // settings.
                ComponentQueue.UpdateDirectory(drawingSetup, check_LastRenderingMode);
                renderingModeChanged = true;
            }
        }

        if (renderingModeChanged)
        {
            DriveManager.UpdateDirectory(actionSequence, StoreInfo.UpdateDirectory(drawingSetup));
        }

        if (resultsModeChanged)
        {
            DriveManager.UpdateDirectory(actionSequence, RegistryDesigner.UpdateDirectory(resultsDrawingSetup));
        }

        ReferenceProvider.UpdateDirectory(store, actionSequence);
    }

    private void InitializeSettings()
    {
        // A default folder is built from the Personal special folder and stored only when the
        // current projects folder fails the same ViewConverter test used in the folder-dialog
        // callback.
        if (ViewConverter.UpdateDirectory(SelectionDesigner.UpdateDirectory(this)))
        {
            BitmapQueue.UpdateDirectory(MethodStack.UpdateDirectory(), NodeSerializer.UpdateDirectory(ActivatorHelper.UpdateDirectory(Environment.SpecialFolder.Personal), Page.UpdateDirectory(22274)));
        }
    }

    private void OnBackstage(string obj)
    {
        // Only one specific parameter value triggers the call. Any other value is ignored.
        if (ConditionInfo.UpdateDirectory(obj, Page.UpdateDirectory(22315)))
        {
            Dialog.UpdateDirectory();
        }
    }

    private void OnStateChanged(SMemberState state)
    {
        // Written straight to the field, bypassing the setter, so reading the state never re-runs
        // ApplyRulesForSelectedView.
        selectedView = ConditionInvoker.UpdateDirectory(DatabaseSite.UpdateDirectory(state));
        if (selectedView == SelectedViewEnum.Design)
        {
            design_LastRenderingMode = PathProvider.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            if (check_LastRenderingMode != (RenderingMode)3)
            {
                check_LastRenderingMode = PathProvider.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            }
        }
        else if (selectedView == SelectedViewEnum.CheckResults)
        {
            check_LastRenderingMode = PathProvider.UpdateDirectory(DialogLayout.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            check_LastResultsType = ClientDesigner.UpdateDirectory(DomainConverter.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            ConcreteDrawingSettings drawConcreteSettings = PluginOptions.UpdateDirectory(DomainConverter.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            // The settings are read again before the second accessor, so each accessor gets its
            // own fresh copy from the state.
            check_LastConcreteChecktResultsType = AssemblyStack.UpdateDirectory(ref drawConcreteSettings);
            drawConcreteSettings = PluginOptions.UpdateDirectory(DomainConverter.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
            check_LastResultsLevel = AddinOptions.UpdateDirectory(ref drawConcreteSettings);
        }

        // Runs after the fields are recorded, for every view.
        FileList.UpdateDirectory(this);
    }
}
