/*
 * Startup wiring for the application as a Prism module. On initialization it logs the launch,
 * resolves services, adds two modules, binds five views to named regions, and feeds presentation
 * updates from a filtered stream of store states. It then registers the open, save and close
 * commands and starts the service host and background services under one shared cancellation
 * token. Next it hooks host-application status changes, connects gRPC when a port is configured,
 * and runs the automation client without waiting for it. Finally it checks write access and either
 * opens the project at the configured path or prepares a new one. Dispose ends the store
 * subscription and cancels that token.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CI.Common.Store.History;
using GALVENO.UI.Common.Events;
using CI.Units;
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Events;
using PrideZa.Modules;
using PrideZa.Plugin;
using PrideZa.Plugin.Grpc;
using PrideZa.Services;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;
using Redux;

namespace ValroTra
{
	/// <summary>
	/// Module that initializes the checkbot application
	/// </summary>
	internal sealed partial class SelectionToken : Prism.Modularity.IModule, IDisposable
	{
		#region Private Fields

		/// <summary>
		/// The logger.
		/// </summary>
		private readonly PrideZa.Diagnostics.IIdeaLogger logger;

		/// <summary>
		/// The region manager.
		/// </summary>
		private readonly IRegionManager regionManager;

		/// <summary>
		/// Guards Dispose(bool) so the subscription and token source are released at most once.
		/// </summary>
		private bool IsDisposed;

		/// <summary>
		/// Assigned in OnInitialized and disposed in Dispose(bool), which stops further
		/// presentation updates.
		/// </summary>
		private IDisposable storeSubscription;

		/// <summary>
		/// Its token is shared by the service host and the background services, so cancelling it in
		/// Dispose signals all of them at once.
		/// </summary>
		private CancellationTokenSource cts;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionToken"/> class.
		/// </summary>
		public SelectionToken(IRegionManager regionManager)
		{

			this.regionManager = regionManager;

			logger = PrideZa.Diagnostics.IdeaLogManager.CreateLogger("checkbot", default(LoggerCreationOptions));

		} // SelectionToken


		#region Public Properties
		/// <summary>
		/// Gets the region manager.
		/// </summary>
		/// <value>
		/// The region manager.
		/// </value>
		public IRegionManager RegionManager
		{
			get { return this.regionManager; }
		}

		#endregion

		/// <summary>
		/// Initializes the module: registers the views and commands, connects to the host application and opens the project.
		/// </summary>
		/// <param name="containerProvider"></param>
		public void OnInitialized(IContainerProvider containerProvider)
		{
			// The full command line and process identity are logged first, so every launch can be
			// traced.
			var args = Environment.GetCommandLineArgs();
			var process = Process.GetCurrentProcess();
			logger.LogInformation(string.Format("Checkbot started with arguments '{0}', process '{1}', id '{2}'", string.Join(" ", args), process?.ProcessName, process?.Id));

			var config = containerProvider.Resolve<IApplicationConfig>();
			var store = containerProvider.Resolve<IStore<State>>();
			var ea = containerProvider.Resolve<IEventAggregator>();
			containerProvider.Resolve<SyneLin.MPRL.IMprlManager>();
			var libRepos = containerProvider.Resolve<PrideZa.ILibEntityReposFactory>();
			var moduleService = containerProvider.Resolve<IModuleService>();
			moduleService.AddModule(containerProvider.Resolve<ConnectionModuleIS>());
			moduleService.AddModule(containerProvider.Resolve<MemberModuleIS>());

			// Prism creates each view when a region with the given name is loaded; the name
			// strings must match the region names exactly.
			regionManager.RegisterViewWithRegion("Content", typeof(PrideZa.Views.ContentView));
			regionManager.RegisterViewWithRegion("DataTab", typeof(PrideZa.Views.DataView));
			regionManager.RegisterViewWithRegion("MessagesTab", typeof(PrideZa.Views.ModelEntitiesView));
			regionManager.RegisterViewWithRegion("RibbonRegion", typeof(PrideZa.Views.RibbonView));
			regionManager.RegisterViewWithRegion("StatusBar", typeof(PrideZa.Views.StatusBarView));

			var pService = containerProvider.Resolve<IPresentationService>();
			// The anonymous-type key compares all five values with Equals, so UpdatePresentation
			// runs only when at least one of them changes. A dispatched action that leaves all
			// five unchanged triggers no redraw.
			storeSubscription = store
				.DistinctUntilChanged(o => new
				{
					o.IdeaProject,
					o.SelectedItems,
					o.ContainerStorage,
					DrawingSetup = o.AppState?.DrawingSetup,
					DResults = o.AppState?.ResultsDrawingSetup
				})
				.Subscribe(o =>
				{
					pService.UpdatePresentation(o, false);
				});

			var projectService = containerProvider.Resolve<IProjectService>();

			RegisterCommands(containerProvider.Resolve<IApplicationCommands>(), ea, store, projectService);

			// Created before the host and background services start, because both receive its
			// token.
			cts = new CancellationTokenSource();

			var progressCallback = containerProvider.Resolve<IProgressCallback>();

			containerProvider.Resolve<IIdeaServiceHost<IProgressCallback>>().Start(string.Empty, cts.Token, progressCallback);
			containerProvider.StartBackgroundServices(cts.Token);

			var sharedSettingsFactory = containerProvider.Resolve<ISharedSettingsFactory>();

			IBIMPluginClient<IApplicationBIM> automationHosting = null;
			automationHosting = containerProvider.Resolve<IBIMPluginClient<IApplicationBIM>>();

			// The handler's work is posted to the application dispatcher, so the store dispatch
			// and the event publish run there and not on the thread that raised the event.
			automationHosting.AppStatusChanged += new ISEventHandler((sender, e) =>
			{
				Application.Current.Dispatcher.InvokeLogged("AppStatusChanged", () =>
				{
					// Connected only when the event status is the default AppStatus and the client
					// still has the IsClient flag. If IsClient is set but e.Status is non-default,
					// the result is not connected.
					bool isConnected = e.Status == default(AppStatus) && automationHosting.Status.HasFlag(AutomationStatus.IsClient);
					string message = "Host application status: " + (isConnected ? "connected" : "not connected");
					logger.LogDebug(message);
					store.Dispatch(new SetBimConnectedAction(isConnected));
					ea.GetEvent<StatusMessageEvent>().Publish(new StatusMessagePayload(message, 5));
				}, DispatcherPriority.Normal);
			});

			// gRPC starts only when a port is configured; a port string that is not an integer
			// makes int.Parse throw out of OnInitialized.
			if (!string.IsNullOrEmpty(config.GrpcPort))
			{
				var gc = containerProvider.Resolve<IGrpcCommunicator>();
				gc.Connect(config.ClientId, int.Parse(config.GrpcPort));
				// The continuation runs whether StartAsync faults or completes; a fault is logged
				// as a warning and skips the finished message.
				var grpcTask = gc.StartAsync().ContinueWith(t =>
				{
					if (t.Exception != null)
					{
						logger.LogWarning("gRPC communication failed", t.Exception);
						return;
					}

					logger.LogDebug("gRPC communication finished");
				});
			}

			// Not waiting for this task, this is the main thread and it should not block.
			var runTask = automationHosting.RunAsync(config.ClientId).ContinueWith(t =>
			{
				// A faulted run is logged on the continuation's thread, and the status message is
				// then published through the dispatcher.
				if (t.Exception != null)
				{
					logger.LogError("There were some errors while opening an Prideza project.", t.Exception);
					Application.Current.Dispatcher.InvokeLogged("OpenProjectFailed", () =>
					{
						ea.GetEvent<StatusMessageEvent>().Publish(new StatusMessagePayload("Wait...couldn't open your Idea file", 5));
					}, DispatcherPriority.Normal);
				}
			});

			var projectPath = config.ProjectPath;
			if (!string.IsNullOrEmpty(projectPath))
			{
				// The parent directory is checked because the project directory itself may not
				// exist yet and is created below. For example, "Data\Bridge" checks
				// "Data\Bridge\..", which is Data.
				if (!HasWriteAccess(new DirectoryInfo(Path.Combine(projectPath, ".."))))
				{
					logger.LogInformation("No write access to the project directory '" + projectPath + "', the application will be closed");
					MessageBox.Show(Properties.Resources.NoWriteAccess + " " + Properties.Resources.ContactAdministrator, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
					// Exit ends the process right after the message box, so nothing below runs.
					Environment.Exit(0);
				}
			}

			if (!string.IsNullOrEmpty(projectPath))
			{
				logger.LogInformation("Opening the project directory '" + projectPath + "'");
				if (!Directory.Exists(projectPath))
				{
					// A freshly created directory is empty, so the new-project branch below is
					// taken.
					Directory.CreateDirectory(projectPath);
				}

				// Only files directly in the directory count; a folder holding only subdirectories
				// is treated as empty.
				if (Directory.EnumerateFiles(projectPath).Any())
				{
					// Enum.TryParse also accepts numeric strings; any unparsable setting falls
					// back to the enum's default value.
					if (!Enum.TryParse(Properties.Settings.Default.UnitSystem, out EUnitSystem unitSystem))
					{
						unitSystem = default(EUnitSystem);
					}

					try
					{
						// ZoomAll and closing the backstage happen only when opening and
						// dispatching succeed; any exception skips them and goes to the catch.
						var action = store.Dispatch(projectService.OpenProject(sharedSettingsFactory, projectPath, unitSystem));
						pService.ZoomAll();
						ea.GetEvent<CloseBackstageEvent>().Publish();
					}
					catch (Exception ex)
					{
						logger.LogError("The project could not be opened", ex);
						// If resolving or showing the dialog fails, a plain message box shows the
						// same text.
						try
						{
							containerProvider.Resolve<IDialogService>().ShowDialog(ex.Message, null, null);
						}
						catch
						{
							MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
						}
					}
				}
				else
				{
					// The last path segment becomes the name and the rest the directory:
					// "Data\Bridge" gives "Bridge" and "Data". A trailing separator gives an empty
					// name.
					var projectName = Path.GetFileName(projectPath);
					var projectDirectory = Path.GetDirectoryName(projectPath);
					var projectNameEvent = ea.GetEvent<SetProjectNameEvent>();
					var payload = new SetProjectNamePayload();
					payload.ProjectName = projectName;
					payload.ProjectDirectory = projectDirectory;
					payload.Origin = PrideZa.OriginType.Checkbot;
					projectNameEvent.Publish(payload);
					ea.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.New);
				}
			}

		} // OnInitialized

		#region Private Methods

		/// <summary>
		/// Registers the open, save and close commands.
		/// </summary>
		private static void RegisterCommands(IApplicationCommands commands, IEventAggregator ea, IStore<State> store, IProjectService projectService)
		{
			// Open only shows the backstage Open page; the actual loading happens elsewhere.
			var openCommand = new DelegateCommand(() => ea.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.Open));
			commands.OpenCommand.RegisterCommand(openCommand);

			// Shared by the save command and, through saveCommand.Execute, by CloseProject.
			void SaveProject()
			{
				var state = store.GetState();
				if (state.IdeaProject == null)
				{
					return;
				}

				var action = store.Dispatch(projectService.SaveProject(state.IdeaProject));
				// The saved message is published after the dispatch returns; if the dispatch
				// throws, no message is shown.
				ea.GetEvent<StatusMessageEvent>().Publish(new StatusMessagePayload(Properties.Resources.ProjectSaved, 5));
			}

			// The command is always enabled; SaveProject itself does nothing with no project open.
			var saveCommand = new DelegateCommand(SaveProject, () => true);
			commands.SaveCommand.RegisterCommand(saveCommand);

			void CloseProject()
			{
				var state = store.GetState();
				if (state.IdeaProject == null)
				{
					return;
				}

				// Unsaved data is saved without prompting before the close action is dispatched.
				if (projectService.HasUnsavedData)
				{
					saveCommand.Execute();
				}

				var action = store.Dispatch(new CloseProjectAction());
			}

			var closeCommand = new DelegateCommand(CloseProject);
			commands.CloseCommand.RegisterCommand(closeCommand);
		}

		/// <summary>
		/// Checks whether the current user has write access to the directory.
		/// </summary>
		/// <param name="directory">The directory to be checked.</param>
		private bool HasWriteAccess(DirectoryInfo directory)
		{
			AuthorizationRuleCollection rules;
			WindowsIdentity identity;
			try
			{
				// Both explicit and inherited rules are read, with identities given as SIDs. Only
				// UnauthorizedAccessException maps to false; any other exception propagates to the
				// caller.
				rules = directory.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
				identity = WindowsIdentity.GetCurrent();
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}

			// Stays false unless a matching Allow rule grants full write rights.
			bool hasWriteAccessToFolder = false;

			// Get SID of the current user
			var sidFilter = identity.User.Value;

			foreach (FileSystemAccessRule rule in rules)
			{
				// A rule applies if its SID string begins with the user's SID or is one of the
				// user's group SIDs; all other rules are skipped.
				if (!rule.IdentityReference.Value.StartsWith(sidFilter) && !identity.Groups.Contains(rule.IdentityReference))
				{
					continue;
				}

				// A matching Deny rule carrying any one of the four write rights returns false at
				// once, even if an Allow rule was seen earlier.
				if (rule.FileSystemRights.HasFlag(FileSystemRights.Write)
					|| rule.FileSystemRights.HasFlag(FileSystemRights.WriteAttributes)
					|| rule.FileSystemRights.HasFlag(FileSystemRights.WriteData)
					|| rule.FileSystemRights.HasFlag(FileSystemRights.AppendData))
				{
					if (rule.AccessControlType == AccessControlType.Deny)
					{
						return false;
					}
				}

				// FileSystemRights.Write already combines WriteData, AppendData and
				// WriteAttributes, among others, so this test passes only when Write is fully
				// granted. An Allow rule with only WriteData and AppendData does not count.
				if (rule.FileSystemRights.HasFlag(FileSystemRights.Write)
					&& rule.FileSystemRights.HasFlag(FileSystemRights.WriteAttributes)
					&& rule.FileSystemRights.HasFlag(FileSystemRights.WriteData)
					&& rule.FileSystemRights.HasFlag(FileSystemRights.AppendData))
				{
					if (rule.AccessControlType == AccessControlType.Allow)
					{
						hasWriteAccessToFolder = true;
					}
				}
			}

			return hasWriteAccessToFolder;
		}

		private static IStore<State> CreateStore(IStateHistory<State> stateHistory, IModuleService moduleService, PrideZa.ILibEntityReposFactory ler, IConnControlService ccs)
		{
			var initialState = ApplicationStateProvider.InitializeState();

			var reducer = MiddlewareProvider.ReducerWrap(stateHistory, moduleService, ler, ccs);
			return new Store<State>(new Reducer<State>(reducer.Invoke), initialState);
		}

		/// <summary>
		/// Releases unmanaged and optionally managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		private void Dispose(bool disposing)
		{

			if (!IsDisposed)
			{
				if (disposing)
				{
					// Cancel runs before Dispose on the token source; cancelling an already
					// disposed source would throw ObjectDisposedException.
					storeSubscription?.Dispose();
					if (cts != null)
					{
						cts.Cancel();
						cts.Dispose();
					}
				}

				IsDisposed = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
		}
		#endregion
	}
}
