/*
 * Runs the main region of a modeler that serves several sub-applications, picked once in the
 * constructor from SharedAppData.SubApp and kept in a static property that most methods branch on.
 * Ribbon commands reach OnAction, which turns the 3D view, imports library or DXF blocks, opens
 * wizards, or hands the project to an external service. RunIdeaSelfHostedService saves the project
 * and starts that service, and its state changes come back to OnIdeaServiceStateChanged, which
 * syncs the model again, may recalculate and brings the main window to the front. A pending-sync
 * flag set by OnExternModify is used up later by OnIdle or by a switch to the report plug-in, and
 * both go through SyncFromSM into SyncWsData. OnRegenerateListRibbonGroups builds the ribbon
 * groups and layout for each UI status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Prism.Regions;
using System.Windows.Threading;
using FrameModeler.Controls;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using FrameModeler.Events;
using FrameModeler.Toolbar;
using FrameModeler.Tools;
using FrameModeler.ViewModels;
using FrameModeler.Views;
using FrameModeler.Wizard;
using FrameModeler.Wizard.Beam;
using Unity;
using CI.Geometry;
using CI.Geometry2D;
using CI.Geometry2D.Injection;
using CI.ProjectData;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry;
using SyneLin.OpenModel.Model.Cad;
using SyneLin.OpenModel.Properties;
using SyneLin.PlugIn.Framework;
using SyneLin.Scene.PlugIn;
using SyneLin.Services;
using SyneLin.SolverModel;
using SyneLin.WsBase;
using SyneLin.WsBase.Properties;
using SyneLin.WsBase.ReportPlugIn;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibBlock2DClient;
using SyneLin.WsLibBlock2DClient.DxfSelector;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibBlock2DService.Lib;
using SyneLin.WsLibCssClient;
using Telerik.Windows.Controls;
using SyneLin.Common.Project;
using SyneLin.GraphScene.PlugIn.Scene;
using SyneLin.WsBasicTypes;
using CI.BasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsCommon.DataProvider;
using CI.Common;
using CI.Common.Drawing;
using GALVENO.UI.Common.SceneDrw.Layers;
using GALVENO.UI.Common.SelectionHandler;
using SyneLin.WsCommon.Stage;
using PrideZa.Diagnostics;
using SyneLin.WsCommon.Results;
using SyneLin.Controls.PropertyGrid;
using CI.ServicesCommon;
using SyneLin.Scene.PlugIn.Layers;

namespace FrameModeler.Controllers
{
	public class MainRegionController : MainRegionControllerBase<FrameData, MainViewModel, FramePictureStatusData>, IDisposable
	{
		/// <summary>
		/// Marks a sync from SyncFromSM as pending. OnExternModify sets it. OnNewViewModel and
		/// OnDataChanged(null) clear it. OnIdle or OnChangedActualPlugIn clears it and then runs
		/// the sync, so each pending request is served at most once.
		/// </summary>
		private bool bStartSyncFromSM;
		/// <summary>
		/// Built from the raw SharedAppData.SubApp string, enabled again for every new view model,
		/// and released only in Dispose(true).
		/// </summary>
		private ConnectionInfo mySFLibInstance;
		/// <summary>
		/// Guards Dispose(bool) so that the connection is disposed only once.
		/// </summary>
		private bool disposed;
		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("framemodeler");
		/// <summary>
		/// Static, so every instance shares one value and the last constructor to run sets it. The
		/// constructor never assigns TypeSubApp.CrossSection, but OnRegenerateListRibbonGroups
		/// still tests for it.
		/// </summary>
		public static TypeSubApp SubApp { get; private set; }



		/// <summary>
		/// Maps the sub-application string to SubApp before anything else, because the handlers
		/// subscribed below and every later override branch on that value.
		/// </summary>
		public MainRegionController(IUnityContainer container, IRegionManager regionManager, IEventAggregator eventAggregator, IDalMainModel model, IFrameworkLayout layout)
			: base(container, regionManager, eventAggregator, model, layout)
		{
			switch (SharedAppData.SubApp)
			{
				case "frame": SubApp = TypeSubApp.Frame; break;
				case "frame3D": SubApp = TypeSubApp.Frame3D; break;
				case "beam": SubApp = TypeSubApp.Beam; break;
				case "column": SubApp = TypeSubApp.Column; break;
				case "bridge": SubApp = TypeSubApp.Bridge; break;
				case "pilo": SubApp = TypeSubApp.Column; break; //because of compatibility
				// Any string not listed above stops construction with an exception, so a new
				// sub-application needs its own case here.
				default: throw new NotImplementedException();
			}

			// External modifications and global action commands from other modules reach this
			// controller only through these two aggregator subscriptions.
			eventAggregator.GetEvent<ExternModifyEvent>().Subscribe(OnExternModify);
			eventAggregator.GetEvent<GlobalActionEvent>().Subscribe(OnGlobalActionEvent);

			mySFLibInstance = new ConnectionInfo(SharedAppData.SubApp);

		}

		/// <summary>
		/// For Column and Beam, turns node drawing on and supports drawing on, and sets
		/// deformations to be drawn from the centre. It then clears any pending sync and enables
		/// the connection.
		/// </summary>
		public override void OnNewViewModel()
		{
			ViewModel.StatusWrapper.SubApp = SubApp;
			ViewModel.Data.SubApp = SubApp;

			

			if (SubApp == TypeSubApp.Column || SubApp == TypeSubApp.Beam)
			{
				// The XOR runs only when the NodesOff bit is set, so it always clears that bit.
				// For example, flags NodesOff|Supports become Supports alone. Running XOR
				// unconditionally would set the bit again on flags that lack it.
				if ((this.myViewModel.StatusWrapper.FlagModelDrawing & FlagModelDrawing.NodesOff) != 0)
				{
					ViewModel.StatusWrapper.FlagModelDrawing ^= FlagModelDrawing.NodesOff;
				}
				if ((this.myViewModel.StatusWrapper.FlagModelDrawing & FlagModelDrawing.Supports) == 0)
				{
					ViewModel.StatusWrapper.FlagModelDrawing |= FlagModelDrawing.Supports;
				}
				ViewModel.StatusWrapper.TypeDeformations = TypeDeformations.FromCenter;
			}

			// A new view model starts without a pending sync, even if an external change marked
			// one before.
			bStartSyncFromSM = false;
			mySFLibInstance.Enable();
		}

		/// <summary>
		/// Before the base class handles the new data, refreshes or checks its IS information. Null
		/// data only cancels a pending sync.
		/// </summary>
		protected override void OnDataChanged(FrameData data)
		{
			if (data == null)
			{
				this.bStartSyncFromSM = false;
			}
			else if (this.IsFromRecovery)
			{
				// Only the first data change after a recovery calls UpdateISInfo with 0. Clearing
				// IsFromRecovery sends every later change to CheckISInfo instead.
				ISTools.UpdateISInfo(data, 0);
				this.IsFromRecovery = false;
			}
			else
			{
				ISTools.CheckISInfo(data);
			}


			base.OnDataChanged(data);
		}

		protected override void OnProjectOpenned(FrameData data)
		{
			base.OnProjectOpenned(data);
			LogProject("Open project", data);
		}

		protected override void OnProjectCreated(FrameData data)
		{
			base.OnProjectCreated(data);
			LogProject("Create project", data);
		}

		/// <summary>
		/// Writes one project user event. The side text is five values joined by spaces: sub-app,
		/// material, country code, annex code and check type. data and data.ProjectData must not be
		/// null.
		/// </summary>
		private void LogProject(string action, FrameData data)
		{
			string strSideProperties = "";
			strSideProperties = string.Format("{0} {1} {2} {3} {4}", data.SubApp,
				 data.ProjectData.MaterialType, data.ProjectData.CountryCode, data.ProjectData.AnnexCode, data.ProjectData.TypeCheck);

			var evT = new PrideZa.Diagnostics.IdeaGeneralUserEvent(EventCategories.Project,
				action, strSideProperties);
			ideaLogger.LogEventInformation(evT);
		}

		protected override Control CreateDataControl()
		{
			return myContainer.Resolve<PresentationManager>();
		}

		/// <summary>
		/// Export is allowed only when the project is not a student project and entry 874 of
		/// CI.Common.DE.Instance.Data is missing or converts to false. For example, a stored "True"
		/// disables export even for a non-student project. Nothing changes when the view model or
		/// its FrameData is null.
		/// </summary>
		protected override void SetIsStudentIsTrial(ReportPlugIn<ReportEditorVM> reporteditor)
		{
			var vm = reporteditor.GetVMControllerInstance() as ReportEditorVM;
			if (vm != null)
			{
				if (myViewModel != null && myViewModel.FrameData != null)
				{
					object value;
					CI.Common.DE.Instance.Data.TryGetValue(874, out value);
					// The same flag goes to both the plug-in and its view model so that they stay
					// in step.
					reporteditor.IsEnabledExport = vm.IsEnabledExport = !myViewModel.FrameData.IsStudent && (value == null || false == Convert.ToBoolean(value));
					vm.DisabledExportByStudent = myViewModel.FrameData.IsStudent;
				}
			}
		}



		/// <summary>
		/// Runs a ribbon command. Unknown strings are ignored. OnCanAction decides separately
		/// whether each command is enabled.
		/// </summary>
		public override void OnAction(string arg)
		{
			switch (arg)
			{
				case "RCS":
					this.LoadRcsFile();
					break;
				case "FrameRoof":
				case "FrameGrid":
				case "FrameDxf":
					this.GoBlocks2D(arg);
					break;
				case "SM":
				case "IS":
					this.StartSM();
					break;
				case "IP":
				case "Prestressing":
					this.StartIP();
					break;
				case "IC":
				case "IdeaConcrete":
					this.StartIC();
					break;
				// Steps the X angle by 10 degrees and resets it to 0 once it passes 360. For
				// example, 355 becomes 365 and is then reset to 0. The Minus cases mirror this
				// below -360.
				case "angleXPlus":
					{
						this.ToolbarVM.Angle3DX += 10.0;
						if (this.ToolbarVM.Angle3DX > 360.0)
						{
							this.ToolbarVM.Angle3DX = 0.0;
							break;
						}
						break;
					}
				case "angleXMinus":
					{
						this.ToolbarVM.Angle3DX -= 10.0;
						if (this.ToolbarVM.Angle3DX < -360.0)
						{
							this.ToolbarVM.Angle3DX = 0.0;
							break;
						}
						break;
					}
				// angleX and angleY set fixed X/Y angle pairs rather than stepping them.
				case "angleX":
					this.ToolbarVM.Angle3DX = -90.0;
					this.ToolbarVM.Angle3DY = 0.0;
					break;
				case "angleYPlus":
					{
						this.ToolbarVM.Angle3DY += 10.0;
						if (this.ToolbarVM.Angle3DY > 360.0)
						{
							this.ToolbarVM.Angle3DY = 0.0;
							break;
						}
						break;
					}
				case "angleYMinus":
					{
						this.ToolbarVM.Angle3DY -= 10.0;
						if (this.ToolbarVM.Angle3DY < -360.0)
						{
							this.ToolbarVM.Angle3DY = 0.0;
							break;
						}
						break;
					}
				case "angleY":
					this.ToolbarVM.Angle3DX = 270.0;
					this.ToolbarVM.Angle3DY = 90.0;
					break;
				// Marks a sync as required, then runs the IOM wizard through CanBeOpenTemp. A null
				// result from the wizard, such as a cancelled file dialog, leaves the current
				// project as it is. Any other result is stored as WizardData before NewProject
				// runs.
				case "NewIOM":
					SyncRequired = true;
					CanBeOpenTemp(() =>
					{
						OnWizard(arg, (wd) =>
						{
							if (wd != null)
							{
								WizardData = wd;
								NewProject();
							}
						});
					});
					break;
			}
		}

		/// <summary>
		/// Answers whether a ribbon command is enabled. Any string not listed returns false,
		/// including some that OnAction handles.
		/// </summary>
		public override bool OnCanAction(string arg)
		{
			switch (arg)
			{
				// A new IOM project can be started only when the application is not hosted and no
				// project is open.
				case "NewIOM": return this.IsHosted == false && this.IsProject == false;
				case "IdeaExport": return SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D;
				case "RCS":
				case "SM":
					return this.IsProject && this.IsCalculated;
				case "Brief":
					return this.IsProject && this.IsCalculated;
				case "FrameRoof":
				case "FrameGrid":
				case "FrameDxf":
					return true;
				case "SetupReport":
					return this.IsProject && this.IsCalculated;
				case "IC":
				case "IS":
				case "IP":
					// Design services also depend on the view model's DesignEnabled check for that
					// specific command string.
					return this.IsProject && this.ViewModel.DesignEnabled(arg);
				case "angleXPlus":
					return true;
				case "angleXMinus":
					return true;
				case "angleYPlus":
					return true;
				case "angleYMinus":
					return true;
				case "angleX":
					return true;
				case "angleY":
					return true;
			}
			return false;
		}

		protected override bool CalculationReady(FrameData d, ref bool exResults)
		{
			if (d == null)
				return false;

			exResults = d.Calculated;
			return false;
		}

		/// <summary>
		/// Only the "StartPrestress" command is handled. Other global commands are ignored here.
		/// </summary>
		public void OnGlobalActionEvent(GlobalActionEventArgument arg)
		{
			if (arg.Command == "StartPrestress")
			{
				this.StartIP();
			}
		}

		/// <summary>
		/// After a calculation, publishes a geometry change carrying the provider's structural
		/// model, regenerates the result tables when the Gr contributions group is showing, and
		/// lets the report plug-in regenerate again. That last step undoes OnExternModify, which
		/// turns regeneration off.
		/// </summary>
		public override void OnCalculationCallBack(CalculationEventData result)
		{
			var dal = this.Model.DataProvider as FrameDataProviderService;
			this.myEventAggregator.GetEvent<ModelerModelChangeEvent>().Publish(new ModelerModelChangeEventArg()
			{
				Action = ModelerModelChangeEventArg.ModelActionType.GeometryChange,
				Parameter = dal.Model.StructModel
			});

			if (myViewModel.StatusWrapper.UI_StatusGroupe == UI_StatusGroupe.ContributionsGr)
			{
				myEventAggregator.GetEvent<TableResultsRegenerateEvent>().Publish(myViewModel.StatusWrapper.GetValue());
			}

			var reporteditor = myContainer.Resolve<IReportPlugIn>();
			reporteditor.CanEnterRegenerate = true;
		}

		public IUnityContainer Container { get { return this.myContainer; } }

		/// <summary>
		/// The getter casts the stored data model to IDalMainModel. The setter replaces the
		/// instance that all later provider calls use.
		/// </summary>
		public IDalMainModel Model { get { return (IDalMainModel) this.myDalModel; } set { this.myDalModel = value; } }

		public MainViewModel ViewModel
		{
			get { return this.myViewModel; }
		}
		/// <summary>
		/// Assigned from outside. While it is null, AddView3DGroupe adds nothing, and the other
		/// ribbon groups are bound to a null DataContext.
		/// </summary>
		public ToolBarController ToolbarVM { get; set; }

		/// <summary>
		/// Saves the RCS stream under the "rcs" extension. The completion callback offers to open
		/// the written file, and it is opened only when the user answers Yes.
		/// </summary>
		private void LoadRcsFile()
		{
			this.LoadAndSaveStream(
				"RCS",
				Properties.Resources.RcsFile,
				"rcs",
				(fileName) =>
				{
					string msg = string.Format(Properties.Resources.RcsComplet, fileName) +
						"\n" + Properties.Resources.RcsStart;
					MessageDialog.YesNo(Properties.Resources.RcsFile, msg, MessageDesign.Info,
						(res) =>
						{
							if (res.HasValue && res.Value)
								System.Diagnostics.Process.Start(fileName);
						});
				});
		}

		/// <summary>
		/// Prepares the shared "SolverOptions" registration for an elastic analysis, copies the
		/// project's calculated state into it, and then starts the SteelService service.
		/// </summary>
		private void StartSM()
		{
			string cmd = "SM";
			string header = string.Empty;
			string ext = string.Empty;
			Action<string> callback = null;
			byte[] setup = null;

			if (!CanSaveStream(cmd, header, ext, callback, setup))
				return;

			var solverOptions = myContainer.Resolve<SolverOptions>("SolverOptions");
			solverOptions.AnalysisType = SolverOptions.CalculationType.Elastic;
			solverOptions.IsCalculated = DataProvider.Data.Calculated;
			RunIdeaSelfHostedService("SyneLin.SteelService", "SyneLin.SteelMember.IdeaSteelService");
		}

		/// <summary>
		/// Large-displacement analysis is chosen only when the data reports a TDA analysis and
		/// CheckTDAProtection also passes. Every other case is elastic.
		/// </summary>
		protected override SolverOptions.CalculationType GetCalculationType()
		{
			if (DataProvider.Data.IsTDAAnalysis(true) && DataProvider.Data.CheckTDAProtection())
			{
				return SolverOptions.CalculationType.LargeDisplacements;
			}

			return SolverOptions.CalculationType.Elastic;
		}


		/// <summary>
		/// Starts the prestressing service, but only for prestress models. An uncalculated project
		/// is first pushed to the provider and checked for synchronization. The solver options for
		/// the service are then set exactly as in the calculated branch.
		/// </summary>
		private void StartIP()
		{
			string cmd = "IdeaExport";
			string header = string.Empty;
			string ext = string.Empty;
			Action<string> callback = null;
			byte[] setup = null;

			if (!this.IsPrestress()) return;

			// An outdated beam history is rebuilt first, so the service always receives the
			// current history.
			if (myViewModel.InvalidBeamHistory)
			{
				myViewModel.RegenerateBeamHistory();
			}

			if (!this.IsCalculated)
			{

				// This path is asynchronous. The service starts only inside the inner callback,
				// after the update succeeded and the sync check returned Result true. An update
				// error shows the message, and the service is not started.
				DataProvider.UpdateModelerData(myViewModel, (r) =>
				{
					if (r != null)
					{
						MessageDialog.MessageTreadSafe(Properties.Resources.ErrorMsg, r, MessageDesign.Error);

					}
					else
					{
						DataProvider.CheckProjectSynchronize(true, (bs) =>
						{
							if (bs.Result)
							{
								// Only messages longer than one character are shown to the user.
								if (bs.Message.Length > 1)
								{
									MessageDialog.Info(bs.Message);
								}
								if (!this.CanSaveStream(cmd, header, ext, callback, setup))
									return;

								var solverOptions = myContainer.Resolve<SolverOptions>("SolverOptions");
								solverOptions.AnalysisType = SolverOptions.CalculationType.Elastic;
								//Different type of analysis is push in solver option only for TDA
								if (DataProvider.Data.IsTDAAnalysis(true) && DataProvider.Data.CheckTDAProtection())
								{
									solverOptions.AnalysisType = SolverOptions.CalculationType.LargeDisplacements;
								}


								solverOptions.IsCalculated = DataProvider.Data.Calculated;
								RunIdeaSelfHostedService("SyneLin.PrestressService", "SyneLin.Prestressing.IdeaPrestressService");
							}
						});
					}
				});

				// Returning here keeps the calculated-project path below from starting the service
				// a second time while the asynchronous update is still running.
				return;
			}

			if (!this.CanSaveStream(cmd, header, ext, callback, setup))
				return;

			var solverOptionsCalculated = myContainer.Resolve<SolverOptions>("SolverOptions");
			solverOptionsCalculated.AnalysisType = SolverOptions.CalculationType.Elastic;
			//Different type of analysis is push in solver option only for TDA
			if (DataProvider.Data.IsTDAAnalysis(true) && DataProvider.Data.CheckTDAProtection())
			{
				solverOptionsCalculated.AnalysisType = SolverOptions.CalculationType.LargeDisplacements;
			}
			solverOptionsCalculated.IsCalculated = DataProvider.Data.Calculated;
			RunIdeaSelfHostedService("SyneLin.PrestressService", "SyneLin.Prestressing.IdeaPrestressService");
		}

		private void StartIC()
		{
			string cmd = "IdeaExport";
			string header = string.Empty;
			string ext = string.Empty;
			Action<string> callback = null;
			byte[] setup = null;

			if (!this.CanSaveStream(cmd, header, ext, callback, setup))
				return;

			var solverOptions = myContainer.Resolve<SolverOptions>("SolverOptions");
			solverOptions.AnalysisType = SolverOptions.CalculationType.Elastic;
			solverOptions.IsCalculated = DataProvider.Data.Calculated;
			RunIdeaSelfHostedService("SyneLin.ConcreteService", "SyneLin.Concrete.IdeaConcreteService");
		}

		/// <summary>
		/// Creates the project directory if it is missing and saves the modeler data file, because
		/// the service opens the project from disk. Nothing starts when no IdeaServiceClientManager
		/// is registered.
		/// </summary>
		private void RunIdeaSelfHostedService(string assemblyName, string serviceTypeName)
		{
			string dir = this.myDalModel.ProjectDir;
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			SaveFileCheckModelerData(myViewModel.Data);
			if (myContainer.IsRegistered<IdeaServiceClientManager>())
			{
				var mesBoxOwner = MessageDialog.DefaultOwner;

				IIdeaServiceClient client = null;
				try
				{
					client = myContainer.Resolve<IdeaServiceClientManager>().GetServiceClient(assemblyName, serviceTypeName);

					client.OpenProject();
					// Subscribing first and then calling the handler with the current state
					// handles a service that has already finished or failed. A null state is
					// treated as Error.
					client.IdeaServiceEvent += OnIdeaServiceStateChanged;
					var state = client.ServiceState ?? new IdeaServiceState(ServiceState.Error);
					this.OnIdeaServiceStateChanged(client, new IdeaServiceEventArgs() { State = state});
				}
				catch (Exception)
				{
					// Any failure while resolving or opening the client shows a single error that
					// names the assembly. No state handler runs in that case.
					MessageDialog.Error(string.Format(Properties.Resources.RuningIdeaServiceFailed, assemblyName));
				}
				finally
				{
					// The message-box owner that was in effect before the call is put back, even
					// after an exception.
					MessageDialog.DefaultOwner = mesBoxOwner;
				}
			}
		}

		/// <summary>
		/// Acts only when the service reports OOM or Error, and unsubscribes so that the handler
		/// runs once per client. An Error state skips the model sync and only shows the message box
		/// on the UI thread.
		/// </summary>
		private void OnIdeaServiceStateChanged(object sender, IdeaServiceEventArgs arg)
		{
			var client = sender as IIdeaServiceClient;
			if (arg.State.State == ServiceState.OOM || arg.State.State == ServiceState.Error)
			{
				client.IdeaServiceEvent -= OnIdeaServiceStateChanged;
				if (arg.State.State != ServiceState.Error)
				{
					Model.Provider.SyncWithCheckProject((syncRes) =>
					{
						if (syncRes != null)
						{
							var type = ViewModel.ProjectData.ProjectDataVMPr.CheckType;
							// The service's state decides whether a data sync is required and
							// whether SyncWsData recalculates. Nothing happens when
							// SyncWithCheckProject returns null.
							this.SyncRequired = arg.State.DataSynchronizationNeeded;
							this.SyncWsData(syncRes, arg.State.CalculationNeeded, () =>
							{
								if (arg.State.IsSolverCalculated)
								{
									// The idle generator stays stopped until
									// RefreshUIAfterCalculation has finished, and the completion
									// callback restarts it. A missing ProjectInfo is replaced by
									// an empty one.
									var idle = (IIdleEventGenerator)myContainer.Resolve<IIdleEvent>();
									idle.Stop();  // !!! IdleEvent must be started after the RefreshUIAfterCalculation, due to presentation synchronization
									IProjectInfo pi = this.myViewModel.ProjectInfo;
									if (pi == null) pi = new ProjectInfo();
									var pm = myContainer.Resolve<IWsPluginManager>();

									this.RefreshUIAfterCalculation(pi, pm, new CalculationEventData() { Result = true }, () => idle.Start());
								}
							});
						}
					});
				}
				
				// startup from thread different than main cause problems because our popups are not opened as modal but as Modaless
				if (Application.Current != null)
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
					{
						
						// Makes the main window visible, raises it and activates it so that the
						// user gets the application back after the service closes.
						Application.Current.MainWindow.Visibility = System.Windows.Visibility.Visible;
						//Allow Idea got foreground after the closed the Ida Service
						GALVENO.UI.Common.CommonUIHelper.BringWindowToTop(Application.Current.MainWindow);
						Application.Current.MainWindow.Activate();
						if (arg.State.State == ServiceState.Error)
							System.Windows.MessageBox.Show("Internal error in Idea Service", "Internal Error", System.Windows.MessageBoxButton.OK,
								System.Windows.MessageBoxImage.Error);
					}));
			}
		}

		public override bool CanSaveStream(string cmd, string header, string ext, Action<string> callback, byte[] setup = null)
		{
			return true;
		}


		/// <summary>
		/// Reports true once the synced data has been applied (and recalculated) through
		/// SyncWsData. Reports false when SyncWithCheckProject returns null, and nothing is changed
		/// then.
		/// </summary>
		public void SyncFromSM(Action<bool> callback)
		{
			Model.Provider.SyncWithCheckProject((syncRes) =>
			{
				if (syncRes != null)
				{
					SyncRequired = true;
					SyncWsData(syncRes, true, () =>
					{
						callback(true);
					});
				}
				else
				{
					callback(false);
				}
			});
		}


		/// <summary>
		/// Applies synced data to the view model and stops scene regeneration. When calc is true,
		/// idle events are stopped first, then raised once, and restarted only after
		/// CalculateProject finishes. A null callback is allowed.
		/// </summary>
		protected override void SyncWsData(FrameData syncRes, bool calc, Action callback)
		{
			var idle = (IIdleEventGenerator)myContainer.Resolve<IIdleEvent>();
			if (calc)
				idle.Stop();  // !!! IdleEvent must be started after the CalculateProject, due to presentation synchronization

			ViewModel.SyncData(syncRes);
			ViewModel.StopSceneRegenerate();

			if (calc)
			{
				idle.RaiseIdle(); // vypocet lze provest
				this.CalculateProject(() =>
				{
					idle.Start();

					if (callback != null)
						callback();
				});
			}
			else
			{
				if (callback != null)
					callback();
			}
		}

		/// <summary>
		/// Runs a pending sync on the first idle tick in which the UI status is no longer
		/// Undefined.
		/// </summary>
		protected override void OnIdle()
		{
			base.OnIdle();

			if (this.bStartSyncFromSM && (UI_Status)this.myCurrentStatus != UI_Status.Undefined)
			{
				// The flag is cleared before the sync starts, so a following idle tick cannot
				// start a second sync.
				this.bStartSyncFromSM = false;

				this.SyncFromSM((b) => { }); // synchronization from steel model
			}
		}

		/// <summary>
		/// A non-null argument schedules a sync for later. Any call, with null or not, turns report
		/// regeneration off and saves temporary data. OnCalculationCallBack turns regeneration back
		/// on.
		/// </summary>
		public void OnExternModify(string arg)
		{
			if (arg != null)
				this.bStartSyncFromSM = true;
			var reporteditor = myContainer.Resolve<IReportPlugIn>();
			reporteditor.CanEnterRegenerate = false;
			this.TempDataSave();
		}


		protected override void OnChangedActualPlugIn(IPlugIn _old, IPlugIn _new)
		{
			base.OnChangedActualPlugIn(_old, _new);

			if (_new == null)
				return;

			// Opening the report plug-in runs a pending sync at once instead of waiting for idle,
			// so the report sees the synced data.
			if (_new.ID == (myContainer.Resolve<IReportPlugIn>() as IPlugIn).ID)
				if (this.bStartSyncFromSM)
				{
					this.bStartSyncFromSM = false;

					this.SyncFromSM((b) => { }); // synchronization from steel model
				}
		}

		/// <summary>
		/// Maps the command to a library block id. Guid.Empty stands for the DXF import. A project
		/// without cross sections first opens the new cross-section dialog and continues only if
		/// that dialog returns a section.
		/// </summary>
		private void GoBlocks2D(string arg)
		{
			Guid id;
			switch (arg)
			{
				case "FrameRoof": id = Block2D_GUID.FrameRoof; break;
				case "FrameGrid": id = Block2D_GUID.FrameGrid; break;
				case "FrameDxf": id = Guid.Empty; break;
				default: return;
			}
			if (this.myViewModel.CrossSections.List.Count == 0)
			{
				this.myViewModel.NewCrossSectionDialog(ViewModel.Data.ProjectData.CountryCode,
					(n) =>
					{
						if (n != null)
							this.GoBlock2D(id);
					});
			}
			else
				this.GoBlock2D(id);
		}

		/// <summary>
		/// Passes every cross-section id and name, plus the id of the current section (0 when none
		/// is selected), to the block dialogs. A written block goes to the view model through
		/// WriteLibBlock.
		/// </summary>
		private void GoBlock2D(Guid id)
		{
			var ids = new Dictionary<int, string>();
			// Dictionary.Add throws if two cross sections share an Id.
			foreach (CssDiWrapper css in myViewModel.DataWrapper.CrossSection.List)
				ids.Add(css.Id, css.Name);
			int actId = (this.myViewModel.ActualCSS != null ? this.myViewModel.ActualCSS.Id : 0);

			// Guid.Empty opens the DXF selector, which writes a block only when one was chosen.
			// Any other id opens the modal library dialog.
			if (id.Equals(Guid.Empty))
			{
				Block2D_DxfSelectorPlugIn.GoDialog(this.Container, Properties.Resources.FrameBlockDXF,
					ids, actId,
					(blk) =>
					{
						if (blk != null)
							this.myViewModel.WriteLibBlock(blk);
					});
			}
			else
			{
				var blks = this.Container.Resolve<DalLibBlock2D>();
				// The DalLibBlock2D resolved for this dialog is disposed in the close callback,
				// whatever the dialog's result.
				new WsLibItemDialog(
					new LibBlock2DItemVM(blks, id, myViewModel.DataWrapper.Units, ids, actId,
						(blk) =>
						{
							this.myViewModel.WriteLibBlock(blk);
						}),
					(b) => blks.Dispose()).ShowDialog();
			}
		}

		/// <summary>
		/// Returns the first IProjectData element stored in the structural model's container, or
		/// null when there is none.
		/// </summary>
		protected override IProjectData GetProjectData()
		{
			var dal = (FrameDataProviderService)this.myContainer.Resolve<IDalMainModel>().DataProvider;
			var pd = dal.Model.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IProjectData>().GetElements().Values.FirstOrDefault();
			return pd;
		}


		/// <summary>
		/// NewIOM always uses the file-based wizard. Beam uses the beam wizard. Column uses the
		/// column wizard only when the raw string is "column", so "pilo", which also maps to
		/// Column, falls back to the base wizard.
		/// </summary>
		public override void OnWizard(string type, Action<object> callback)
		{
			if (type == "NewIOM")
				this.OnWizardNewIOM(callback);
			else
				switch (SubApp)
				{
					case TypeSubApp.Beam:
						this.OnWizardBeam(callback);
						break;
					case TypeSubApp.Column:
						if (SharedAppData.SubApp == "column")
							this.OnWizardColumn(callback);
						else
							base.OnWizard(type, callback);
						break;
					default:
						base.OnWizard(type, callback);
						break;
				}
		}

		/// <summary>
		/// Writes wizard results into modelerData and tells the callback whether to activate setup.
		/// A byte[] is treated as IOM file content, as returned by OnWizardNewIOM. Every other
		/// object is cast to the wizard view model of the current SubApp.
		/// </summary>
		public override void UpdateDataWizard(object wizardData, FrameData modelerData, Action<bool> callback)
		{
			if (wizardData is byte[])
			{
				UpdateDataWizardIOM((byte[])(wizardData), modelerData, (b) =>
				{
					if (b == true)
					{
						if (WizardDataAfterIOM != null)
						{
							this.UpdateDataWizardBeam((DataWizardVM)this.WizardDataAfterIOM, modelerData);
						}
						// After a successful import, any beam wizard data collected then is
						// applied, and the callback always receives false.
						callback(false);
					}
					else
					{
						// A failed import closes the data model and releases the PGAdmin resource,
						// and the callback is never called.
						this.myDalModel.Close(() =>
						{
							this.ReleasePGAdmin();
						});
					}
				});

				return;
			}

			// Setup activation for Beam depends on the model type. Reinforced concrete gives true
			// only with NoPrestress, Bridge gives false, Prestressed gives true, and any other
			// type leaves false. Column always gives true, and other sub-apps give false.
			bool bActSetup = false;
			switch (SubApp)
			{
				case TypeSubApp.Beam:
					this.UpdateDataWizardBeam((DataWizardVM)wizardData, modelerData);
					if (((DataWizardVM)wizardData).Settings.TypeBeamModel == TypeBeamModel.ReinforcedConcrete)
						bActSetup = (((DataWizardVM)wizardData).Settings.TypeCastInSituCase == TypePrestressLoadCase.NoPrestress);
					if (((DataWizardVM)wizardData).Settings.TypeBeamModel == TypeBeamModel.Bridge)
						bActSetup = false;
					if (((DataWizardVM)wizardData).Settings.TypeBeamModel == TypeBeamModel.Prestressed)
						bActSetup = true;
					break;
				case TypeSubApp.Column:
					this.UpdateDataWizardColumn((Wizard.Column.DataWizardColumnVM)wizardData, modelerData);
					bActSetup = true;
					break;
			}
			if (callback != null)
				callback(bActSetup);
		}

		/// <summary>
		/// Shows the beam wizard without blocking. The callback runs only when the wizard ends with
		/// Result true, so a cancelled wizard never calls it at all.
		/// </summary>
		private void OnWizardBeam(Action<object> callback)
		{
			var data = new DataWizardVM(Units.LibraryI);

			var wiz = new SyneLin.Controls.Wizard(new Wizard.Beam.WizardController(data), IntPtr.Zero,
				(args) =>
				{
					if (args.Result == true)
						callback(data);
				});
			wiz.Show();
		}

		/// <summary>
		/// A null wizard model is ignored. Otherwise the wizard writes its settings into
		/// modelerData.
		/// </summary>
		private void UpdateDataWizardBeam(DataWizardVM dataWizardBeam, FrameData modelerData)
		{
			if (dataWizardBeam == null)
				return;

			dataWizardBeam.UpdateTo(modelerData);
		}

		/// <summary>
		/// Same flow as OnWizardBeam, but with the column wizard model and controller.
		/// </summary>
		private void OnWizardColumn(Action<object> callback)
		{
			var data = new Wizard.Column.DataWizardColumnVM(Units.LibraryI);

			Wizard.Column.WizardColumnController c = new Wizard.Column.WizardColumnController(data);
			var wiz = new SyneLin.Controls.Wizard(c, IntPtr.Zero,
				(args) =>
				{
					if (args.Result == true)
						callback(data);
				});
			wiz.Show();
		}

		private void UpdateDataWizardColumn(Wizard.Column.DataWizardColumnVM dataWizardBeam, FrameData modelerData)
		{
			if (dataWizardBeam == null)
				return;

			dataWizardBeam.UpdateTo(modelerData);
		}

		/// <summary>
		/// After the base groups, adds the ribbon groups for the current UI status, bound to this
		/// controller or to ToolbarVM. A status that is not listed adds nothing more.
		/// </summary>
		protected override void OnRegenerateListRibbonGroups(IList<Control> _newList)
		{
			base.OnRegenerateListRibbonGroups(_newList);

			UI_Status status = (UI_Status)this.myCurrentStatus;
			switch (status)
			{
				// Only the Diagram status adds the import-nonconformity group, and only when the
				// data holds entries for it.
				case UI_Status.Diagram:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					AddImportNonconformitiesGroup(_newList);
					break;
				case UI_Status.Supports:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					break;
				case UI_Status.Crosssections:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.Loadingfactors:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					this.AddBlockInsertGroupe(_newList);
					break;
				case UI_Status.Loading:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					this.AddBlockInsertGroupe(_newList);
					break;
				case UI_Status.LoadingFromParams:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.Geometry:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.UserForces:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					this.AddBlockInsertGroupe(_newList);
					break;
				// For these Ic statuses, the cross-section drawing group is added only for Frame
				// and Frame3D.
				case UI_Status.IcHrbProperties:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
					{
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					}
					break;
				case UI_Status.IcCssProperties:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
					{
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					}
					break;
				case UI_Status.IcSlsParameters:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
					{
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					}
					break;
				case UI_Status.IcPointLocation:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
					{
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					}
					break;
				case UI_Status.ConstructionStage:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.PrestressParameters:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.PrestressGeometry:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Beam)
						_newList.Add(new LoadingGroupBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.PrestressCrossSection:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsLvl0:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new UserForcesGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new UserForcesLC_ItemGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new LoadScaleGroupBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsProperties:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsGeometry:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Beam)
						_newList.Add(new ConstructionStageGroup() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsBeamHistory:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Beam)
						_newList.Add(new BeamHistoryGroupBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsCrossSection:					
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ContributionsGr:
					_newList.Add(new CalculateGroupe() { DataContext = this });
					AddPrestressGroupe(_newList);
					AddView3DGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });

					if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
					{
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					}
					break;
				// Result statuses leave out CalculateGroupe. For ResultsLC, a Beam in the YZ load
				// plane gets the 3D view group on its own, without the projection group that
				// AddView3DGroupe would add.
				case UI_Status.ResultsLC:
					AddPrestressGroupe(_newList);
					if (myViewModel != null && myViewModel.Data.ProjectData.LoadPlaneType == LoadPlaneType.YZ && SubApp == TypeSubApp.Beam)
						_newList.Add(new View3DGroupe(this));
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new ResultsClassGroupBox() { DataContext = ToolbarVM });
					if (myViewModel != null)
					{
						if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D|| (myViewModel.Data.ProjectData.LoadPlaneType == LoadPlaneType.YZ && SubApp == TypeSubApp.Beam))
							_newList.Add(new Reaction_GCS_LCS_GroupBox() { DataContext = ToolbarVM });
					}
					// Column leaves out the extreme group, and only Beam gets the reactions group.
					if (SubApp != TypeSubApp.Column)
						_newList.Add(new ExtremeGroupBox() { DataContext = ToolbarVM });
					if (SubApp == TypeSubApp.Beam)
						_newList.Add(new ReactionsGroupe(ToolbarVM));
					break;
				
				case UI_Status.ResultsDeformations:
					AddPrestressGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					AddView3DGroupe(_newList);
					_newList.Add(new ResultsClassGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new DeformationsGroupBox() { DataContext = ToolbarVM });
					// The Deformations and Forces statuses add the selection group for every
					// sub-app except Beam.
					if (SubApp != TypeSubApp.Beam)
						_newList.Add(new SelectionGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new ExtremeGroupBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ResultsForces:
					AddPrestressGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					AddView3DGroupe(_newList);
					_newList.Add(new ResultsClassGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new ForcesGroupBox() { DataContext = ToolbarVM });

					if (SubApp != TypeSubApp.Beam)
						_newList.Add(new SelectionGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new FatigueGroupBox() { DataContext = ToolbarVM });
					_newList.Add(new ExtremeGroupBox() { DataContext = ToolbarVM });
					if (SubApp != TypeSubApp.Column)
					{
						_newList.Add(new SolverDimensionalIFGroupBox() { DataContext = ToolbarVM });
					}
					_newList.Add(new CelkoveIdealniGroupBox() { DataContext = ToolbarVM });
					break;
				case UI_Status.ResultsLCTable:
					AddPrestressGroupe(_newList);
					_newList.Add(new ModelerGroupeBox() { DataContext = ToolbarVM });
					if (SubApp != TypeSubApp.Beam)
						_newList.Add(new CssDrawingGroupeBox() { DataContext = ToolbarVM });
					break;
			}

			// An Undefined status keeps the current layout. Every other status switches to a
			// layout named after it, scene-only for CrossSection and standard otherwise.
			if (status != UI_Status.Undefined)
			{
				if (SubApp == TypeSubApp.CrossSection)
				{
					myFrameworkLayout.SwitchLayout(TypeLayout.SceneOnly, status.ToString());
				}
				else
				{
					myFrameworkLayout.SwitchLayout(TypeLayout.Standard, status.ToString());
				}
			}
		}

		/// <summary>
		/// True when any node uses the BX_BY_BZ support system with a rotation whose size is 1E-9
		/// or more, or when any node uses the XYZ system. For example, Rx = 1E-10 counts as zero. A
		/// null view model gives false.
		/// </summary>
		public bool ExistReactionsRotated
		{
			get
			{
				var nodeReactionRotate = myViewModel?.Data.Node.Values.FirstOrDefault(c => (c.SupportSystem == SystemType.BX_BY_BZ && (GALVENO.Extension.IsZero(c.RotationRx, 1E-9) == false || GALVENO.Extension.IsZero(c.RotationRy, 1E-9) == false || GALVENO.Extension.IsZero(c.RotationRz, 1E-9) == false)) || c.SupportSystem == SystemType.XYZ);
				return nodeReactionRotate != null;
			}
		}

		/// <summary>
		/// Needs both the toolbar and the view model. Adds the projection group and then the 3D
		/// view group.
		/// </summary>
		private void AddView3DGroupe(IList<Control> _newList)
		{
			if (this.ToolbarVM == null)
				return;
			if (this.myViewModel == null)
				return;

			_newList.Add(new TypeProjectionGroup() { DataContext = this.ToolbarVM });

			_newList.Add(new View3DGroupe(this));
		}

		/// <summary>
		/// Asks the model data whether it is a prestress model, passing false. Requires a view
		/// model.
		/// </summary>
		private bool IsPrestress() { 
			return this.myViewModel.Data.IsPrestressModel(false);
		}

		/// <summary>
		/// Prestress tools appear only for Beam, Frame and Frame3D data that is a prestress model.
		/// This tests the SubApp stored on the data, not the static property.
		/// </summary>
		private void AddPrestressGroupe(IList<Control> list)
		{
			if (this.myViewModel == null)
				return;

			if (this.myViewModel.Data.SubApp == TypeSubApp.Beam || this.myViewModel.Data.SubApp == TypeSubApp.Frame || this.myViewModel.Data.SubApp == TypeSubApp.Frame3D)
			{
				if (IsPrestress())
				{
					list.Add(new PrestressGroupe() { DataContext = this });
				}
			}
		}

		/// <summary>
		/// Block insertion is offered only for Frame and Frame3D.
		/// </summary>
		private void AddBlockInsertGroupe(IList<Control> list)
		{
			if (SubApp == TypeSubApp.Frame || SubApp == TypeSubApp.Frame3D)
			{
				list.Add(new BlockInsertGroupe() { DataContext = this });
			}
		}

		/// <summary>
		/// Adds the group only when the data holds at least one import nonconformity. A null
		/// collection adds nothing.
		/// </summary>
		private void AddImportNonconformitiesGroup(IList<Control> list)
		{
			if (myViewModel.Data.ImportNonconformity != null
				&& myViewModel.Data.ImportNonconformity.Any())
			{
				list.Add(new ImportNonconformityGroupBox() { DataContext = this });
			}
		}

		protected override IReportProvider CreateReportProvider()
		{
			return new ReportProvider(this.myViewModel);
		}

		/// <summary>
		/// Holds the data returned by the wizard that follows an IOM import. Each import resets it
		/// to null, and UpdateDataWizard applies it when it is set.
		/// </summary>
		private object WizardDataAfterIOM { get;  set; }

		/// <summary>
		/// Lets the user pick an IOM XML file and passes its full content as a byte array. A
		/// cancelled dialog or a read error passes null, and a read error is also reported with the
		/// file name.
		/// </summary>
		private void OnWizardNewIOM(Action<object> callback)
		{
			Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
			ofd.Filter = string.Format("IOM XML file (*.XML)|*.xml");
			ofd.AddExtension = true;
			ofd.RestoreDirectory = true;
			if (ofd.ShowDialog() != true)
			{
				callback(null);
			}
			else
			{
				var filename = ofd.FileName;
				try
				{

					// The return inside the using block means the callback(null) below runs only
					// after a caught exception. An exception thrown by the callback itself is also
					// caught and reported as a file error.
					using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
					{
						byte[] buf = new byte[fs.Length];
						fs.Read(buf, 0, (int)(fs.Length));
						fs.Close();
						callback(buf);

						return;
					}
				}
				catch (Exception)
				{
					MessageDialog.Error(string.Format(SyneLin.WsBase.Properties.Resources.OpenFileError, filename));
				}

				callback(null);
			}
		}

		/// <summary>
		/// Converts the IOM bytes through the data model's pipe. A null result shows the
		/// converter's message and reports false. Otherwise the converted data is shallow-copied
		/// with modelerData, and a follow-up wizard may run.
		/// </summary>
		private void UpdateDataWizardIOM(byte[] wizardData, FrameData modelerData, Action<bool> callback)
		{
			new Convertor_IOM_FrameDataDAL(this.myDalModel.Pipe).IOMtoFrameData(wizardData, (ret) =>
			{
				if (ret.Result == null)
				{
					MessageDialog.Error(ret.Message);
					callback(false);
				}
				else
				{
					FrameData.ShallowCopy(ret.Result, modelerData);
					this.WizardDataAfterIOM = null;
					// When the imported data asks for no follow-up wizard, the import counts as
					// complete and reports true.
					if (modelerData.OpenWizardAfterImportIOM() != true)
					{
						callback(true);
					}
					else
					{
						bool returnValue = false;
						string attributesStats = string.Empty;
						OnWizardAfterImportIOM(modelerData, (wd) =>
						{
							if (wd != null)
							{
								returnValue = true;
								WizardDataAfterIOM = wd;
							}
						});
						callback(returnValue);
					}
				}
			});
		}

		/// <summary>
		/// Beam opens the beam wizard pre-filled from the imported data. Other sub-apps use the
		/// base "New" wizard.
		/// </summary>
		private void OnWizardAfterImportIOM(FrameData modelerData, Action<object> callback)
		{
			if (SubApp == TypeSubApp.Beam)
			{
				this.OnWizardBeamAfterIOM(modelerData, callback);
			}
			else
			{
				base.OnWizard("New", callback);
			}
		}

		/// <summary>
		/// Same as OnWizardBeam, except that the wizard model starts from frameData. The callback
		/// again runs only on Result true.
		/// </summary>
		private void OnWizardBeamAfterIOM(FrameData frameData, Action<object> callback)
		{
			var data = new DataWizardVM(frameData, Units.LibraryI);

			var wiz = new SyneLin.Controls.Wizard(new Wizard.Beam.WizardController(data), IntPtr.Zero,
				(args) =>
				{
					if (args.Result == true)
						callback(data);
				});
			wiz.Show();
		}

		/// <summary>
		/// Shows all import nonconformities of the current data in a modal dialog. Requires a view
		/// model whose nonconformity collection is not null.
		/// </summary>
		internal void ShowImportNonconformities()
		{
			var importNonconformityView = new ImportNonconformityView(new ImportNonconformityVM(myViewModel.Data.ImportNonconformity.Values.ToList()));
			importNonconformityView.ShowDialog();
		}
		#region [IDisposable members]
		/// <summary>
		/// Standard dispose pattern. Repeated calls do nothing after the first.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only an explicit Dispose releases the connection. Finalization with disposing false only
		/// sets the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					mySFLibInstance.Dispose();
				}

				disposed = true;
			}
		}		
		#endregion
	}
}
