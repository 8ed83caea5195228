/*
 * A Prism module that, once initialized, registers the shell views in four regions, hooks save,
 * save-as and close commands to the Redux store and project service, and starts a service host
 * plus a BIM plugin client. Client status changes are posted to the WPF dispatcher, where they
 * update the store's connection flag and the status bar. It then either opens the configured
 * working directory as a project or prepares a new one there. Disposing cancels the token handed
 * to the service host.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Redux;
using PrideZa;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Events;
using PrideZa.OpenModelLink.Dialogs;
using PrideZa.Plugin;
using PrideZa.Services;
using PrideZa.SettingsStore.Services;
using PrideZa.Store;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Views;
using SyneLin.WsBase.PlugIn.Framework;
using CI.Common.Store.History;
using GALVENO.UI.Common.Events;

namespace SybeZo
{
	internal sealed partial class BIMConfigModule : Prism.Modularity.IModule, IDisposable
	{
		private readonly IIdeaLogger _logger;
		private bool _disposed;
		/// <summary>
		/// Created in OnInitialized and passed to StartServer; stays null until then, which is why
		/// Dispose checks it before cancelling.
		/// </summary>
		private CancellationTokenSource backgroundOperationsTokenSource;

		public BIMConfigModule(IRegionManager regionManager)
		{
			this.RegionManager = regionManager;
			this._logger = IdeaDiagnostics.GetLogger(nameof(BIMConfigModule));
		}

		public IRegionManager RegionManager { get; }

		public void OnInitialized(IContainerProvider containerProvider)
		{
			this._logger.LogInformation("Initializing");
			Setup.IsOpenmodelpluginsetOnce = true;
			IApplicationConfig config = containerProvider.Resolve<IApplicationConfig>();

			this.RegionManager.RegisterViewWithRegion("ContentRegion", typeof(ContentView));
			this.RegionManager.RegisterViewWithRegion("DataRegion", typeof(DataView));
			this.RegionManager.RegisterViewWithRegion("ToolBarCommandRegion", typeof(RibbonView));
			this.RegionManager.RegisterViewWithRegion("StateStatus", typeof(StatusBarView));

			var store = containerProvider.Resolve<IStore<State>>();
			var ea = containerProvider.Resolve<IEventAggregator>();
			var projectService = containerProvider.Resolve<IProjectService>();
			CreateApplicationCommands(containerProvider.Resolve<IApplicationCommands>(), ea, store, projectService);

			var defaultApiInput = containerProvider.Resolve<IProgressCallback>();
			var hostRsConnect = containerProvider.Resolve<IIdeaServiceHost<IProgressCallback>>();
			backgroundOperationsTokenSource = new CancellationTokenSource();
			hostRsConnect.StartServer(string.Empty, backgroundOperationsTokenSource.Token, defaultApiInput);

			IBIMPluginClient<IApplicationBIM> automationHosting = containerProvider.Resolve<IBIMPluginClient<IApplicationBIM>>();
			// The update is queued with BeginInvoke so the store and the event aggregator are
			// touched only on the UI dispatcher. Being connected needs both a Started status and
			// the IsClient flag. The message says "disconnected" only for Finished, so any other
			// status reads "connected" even when isConnected is false.
			automationHosting.AppStatusChanged += (sender, args) =>
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
				{
					bool isConnected = args.Status == AppStatus.Started && automationHosting.Status.HasFlag(AutomationStatus.IsClient);
					store.Dispatch(ConnectionFactory.SetConnected(isConnected));
					ea.GetEvent<StatusMessageEvent>().Publish(StatusMessageFactory.IdeaStatus(
						string.Format("BIM application {0}", args.Status == AppStatus.Finished ? "disconnected" : "connected"), 5));
				}));
			};

			// RunAsync is not awaited, so initialization carries on while the client starts. The
			// continuation acts only when the task faulted: it logs the error and posts a status
			// message through the dispatcher.
			_ = automationHosting.RunAsync(config.ClientId).ContinueWith(task =>
			{
				if (task.Exception != null)
				{
					this._logger.LogError("Starting of the BIM client failed", task.Exception);
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
					{
						ea.GetEvent<StatusMessageEvent>().Publish(StatusMessageFactory.IdeaStatus("BIM client is not available", 5));
					}));
				}
			});

			// A null or empty working directory skips project setup. A missing directory is
			// created first. If it holds any top-level file, it is opened as a project and the
			// method returns. Otherwise the last path segment becomes the project name and its
			// parent the path. For example "C:\Work\Bridge" gives name "Bridge" and path
			// "C:\Work", and the backstage opens on the New page.
			string workingDirectory = config.WorkingDirectory;
			if (!string.IsNullOrEmpty(workingDirectory))
			{
				this._logger.LogInformation("Working directory '" + workingDirectory + "'");
				if (!Directory.Exists(workingDirectory))
				{
					Directory.CreateDirectory(workingDirectory);
				}

				if (Directory.EnumerateFiles(workingDirectory).Any())
				{
					store.Dispatch(ProjectFactory.Open(projectService, workingDirectory));
					ea.GetEvent<CloseBackstageEvent>().Publish();
					return;
				}

				string projectName = Path.GetFileName(workingDirectory);
				string projectPath = Path.GetDirectoryName(workingDirectory);
				SetProjectNameEvent setProjectNameEvent = ea.GetEvent<SetProjectNameEvent>();
				SetProjectNamePayload payload = new SetProjectNamePayload();
				payload.Name = projectName;
				payload.Path = projectPath;
				payload.Origin = OriginType.Bim;
				setProjectNameEvent.Publish(payload);
				ea.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.New);
			}
		}

		/// <summary>
		/// Builds a store starting from an empty State, with the root reducer made from the
		/// history, module service and settings provider, and with no middleware.
		/// </summary>
		private static IStore<State> CreateStore(IStateHistory<State> stateHistory, IModuleService moduleService, IAppSettingsProvider appSettingsProvider)
		{
			State initialState = new State();
			return new Store<State>(new Reducer<State>(RootReducer.Create(stateHistory, moduleService, appSettingsProvider).Invoke), initialState, Array.Empty<Middleware<State>>());
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// The flag makes repeated calls harmless; the server's token is cancelled once.
			if (!this._disposed)
			{
				// When disposing is false nothing is released, but the flag is still set.
				if (disposing && backgroundOperationsTokenSource != null)
				{
					backgroundOperationsTokenSource.Cancel();
					backgroundOperationsTokenSource.Dispose();
				}

				this._disposed = true;
			}
		}

		/// <summary>
		/// Save-as opens the backstage on its Save page. Save does nothing without a loaded project
		/// and can always execute. Close also does nothing without a project.
		/// </summary>
		private static void CreateApplicationCommands(IApplicationCommands applicationCommands, IEventAggregator eventAggregator,
	IStore<State> store, IProjectService projectService)
		{
			DelegateCommand openBackstageCommand = new DelegateCommand(() =>
			{
				eventAggregator.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.Save);
			});

			applicationCommands.SaveAsCommand.RegisterCommand(openBackstageCommand);

			DelegateCommand saveCommand = new DelegateCommand(
				() =>
				{
					State state = store.GetState();
					if (state.Project != null)
					{
						store.Dispatch(ProjectFactory.Save(projectService, state.Project));
						eventAggregator.GetEvent<StatusMessageEvent>().Publish(StatusMessageFactory.IdeaStatus(Properties.Resources.ProjectSaved, 5));
					}
				},
				() => true);

			applicationCommands.SaveCommand.RegisterCommand(saveCommand);

			DelegateCommand closeProjectCommand = new DelegateCommand(
				() =>
				{
					if (store.GetState().Project != null)
					{
						if (projectService.IsModified)
						{
							// A modified project is saved before the close is dispatched. The save
							// command reads the current state again before acting.
							saveCommand.Execute();
						}

						store.Dispatch(ProjectFactory.Close());
					}
				});

			applicationCommands.CloseCommand.RegisterCommand(closeProjectCommand);
		}
	}
}
