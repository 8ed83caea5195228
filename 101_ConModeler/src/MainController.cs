/*
 * Connects loaded connection-project data to the connection and report plug-ins, keeps a shared
 * material, cross-section and bolt repository attached to the project, and runs command-line
 * modes. When data arrives, OnDataChanged creates and registers the connection plug-in and a
 * report plug-in and wires MainPlugIn events; when data becomes null it removes and disposes them.
 * OnCustomCommand either starts an automation host (gRPC or plain) or runs a one-shot job such as
 * calculating, writing a report or exporting JSON, and most jobs close the main window at the end.
 * After Save or SaveAs, OnAction calls NotifyAutomation, which commits the repository and copies
 * the data file to the automation service's working directory.
 */
using GALVENO;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Properties;
using ConModeler.Automation;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Data;
using ConModeler.DataProviderService;
using ConModeler.Main;
using ConModeler.Main.Framework;
using ConModeler.PlugIn;
using ConModeler.PlugIn.NewConItemWizard;
using ConModeler.PlugIn.Service;
using ConModeler.Tools;
using SyneLin;
using SyneLin.Common;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Connections;
using SyneLin.Controls;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase;
using SyneLin.WsBase.ReportPlugIn;
using SyneLin.WsBaseCore;
using SyneLin.WsCommon;
using SyneLin.WsLibCssClient.LibraryEntities;
using SyneLin.WsLibCssClient.WsBimProvider;
using SyneLin.WsLibCssService.LibraryEntities;
using PrideZa.AppAutomation;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin.Grpc;
using PrideZa.SolutionProposer;
using Prism.Events;
using Prism.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Unity;
using SyneLin.WsLibCssService;
using GALVENO.UI.Common.HtmlProtocol;

namespace ConModeler
{
	/// <summary>
	/// Typed on the connection data contract and the main connection plug-in; members used here but
	/// not declared here (MainPlugIn, DataProvider, myContainer, myDalModel, CommandModeArgument
	/// and others) are inherited.
	/// </summary>
	public class MainController : DataControllerAndPlugIn<ConDataContract, PlugIn.ConPlugIn>, IDisposable
	{
	
		/// <summary>
		/// Shared singleton instance; the constructor subscribes to its change event and Dispose
		/// removes that subscription.
		/// </summary>
		SyneLin.Common.RecentFilesManager recentFilesManager;

		/// <summary>
		/// Set by OnDataChanged when data loads, and disposed and set to null when data is cleared;
		/// callers outside read it through ConnectionPlugIn, which hides it while bGcssEneble is
		/// false.
		/// </summary>
		IPlugIn myConnectionPlugIn = null;

		/// <summary>
		/// Read once by OnDataChanged, which copies it to MainPlugIn.IsNewProject and then resets
		/// it, so only the next data load sees it.
		/// </summary>
		bool bIsNewProject;

		/// <summary>
		/// Created and enabled in the constructor, enabled again after every action that OnAction
		/// passes to the base, and disposed in Dispose(true).
		/// </summary>
		private DialogOptions mySFLibInstance;

		private bool disposed = false;
		/// <summary>
		/// Gate flag written only by SetConnEnable; while it is false the ConnectionPlugIn property
		/// returns null even if a plug-in exists.
		/// </summary>
		private bool bGcssEneble = false;
		/// <summary>
		/// Created lazily by ConnectSharedRepositories, saved by CommitSharedRepositories, and
		/// disposed and set to null by CloseSharedRepositories.
		/// </summary>
		private WsLibEntityRepository libEntitiesRepo;

		/// <summary>
		/// Values that OnCustomCommand compares with CommandModeArgument; all are matched exactly
		/// in the switch except ConnectionAutomation, which is tested first as a prefix.
		/// </summary>
		public const string ConnectionWizard = "conwizard";
		public const string ConnectionToJSON = "json";
		public const string ApplyTemplateToJSON = "temptojson";
		public const string ApplySimpleTemplateToJSON = "simpltemptojson";
		public const string GenerateCalculationProtocol = "calculation";
		public const string GenerateCalculationProtocolWord = "calculationWord";
		public const string GenerateEasyCalculationProtocol = "calculationEasy";
		public const string GetDetailedProtocol = "getProtocolDetailed";
		public const string GetDetailedProtocolCompact = "getProtocolDetailedCompact";
		public const string RecalculateProject = "recalculate";
		public const string InputProjectTest = "inputProjectTest";
		public const string CBFemOnAppStart = "cbfemonappstart";
		public const string GetSummaryResults = "summaryResults";
		/// <summary>
		/// Matched with StartsWith, so text after the first '-' carries the service directory, e.g.
		/// "automation-D:\svc" gives serviceDir "D:\svc".
		/// </summary>
		public const string ConnectionAutomation = "automation";

		/// <summary>
		/// ideaLogger records controller events; conAutomationLogger is wrapped in a PluginLogger
		/// and handed to the gRPC server.
		/// </summary>
		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.main.maincontroller");
		private readonly IIdeaLogger conAutomationLogger = IdeaDiagnostics.GetLogger("conmodeler.automation");

		/// <summary>
		/// The base constructor runs first, so the container and model are available before the
		/// subscriptions and commands are set up.
		/// </summary>
		public MainController(IUnityContainer container, IDalModel<ConDataContract> model) : base (container, model)
		{
			recentFilesManager = SyneLin.Common.RecentFilesManager.Instance;
			recentFilesManager.OnRecentFilesChanged += OnRecentFilesChanged;

			OpenRecentFileCommand = new DelegateCommand<RecentFileRecord>(OnOpenRecentFile);

			// The can-execute lambda compares a nullable bool with false, so the command is
			// disabled when any link in the chain is null and enabled only when Connections
			// reports IsEmpty as false.
			CloseBackstageCommand = new DelegateCommand(() => CloseBackstageEvent?.Invoke(this, EventArgs.Empty), () => MainPlugIn?.MainVM?.Connections?.IsEmpty == false);

			// Dialog options are created for the current sub-application and enabled immediately.
			mySFLibInstance = new DialogOptions(SharedAppData.SubApp);
			mySFLibInstance.Enable();
		}

		public IReportPlugIn ReportPlugIn { get; private set; }

		public ICommand OpenRecentFileCommand { get; private set; }

		public DelegateCommand CloseBackstageCommand { get; }

		public event EventHandler CloseBackstageEvent;

		/// <summary>
		/// Get recent project
		/// </summary>
		public IEnumerable RecentFiles
		{
			get
			{
				// Yields only records whose Type is "Con"; the query is lazy, so each binding read
				// filters the current list again, and the result is null when the manager is null.
				return recentFilesManager?.MyRecentFiles.Where(file => file.Type == "Con");
			}
		}

		public IEventAggregator EventAgregator
		{
			get
			{
				// Resolved from the container on every access rather than cached.
				return myContainer.Resolve<IEventAggregator>();
			}
		}

		public SyneLin.Common.PlugIn.IPlugIn ConnectionPlugIn
		{
			get 
			{
				// While connections are disabled, callers such as OnChangedActualPlugIn see no
				// connection plug-in.
				if (bGcssEneble == false)
					return null;

				return myConnectionPlugIn;
			}
		}

		/// <summary>
		/// True only when data is loaded and holds at least one connection; a null at any link
		/// gives false.
		/// </summary>
		public override bool AnyProjectItem => DataProvider?.Data?.Connections?.Any() ?? false;

		public override string ShortFileName
		{
			get
			{
				// Falls back to the base name when no data is loaded or the project has no name;
				// when data exists, ProjectData is read without a null check.
				if (DataProvider.Data == null || string.IsNullOrEmpty(DataProvider.Data.ProjectData.Name))
					return base.ShortFileName;

				return DataProvider.Data.ProjectData.Name;
			}
		}

		/// <summary>
		/// A missing or empty path triggers a Yes/No warning instead of opening; only an explicit
		/// Yes (non-null and true) removes the record, and cancelling leaves it in the list.
		/// </summary>
		void OnOpenRecentFile(RecentFileRecord recentFile)
		{
			if (string.IsNullOrEmpty(recentFile.FileName) || !File.Exists(recentFile.FileName))
			{
				string question = string.Format(AppStrings.RecentProjectCouldNotBeOpened, recentFile.FileName);
				MessageDialog.YesNo(null, question, MessageDesign.Warning, (b) =>
				{
					if (b != null && b.Value)
					{
						recentFilesManager.RemoveRecord(recentFile);
					}
				});
				return;
			}

			OpenProject(recentFile.FileName);
		}

	private void OnRecentFilesChanged(object sender, EventArgs e)
	{
		// The notification is posted through the application dispatcher, so the binding update
		// runs on the UI thread whichever thread raised the event.
		Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => RaisePropertyChanged($"RecentFiles")));
	}
	/// <summary>
	/// The finalizer passes false, so managed members are left alone, but the recent-files
	/// subscription is still removed.
	/// </summary>
	~MainController()
	{
		   Dispose(false);
	}

	/// <summary>
	/// A non-null value builds the plug-in set for the project; a null value tears it down in the
	/// reverse order, detaching MainPlugIn before the connection plug-in is disposed.
	/// </summary>
	protected override void OnDataChanged(ConDataContract data)
		{
			if (data != null)
			{
				// The first data after a recovery rewrites the IS info and clears the flag; every
				// later load only checks it.
				if (IsFromRecovery)
				{
					ISTools.UpdateISInfo(data);
					IsFromRecovery = false;
				}
				else
				{
					ISTools.CheckISInfo(data);
				}

				// When the data was upgraded from an older version, the archive directory is
				// deleted recursively before the base processes the data.
				if (data.UpdatedFromVersion != data.Version)
				{
					// clear archive during update from old version
					string dirArch = GetArchivDirectory();
					if (Directory.Exists(dirArch))
						Directory.Delete(dirArch, true);
				}

				// On this path the base runs before the plug-ins are created; on the null path it
				// runs last, after the teardown.
				base.OnDataChanged(data);

				// create plugin with connection data ...
				ConnectionPlugIn.ConnectionPlugIn connectionPlugIn = myContainer.Resolve<ConnectionPlugIn.ConnectionPlugIn>();
				// The connection plug-in is resolved from the container on every non-null data
				// change.
				myConnectionPlugIn = connectionPlugIn;

				// Add Connection plugin to admin
				PlugInAdmin.AddPlugIn(myConnectionPlugIn);

				// set actual task
				MainPlugIn.OnConnEnable += SetConnEnable;

				//Connection plugin is undisposable while the main controler exist
				if (myConnectionPlugIn != null)
					MainPlugIn.ConnectionPlugIn = myConnectionPlugIn;

				MainPlugIn.OnChangedData += MainPlugIn_OnChangedData;

				// The flag is handed over and reset, so later loads report an existing project
				// unless it is set again.
				MainPlugIn.IsNewProject = bIsNewProject;
				bIsNewProject = false;

				//New Report plugin
				ReportPlugIn = new ReportPlugIn<ConnReportEditorVM>(myContainer);
				// Export is enabled only for non-student data when the value under key 874 is
				// missing or converts to false; e.g. IsStudent false and a missing value gives
				// true, while a stored true gives false.
				CI.Common.DE.Instance.Data.TryGetValue(874, out object en_export);
				ReportPlugIn.IsEnabledExport = (data.IsStudent == false) && (en_export == null || (Convert.ToBoolean(en_export) == false));
				ReportPlugIn.DisabledExportbyStudent = data.IsStudent;
				PlugInAdmin.AddPlugIn((IPlugIn)ReportPlugIn);
				// MainPlugIn is the only report provider; the Undo/Redo branch of OnAction and the
				// command-line report modes read this list.
				ReportPlugIn.ListProviders = new List<SyneLin.Common.IReportProvider>() { this.MainPlugIn };
				// Enables the report plug-in only when the data has at least one connection.
				ReportPlugInEnable();

				RaisePropertyChanged($"ReportPlugIn");

				MainPlugIn?.MainVM.SetDefaultTask();

				//Root path for output temp project.
				SharedAppData.Container.RegisterInstance<string>("Root", GetRootTempDirectory());
			}
			else
			{
				// The report plug-in is removed from the admin before it is disposed, and the
				// property change lets bindings drop it.
				if (ReportPlugIn != null)
				{
					PlugInAdmin.RemovePlugIn((IPlugIn)ReportPlugIn);
					(ReportPlugIn as IDisposable)?.Dispose();
					ReportPlugIn = null;
					RaisePropertyChanged($"ReportPlugIn");
				}

				// The connection plug-in is removed here, but it is disposed only after MainPlugIn
				// has released its reference and the event handlers.
				if (myConnectionPlugIn != null)
				{
					PlugInAdmin.RemovePlugIn(myConnectionPlugIn);
				}

				if (MainPlugIn != null)
				{
					MainPlugIn.ConnectionPlugIn = null;
					MainPlugIn.OnConnEnable -= SetConnEnable;
					MainPlugIn.OnChangedData -= MainPlugIn_OnChangedData;
				}

				if (myConnectionPlugIn != null)
				{
					myConnectionPlugIn.Dispose();
					myConnectionPlugIn = null;
				}

				// Clears the gate so ConnectionPlugIn reports null, and notifies bindings.
				SetConnEnable(false);

				base.OnDataChanged(data);
			}
		}

		/// <summary>
		/// Check data before saving ...
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool CheckData(ConDataContract data) 
		{
			// Each license check fails only when its DisposeDisk test is true and the project's
			// country code differs from the one that test requires; the user sees an error dialog
			// and the save is refused.
			if (LineTree.DisposeDisk(50))
			{
				if (data.ProjectData.CountryCode != CodeType.CN)
				{
					new SyneLin.Controls.MessageDialog(SyneLin.WsBase.Properties.Resources.MsgTitleError, Properties.Resource.LicErrProjectNotOpen_chn, SyneLin.Controls.MessageDesign.Error, MessageButtons.OK, null).Show();
					return false;
				}
			}

			if (LineTree.DisposeDisk(52))
			{
				if (data.ProjectData.CountryCode != CodeType.GB)
				{
					new SyneLin.Controls.MessageDialog(SyneLin.WsBase.Properties.Resources.MsgTitleError, Properties.Resource.LicErrProjectNotOpen_ind, SyneLin.Controls.MessageDesign.Error, MessageButtons.OK, null).Show();
					return false;
				}
			}


			return true;
		}

		/// <summary>
		/// Every click is logged first; Units and New are handled here, and every other command
		/// goes to the base and then through the follow-up steps below.
		/// </summary>
		public override void OnAction(string command)
		{
			ideaLogger.LogEventInformation(new NavigationClickEvent(command, "button"));
			if (command == "Units")
			{
				WsApp.UnitsDialog(this.EventAgregator, UnitsEnumFilterFactory.CreateFilterForSteel());
			}
			else if (command == "New") // backstage new file
			{
				// close work project (if work) and create new
				if(IsExistData)
				{
					// Closing the open project is asynchronous; a true result continues with a new
					// project, and a false one leaves the project open and closes the backstage.
					CloseProject((b) =>
					{
						if (b) NewProject();
						else this.myContainer.Resolve<RibbonBar>().CloseBackStage();
					}
					);
				}
				else
					NewProject();
			}
			else
			{
				// The base runs the command first, so the follow-up steps below see data after the
				// undo, redo or save.
				base.OnAction(command);

				//It is necessary to update title also for undo and redo
				if (command == "Undo" || command == "Redo")
				{
					// Walks the report providers and refreshes the IS info of every ConPlugIn
					// editor's data; non-matching providers and missing editors are skipped.
					ReportPlugIn<ConnReportEditorVM> reportPlugIn = (ReportPlugIn as ReportPlugIn<ConnReportEditorVM>);
					if (reportPlugIn != null)
					{
						foreach (object cp in reportPlugIn.ListProviders)
						{
							ConPlugIn conPlugIn = cp as ConPlugIn;
							if (conPlugIn != null)
							{
								ConEditorVM editor = conPlugIn.GetVMControllerInstance() as ConEditorVM;
								if (editor != null)
									ISTools.UpdateISInfo(editor.Data);
							}
						}
					}

				}

				// After a save, the report UI is refreshed only while the report plug-in has an
				// active task, and automation is always notified.
				if (command == "Save" || command == "SaveAs")
				{
					//For Gen Save data already save when connection data is saved.
					if ((this.ReportPlugIn as ReportPlugIn<ConnReportEditorVM>).ActualTask != null)
					{
						this.ReportPlugIn.RefreshUI();
					}

					// for connections, we have to notify automation
					NotifyAutomation();
				}

				// Runs after every command handled by the base, including Save, Undo and Redo.
				mySFLibInstance.Enable();
			}
		}

		/// <summary>
		/// Set once by OnCustomCommand in automation mode; while it is null, NotifyAutomation skips
		/// its copy steps and MainWindow_StateChanged returns early.
		/// </summary>
		IAutomationHosting connectionAutomation;

		/// <summary>
		/// Notify automation after save
		/// </summary>
		protected override void NotifyAutomation()
		{
			ideaLogger.LogTrace("Notify automation started.");
			if (connectionAutomation != null)
			{
				ideaLogger.LogTrace("Committing to shared repositories...");
				// save shared repositories - webservices will read them from local app data share
				CommitSharedRepositories();

				// save to project folder - webservices will read these files from there
				var conDataFile = Path.Combine(connectionAutomation.Service.ProjectDir, CI.Common.DefaultFileNames.ModelerDataDirectory, "Data" + XmlFileExtension);
				var tempDataFile = Path.Combine(connectionAutomation.Service.TempWorkingDir, CI.Common.DefaultFileNames.ModelerDataDirectory, "Data" + XmlFileExtension);
				ideaLogger.LogDebug($"Copying file '{conDataFile}' to '{tempDataFile}'...");
				// Overwrites the copy in the temporary working directory; a missing source file
				// makes File.Copy throw, and the later steps then do not run.
				File.Copy(conDataFile, tempDataFile, true);

				// save the telemetries as well, so those will be uploaded to the cloud next time the project is opened
				string telemetryProjItemFile = Path.Combine(connectionAutomation.Service.ProjectDir, ProjItemsTelemetryStorage.TelemetryFileName);
				// Telemetry is copied only when the project folder has a telemetry file.
				if (File.Exists(telemetryProjItemFile))
				{
					string tempTelemetryProjItemFile = Path.Combine(connectionAutomation.Service.TempWorkingDir, ProjItemsTelemetryStorage.TelemetryFileName);
					ideaLogger.LogDebug($"Copying file '{telemetryProjItemFile}' to '{tempTelemetryProjItemFile}'...");
					File.Copy(telemetryProjItemFile, tempTelemetryProjItemFile, true);
				}

				// notification
				ideaLogger.LogTrace("Notifying the service...");
				connectionAutomation.Service.NotifyChange();

				// Cleared only after the service has been notified.
				IsTempSaved = false;
			}
			else
			{
				ideaLogger.LogTrace("Connection automation is not available, skipping the save.");
			}

			ideaLogger.LogTrace("Notify automation - calling base NotifyAutomation...");
			base.NotifyAutomation();
			ideaLogger.LogTrace("Notify automation exiting.");
		}

		protected override void CheckModellerDataVersion(ConDataContract modellerData)
		{
			// Data versions above 28 are rejected: for example, version 29 throws with the file's
			// assembly version (or the not-set text) and the running assembly's version, while 28
			// passes.
			if (modellerData.Version > 28)
			{
				string thisAssemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
				string fileAssemblyVersion = (modellerData.AssemblyVersion == null ? SyneLin.WsBase.Properties.Resources.NotSetVersion : modellerData.AssemblyVersion);

				throw new IdeaException(
					string.Format(SyneLin.WsBase.Properties.Resources.ErrorNewerProjectVersionMsg,
					fileAssemblyVersion,
					thisAssemblyVersion));
			}
		}

		/// <summary>
		/// Property for CBInty
		/// </summary>
		internal WsLibEntityRepository SharedLibrary
		{
			get 
			{
				return libEntitiesRepo;
			}
		}

		/// <summary>
		/// Connect shared repositories (materials, sections, ...)
		/// </summary>
		protected override void ConnectSharedRepositories(string sharedReposDir, IIdeaProject myIdeaProject)
		{
			// Nothing is connected without a project or a repository directory.
			if (myIdeaProject == null)
				return;

			if (string.IsNullOrEmpty(sharedReposDir))
				return;

			// The repository is created when none is open (CloseSharedRepositories clears it). Later
			// calls reuse it and just re-point the data lists below.
			if (libEntitiesRepo == null)
			{
				// create database for entities
				WsLibEntityReposFactory wsLibEntityReposFactory = SharedAppData.Container.Resolve<WsLibEntityReposFactory>();
				// The repository is opened for the given directory and the project's country code,
				// then handed to the project as its library entity repository.
				libEntitiesRepo = wsLibEntityReposFactory.Get(sharedReposDir, this.DataProvider.Data.ProjectData.CountryCode.GetCountryCode()) as WsLibEntityRepository;
				myIdeaProject.LibraryEntityRepository = (PrideZa.ILibEntityRepository)libEntitiesRepo;
			}


			// Every call points the data's material, cross-section and bolt lists at the
			// repository collections, which also happens for a reused repository.
			DataProvider.Data.Material = libEntitiesRepo.WsMaterials;
			DataProvider.Data.CrossSection = libEntitiesRepo.WsCrossSections;
			DataProvider.Data.BoltAssembly = libEntitiesRepo.WsBoltAssemblies;

			// After this subscription, later repository edits are copied into the data again by
			// RepositoryChanged; CloseSharedRepositories removes the handler.
			libEntitiesRepo.RepositoryChanged += new EventHandler(RepositoryChanged);

		}

		/// <summary>
		/// Initialize App settings for project like Airgap, BoltEntityAddition and GapBetweenEntity 
		/// </summary>
		protected override void InitializeAppSettings()
		{
			// Resolves the service behind the pipe as IConDataService and initializes its settings
			// for the project's country code.
			var cs1Serivce = myContainer.Resolve<IWsPipe>().GetService() as IConDataService;
			var countryCode = DataProvider.Data.ProjectData.CountryCode;
			cs1Serivce.InitializeAppSettings(countryCode);
		}

		/// <summary>
		/// Event after repository change => update data stored in project file
		/// </summary>
		private void RepositoryChanged(object sender, EventArgs e)
		{
			// Points the project data at the repository lists again so that the project file
			// stores the current entries; this does nothing after the repository has been closed.
			if (this.libEntitiesRepo != null)
			{
				// update data in project file for backward compatibility
				DataProvider.Data.Material = libEntitiesRepo.WsMaterials;
				DataProvider.Data.CrossSection = libEntitiesRepo.WsCrossSections;
				DataProvider.Data.BoltAssembly = libEntitiesRepo.WsBoltAssemblies;
			}
		}

		/// <summary>
		/// Save shared repositories (materials, sections, ...)
		/// </summary>
		protected override void CommitSharedRepositories()
		{
			// Called by NotifyAutomation before files are copied; without a repository only a
			// trace is written.
			if (this.libEntitiesRepo != null)
			{
				this.ideaLogger.LogTrace("Saving lib entities repository...");
				this.libEntitiesRepo.Save();
			}
			else
			{
				this.ideaLogger.LogTrace("The entities repository is not available, skipping the save.");
			}
		}

		/// <summary>
		/// Dispose shared repositories (materials, sections, ...)
		/// </summary>
		protected override void CloseSharedRepositories()
		{
			// Removing a new delegate instance works because delegates compare equal by target and
			// method; the repository is then disposed and set to null so the next connect creates
			// a fresh one.
			if (this.libEntitiesRepo != null)
			{
				this.libEntitiesRepo.RepositoryChanged -= new EventHandler(RepositoryChanged);
				this.libEntitiesRepo.Dispose();
				this.libEntitiesRepo = null;
			}
		}

		/// <summary>
		/// Subscribed only in automation mode; minimizing the main window notifies the service, and
		/// other window states are ignored.
		/// </summary>
		private void MainWindow_StateChanged(object sender, EventArgs e)
		{
			Window w = sender as Window;
			if (this.connectionAutomation == null || this.connectionAutomation.Service == null || w == null)
			{
				return;
			}

			switch (w.WindowState)
			{
				case WindowState.Minimized:
					this.connectionAutomation.Service.NotifyChange();
					break;
			}
		}

		/// <summary>
		/// The automation prefix is handled first and returns without calling the base; every other
		/// mode runs one switch case and then base.OnCustomCommand.
		/// </summary>
		protected override void OnCustomCommand()
		{
			if (CommandModeArgument.StartsWith(ConnectionAutomation))
			{
				// The host is started only once; a later call with automation already running does
				// nothing.
				if (this.connectionAutomation == null)
				{
					PrideZa.Diagnostics.Tools.AttachDebugger("IDEA_BIM_MODE");

					string serviceDir = string.Empty;
					// The service directory is the text after the first '-'; a hyphen at position
					// 0 or no hyphen leaves it empty.
					int i = CommandModeArgument.IndexOf('-');
					if (i > 0)
					{
						serviceDir = CommandModeArgument.Substring(i + 1);
					}

					// The port argument is cut after "-grpcPort" plus one separator character,
					// e.g. "-grpcPort:5000" gives 5000; a value that is not a number makes
					// int.Parse throw.
					var grpcPortArg = Environment.GetCommandLineArgs().FirstOrDefault(s => s.StartsWith($"-grpcPort", StringComparison.InvariantCultureIgnoreCase));
					if (!string.IsNullOrEmpty(grpcPortArg))
					{
						var grpcPort = int.Parse(grpcPortArg.Substring("-grpcPort".Length + 1));
						var automationService = new AutomationService(serviceDir, this, null);
						var grpcServer = new GrpcServer(new PluginLogger(this.conAutomationLogger));
						grpcServer.Connect(serviceDir, grpcPort);

						// The server task is not awaited; its continuation only logs the outcome,
						// and the hosting object is built right away.
						grpcServer.StartAsync().ContinueWith(t => {
							if (t.Exception != null)
							{
								ideaLogger.LogWarning("gRPC task failed", t.Exception);
							}
							else
							{
								ideaLogger.LogDebug("gRPC is finished");
							}
						});
						this.connectionAutomation = new AutomationHostingGrpc(automationService, grpcServer);
						this.connectionAutomation.RunAsync(serviceDir);
					}
					else
					{
						// Without a port argument, the plain hosting is created with this
						// controller.
						this.connectionAutomation = new AutomationHosting(this);
						this.connectionAutomation.RunAsync(serviceDir);
					}

					// Listening to the window state lets a minimize push a change notification to
					// the service.
					var mainWindow = Application.Current.MainWindow;
					if (mainWindow != null)
					{
						mainWindow.StateChanged += MainWindow_StateChanged;
					}

					IsAutomationMode = true;
				}

				return;
			}

			switch (CommandModeArgument)
			{
				// The model JSON goes through OnJsonGenerated, which writes the file and closes
				// the window.
				case ConnectionToJSON:
					(myDalModel.Provider as ConDataProviderDAL).WriteConnectionModelToJSON((string modelData) =>
					{
						OnJsonGenerated(modelData);
					});
					break;
				case ApplyTemplateToJSON:
					// The prefix is matched case-insensitively and the template is everything
					// after it, e.g. "-template:abc" gives "abc"; when it is missing, "Missing
					// template" is written as the output and the window closes.
					var templateFile = Environment.GetCommandLineArgs().FirstOrDefault(s => s.StartsWith($"-TEMPLATE:", StringComparison.InvariantCultureIgnoreCase));

					if (String.IsNullOrEmpty(templateFile))
					{
						OnJsonGenerated("Missing template");
						break;
					}

					var templateProvider = myDalModel.Provider as ConDataProviderDAL;
					var template = templateFile.Substring("-TEMPLATE:".Length, templateFile.Length - "-TEMPLATE:".Length);
 					templateProvider.ApplyTemplateToJSON(template, (string modelData) =>
					{
						OnJsonGenerated(modelData);
					});
					break;
				case ApplySimpleTemplateToJSON:
					string[] args = Environment.GetCommandLineArgs();
					var simpleTemplate = args.FirstOrDefault(s => s.StartsWith($"-TEMPLATE:", StringComparison.InvariantCultureIgnoreCase));
					// Both -TEMPLATE: and -MEMBERS: are required; each missing one writes its own
					// message through OnJsonGenerated, which ends the command.
					var simpleTemplateintTypes = args.FirstOrDefault(s => s.StartsWith($"-MEMBERS:", StringComparison.InvariantCultureIgnoreCase));

					if (String.IsNullOrEmpty(simpleTemplate))
					{
						OnJsonGenerated("Missing template");
						break;
					}

					if (String.IsNullOrEmpty(simpleTemplateintTypes))
					{
						OnJsonGenerated("Missing members selection");
						break;
					}

					// The first number is the connection number and the rest are entity ids:
					// "-MEMBERS:3,10,11" gives connection 3 and entities [10, 11]; empty entries
					// are dropped, a bare "-MEMBERS:" gives connection 0 and no entities, and a
					// non-number makes Convert.ToInt32 throw.
					string[] selectedMembers = simpleTemplateintTypes.Substring("-MEMBERS:".Length, simpleTemplateintTypes.Length - "-MEMBERS:".Length).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					List<int> entities = new List<int>();
					int connectionNumber = 0;
					bool connectionIndex = true;
					foreach (var entity in selectedMembers)
					{
						if (connectionIndex)
						{
							connectionNumber = Convert.ToInt32(entity);
							connectionIndex = false;
						}
						else
						{
							entities.Add(Convert.ToInt32(entity));
						}
					}

					var templateProviderSimple = myDalModel.Provider as ConDataProviderDAL;
					var templateSimple = simpleTemplate.Substring("-TEMPLATE:".Length, simpleTemplate.Length - "-TEMPLATE:".Length);
					templateProviderSimple.ApplySimpleTemplateToJSON(templateSimple, connectionNumber, entities, (string modelData) =>
					{
						OnJsonGenerated(modelData);
					});
					break;
				case ConnectionWizard:
					string[] commands = Environment.GetCommandLineArgs();

					// A missing wizard argument is traced and ends the command.
					var projectItemCommandline = commands.FirstOrDefault(s => s.StartsWith($"-projectItem:", StringComparison.InvariantCultureIgnoreCase));
					var sourceCommandline = commands.FirstOrDefault(s => s.StartsWith($"-source:", StringComparison.InvariantCultureIgnoreCase));
					var settingsCommandline = commands.FirstOrDefault(s => s.StartsWith($"-settings:", StringComparison.InvariantCultureIgnoreCase));

					// The wizard needs three arguments, -source:, -projectItem: and -settings:;
					// each check traces an error and ends the case without closing the window.
					if (String.IsNullOrEmpty(sourceCommandline))
					{
						Trace.TraceError("Missing source");
						break;
					}

					if (String.IsNullOrEmpty(projectItemCommandline))
					{
						Trace.TraceError("Missing project item parameter");
						break;
					}

					if (String.IsNullOrEmpty(settingsCommandline))
					{
						Trace.TraceError("Missing settings parameter");
						break;
					}

					string projectItem = projectItemCommandline.Substring("-projectItem:".Length, projectItemCommandline.Length - "-projectItem:".Length);
					string source = sourceCommandline.Substring("-source:".Length, sourceCommandline.Length - "-source:".Length);
					string settingsFile = settingsCommandline.Substring("-settings:".Length, settingsCommandline.Length - "-settings:".Length);

					// A missing settings file is only traced; opening it then throws, and the
					// catch below logs the error and ends the case.
					if (!File.Exists(settingsFile))
					{
						Trace.TraceError("Settings file does not exist.");
					}

					WizardSettings settings = null;
					try
					{
						using (FileStream fsSett = new FileStream(settingsFile, FileMode.Open))
						{
							settings = DataSerializer.ReadXML(fsSett, typeof(WizardSettings)) as WizardSettings;
							fsSett.Close();
						}
					}
					catch (Exception exc)
					{
						ideaLogger.LogDebug("Settings opening failed", exc);
						Trace.TraceError(exc.Message);
						break;
					}



					ideaLogger.LogDebug($"Source file: {Path.GetFileName(source)}, Project file: {Path.GetFileName(projectItem)}, CON: {settings.ConnectionName}, code: {settings.DesignCode}");
					//Calculator has designCode international (db GB). 
					SyneLin.WsBase.Properties.SharedAppSettings.Default.DefaultUnitSystem = settings.DesignCode == CodeType.European ? CI.Units.EUnitSystem.International.ToString() : CI.Units.EUnitSystem.Metric.ToString();

					// The wizard view model is built from the main view model and the pipe
					// resolved from the connection plug-in's container, then given the design code
					// and settings from the file.
					NewConnItemWizardVM vm = new NewConnItemWizardVM(MainPlugIn.MainVM, (MainPlugIn.ConnectionPlugIn as PlugInControllerBase).PluginContainer.Resolve<IWsPipe>(), MainPlugIn.MainVM.Container, true)
					{

						DesignCode = settings.DesignCode,
						Setting = new SettingsVM(settings)
					};
					vm.SelectedProject = new Project()
					{
						ProjectFileName = source,
						ProjectItemID = projectItem
					};

					// The chain runs only after the wizard finishes: the model is overwritten with
					// the wizard's data, then the JSON is written, and only then does the window
					// close.
					vm.OnFinished += () =>
					{
						ConDataProviderDAL condtProvider = myDalModel.Provider as ConDataProviderDAL;
						ideaLogger.LogDebug("Template was applied");
						condtProvider.OverwriteModel(MainPlugIn.MainVM.Data, () =>
						{
							ideaLogger.LogDebug("WriteConnectionModelToJSON: start");

							condtProvider.WriteConnectionModelToJSON((string modelData) =>
							{
								// In this mode CommandOutputDir is used as the output file path
								// itself, not as a directory.
								File.WriteAllText(CommandOutputDir, modelData, System.Text.Encoding.Unicode);
								ideaLogger.LogDebug("WriteConnectionModelToJSON: end");
								Application.Current.MainWindow.Close();
							}
							);
						});
					};

					ideaLogger.LogDebug("Execute wizard");
					// Starts the wizard; everything after it depends on the OnFinished handler
					// above.
					vm.ApplyCommand.Execute(null);

					break;
				// The model is calculated, solver input files are copied, a complete report is
				// built, its combined HTML is copied to the output directory, and the window
				// closes; a null calculation result skips all of this.
				case GenerateCalculationProtocol:
					{
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;

						IdleStop();
						conDataProvider.CalculateAll((calculationRes) =>
						{
							IdleStop();
							if (calculationRes != null)
							{
								// copy files first
								string outDir = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;
								foreach (var loadCase in calculationRes.CalculatedLoadceses)
								{
									if (File.Exists(loadCase.SolverInputFile))
									{
										// The name combines project, connection and load case,
										// e.g. project "Frame", connection 2 and load case 5 give
										// "Frame_2_5.nas.chk"; existing copies are overwritten.
										string solverInputCopy = Path.Combine(outDir, $"{projectName}_{loadCase.ConnectionId}_{loadCase.LoadCaseId}.nas.chk");
										File.Copy(loadCase.SolverInputFile, solverInputCopy, true);
									}
								}
								// then generate report
								ReportEditorVM reportEditor = new ReportEditorVM(myContainer, null);
								reportEditor.ListProviders = ReportPlugIn.ListProviders;
								TypeReport type = TypeReport.CompleteReport;
								CI.Common.DE.Instance.Data.TryGetValue(874, out object en_export);
								reportEditor.IsEnabledExport = (conDataProvider.Data.IsStudent == false) && (en_export == null || (Convert.ToBoolean(en_export) == false));
								reportEditor.DisabledExportByStudent = conDataProvider.Data.IsStudent;
								reportEditor.ReportType = type;

								CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
								// CreateReport returns a task that is started explicitly below,
								// after the continuation has been attached.
								Task<DocumentIdentifierData> taskReport = reportEditor.CreateReport(cancelTokenSource.Token);
								taskReport.ContinueWith((taskRes) =>
								{
									IdleStop();
									// Success requires a finished task with no exception and a
									// non-null result; any other outcome is traced as a failure.
									if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
									{

										try
										{
											// get report files to temp directory
											string reportDir = Path.GetDirectoryName(taskRes.Result.Url);
											string htmlCombinedReport = Path.Combine(reportDir, "CombinedReport.html");
											if (File.Exists(htmlCombinedReport))
											{
												// and copy it in output directory with CBFEM file name																					
												string htmlProtocol = Path.Combine(outDir, $"{projectName}.html");
												File.Copy(htmlCombinedReport, htmlProtocol, true);
											}
										}
										catch (Exception exc)
										{
											Trace.TraceError("Custom command failed {0}", exc.Message);
										}
									}
									else
									{
										Trace.TraceError("Custom command failed");
									}
									// The task and token source are disposed in the continuation,
									// and closing is posted to the dispatcher so that it runs on
									// the UI thread.
									taskRes.Dispose();
									cancelTokenSource.Dispose();

									Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
									{
										Application.Current.MainWindow.Close();
									}));
								}
								);
								taskReport.Start();
							}
						});
						break;
					}
				// Like the HTML protocol, but it first forces the report setup to all formulas,
				// theoretical background and the over-design range, and it writes a .docx instead
				// of copying the HTML.
				case GenerateCalculationProtocolWord:
					{
						ideaLogger.LogDebug("Docx generation start");
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;
						ideaLogger.LogDebug($"Project name: {projectName}");
						ideaLogger.LogDebug($"Project data: {conDataProvider.Data.ProjectData.Name}, {conDataProvider.Data.Connections?.Count} connections.");
						IdleStop();
						conDataProvider.Data.ReportSetup.Formulas = ConModeler.ConnectionPlugIn.ReportSetupData.eFormulas.eFormulaAll;
						conDataProvider.Data.ReportSetup.TheoreticalBckg = true;
						conDataProvider.Data.ReportSetup.ReportRange = ConModeler.ConnectionPlugIn.ReportSetupData.eReportRange.eOver_design;
						ideaLogger.LogDebug("Calculate all start");
						conDataProvider.CalculateAll((calculationRes) =>
						{
							ideaLogger.LogDebug("Calculate all end");
							IdleStop();
							if (calculationRes != null)
							{
								string outDir = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;
								// then generate report
								ideaLogger.LogDebug("Results are ready");
								ReportEditorVM reportEditor = new ReportEditorVM(myContainer, null);
								reportEditor.ListProviders = ReportPlugIn.ListProviders;
								TypeReport type = TypeReport.CompleteReport;
								CI.Common.DE.Instance.Data.TryGetValue(874, out object en_export);
								reportEditor.IsEnabledExport = (conDataProvider.Data.IsStudent == false) && (en_export == null || (Convert.ToBoolean(en_export) == false));
								reportEditor.DisabledExportByStudent = conDataProvider.Data.IsStudent;
								reportEditor.ReportType = type;

								CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

								// create prevert file to CBFEM know, that we waill generated docx
								File.Create(Path.Combine(outDir, $"{projectName}.chk")).Close();

								ideaLogger.LogDebug("Create report start");
								Task<DocumentIdentifierData> taskReport = reportEditor.CreateReport(cancelTokenSource.Token);
								taskReport.ContinueWith((taskRes) =>
								{
									ideaLogger.LogDebug("Create report end");

									IdleStop();

									// The header URL points to CombinedReportHeader.html when that
									// file is next to the report, otherwise to the report itself.
									if (taskRes.Status == TaskStatus.RanToCompletion && taskRes.Result != null)
									{
										string htmlCombinedReportHeaderUrl = Path.Combine(Path.GetDirectoryName(taskRes.Result.Url), "CombinedReportHeader.html");
										if (File.Exists(htmlCombinedReportHeaderUrl))
										{
											reportEditor.ReportWithHeaderUrl = htmlCombinedReportHeaderUrl;
											reportEditor.ReportUrl = taskRes.Result.Url;
										}
										else
										{
											reportEditor.ReportWithHeaderUrl = taskRes.Result.Url;
											reportEditor.ReportUrl = taskRes.Result.Url;
										}
									}

									if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
									{
										try
										{
											ideaLogger.LogDebug("Generate docx start");
											// generate docx from combined protocol
											string wordConProtocol = Path.Combine(outDir, $"{projectName}.docx");
											// The file name is the project name with .docx in the
											// output directory.
											reportEditor.GenerateWordFromCmd(wordConProtocol);

											// wait for docx file to exist
											while (!File.Exists(wordConProtocol))
											{
												Thread.Sleep(100);
											}

											ideaLogger.LogDebug("Generate docx end");
										}
										catch (Exception exc)
										{
											ideaLogger.LogDebug("Docx generation failed", exc);
											Trace.TraceError("Custom command failed {0}", exc.Message);
										}
									}
									else
									{
										ideaLogger.LogDebug("Creating of report ends with error.");
										Trace.TraceError("Custom command failed");
									}
									taskRes.Dispose();
									cancelTokenSource.Dispose();

									ideaLogger.LogDebug("Closing window.");

									Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
									{
										Application.Current.MainWindow.Close();
									}));
								}
								);
								taskReport.Start();
							}
							else
							{
								ideaLogger.LogDebug("There are no any results - no report generated!!");
							}
						});
						// This is logged as soon as CalculateAll has been called; the calculation
						// and report continue in the callbacks.
						ideaLogger.LogDebug("Docx generation end");

						break;
					}
				// Calculates the model and writes the summary results JSON through
				// OnJsonGenerated, which closes the window; a null calculation result writes
				// nothing.
				case GetSummaryResults:
					{
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;


						IdleStop();
						conDataProvider.CalculateAll((calculationRes) =>
						{
							IdleStop();
							if (calculationRes != null)
							{
								string outDir = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;

								conDataProvider.GetSummaryResults((string resultsJSON) =>
								{
									OnJsonGenerated(resultsJSON);
								});
							}
						});
						break;
					}
				// Copies solver input files like the HTML protocol mode, then writes the easy
				// protocol next to the project through OnEasyReportGenerated, which closes the
				// window.
				case GenerateEasyCalculationProtocol:
					{
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;

						IdleStop();
						conDataProvider.CalculateAll((calculationRes) =>
						{
							IdleStop();
							if (calculationRes != null)
							{
								// copy files first
								string outDir = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;
								foreach (var loadCase in calculationRes.CalculatedLoadceses)
								{
									if (File.Exists(loadCase.SolverInputFile))
									{
										string solverInputCopy = Path.Combine(outDir, $"{projectName}_{loadCase.ConnectionId}_{loadCase.LoadCaseId}.nas.chk");
										File.Copy(loadCase.SolverInputFile, solverInputCopy, true);
									}
								}

								conDataProvider.GetEasyProtocol((string modelData) =>
								{
									OnEasyReportGenerated(modelData);
								});
							}
						});
						break;
					}
				// No calculation is run; the complete report is built from the current data, and
				// its whole directory is zipped to the project path with a .zip extension.
				case GetDetailedProtocol:
					{
						MainPlugIn.RaiseOnIdle();
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;
						IdleStop();
						ReportEditorVM reportEditor = new ReportEditorVM(myContainer, null);
						reportEditor.ListProviders = ReportPlugIn.ListProviders;
						TypeReport type = TypeReport.CompleteReport;
						CI.Common.DE.Instance.Data.TryGetValue(874, out object en_export);
						reportEditor.IsEnabledExport = (conDataProvider.Data.IsStudent == false) && (en_export == null || (Convert.ToBoolean(en_export) == false));
						reportEditor.DisabledExportByStudent = conDataProvider.Data.IsStudent;
						reportEditor.ReportType = type;

						CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
						Task<DocumentIdentifierData> taskReport = reportEditor.CreateReport(cancelTokenSource.Token);
						taskReport.ContinueWith((taskRes) =>
						{
							IdleStop();
							if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
							{
								try
								{
									// get report files to temp directory
									string reportDir = Path.GetDirectoryName(taskRes.Result.Url);
									string htmlCombinedReport = Path.Combine(reportDir, "CombinedReport.html");
									if (File.Exists(htmlCombinedReport))
									{
										// zip reportDir 
										string zipDetailedProtocol = Path.ChangeExtension(this.CurrentProjectFilePath, "zip");
										// ZipFile.CreateFromDirectory throws when the zip already
										// exists; the catch logs the error and the window still
										// closes.
										ZipFile.CreateFromDirectory(reportDir, zipDetailedProtocol);
									}
								}
								catch (Exception exc)
								{
									ideaLogger.LogError(string.Format("Custom command failed {0}", exc.GetDescription(10)));
									Trace.TraceError("Custom command failed {0}", exc.Message);
								}
							}
							else
							{
								ideaLogger.LogError("Custom command failed");
								Trace.TraceError("Custom command failed");
							}
							taskRes.Dispose();
							cancelTokenSource.Dispose();

							Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
						   {
							   // The window is closed only if it still exists.
							   if (Application.Current.MainWindow != null)
								   Application.Current.MainWindow.Close();
						   }));
						}
	   );
						taskReport.Start();
						break;
					}
				case GetDetailedProtocolCompact:
					{						
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;
						bool bCalculateAll = true;

						// When an archive file sits next to the project ("<project path>.Archiv"),
						// the full calculation is skipped.
						if (File.Exists(CurrentProjectFilePath + ".Archiv"))
							bCalculateAll = false;

						IdleStop();
						//calculateAll need to generate LoadCaseResult.Total
						conDataProvider.PrepareForCreateReport((calculationRes) =>
						{
							IdleStop();
							ReportEditorVM reportEditor = new ReportEditorVM(myContainer, null);
							reportEditor.ListProviders = ReportPlugIn.ListProviders;
							TypeReport type = TypeReport.CompleteReport;
							CI.Common.DE.Instance.Data.TryGetValue(874, out object en_export);
							reportEditor.IsEnabledExport = (conDataProvider.Data.IsStudent == false) && (en_export == null || (Convert.ToBoolean(en_export) == false));
							reportEditor.DisabledExportByStudent = conDataProvider.Data.IsStudent;
							reportEditor.ReportType = type;

							CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
							Task<DocumentIdentifierData> taskReport = reportEditor.CreateReport(cancelTokenSource.Token);
							taskReport.ContinueWith((taskRes) =>
							{
								IdleStop();
								if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
								{
									try
									{
										// get report files to temp directory
										string reportDir = Path.GetDirectoryName(taskRes.Result.Url);
										string htmlCombinedReport = Path.Combine(reportDir, "CombinedReport.html");
										if (File.Exists(htmlCombinedReport))
										{
											// save compact version

											string strProtocolCompactFile = Path.ChangeExtension(this.CurrentProjectFilePath, "html");
											// The compact HTML is written to the project path with
											// an .html extension.
											GALVENO.UI.Common.HtmlProtocol.Helpers.XDocumentHelper.SaveAsCompactReport(htmlCombinedReport, strProtocolCompactFile);
										}
									}
									catch (Exception exc)
									{
										Trace.TraceError("Custom command failed {0}", exc.Message);
									}
								}
								else
								{
									Trace.TraceError("Custom command failed");
								}
								taskRes.Dispose();
								cancelTokenSource.Dispose();

								Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
							   {
								   Application.Current.MainWindow.Close();
							   }));
							}
		   );
							taskReport.Start();

						}, bCalculateAll);

						break;
					}
				// Serializes the loaded data as XML to "<name>.chk" in the output directory and
				// closes the window; FileMode.CreateNew makes the write throw if that file already
				// exists.
				case InputProjectTest:
					{
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;
						var outputPath = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;
						string fileName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);

						string fullNewFileName = Path.Combine(outputPath, fileName + ".chk");
						using (FileStream fsModel = new FileStream(fullNewFileName, FileMode.CreateNew, FileAccess.Write))
						{
							DataSerializer<ConDataContract>.WriteXML(fsModel, conDataProvider.Data);
							fsModel.Close();
						}
						Application.Current.MainWindow.Close();
						break;
					}
				// Starts a full calculation with an empty callback and leaves the window open.
				case CBFemOnAppStart:
					(myDalModel.Provider as ConDataProviderDAL).CalculateAll((CalculateAllResult calculationRes) =>
					{
						return;
					}
					);
					break;
				// The model is calculated, the result data is fetched, the project is saved, and
				// "<name>_check.xml" is written only if the save succeeded; the window closes in
				// every outcome, including a null calculation result.
				case RecalculateProject:
					{
						string projectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
						ConDataProviderDAL conDataProvider = myDalModel.Provider as ConDataProviderDAL;

						IdleStop();
						conDataProvider.CalculateAll((calculationRes) =>
						{
							IdleStop();
							if (calculationRes != null)
							{
								string outDir = string.IsNullOrEmpty(CommandOutputDir) ? System.IO.Path.GetDirectoryName(CurrentProjectFilePath) : CommandOutputDir;

								conDataProvider.GetResultData((modelData) =>
								{
									DataSave(DataProvider.Data, CurrentProjectFilePath, false, (saveRes) =>
									{
										if (saveRes == true)
										{
											string destFileName = Path.Combine(outDir, $"{projectName}_check.xml");
											// An absolute destination file name is kept as it is
											// by Path.Combine inside WriteResultData.
											WriteResultData(modelData, destFileName);
										}

										Application.Current.MainWindow.Close();
									}
									);
								});
							}
							else
								Application.Current.MainWindow.Close();
						});
						break;
					}
				// Any other argument is traced and closes the window.
				default:
					Trace.TraceInformation("Invalid argument '' {0}", CommandModeArgument);
					Application.Current.MainWindow.Close();
					break;

			}

			// Reached only for modes handled in the switch, not for automation.
			base.OnCustomCommand();
		}

		protected override void OnChangedActualPlugIn(SyneLin.Common.PlugIn.IPlugIn _old, SyneLin.Common.PlugIn.IPlugIn _new)
		{
			base.OnChangedActualPlugIn(_old, _new);
			// ConnectionPlugIn is null while connections are disabled, so floating windows are
			// hidden or shown only when the gate is open.
			if (_old != null && _old == this.ConnectionPlugIn)
			{
				(this.ConnectionPlugIn as ConnectionPlugIn.ConnectionPlugIn).HideFloatingWindows();
			}
			if (_new != null && _new == this.ConnectionPlugIn)
			{
				(this.ConnectionPlugIn as ConnectionPlugIn.ConnectionPlugIn).ShowFloatingWindows();
			}
		}

		/// <summary>
		/// Without CommandOutputDir, the file goes next to the project with a .json extension
		/// (project "A.xyz" gives "A.json"); when CommandOutputDir is set it is the full output
		/// path, and the window closes after the write.
		/// </summary>
		protected void OnJsonGenerated(string result)
		{
			var currentDirectory = Path.GetDirectoryName(CurrentProjectFilePath);
			var currentFile = Path.GetFileName(CurrentProjectFilePath);
			var outputFile = Path.ChangeExtension(currentFile, ".json");
			string pathBase = string.IsNullOrEmpty(CommandOutputDir) ? Path.Combine(currentDirectory, outputFile) : CommandOutputDir;
			var fn = Path.GetFullPath(pathBase);
			Trace.TraceInformation("Writing data to {0}", fn);
			File.WriteAllText(fn, result, System.Text.Encoding.Unicode);
			Application.Current.MainWindow.Close();
		}

		/// <summary>
		/// A relative or missing file name is resolved against the project directory (default: the
		/// project name with .html); the window closes in the finally block even if the write
		/// throws.
		/// </summary>
		protected void OnEasyReportGenerated(string result, string filename = null) 
		{
			try
			{
				if (string.IsNullOrEmpty(filename))
				{ 
					var currentFile = Path.GetFileName(CurrentProjectFilePath);
					filename = Path.ChangeExtension(currentFile, ".html"); 
				} 
				var currentDirectory = Path.GetDirectoryName(CurrentProjectFilePath);
				var destinationFile = Path.GetFullPath(Path.Combine(currentDirectory, filename));
				Trace.TraceInformation("Writing data to {0}", destinationFile);
				File.WriteAllText(destinationFile, result, System.Text.Encoding.Unicode);			
			}
			finally
			{ 
				Application.Current.MainWindow.Close();
			}
		}

		/// <summary>
		/// The default is the project name with .xml; a relative name is resolved against the
		/// project directory, and a rooted one is used as is. Unlike the other writers, this one
		/// leaves the window open.
		/// </summary>
		protected void WriteResultData(string result, string filename = null)
		{
			if (string.IsNullOrEmpty(filename))
			{
				var currentFile = Path.GetFileName(CurrentProjectFilePath);
				filename = Path.ChangeExtension(currentFile, ".xml");
			}
			var currentDirectory = Path.GetDirectoryName(CurrentProjectFilePath);
			var destinationFile = Path.GetFullPath(Path.Combine(currentDirectory, filename));
			Trace.TraceInformation("Writing data to {0}", destinationFile);
			File.WriteAllText(destinationFile, result, System.Text.Encoding.Unicode);
		}

		/// <summary>
		/// Called from MainPlugIn.OnConnEnable and from the teardown in OnDataChanged; it sets the
		/// gate and notifies ConnectionPlugIn bindings.
		/// </summary>
		private void SetConnEnable(bool b)
		{
			bGcssEneble = b;
			RaisePropertyChanged($"ConnectionPlugIn");

			//Open ConnectionSF
			if (b && (SyneLin.WsBase.WsApp.Brand == GALVENO.UI.Common.Brand.ConSF))
				myConnectionPlugIn.SetActualTaskCommand.Execute(ConModeler.ConnectionPlugIn.TaskIdent.Connection.ToString()); // focus connection by default for ConSF (not access Material/Sections)
		}

		/// <summary>
		/// Get if  is able Report
		/// </summary>
		private void ReportPlugInEnable()
		{
			// Without loaded data the report plug-in is disabled; with data it is enabled exactly
			// when Connections.Count is above zero.
			if (ReportPlugIn != null)
			{
				if (IsExistData)
				{
					ConDataContract data = DataProvider.Data;

					ReportPlugIn.IsEnabled = data.Connections.Count > 0;

				}
				else
				{
					ReportPlugIn.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Runs on every MainPlugIn data change, so adding or removing connections toggles the
		/// report plug-in.
		/// </summary>
		private void MainPlugIn_OnChangedData(SyneLin.Common.PlugIn.IPlugIn sender, TypeChanged typeChange)
		{
			//Report plug dis/enable
			ReportPlugInEnable();
		}

		/// <summary>
		/// Suppresses finalization after the managed release, so the finalizer does not run
		/// Dispose(false) again.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls do nothing.
			if (!disposed)
			{
				if (disposing)
				{
					// Errors from disposing the automation host are swallowed; the field stays set
					// only if that Dispose throws.
					var disposableAutomation = this.connectionAutomation as IDisposable;
					if (disposableAutomation != null)
					{
						try
						{
							disposableAutomation.Dispose();
							this.connectionAutomation = null;
						}
						catch
						{
						}
					}
					mySFLibInstance.Dispose();
				}

				// Unsubscribe
				recentFilesManager.OnRecentFilesChanged -= OnRecentFilesChanged;

				disposed = true;
			}
		}
	}
}
