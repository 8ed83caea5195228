/*
 * Drives the main window's project workflow: it starts a new project by loading a module's service
 * through reflection, imports a file by picking a command from its extension, saves under a chosen
 * path and closes the project. The shared state (the busy flag, the current service input and the
 * hosted view) feeds every Can property, so each change is followed by change notices that make
 * bound commands ask again. An import runs as a task whose continuation, OnCommandFinished, clears
 * the busy flag and adopts the project the command returns. Save-as relies on a fixed order of
 * UninitProject, setting workingDir and then InitWorkingDir. The recent file list is loaded in the
 * constructor and saved after each addition.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Security.Principal;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using Prism.Events;
using Prism.Regions;
using Microsoft.Win32;

using Unity;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.UI.Common;
using GALVENO.UI.Common.AppInfo;
using PrideZa.Diagnostics;
using GALVENO.Services.Utils;
using GALVENO.StartupApp.Version;
using Singletons;

namespace GALVENO.StartupApp
{
	public partial class MainViewController : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// Setting the name rebuilds AppTitle and raises notices for the two save commands, whose
		/// state is shown beside the name.
		/// </summary>
		public string ProjectName
		{
			get { return this.projectName; }
			set
			{
				this.projectName = value;
				// An empty name, as CloseProject sets, leaves only the separator as title;
				// otherwise it is program title, separator and name, so with a program title of
				// "App" and the name "Bridge" the title is "App - Bridge".
				if(this.projectName == string.Empty)
					this.AppTitle = ProjectNamePlaceHolder;
				else
					this.AppTitle = string.Concat(AppInfo.AppTitle, ProjectNamePlaceHolder, this.projectName);
				NotifyOfPropertyChange("CanSaveProjectProject");
				NotifyOfPropertyChange("CanSaveProjectAsProject");
			}
		}
 
		/// <summary>
		/// Holds the view that ExecuteService created; CanEditPreferences depends on it being
		/// non-null, hence the notice.
		/// </summary>
		public DependencyObject HostedModelerView
		{
			get { return hostedModelerView; }
			set
			{
				hostedModelerView = value;
				NotifyOfPropertyChange("CanEditPreferences");
			}
		}

		public string AppTitle
		{
			get { return this.appTitle; }
			set
			{
				this.appTitle = value;
				// The main window's title is bound to it: without the notice it kept the first title.
				NotifyOfPropertyChange("AppTitle");
			}
		}

		#region ICommandsHandler
		/// <summary>
		/// The setter raises no notice of its own; the code that sets it raises the command notices
		/// afterwards, either directly or through ExecuteService or CloseProject.
		/// </summary>
		public GALVENO.Services.Common.IServiceInputParam CurrentServiceParam
		{
			get { return serviceInputParam; }
			set { serviceInputParam = value; }
		}

		public string CurrentStatus
		{
			get { return this.currentStatus; }
			set
			{
				this.currentStatus = value;
				NotifyOfPropertyChange("CurrentStatus");
			}
		}

		/// <summary>
		/// New and Open are allowed only while no command runs and no project is open; save-as
		/// needs an open project, and plain save also needs a path.
		/// </summary>
		public bool CanNewProject
		{
			get { return !this.isBusy && this.CurrentServiceParam == null; }
		}

		public bool CanOpenProject
		{
			get { return !this.isBusy && this.CurrentServiceParam == null; }
		}

		public bool CanSaveProjectProject
		{
			get 
			{
				if(this.isBusy || this.CurrentServiceParam == null)
				  return false;
				// ProjectPathName stays null until a save-as goes through InitWorkingDir, so plain
				// save remains disabled for a project that was never saved.
				return !string.IsNullOrEmpty(this.ProjectPathName);
			}

		}
		public bool CanSaveProjectAsProject
		{
			get { return !this.isBusy && this.CurrentServiceParam != null; }
		}

		public string GetWorkingDir()
		{
			return workingDir;
		}

		/// <summary>
		/// Falls back to the localized untitled name when there is no input, or its name is null or
		/// empty.
		/// </summary>
		public string GetProjectName()
		{
		   if (this.serviceInputParam != null && this.serviceInputParam.Name != null && !string.Equals(this.serviceInputParam.Name, string.Empty))
					return this.serviceInputParam.Name;
			return Properties.Resources.Untitled;  
		}

		/// <summary>
		/// Null is ignored. Otherwise the parameter's text picks the module and a fixed service
		/// class within it, so "Core" gives the type "Core.Services.Service1". Any other value
		/// throws NotSupportedException before any folder is touched.
		/// </summary>
		public void NewProject(object param)
		{
			if(param == null)
				return;
			
			string serviceModuleId;
			string serviceId;
			if(param.ToString().Equals(CoreModuleId))
			{
				serviceModuleId = CoreModuleId;
				serviceId = CoreModuleId + ".Services.Service1";
			}
			else
			  if(param.ToString().Equals(MainApplicationId))
				{
				 serviceModuleId = MainApplicationId;
				 serviceId = MainApplicationId + ".Services.Service2";
				}
			else 
				throw new NotSupportedException();

			GALVENO.Services.Common.ServiceInputData serviceInput = new GALVENO.Services.Common.ServiceInputData();
			string tmpProjectName = Properties.Resources.Untitled;
			// The input's name is the working directory joined with the untitled name.
			serviceInput.Name = Path.Combine(this.GetWorkingDir(), tmpProjectName);
			try
			{
				// A folder left from an earlier untitled project is deleted with its content, so
				// the service starts in an empty working folder.
				if(Directory.Exists(serviceInput.WorkingDir))
					Directory.Delete(serviceInput.WorkingDir, true);
				Directory.CreateDirectory(serviceInput.WorkingDir);
				
				// This is set before ExecuteService, so the Can properties already see an open
				// project when ExecuteService raises its notices.
				this.CurrentServiceParam = serviceInput;

				this.ExecuteService(serviceModuleId, serviceId, this.CurrentServiceParam);
			}
			catch(Exception ex)
			{
				this.logger.AddError("OnCmdNewProject", ex);
				// On failure the partly built project is undone: the log proxy and the input and
				// output data are disposed, the working-data input is saved, the folder is removed
				// and the parameter is cleared, so New and Open are enabled again.
				if(this.CurrentServiceParam != null)
				{
					if(this.CurrentServiceParam.GetLogProxy() != null)	
						this.CurrentServiceParam.GetLogProxy().Dispose();		
					if(this.CurrentServiceParam.GetInputData() != null)
						this.CurrentServiceParam.GetInputData().Dispose();
					if(this.CurrentServiceParam.GetOutputData() != null)
						this.CurrentServiceParam.GetOutputData().Dispose();					
					if(this.CurrentServiceParam.GetInputDataWD() != null)
						this.CurrentServiceParam.GetInputDataWD().SaveInputData();
					if(Directory.Exists(serviceInput.WorkingDir))
						Directory.Delete(serviceInput.WorkingDir, true);
					this.CurrentServiceParam = null;
				}
			   
				MessageBox.Show(GALVENO.ServicesCommon.Properties.Resources.ServicesCommon_ServiceStarExternal, Properties.Resources.MessageBoxErrorCaption, MessageBoxButton.OK);
				NotifyAllCommandsStatusChanged();
			}
		}

		/// <summary>
		/// Picks an import command from the file's extension, but only when that command's Can
		/// check allows. string.Equals compares ordinally, so the extensions must match exactly,
		/// including case. An unknown extension or a refused check returns without any effect.
		/// </summary>
		public void ImportProject(string projectPathName)
		{
			ICommandHandler	importerDLL = null;
			string tmpName = Path.GetFileName(projectPathName);
			if(!string.IsNullOrEmpty(tmpName))
			{
				string ext = Path.GetExtension(tmpName);
				if(string.Equals(ext,".ei_model"))
				{
					if (CanRunDataSync(null))
					{
						importerDLL = new ImportMembersCommand(this, projectPathName);
					}
				}
				else if(string.Equals(ext,".xml"))
				{
					if (CanRunMaterialUpdate(null))
					{
						importerDLL = new ImportXmlCommand(this, projectPathName, Choice.First);
					}
				}
				else if (string.Equals(ext, ".xml"))
				{
					if (CanRunPriceUpdate(null))
					{
						importerDLL = new ImportXmlCommand(this, projectPathName, Choice.Second);
					}
				}
				else if(ext.Length >= 3 && string.Equals(ext.Substring(0, 3), "!IA"))
				{
					if (CanRunReport(null))
					{
						importerDLL = new FrameworkCheckCommand(this, projectPathName);
					}
				}
				else if (string.Equals(ext, ".prj"))
				{
					if (CanExportItems(null))
					{
						string outMsg = "Model imported by PrideZa Member";
						importerDLL = new EpwImportTask(this, outMsg, projectPathName);
					}
				}
				else if (string.Equals(ext, ".t3xml"))
				{
					if (CanRunCalculation(null))
					{
						importerDLL = new ImportTricalcIntoTecMod(this, projectPathName);
					}
				}
				else if (string.Equals(ext, ".ast"))
				{
					if (CanShowPlugInManager(null))
					{
						importerDLL = new ValidateModelCommand(this, projectPathName);
					}
				}
				else if (string.Equals(ext, ".s3d"))
				{
					if (CanShowModuleManager(null))
					{
						string outMsg = "Model imported by PrideZa";
						importerDLL = new CSImporter(this, outMsg, projectPathName);
					}
				}
				else if (string.Equals(ext, ".s5x") && CanShowSettingsDialog(null))
				{
					importerDLL = new StructModelCommand(this, projectPathName);
				}
			}
			if(importerDLL == null)
				return;
			// The controller is marked busy before the task starts, so New, Open and both save
			// commands are off until OnImportCompleted runs. The task is not awaited; its
			// continuation does all the completion work. Each command chosen above must derive
			// from CommandBase<CommandResult> for this cast to succeed.
			InitImportCommand(importerDLL);
			Task task = (importerDLL as CommandBase<CommandResult>).ExecuteAsync().ContinueWith(this.OnImportCompleted);
		}

		/// <summary>
		/// Shows the preferences dialog over the main window with the four setup objects, then
		/// raises the notice for CanEditPreferences again.
		/// </summary>
		public void EditPreferences()
		{
			new GALVENO.Services.Common.EditPreferencesCommandHandler(this.GetPreferencesContext(), materialPriceSetup, scene3DSetup, paletteSettings, importToIdSetup).Execute(null);
			UpdatePreferencesState(); 
		}
		/// <summary>
		/// Returns a fresh, empty folder named after the project under the working directory; if
		/// the folder already exists it is deleted first, together with every file in it.
		/// </summary>
		internal string EnsureProjectDirectory(string projectName)
			{
				string tmpWorkingDir = System.IO.Path.Combine(this.GetWorkingDir(), projectName);

				if(Directory.Exists(tmpWorkingDir))
					Directory.Delete(tmpWorkingDir, true);

				Directory.CreateDirectory(tmpWorkingDir);
				this.logger.AddInfo("DirectoryInfo '" + tmpWorkingDir + "'", null);
				return tmpWorkingDir;
			}

		/// <summary>
		/// The dialog opens in the working directory. On cancel, a Canceled command event is
		/// published so that listeners learn the command ended without a save, and false is
		/// returned.
		/// </summary>
		public bool SaveAsProject()
		{
			Microsoft.Win32.SaveFileDialog projectDlg = new Microsoft.Win32.SaveFileDialog();
			projectDlg.Title = Properties.Resources.SaveProjectTitle;
			projectDlg.Filter = Properties.Resources.DialogSaveProjectFilter ;
			
			// Save options
			projectDlg.CheckPathExists = true;
			projectDlg.OverwritePrompt = true;

			projectDlg.InitialDirectory = this.GetWorkingDir();
		
			bool? result = projectDlg.ShowDialog(System.Windows.Application.Current.MainWindow);
			// ShowDialog returns bool?, and both null and false count as a cancel.
			if(result != true)
			{
				eventAggregator.GetEvent<CmdExecutionEvent>().Publish(new CmdExecutionEventArg(null, CmdExecutionEventArg.CommandStatus.Canceled));
				return false;
			}
			
			this.SaveAsProject(System.IO.Path.GetFullPath(projectDlg.FileName), true);
			return true;
		}

		/// <summary>
		/// The order matters: UninitProject drops the old path, workingDir takes the full file
		/// path, and InitWorkingDir turns it into ProjectPathName and keeps its folder. For
		/// "C:\Work\Bridge.prj" this gives ProjectPathName "C:\Work\Bridge.prj", working directory
		/// "C:\Work" and project name "Bridge". CurrentServiceParam must be non-null.
		/// </summary>
		public void SaveAsProject(string pathName, bool addToRecentFiles)
		{					
			try
			{
				this.logger.AddInfo(Properties.Resources.SaveProjectInfo + pathName, null);

				this.UninitProject();
								
				string fixedString = System.IO.Path.GetFullPath(pathName);
				this.workingDir = fixedString;
				this.InitWorkingDir();

				string projectTitle = System.IO.Path.GetFileNameWithoutExtension(fixedString);
				this.CurrentServiceParam.Name = projectTitle;
				this.ProjectName = projectTitle;

				if(addToRecentFiles)
					this.AddRecentFile(this.ProjectPathName);
				
			}
			catch(Exception ex)

			{
				this.logger.AddError("OnCmdSaveAsProject", ex);
				MessageBoxResult messageBoxResult = MessageBox.Show(Properties.Resources.MessageSaveError, Properties.Resources.MessageBoxErrorCaption, MessageBoxButton.OK);
			}
		}
		#endregion

		#region The controller's state and project handling (its other piece is in no file)
		/// <summary>The module whose first service a new project of the core kind starts.</summary>
		internal const string CoreModuleId = "Core";

		/// <summary>The module whose second service a new project of the main application starts: the program's own assembly.</summary>
		internal const string MainApplicationId = "prideza.com-yazilim";

		/// <summary>Stands between the program's title and the project's name in the window title.</summary>
		private const string ProjectNamePlaceHolder = " - ";

		private readonly IUnityContainer container;
		private readonly IEventAggregator eventAggregator;
		/// <summary>
		/// One logger per class, named by the class's full name.
		/// </summary>
		private readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger(typeof(MainViewController).FullName);
		private readonly GALVENO.MainApplicationProject.RecentFileList.RecentFilelistProvider recentFiles = new GALVENO.MainApplicationProject.RecentFileList.RecentFilelistProvider();
		private string projectName;
		private string appTitle;
		private string currentStatus;
		/// <summary>
		/// True from RegisterCommand until OnCommandFinished; every Can property checks it.
		/// </summary>
		private bool isBusy;
		private bool isProjectModified;
		/// <summary>
		/// Null means that no project is open.
		/// </summary>
		private GALVENO.Services.Common.IServiceInputParam serviceInputParam;
		private DependencyObject hostedModelerView;
		/// <summary>
		/// Starts as a folder in the temporary path; after a save-as it is the saved file's folder.
		/// </summary>
		private string workingDir;
		private GALVENO.Services.Common.IMaterialPriceSetup materialPriceSetup;
		private GALVENO.Services.Common.Setup.IScene3DSetup scene3DSetup;
		private GALVENO.Services.Setup.IPaletteSettingItems paletteSettings;
		private GALVENO.Services.Common.IImportToIDSetup importToIdSetup;

		/// <summary>
		/// Made by the program's container (the bootstrapper resolves it): new projects go into the
		/// user's temporary folder until they are saved.
		/// </summary>
		public MainViewController(IUnityContainer container, IEventAggregator eventAggregator)
		{
			this.container = container;
			this.eventAggregator = eventAggregator;
			// A subfolder of the user's temporary path, named after this class's namespace.
			this.workingDir = Path.Combine(Path.GetTempPath(), typeof(MainViewController).Namespace);
			this.appTitle = AppInfo.AppTitle;
			this.recentFiles.Load();
		}

		/// <summary>The container the controller was made by; plug-ins are resolved from it.</summary>
		internal IUnityContainer Container
		{
			get { return this.container; }
		}

		/// <summary>The file the project was last saved to; empty while it has none.</summary>
		public string ProjectPathName { get; internal set; }

		/// <summary>Whether the open project has changes that no save has written yet.</summary>
		internal bool IsProjectModified
		{
			get { return this.isProjectModified; }
		}

		/// <summary>The files saved most recently first, as the suite's recent file list keeps them.</summary>
		public System.Collections.Generic.IList<string> RecentFiles
		{
			// Each get builds a new list, so callers cannot change the provider's own list through
			// it.
			get { return this.recentFiles.RecentProjects.Select(p => p.FileNameUri).ToList(); }
		}

		public bool CanEditPreferences
		{
			get { return !this.isBusy && this.HostedModelerView != null; }
		}

		/// <summary>
		/// The ribbon's model commands by their names: each runs its Run member when its Can member
		/// allows. The import asks the validation's, the one Can member with no Run of its own.
		/// </summary>
		internal System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Windows.Input.ICommand>> GetModelCommands()
		{
			// Each entry wraps a Run and Can pair in a RelayCommand. The method is an iterator, so
			// every enumeration builds new command objects.
			yield return ModelCommand("Refresh", RunRefreshAsync, CanRefreshItems);
			yield return ModelCommand("Export", RunExportAsync, CanExportItems);
			yield return ModelCommand("Import", RunImportAsync, CanRunValidation);
			yield return ModelCommand("Plug-ins", ShowPlugInManager, CanShowPlugInManager);
			yield return ModelCommand("Modules", ShowModuleManager, CanShowModuleManager);
			yield return ModelCommand("Settings", ShowSettingsDialog, CanShowSettingsDialog);
			yield return ModelCommand("Calculate", RunCalculationAsync, CanRunCalculation);
			yield return ModelCommand("Materials", RunMaterialUpdateAsync, CanRunMaterialUpdate);
			yield return ModelCommand("Prices", RunPriceUpdateAsync, CanRunPriceUpdate);
			yield return ModelCommand("Synchronize", RunDataSyncAsync, CanRunDataSync);
			yield return ModelCommand("Report", RunReportAsync, CanRunReport);
		}

		private static System.Collections.Generic.KeyValuePair<string, System.Windows.Input.ICommand> ModelCommand(string name, Action<object> run, Func<object, bool> can)
		{
			return new System.Collections.Generic.KeyValuePair<string, System.Windows.Input.ICommand>(name, new GALVENO.UI.Common.Mvvm.RelayCommand(run, can));
		}

		internal void SetWorkingDir(string directory)
		{
			this.workingDir = directory;
		}

		private void NotifyOfPropertyChange(string propertyName)
		{
			this.NotifyPropertyChanged(propertyName);
		}

		/// <summary>
		/// Raises the notice for all five Can properties, so bound buttons ask again after any
		/// change of busy state or project.
		/// </summary>
		private void NotifyAllCommandsStatusChanged()
		{
			NotifyOfPropertyChange("CanNewProject");
			NotifyOfPropertyChange("CanOpenProject");
			NotifyOfPropertyChange("CanSaveProjectProject");
			NotifyOfPropertyChange("CanSaveProjectAsProject");
			NotifyOfPropertyChange("CanEditPreferences");
		}

		/// <summary>
		/// Starts a service of a module for the given project: the module's assembly is loaded and its
		/// service created with the project's input.
		/// </summary>
		private void ExecuteService(string serviceModuleId, string serviceId, GALVENO.Services.Common.IServiceInputParam serviceParam)
		{
			// Passing true makes a wrong id throw here, which NewProject's catch turns into
			// cleanup and a message. The service type needs a constructor that accepts the input
			// parameter. If the created object is not a DependencyObject, the hosted view becomes
			// null and preferences stay disabled.
			Type serviceType = Assembly.Load(serviceModuleId).GetType(serviceId, true);
			this.HostedModelerView = Activator.CreateInstance(serviceType, serviceParam) as DependencyObject;
			this.ProjectName = GetProjectName();
			NotifyAllCommandsStatusChanged();
		}

		/// <summary>The window that the preferences dialog is shown over.</summary>
		private Window GetPreferencesContext()
		{
			// Returns null when no WPF application object exists.
			return Application.Current != null ? Application.Current.MainWindow : null;
		}

		private void UpdatePreferencesState()
		{
			NotifyOfPropertyChange("CanEditPreferences");
		}

		/// <summary>Releases the project's file: it is written to the new one that follows.</summary>
		private void UninitProject()
		{
			this.ProjectPathName = null;
		}

		/// <summary>
		/// The working path set last is the project's file: it becomes the project's path and its
		/// folder the working directory.
		/// </summary>
		private void InitWorkingDir()
		{
			this.ProjectPathName = this.workingDir;
			this.workingDir = Path.GetDirectoryName(this.workingDir);
			Directory.CreateDirectory(this.workingDir);
		}

		private void AddRecentFile(string pathName)
		{
			// Null or empty paths are ignored, so a project that was never saved adds no entry;
			// the list is written to storage on every addition.
			if (string.IsNullOrEmpty(pathName))
				return;
			this.recentFiles.SetRecentFile(pathName);
			this.recentFiles.Save();
		}

		/// <summary>Closes the open project: its input is released and the commands are enabled again.</summary>
		public void CloseProject()
		{
			// Clears every part of the project state; the empty name also resets the window title
			// through the ProjectName setter.
			this.CurrentServiceParam = null;
			this.HostedModelerView = null;
			this.ProjectPathName = null;
			this.isProjectModified = false;
			this.ProjectName = string.Empty;
			NotifyAllCommandsStatusChanged();
		}

		private void OnProjectSaved()
		{
			// Clears the modified flag and puts the saved path at the head of the recent files.
			this.isProjectModified = false;
			this.AddRecentFile(this.ProjectPathName);
			NotifyAllCommandsStatusChanged();
		}

		/// <summary>
		/// Called by the plug-in manager once the plug-ins have saved their temporary data.
		/// </summary>
		private void OnPluginManagerPreSave()
		{
			this.logger.LogDebug("Plug-ins' data saved before the project");
		}

		/// <summary>Marks the controller busy with a command and shows what it does.</summary>
		private void RegisterCommand(ICommandHandler command)
		{
			// The command's description is shown as status while it runs, and every command's
			// state is refreshed.
			this.isBusy = true;
			this.CurrentStatus = command.GetCmdDescription();
			NotifyAllCommandsStatusChanged();
		}

		private void InitImportCommand(ICommandHandler command)
		{
			RegisterCommand(command);
		}

		private void OnImportCompleted(Task<CommandResult> task)
		{
			OnCommandFinished(task);
		}

		private void OnRefreshFinished(Task<CommandResult> task)
		{
			OnCommandFinished(task);
		}

		/// <summary>
		/// Takes a command's result: an opened, imported or loaded model becomes the current project
		/// (an imported one is not saved yet); a failure is logged and its description shown in the
		/// status.
		/// </summary>
		private void OnCommandFinished(Task<CommandResult> task)
		{
			this.isBusy = false;
			// Reading Result on a faulted task would throw, so faulted and cancelled tasks give a
			// null result and end with the status cleared.
			CommandResult result = task.IsFaulted || task.IsCanceled ? null : task.Result;
			if (task.IsFaulted)
				this.logger.AddError("OnCommandFinished", task.Exception);
			if (result != null)
			{
				switch (result.OpenningResult)
				{
					case CommandResult.ResultStatus.Opened:
					case CommandResult.ResultStatus.Imported:
					case CommandResult.ResultStatus.Success:
					case CommandResult.ResultStatus.Loaded:
						if (result.ServiceInputParam != null)
						{
							this.CurrentServiceParam = result.ServiceInputParam;
							// Only a model that was opened counts as unchanged; an imported,
							// loaded or successful result marks the project modified, so it still
							// needs a save.
							this.isProjectModified = result.OpenningResult != CommandResult.ResultStatus.Opened;
							this.ProjectName = GetProjectName();
						}
						break;
					// A failed result leaves the current project as it is; the warning is logged
					// and its description remains in the status.
					case CommandResult.ResultStatus.Failed:
						this.logger.LogWarning(result.IssueDescription ?? string.Empty);
						break;
				}
			}
			this.CurrentStatus = result != null ? result.IssueDescription : null;
			NotifyAllCommandsStatusChanged();
		}
		#endregion
	}

}
