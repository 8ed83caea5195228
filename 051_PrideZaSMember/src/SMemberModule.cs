/*
 * Boots the member-design module: it wires the Redux-style store to the presentation and storage
 * services, registers views and the save, save-as and close commands, and opens the project named
 * by the application configuration. Project data comes from the configured directory, or over a
 * pipe in plugin mode. The opened project is first checked against license country restrictions.
 * In test mode an automated run follows: it performs the requested analysis and any prerequisite
 * analyses in sequence, each reading the results the previous stage left in the store, then writes
 * a report to the output directory and exits the process. When a gRPC port is configured, plugin
 * communication and automation hosting also start.
 */
using GALVENO;
using CI.Common.Store.History;
using CI.GraphicModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SyneLin.Connections.Model;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.AppAutomation.ProjectData;
using PrideZa.Diagnostics;
using PrideZa.Plugin.Grpc;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.SMember.Services;
using PrideZa.SMember.Views;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Reducers;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services;
using Unity;

namespace PrideZa.SMember
{
	// The joints' model class (SyneLin.Connections.Model) is meant: the namespace PrideZa.ConnectionModel would hide it.
	using ConnectionModel = SyneLin.Connections.Model.ConnectionModel;
	// The concrete check's action creator (ExternalCheckActionCreator.RunCalculation) is dispatched as an asynchronous creator, whose task the module continues.
	using CI.Common.Store.Actions;
	// The summary of the results is PrideZa.Structure.Presentation.ResultsData's.
	using ResultsData = PrideZa.Structure.Presentation.ResultsData;

	public partial class SMemberModule : Prism.Modularity.IModule
	{
		private const string CurrentSubStructureIdProperty = "current-substructure-id";
		/// <summary>
		/// Injected by Prism and used only in OnInitialized to register views into named regions.
		/// </summary>
		private readonly IRegionManager _regionManager;

		/// <summary>
		/// Gets the "regionManager".
		/// </summary>
		public IRegionManager RegionManager => _regionManager;

		public SMemberModule(IRegionManager regionManager)
		{
			_regionManager = regionManager;
		}

		/// <summary>
		/// One static logger shared by all instances and by the static helpers below.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaLogManager.GetLogger(typeof(SMemberModule), IdeaMessageGroup.PluginModule);

		/// <summary>
		/// Nothing happens but a log line when the outputDir argument is missing or names a
		/// directory that does not exist. The temp path is the only directory this method creates.
		/// Callers continue the returned task to close the application.
		/// </summary>
		public async Task RunIxvolix(IContainerProvider containerProvider)
		{
			var tempPath = Path.GetTempPath();
			AutomationFileFields.CreateDirectoryIfNotExists(tempPath);

			string outputDir;
			bool isOutDir = BaseModule.GetStringValue(ProgramArguments.Current, "outputDir", out outputDir);

			if (isOutDir && Directory.Exists(outputDir))
			{
				logger.Info($"Executing SMemberModule.RunIxvolix, parameter outputDir={outputDir}");

				//retrieve instances from container
				var store = containerProvider.Resolve<IStore<SMemberState>>();
				var calculationService = containerProvider.Resolve<ICalculationService>();
				var checkService = containerProvider.Resolve<ICheckService>();
				var reportService = containerProvider.Resolve<IReportService>();

				// When no analysisType argument is given, the run defaults to MNA.
				AnalysisModel.SolverAnalysisType analysisType;
				if (!ProgramArguments.Current.TryGetValue("analysisType", out analysisType))
					analysisType = AnalysisModel.SolverAnalysisType.MNA;

				// FemResults' models go back in the order the creators take them (analysis, frame, frame NLA, imported), as the module orders its MnaModel, LbaModel, GmnaModel, GmniaModel.
				switch (analysisType)
				{
					case AnalysisModel.SolverAnalysisType.LA:
					case AnalysisModel.SolverAnalysisType.MNA:
					case AnalysisModel.SolverAnalysisType.GMNA:
					{
						// The state is captured once here, before any calculation in this branch
						// runs.
						var state = store.GetState();
						// Only concrete material with LA takes the external-check path. MNA, GMNA,
						// and LA for other materials take the plain path below.
						if (state.AppStateNotPersistent.Material == MaterialType.Concrete && analysisType == AnalysisModel.SolverAnalysisType.LA)
						{
							var femResults = store.GetState().Results?.FemResults;
							// The FEM calculation must finish before the external check, because
							// the check is fed the FEM results re-read from the store inside the
							// dispatcher callback.
							await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, analysisType, femResults?.AnalysisModel, femResults?.AnalysisModelFrame, femResults?.AnalysisModelFrameNLA, femResults?.AnalysisModelImported, null);

							var externalCheckService = containerProvider.Resolve<IExternalCheckService>();
							var inputModel = state.InputModel;
							var designMembers = inputModel?.SubStructure.Geometry.Members.OfType<IDesignMemberInSubStructure>().ToList();
							// Remembered so that both exits from this path, the early return and
							// the continuation, reset the locator provider to it.
							var previousServiceLocator = ServiceLocator.Current;
							// RCS parameters are derived from the design members before the old
							// RCS results are disposed below.
							var rcsParameters = ExternalCheckActionCreator.GetRcsParameters(store, designMembers, null);

							var results = state.Results;
							// Old RCS results are disposed and cleared so they are not kept
							// alongside the results of the new check.
							if (results.RcsCheckResults != null)
							{
								results.RcsCheckResults.Dispose();
								results.RcsCheckResults = null;
							}

							var issues = state.NonConformityIssues;
							// Any error-severity issue stops the run here with no check and no
							// report. The caller's continuation still closes the application.
							if (issues.Any(x => x.Severity == NonConformitySeverity.Error))
							{
								ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
								return;
							}

							var app = Application.Current;
							// Invoke with a task-returning delegate runs the dispatch on the UI
							// thread and hands back that task for awaiting. On that thread,
							// SynchronizationContext.Current is the dispatcher's context, so its
							// Send marshals work back to the UI.
							await app.Dispatcher.Invoke(() =>
							{
								var currentResults = store.GetState().Results?.FemResults;
								var dispatchValue = store.Dispatch(ExternalCheckActionCreator.RunCalculation(externalCheckService, analysisType, currentResults?.AnalysisModel, currentResults?.AnalysisModelFrame, currentResults?.AnalysisModelImported, null, rcsParameters, SynchronizationContext.Current.Send));
								// The report and the exit happen only when the dispatched task
								// completes, and they run whether that task succeeded or faulted.
								// The outer await waits for this continuation, so the caller's
								// own CloseAndExit cannot run before the report is written.
								return dispatchValue.ContinueWith(
									(t) =>
									{
										ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
										SolveAndExport(outputDir, store, reportService);
										CloseAndExit(containerProvider, store);
									});
							});
						}
						else
						{
							// Plain path: calculate, then report. Closing is left to the caller.
							var femResults = store.GetState().Results?.FemResults;
							await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, analysisType, femResults?.AnalysisModel, femResults?.AnalysisModelFrame, femResults?.AnalysisModelFrameNLA, femResults?.AnalysisModelImported, null);
							SolveAndExport(outputDir, store, reportService);
						}

						break;
					}

					// LBA runs on MNA results. MNA is calculated first, and the store's refreshed
					// FEM results are then passed to the LBA run.
					case AnalysisModel.SolverAnalysisType.LBA:
					{
						var mnaResults = store.GetState().Results?.FemResults;
						await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, AnalysisModel.SolverAnalysisType.MNA, mnaResults?.AnalysisModel, mnaResults?.AnalysisModelFrame, mnaResults?.AnalysisModelFrameNLA, mnaResults?.AnalysisModelImported, null);

						var femResults = store.GetState().Results?.FemResults;
						await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, analysisType, femResults?.AnalysisModel, femResults?.AnalysisModelFrame, femResults?.AnalysisModelFrameNLA, femResults?.AnalysisModelImported, null);
						SolveAndExport(outputDir, store, reportService);
						break;
					}

					// GMNIA needs both earlier stages. The sequence is MNA, then LBA, then GMNIA,
					// and each call reads FEM results from the store only after the previous await
					// completes.
					case AnalysisModel.SolverAnalysisType.GMNIA:
					{
						var mnaResults = store.GetState().Results?.FemResults;
						await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, AnalysisModel.SolverAnalysisType.MNA, mnaResults?.AnalysisModel, mnaResults?.AnalysisModelFrame, mnaResults?.AnalysisModelFrameNLA, mnaResults?.AnalysisModelImported, null);

						var lbaResults = store.GetState().Results?.FemResults;
						await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, AnalysisModel.SolverAnalysisType.LBA, lbaResults?.AnalysisModel, lbaResults?.AnalysisModelFrame, lbaResults?.AnalysisModelFrameNLA, lbaResults?.AnalysisModelImported, null);

						var femResults = store.GetState().Results?.FemResults;
						await CalculateActionCreator.CalculateAsync(store, calculationService, checkService, null, analysisType, femResults?.AnalysisModel, femResults?.AnalysisModelFrame, femResults?.AnalysisModelFrameNLA, femResults?.AnalysisModelImported, null);
						SolveAndExport(outputDir, store, reportService);
						break;
					}

					// Any other analysis type performs no calculation and writes no report.
					default:
						break;
				}
			}
			else
			{
				logger.Info("Module PrideZa.SMember folder does not exists.");
			}
		}

		/// <summary>
		/// No calculation happens here. Presentation data is built from the current store state,
		/// its model data refreshed, and the report written into outputDir.
		/// </summary>
		private static void SolveAndExport(string outputDir, IStore<SMemberState> store, IReportService reportService)
		{
			IPresentationData presentationData = PresentationDataFactory.Create(store.GetState());
			PresentationHelper.Refresh(presentationData.ModelData, true);
			reportService.CreateReport(presentationData, outputDir, null);
		}

		/// <summary>
		/// Invoke is synchronous, so the close action is reduced on the UI thread before the
		/// process exits with code 0.
		/// </summary>
		private static void CloseAndExit(IContainerProvider containerProvider, IStore<SMemberState> store)
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				store.Dispatch(new CloseProjectAction(containerProvider.Resolve<IStateHistory<SMemberState>>(), containerProvider.Resolve<IConnControlServiceMember>()));
				Environment.Exit(0);
			});
		}

		/// <summary>
		/// Subscriptions and global flags are set before the project is opened, so the open
		/// dispatch already triggers a presentation update.
		/// </summary>
		public void OnInitialized(IContainerProvider containerProvider)
		{
			logger.Info("Initializing module");

			var store = containerProvider.Resolve<IStore<SMemberState>>();
			var presentationService = containerProvider.Resolve<IPresentationService>();
			// A new anonymous object is built per state and compared to the previous one by its
			// members' Equals. The presentation updates only when one of these values differs.
			store.DistinctUntilChanged(state => new
			{
				state.Settings,
				DrawingSetup = state.AppStateNotPersistent?.DrawingSetup,
				ResultsDrawingSetup = state.AppStateNotPersistent?.ResultsDrawingSetup,
				SelectedItem = state.AppStateNotPersistent?.SelectedItem,
				SelectedView = state.AppStateNotPersistent?.SelectedView,
				FemResults = state?.Results?.FemResults,
			}).Subscribe(state => presentationService.Update(state, false));

			containerProvider.Resolve<IConnControlServiceMember>();
			var containerStorageService = containerProvider.Resolve<ContainerStorageService>();
			// Container storage receives the state only when the Project value changes.
			store.DistinctUntilChanged(state => new { state.Project }).Subscribe(state => containerStorageService.Set(state));

			ConnectionModel.ApplicationMode = 1;
			AnalysisApplicationOptions.CreateReport = true;

			var applicationConfig = containerProvider.Resolve<IApplicationConfig>();
			WindowHelper.Initialize(Application.Current.MainWindow);

			RegionManager.RegisterViewWithRegion("ContentRegion", typeof(ContentView));
			RegionManager.RegisterViewWithRegion("DataRegion", typeof(DataView));
			// The ribbon (051's Views.Ribbon.RibbonView) is kept out: its backstage view's markup is in no file and the ribbon's view model calls some 60 classes in no file.
			// RegionManager.RegisterViewWithRegion("RibbonRegion", typeof(RibbonView));
			RegionManager.RegisterViewWithRegion("StatusBarRegion", typeof(StatusBarView));

			var eventAggregator = containerProvider.Resolve<IEventAggregator>();
			var projectService = containerProvider.Resolve<IProjectService>();
			var checkService = containerProvider.Resolve<ICheckService>();
			var connControlService = containerProvider.Resolve<IConnControlServiceMember>();
			var mprl = containerProvider.Resolve<IMprlManager>();

			AddEvents(containerProvider.Resolve<IApplicationCommands>(), eventAggregator, store, projectService, connControlService, mprl);

			MainWindowHelper.Initialize(Application.Current, -1);

			var unityContainer = ApplicationModule.GetInstance().UnityContainer;
			// Registering the already resolved manager makes later Unity resolutions receive this
			// same instance.
			unityContainer.RegisterInstance<IMprlManager>(mprl);

			var cts = new CancellationTokenSource();
			containerProvider.StatesHistaryHandle(cts.Token);

			// When the configured project directory is missing, no project is opened and the
			// test-mode run never starts. The gRPC setup below still runs.
			if (Directory.Exists(applicationConfig.GetProjectDirectory()))
			{
				// An empty substructure id falls back to 1.
				int subStructureId = string.IsNullOrEmpty(applicationConfig.GetSubStructureId()) ? 1 : int.Parse(applicationConfig.GetSubStructureId());
				var action = CreateOpenJsonProjectAction(containerProvider);

				if (action.IsValid)
				{
					// With either restriction set, the project's country code must match it. With
					// both set, every project is refused. For example, an Australian project still
					// fails the India check.
					bool isIndianCodeOnly = LicenseHelper.IsRestricted(50);
					bool isAustralianCodeOnly = LicenseHelper.IsRestricted(52);
					bool codeNotAllowed = false;

					if (isIndianCodeOnly || isAustralianCodeOnly)
					{
						if (isAustralianCodeOnly && action.ProjectData.Settings.CountryCode != CountryCode.Australia)
						{
							codeNotAllowed = true;
						}

						if (isIndianCodeOnly && action.ProjectData.Settings.CountryCode != CountryCode.India)
						{
							codeNotAllowed = true;
						}

						if (codeNotAllowed)
						{
							var dialogService = containerProvider.Resolve<IDialogService>();
							// Returning here also skips the gRPC and automation setup below.
							dialogService.ShowMessage(new MessageDialogParameters(string.Concat("The license does not allow this design code.", " "), Path.GetFileName(applicationConfig.GetProjectDirectory())), null, null);
							return;
						}
					}

					// The project is opened at the chosen substructure, the backstage is closed,
					// and only then is the model view created.
					store.Dispatch(new OpenProjectFromJsonAction(action.Project, new OpenProjectOptions(subStructureId, checkService)));
					eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
					presentationService.CreateModelView();

					if (applicationConfig.GetApplicationMode().HasFlag(ApplicationMode.Test))
					{
						logger.Info("HERE 1");
						// This continuation exits even when RunIxvolix faults, so a failed automated
						// run still ends the process.
						RunIxvolix(containerProvider).ContinueWith(task =>
						{
							if (task.Exception != null)
							{
								logger.Error("RecreatePage failed.", task.Exception);
							}
							else
							{
								logger.Info("HERE 5");
							}

							logger.Info("HERE 6");
							CloseAndExit(containerProvider, store);
						});
					}
				}
				else
				{
					containerProvider.Resolve<IDialogService>().ShowMessage(new MessageDialogParameters("The project could not be opened.", Path.GetFileName(applicationConfig.GetProjectDirectory())), null, null);
				}
			}

			if (!string.IsNullOrEmpty(applicationConfig.GetGrpcPort()))
			{
				// The port string is parsed as an integer, and the pipe handle is passed along
				// with it.
				var pluginCommunicator = containerProvider.Resolve<IGrpcCommunicator>();
				GrpcClientService.InitializeGrpcClient(pluginCommunicator, applicationConfig.PipeHandle(), int.Parse(applicationConfig.GetGrpcPort()));

				// This continuation only logs how the gRPC wait ended.
				var waitingTask = pluginCommunicator.WaitingTask.ContinueWith(task =>
				{
					if (task.Exception != null)
					{
						logger.Error("Grpc communication failed.", task.Exception);
						return;
					}

					logger.Info("Grpc communication finished.");
				});

				if (!string.IsNullOrEmpty(applicationConfig.PipeHandle()))
				{
					logger.Info("HERE 2" + applicationConfig.PipeHandle());
					// Automation hosting runs over the pipe handle. A failure is logged and
					// surfaced as a status message posted through the UI dispatcher.
					var createPageTask = containerProvider.Resolve<IAutomationHosting>().RunAsync(applicationConfig.PipeHandle());
					var exitAddinTask = createPageTask.ContinueWith(task =>
					{
						if (task.Exception != null)
						{
							logger.Error("CreateFirstPage failed.", task.Exception);
							Application.Current.Dispatcher.BeginInvoke(new Action(() =>
							{
								eventAggregator.GetEvent<StatusMessageEvent>().Publish(("The connection to the application failed.", StatusType.Info));
							}), DispatcherPriority.Normal);
						}
					});
				}
			}
		}

		/// <summary>
		/// Builds the store from an empty SMemberState, with the root reducer composed from the
		/// given services.
		/// </summary>
		internal static IStore<SMemberState> CreateStore(IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilderService, IStateHistory<SMemberState> stateHistory, IConnControlServiceMember connControlService, ILibEntityReposFactory libEntityReposFactory, ITelemetryService telemetryService)
		{
			SMemberState initialState = new SMemberState();
			return new Store<SMemberState>(new Reducer<SMemberState>(RootReducer.Create(modelBuilderService, stateHistory, connControlService, libEntityReposFactory, telemetryService).Invoke), initialState);
		}

		/// <summary>
		/// Writes an axonometric Member.png into a Pictures folder under the project folder and
		/// model name. Nothing is written when there is no project or substructure, or when
		/// overwrite is false and the file already exists.
		/// </summary>
		private static void ExportPicture(SMemberState state, bool overwrite)
		{
			if (state.Project != null)
			{
				var subStructure = state.InputModel?.SubStructure;
				if (subStructure != null)
				{
					var folderPath = Path.Combine(FileNameHelper.CombinePath(state.Project.ProjectFolder, state.InputModel.ModelInfo.Name), "Pictures");
					var filePath = Path.Combine(folderPath, "Member.png");

					if (!overwrite && File.Exists(filePath))
					{
						return;
					}

					PictureExporter.Export(folderPath, PresentationDataFactory.Create(state), ViewType.Axonometric, "Member.png");
				}
			}
		}

		/// <summary>
		/// Save-as only opens the backstage Save page. Save is enabled only while a project is open
		/// and the project service allows saving.
		/// </summary>
		private static void AddEvents(IApplicationCommands applicationCommands, IEventAggregator eventAggregator, IStore<SMemberState> store, IProjectService projectService, IConnControlServiceMember connControlService, IMprlManager mprl)
		{
			var saveAsCommand = new DelegateCommand(() => eventAggregator.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.Save));
			applicationCommands.SaveAsCommand.RegisterCommand(saveAsCommand);

			var saveCommand = new DelegateCommand(
				() =>
				{
					try
					{
						SMemberState state = store.GetState();
						// The picture and the summary are written before the save action is
						// dispatched.
						ExportPicture(state, true);
						SaveSummary(state);
						store.Dispatch(projectService.CreateSaveAction(state.Project, state.Results, mprl));
						eventAggregator.GetEvent<StatusMessageEvent>().Publish(("Project saved.", StatusType.Info));
						eventAggregator.GetEvent<ProjectSaveEvent>().Publish();
					}
					catch (Exception ex)
					{
						// Any exception in the steps above is logged and swallowed, so the saved
						// message and the save event are not published after a failure.
						logger.Error("Error AfterSave event", ex);
					}
				},
				() => store.GetState().Project != null && projectService.CanSave());
			applicationCommands.SaveCommand.RegisterCommand(saveCommand);

			// Closing from the command passes no state history, unlike the automated exit.
			var closeCommand = new DelegateCommand(() => store.Dispatch(new CloseProjectAction(null, connControlService)));
			applicationCommands.CloseCommand.RegisterCommand(closeCommand);
		}

		/// <summary>
		/// A null summary deletes any existing summary file, so no earlier summary stays on disk.
		/// </summary>
		private static void SaveSummary(SMemberState state)
		{
			ResultsData.SummaryResults summary = SummaryResultsFactory.Create(state.Results.CheckResults, state.Settings, state.InputModel.Members);
			string summaryPath = FileNameHelper.GetSummaryFilePath(state.Project.ProjectFolder, state.InputModel.Name, true);

			if (summary != null)
			{
				SummaryResultsWriter.Write(summaryPath, summary);
				return;
			}

			if (File.Exists(summaryPath))
			{
				File.Delete(summaryPath);
			}
		}

		private static OpenProjectAction CreateOpenJsonProjectAction(IContainerProvider containerProvider)
		{
			logger.Info("HERE 4");
			ISharedSettingsFactory sharedFactory = containerProvider.Resolve<ISharedSettingsFactory>();
			IProjectService projectService = containerProvider.Resolve<IProjectService>();
			IApplicationConfig applicationConfig = containerProvider.Resolve<IApplicationConfig>();
			// In plugin mode the project model is fetched as a stream over the pipe, and the call
			// waits synchronously for it. Otherwise the project is read from the configured
			// directory.
			if (applicationConfig.GetApplicationMode().HasFlag(ApplicationMode.Plugin))
			{
				IProjectDataService projectDataService = containerProvider.Resolve<IProjectDataClientFactory>().Get(applicationConfig.PipeHandle());
				logger.Info("HERE 8");
				Stream data = projectDataService.GetProjectAsync(ProjectData.ProjectModel).Result;
				logger.Info("HERE 9");
				return projectService.CreateOpenJsonProjectActionFromStream(sharedFactory, applicationConfig.GetProjectDirectory(), applicationConfig.GetApplicationMode(), data);
			}

			return projectService.CreateOpenJsonProjectAction(sharedFactory, applicationConfig.GetProjectDirectory(), applicationConfig.GetApplicationMode());
		}
	}
}
