/*
 * Backs the ribbon backstage of a WPF app. It lists the project folders under a projects
 * directory, filters them by name, and creates, opens, archives or deletes projects. State comes
 * in through Rx subscriptions on the Redux store, which copy the busy flag, BIM connection and
 * design code and choose the default backstage page. Work goes out either as actions dispatched to
 * the store, built by the project service, or as direct file-system calls. Prism events link it to
 * other views: a projects-directory change refreshes the list, and a set-project-name event fills
 * in the message, origin and design code.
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
using System.Windows.Data;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using GALVENO;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using SyneLin.WsBase.PlugIn.Framework;
using Redux;
using PrideZa.Diagnostics;
using PrideZa.Events;
using PrideZa.Plugin;
using PrideZa.Store.Reducers;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using CountryCode = GALVENO.CountryCode;

namespace PrideZa.ViewModels;

/// <summary>
/// Each read of AllProjects rescans the disk and diffs the bound collection, so reading that
/// property has side effects on both the list and the selection.
/// </summary>
internal sealed class RibbonViewModel : ReduxViewModelBase<State>
{
    /// <summary>
    /// Exposed as a static non-generic IEnumerable so a binding can read it directly; each of the
    /// eight pairs has a null Value, so only the Key carries data.
    /// </summary>
    public static IEnumerable DesignCodes { get; } = new KeyValuePair<CountryCode, string>[]
    {
        new KeyValuePair<CountryCode, string>(CountryCode.EUR, null),
        new KeyValuePair<CountryCode, string>(CountryCode.CHN, null),
        new KeyValuePair<CountryCode, string>(CountryCode.CZE, null),
        new KeyValuePair<CountryCode, string>(CountryCode.DNK, null),
        new KeyValuePair<CountryCode, string>(CountryCode.FIN, null),
        new KeyValuePair<CountryCode, string>(CountryCode.GER, null),
        new KeyValuePair<CountryCode, string>(CountryCode.AUS, null),
        new KeyValuePair<CountryCode, string>(CountryCode.HKG, null)
    };
    /// <summary>
    /// The single collection the list binds to. AllProjects updates it in place from a diff rather
    /// than replacing it, so projectsView and its filter stay attached to the same instance.
    /// </summary>
    private readonly ObservableCollection<ProjectRecord> projects = new ObservableCollection<ProjectRecord>();
    /// <summary>
    /// Default view over projects, assigned at the end of the constructor; the SearchText setter
    /// calls Refresh on it, so it has to exist before SearchText is first set.
    /// </summary>
    private readonly ICollectionView projectsView;

    private bool busy;
    private BackstagePage defaultPage;
    private CountryCode designCode;
    private bool isBimConnected;
    private bool isNewEnabled;
    private string message;
    private string newProjectName;
    private OriginType projectOrigin;
    private string projectsPath;
    private string searchText;
    /// <summary>
    /// Backing field of SelectedProject; it holds the whole record, not only its folder.
    /// </summary>
    private ProjectRecord selectedProjectPath;
    /// <summary>
    /// This field and sourceAppName are filled from the BIM host only inside CreateProjectCommand
    /// and only when a host service is present; otherwise they keep their earlier values, which
    /// start as defaults.
    /// </summary>
    private SourceAppType sourceApp;
    private string sourceAppName;
    private IIdeaLogger ideaLogger;

    public RibbonViewModel(
        IStore<State> store,
        IEventAggregator eventAggregator,
        IProjectService projectService,
        IApplicationCommands applicationCommands,
        IDialogService dialogService,
        IFileFolderDialogService fileFolderDialogService,
        IBIMPluginClient<IApplicationBIM> automationHosting)
        : base(store, dialogService)
    {
        // Registered first because every command lambda below logs through it.
        ideaLogger = LogManager.Register(typeof(RibbonViewModel));
        // Runs before the subscriptions so that ProjectsPath already has a value when the project
        // subscription reads AllProjects.
        this.InitializeSettings();

        // A null or empty path never counts as open, so the can-execute predicates below return
        // true when the parameter is null. The match is exact and case-sensitive, so "C:\P\Bridge"
        // and "C:\P\Bridge\" are treated as different projects.
        bool IsOpenProject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // When no project is open the left side is null, and no non-empty path equals null, so
            // nothing counts as open.
            return string.Equals(store.GetState().Project?.GetProjectLocationInfo()?.Path, path);
        }

        // Anonymous types compare by the values of their members, so only a real change in IsBusy
        // passes through to the property.
        var busySubscription = store.DistinctUntilChanged(s => new { s.IsBusy })
                                    .Subscribe(s => this.IsBusy = s.IsBusy);
        // Fires when the project changes, by the Equals of its type, or when the BIM connection
        // flag flips; the handler updates every setting that depends on the open project.
        var projectSubscription = store.DistinctUntilChanged(s => new { s.Project, s.IsBimConnected })
           .Subscribe(s =>
           {
               // These commands can only execute when the open project allows it, and they do not
               // observe the store, so their can-execute is re-queried here. The null checks are
               // needed because the commands are assigned after this subscription is created.
               this.ArchiveProjectCommand?.RaiseCanExecuteChanged();
               this.CloseBackstageCommand?.RaiseCanExecuteChanged();
               this.DeleteProjectCommand?.RaiseCanExecuteChanged();

               // New is only blocked when a BIM host is connected and a project is already open;
               // connected with no project, or not connected, leaves it enabled.
               this.IsNewEnabled = !s.IsBimConnected || s.Project == null;
               this.IsBimConnected = s.IsBimConnected;

               // The design code is copied only when the open project has project info; with no
               // project the last value stays.
               var ds = s.Project?.GetProjectInfo();
               if (ds != null)
               {
                   this.DesignCode = s.Project.GetProjectInfo().DesignCode;
               }

               // Reading AllProjects here rescans the folder and may change SelectedProject. With
               // no open project and an empty folder the page is Create; otherwise it is Info.
               this.DefaultPage = s.Project == null && !this.AllProjects.Any()
                                      ? BackstagePage.Create
                                      : BackstagePage.Info;

               // When a BIM host is connected and a project is open, Save overrides the page
               // chosen above.
               if (this.IsBimConnected)
               {
                   if (s.Project != null)
                   {
                        this.DefaultPage = BackstagePage.Save;
                   }
               }
           });

        // Asks for a zip path and zips the whole project folder there. The outer catch covers
        // errors from showing the dialog; the inner one covers the zip step inside the callback.
        // The suggested name is the folder's last segment, so C:\Projects\Bridge suggests Bridge.
        this.ArchiveProjectCommand = new DelegateCommand<ProjectRecord>(r =>
                                  {
                                      try
                                      {
                                          fileFolderDialogService?.ShowSaveFileDialog(FileFolderDialogHelper.ZipFilter, string.Empty, Path.GetFileName(r.FileName), archivePath =>
                                          {
                                              this.ideaLogger.Debug("Calling " + nameof(ArchiveProjectCommand));
                                              try
                                              {
                                                  // An empty path means the dialog was cancelled, so
                                                  // nothing is written and no message is shown.
                                                  if (!string.IsNullOrEmpty(archivePath))
                                                  {
                                                      // Any failure here is caught below and only logged;
                                                      // the user sees no message in that case.
                                                      System.IO.Compression.ZipFile.CreateFromDirectory(r.FileName, archivePath);
                                                      this.ShowMessage(string.Format(Localization.Texts.Strings.RibbonViewModel_ArchiveProject_Archive_saved__0__, archivePath));
                                                  }
                                              }
                                              catch (Exception exc)
                                              {
                                                  this.ideaLogger.Exception(exc, "Exception at calling " + nameof(ArchiveProjectCommand));
                                              }
                                          });
                                      }
                                      catch (Exception e)
                                      {
                                          this.ideaLogger.Exception(e, "Exception at calling " + nameof(ArchiveProjectCommand));
                                      }
                                  },
                                  r => !IsOpenProject(r?.FileName))
                                 .ObservesProperty(() => this.SelectedProject);
        this.BackstageCommand = new DelegateCommand<string>(this.OnBackstage);
        // Enabled only while a project is open; the project subscription re-queries it whenever
        // that changes.
        this.CloseBackstageCommand = new DelegateCommand(() => eventAggregator.GetEvent<CloseBackstageEvent>().Publish(), () => store.GetState().Project != null);
        // The steps run in a fixed order: validate the name, reject an existing folder, let the
        // user save or close the current project, then dispatch. Both checks come before the close
        // prompt, so the user is never asked to save for a creation that would be refused.
        this.CreateProjectCommand = new DelegateCommand(() =>
                                  {
                                      this.ideaLogger.Debug("Calling " + nameof(CreateProjectCommand));
                                      try
                                      {
                                          if (!ProjectNameValidator.IsValid(this.NewProjectName))
                                          {
                                              this.ShowWarning(GetProjectNameValidationWarning(this.NewProjectName), null);
                                              return;
                                          }

                                          // For example, ProjectsPath C:\Docs\Projects and name
                                          // Bridge give C:\Docs\Projects\Bridge; if that folder
                                          // already exists a warning is shown and nothing is
                                          // dispatched.
                                          var path = Path.Combine(this.ProjectsPath, this.NewProjectName);
                                          if (Directory.Exists(path))
                                          {
                                              this.ShowWarning(string.Format(Localization.Texts.Strings.RibbonViewModel_CreateProject_Project__0__already_exists, this.NewProjectName), null);
                                              return;
                                          }

                                          var state = store.GetState();
                                          // A false result from CanClose stops the command, so the
                                          // open project and the store are left untouched.
                                          if (state.Project != null && !ProjectCloseHelper.CanClose(applicationCommands.SaveCommand, applicationCommands.SaveAsCommand, dialogService))
                                          {
                                              return;
                                          }

                                          // Forces a full garbage collection before the new
                                          // project is loaded.
                                          GC.Collect();

                                          var bimApplication = automationHosting?.Service;
                                          if (bimApplication != null)
                                          {
                                              // The source application is classed as Cad when the
                                              // host reports IsCAD and as Fea otherwise.
                                              this.sourceApp = automationHosting.Service.IsCAD() ? SourceAppType.Cad : SourceAppType.Fea;
                                              this.sourceAppName = automationHosting.Service.GetApplicationName();
                                          }

                                          if (state.Project != null)
                                          {
                                              // Close and create go out as one sequenced action,
                                              // so the open project is closed before the new one
                                              // is created. The design code comes from the field
                                              // behind DesignCode.
                                              store.Dispatch(ActionCreator.Sequence(ActionCreator.Project.Close(),
                                                                                    projectService.CreateProject(path,
                                                                                                                 this.designCode,
                                                                                                                 this.ProjectOrigin,
                                                                                                                 this.sourceApp,
                                                                                                                 this.sourceAppName)));
                                          }
                                          else
                                          {
                                              store.Dispatch(projectService.CreateProject(path,
                                                                                          this.designCode,
                                                                                          this.ProjectOrigin,
                                                                                          this.sourceApp,
                                                                                          this.sourceAppName));
                                          }

                                          // The backstage is closed right after dispatching, on
                                          // both the create-only and the close-then-create path.
                                          eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
                                      }
                                      catch (Exception e)
                                      {
                                          this.ideaLogger.Exception(e, "Exception at calling " + nameof(CreateProjectCommand));
                                      }
                                  });

        // Deletes a project folder after confirmation. The open project is refused with an alert,
        // and deletion errors are swallowed before the list is refreshed.
        this.DeleteProjectCommand = new DelegateCommand<ProjectRecord>(r =>
                                  {
                                      this.ideaLogger.Debug("Calling " + nameof(DeleteProjectCommand));
                                      try
                                      {
                                          var openPath = store.GetState()?.Project?.GetProjectLocationInfo()?.Path;
                                          // Repeats the open-project check because Execute can be
                                          // called with a record directly, without going through
                                          // CanExecute.
                                          if (string.Equals(openPath, r.FileName))
                                          {
                                              dialogService.Alert(Localization.Texts.Strings.RibbonViewModel_DeleteProject_Project_is_open, null, null);
                                          }
                                          else
                                          {
                                              dialogService.Confirm(string.Format(Localization.Texts.Strings.RibbonViewModel_DeleteProject_Do_you_want_to_delete__0__, r.FileName), null, MessageBoxButton.YesNo, result =>
                                              {
                                                  if (result.Result == ButtonResult.Yes)
                                                  {
                                                      try
                                                      {
                                                          // Any exception from the deletion is discarded; the
                                                          // refresh below still runs, so the list shows
                                                          // whatever remains on disk.
                                                          ProjectRepository.DeleteProject(r.FileName);
                                                      }
                                                      catch
                                                      {
                                                      }

                                                      // Re-reads the folder so that a deleted project
                                                      // drops out of the list and the selection moves to
                                                      // another record.
                                                      this.RefreshProjectsCommand.Execute(null);
                                                  }
                                              });
                                          }
                                      }
                                      catch (Exception e)
                                      {
                                          this.ideaLogger.Exception(e, "Exception at calling " + nameof(DeleteProjectCommand));
                                      }
                                  },
                                  r => !IsOpenProject(r?.FileName))
                                 .ObservesProperty(() => this.SelectedProject);
        // Opens the selected project with the same prompt, collection and close-then-open sequence
        // as CreateProjectCommand, but without any name or folder checks.
        this.OpenProjectCommand = new DelegateCommand<ProjectRecord>(r =>
                                  {
                                      // The state snapshot is taken before the close prompt, and
                                      // both the prompt decision and the sequence choice below use
                                      // it.
                                      var s = store.GetState();
                                      this.ideaLogger.Debug("Calling " + nameof(OpenProjectCommand));
                                      try
                                      {
                                          if (s.Project != null && !ProjectCloseHelper.CanClose(applicationCommands.SaveCommand, applicationCommands.SaveAsCommand, dialogService))
                                          {
                                              return;
                                          }

                                          GC.Collect();

                                          if (s.Project != null)
                                          {
                                              store.Dispatch(ActionCreator.Sequence(ActionCreator.Project.Close(), projectService.OpenProject(r.FileName)));
                                          }
                                          else
                                          {
                                              store.Dispatch(projectService.OpenProject(r.FileName));
                                          }

                                          eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
                                      }
                                      catch (Exception e)
                                      {
                                          this.ideaLogger.Exception(e, "Exception at calling " + nameof(OpenProjectCommand));
                                      }
                                  });
        // Raising AllProjects makes bindings call its getter again, which rescans the disk, diffs
        // the collection and may replace the selection. SelectedProject is raised afterwards so
        // that bindings read the value the getter settled on.
        this.RefreshProjectsCommand = new DelegateCommand(() =>
                                  {
                                      this.ideaLogger.Debug("Calling " + nameof(RefreshProjectsCommand));
                                      try
                                      {
                                          this.RaisePropertyChanged(nameof(AllProjects));
                                          this.RaisePropertyChanged(nameof(SelectedProject));
                                      }
                                      catch (Exception e)
                                      {
                                          this.ideaLogger.Exception(e, "Exception at calling " + nameof(RefreshProjectsCommand));
                                      }
                                  });
        // Opens a folder picker starting at the current projects path; the second argument comes
        // from AppDataHelper. The chosen folder is stored in the settings and saved, and the event
        // published here makes this class refresh its list.
        this.SetProjectsPathCommand = new DelegateCommand(() =>
                                  {
                                      fileFolderDialogService?.ShowPickFolderDialog(this.ProjectsPath, AppDataHelper.GetRoamingProjectsPath(), dir =>
                                      {
                                          this.ideaLogger.Debug("Calling " + nameof(SetProjectsPathCommand));
                                          try
                                          {
                                              // A cancelled or blank choice leaves the settings
                                              // unchanged.
                                              if (!string.IsNullOrWhiteSpace(dir))
                                              {
                                                  // Normalises the choice to an absolute path; a
                                                  // relative "Projects" would resolve against the
                                                  // current working directory.
                                                  dir = Path.GetFullPath(dir);
                                                  // The new value only shows through ProjectsPath
                                                  // while the projectsPath field is null, because the
                                                  // getter prefers that field.
                                                  AppSettingsManager.Settings.ProjectsPath = dir;
                                                  AppSettingsManager.Settings.Save();
                                                  eventAggregator.GetEvent<ProjectsDirChangedEvent>().Publish();
                                              }
                                          }
                                          catch (Exception e)
                                          {
                                              this.ideaLogger.Exception(e, "Exception at calling " + nameof(SetProjectsPathCommand));
                                          }
                                      });
                                  });

        // Handled on the UI thread because the refresh changes the bound ObservableCollection and
        // raises property changes. ProjectsPath is raised so that a displayed path picks up the
        // new settings value.
        var projectsChangedSubscription = eventAggregator.GetEvent<ProjectsDirChangedEvent>()
                                                         .Subscribe(() =>
                                                                    {
                                                                        this.RefreshProjectsCommand.Execute(null);
                                                                        this.RaisePropertyChanged(nameof(ProjectsPath));
                                                                    },
                                                                    ThreadOption.UIThread);
        // Also handled on the UI thread. It copies message, origin and design code from the event,
        // and CreateProjectCommand later uses the origin and design code for the next new project.
        var setProjectNameSubscription = eventAggregator.GetEvent<SetProjectNameEvent>()
                                                        .Subscribe(e =>
                                                                   {
                                                                       this.Message = e.Message;
                                                                       this.ProjectOrigin = e.Origin;
                                                                       this.DesignCode = e.DesignCode;
                                                                   },
                                                                   ThreadOption.UIThread);

        this.projectsView = CollectionViewSource.GetDefaultView(this.projects);
        // Matching is a case-insensitive substring test on the folder's last segment, and an empty
        // or null search shows every project; for example, "bri" matches C:\P\Bridge.
        this.projectsView.Filter = p => string.IsNullOrEmpty(this.SearchText) ||
                                        Path.GetFileName((p as ProjectRecord).FileName).IndexOf(this.SearchText, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Enumeration is deferred, so the disk is read each time a binding iterates the result, not
    /// when the property is read. Each subfolder of the selected project becomes one record; with
    /// no selection the result is empty.
    /// </summary>
    public IEnumerable AllProjectParts => this.SelectedProject == null ? Enumerable.Empty<ProjectRecord>() : Directory.EnumerateDirectories(this.SelectedProject.FileName)
                                              .Select(path =>
                                                      {
                                                          var di = new DirectoryInfo(path);
                                                          var p = new ProjectRecord();
                                                          p.FileName = path;
                                                          p.Created = di.GetFileInfo();
                                                          p.Modified = di.GetDirInfo();
                                                          return p;
                                                      });

    /// <summary>
    /// Builds one record per readable subfolder of ProjectsPath and syncs the bound collection from
    /// them. It always returns the same collection instance and sets SelectedProject as a side
    /// effect, so each read costs a full disk scan.
    /// </summary>
    public IEnumerable<ProjectRecord> AllProjects
    {
        get
        {
            var array = this.ProjectsPath.GetSubdirectories()
                                     .Select(dir =>
                                             {
                                                 try
                                                 {
                                                     var location = new ProjectLocationInfo();
                                                     location.Init(dir, null);
                                                     var info = location.GetProjectInfo();

                                                     var p = new ProjectRecord();
                                                     p.FileName = dir;

                                                     // The dates are turned into text with
                                                     // DateTime.ToString, so their format follows the
                                                     // current culture.
                                                     var date = info.CreationDate;
                                                     p.Created = date.ToString();
                                                     date = info.LastModificationDate;
                                                     p.Modified = date.ToString();
                                                     p.Description = info.Description;
                                                     return p;
                                                 }
                                                 catch
                                                 {
                                                     // A folder whose project info cannot be read is
                                                     // skipped instead of stopping the scan.
                                                     return null;
                                                 }
                                             })
                                     .Where(i => i != null)
                                     .ToArray();

            // Keeps the previously selected project when its folder still exists, matching by full
            // path; otherwise falls back to the most recently modified project. An empty folder
            // clears the selection, and AllProjectParts is then empty.
            this.SelectedProject = array.Length == 0
                                       ? null
                                       : (Array.Find(array, p => string.Equals(p.FileName, this.SelectedProject?.FileName)) ??
                                          array.MaxBy(p => p.LastModificationDate));

            // The selection is settled before the collection is synced, so SelectedProject may
            // already point to a record that is not yet in projects.
            var diff = CollectionComparisonHelper.Compare(this.projects, array);
            CollectionComparisonHelper.ApplyDiffs(this.projects, array, diff);

            return this.projects;
        }
    }

    public DelegateCommand<ProjectRecord> ArchiveProjectCommand { get; }

    public ICommand BackstageCommand { get; }

    public DelegateCommand CloseBackstageCommand { get; }

    public DelegateCommand CreateProjectCommand { get; }

    public BackstagePage DefaultPage
    {
        get => this.defaultPage;
        // SetProperty only runs the callback when the value really changes, so each page switch is
        // logged once.
        set => this.SetProperty(ref this.defaultPage, value, () =>
                                                             {
                                                                 this.ideaLogger.Debug(value.ToString());
                                                             });
    }

    public DelegateCommand<ProjectRecord> DeleteProjectCommand { get; }

    public CountryCode DesignCode
    {
        get => this.designCode;
        // CreateProjectCommand reads the field behind this property, so a value set here or by the
        // set-project-name event is used for the next project.
        set => this.SetProperty(ref this.designCode, value);
    }

    public bool IsBimConnected
    {
        get => this.isBimConnected;
        set => this.SetProperty(ref this.isBimConnected, value);
    }

    public bool IsBusy
    {
        get => this.busy;
        set => this.SetProperty(ref this.busy, value);
    }

    public bool IsNewEnabled
    {
        get => this.isNewEnabled;
        set => this.SetProperty(ref this.isNewEnabled, value);
    }

    public string Message
    {
        get => this.message;
        // Unlike the other setters, this one raises the change even when the value is unchanged.
        set
        {
            this.message = value;
            this.RaisePropertyChanged(nameof(Message));
        }
    }

    public string NewProjectName
    {
        get => this.newProjectName;
        set => this.SetProperty(ref this.newProjectName, value);
    }

    public ICommand OpenProjectCommand { get; }

    public OriginType ProjectOrigin
    {
        get => this.projectOrigin;
        set => this.SetProperty(ref this.projectOrigin, value);
    }

    public string ProjectsPath
    {
        // The field takes precedence; while it is null each read goes to the settings, so changes
        // made there, such as by SetProjectsPathCommand, show up at once.
        get => this.projectsPath ?? AppSettingsManager.Settings.ProjectsPath;
        set => this.SetProperty(ref this.projectsPath, value);
    }

    public ICommand RefreshProjectsCommand { get; }

    public string SearchText
    {
        get => this.searchText;
        // Refreshes the view on every set, even an unchanged one, which reruns the filter over
        // every project.
        set
        {
            this.SetProperty(ref this.searchText, value);
            this.projectsView.Refresh();
        }
    }

    public ProjectRecord SelectedProject
    {
        get => this.selectedProjectPath;
        // AllProjectParts is raised on every set, including an unchanged one, so the parts list
        // re-reads the disk each time.
        set
        {
            this.SetProperty(ref this.selectedProjectPath, value);
            this.RaisePropertyChanged(nameof(AllProjectParts));
        }
    }

    public ICommand SetProjectsPathCommand { get; }

    /// <summary>
    /// A null, empty or whitespace name gets the empty-name text; any other rejected name is put
    /// into the formatted invalid-name text.
    /// </summary>
    private static string GetProjectNameValidationWarning(string path)
    {
        return !string.IsNullOrWhiteSpace(path)
            ? string.Format(Localization.Texts.Strings.FileExplorerViewModel_ProjectNameValidation_InvalidOperationException, path)
            : Localization.Texts.Strings.FileExplorerViewModel_ProjectNameValidation_EmptyName;
    }

    /// <summary>
    /// Fills in a default projects path only when ProjectsPath is blank; it neither creates the
    /// folder nor saves the settings.
    /// </summary>
    private void InitializeSettings()
    {
        if (string.IsNullOrWhiteSpace(this.ProjectsPath))
        {
            // SpecialFolder.Personal is the user's Documents folder on Windows, so the default is
            // Documents followed by the localized folder name.
            AppSettingsManager.Settings.ProjectsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Localization.Texts.Strings.RibbonViewModel_InitializeSettings_NSteel_Projects);
        }
    }

    /// <summary>
    /// Only the exact, case-sensitive parameter "new" has an effect, and it makes sure a projects
    /// path exists before a project is created; any other parameter does nothing.
    /// </summary>
    private void OnBackstage(string obj)
    {
        if (string.Equals(obj, "new"))
        {
            this.InitializeSettings();
        }
    }
}
