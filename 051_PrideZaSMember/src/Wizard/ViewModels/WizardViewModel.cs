/*
 * Drives the new-project wizard: it turns the chosen material, design code, geometry and
 * parameters into a throw-away preview project, draws it, and on request builds the real project.
 * Two stores are in play. myStore, with its own history and project service, holds only the
 * preview. myMainStore receives the final project in OnCreateProject. Parameter edits, design-code
 * changes and geometry changes all go through RefreshView, which rebuilds wizardData, the node
 * topologies and the preview project, then raises redrawViewport. The ComponentDispatcher idle
 * handler then redraws once and deletes the preview's folder. Nothing is built or drawn until
 * AssignViewport has set presenterInitialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CI.ApplicationSettings;
using CI.Common.Events;
using CI.Common.Store.History;
using CI.Const;
using CI.Diagnostics;
using CI.GraphicModel;
using CI.IGraphicTypes;
using CI.IGraphicsServices.Commands;
using GALVENO.Services.Common;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using SyneLin.Common;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.Public;
using PrideZa.SMember.Services;
using PrideZa.SMember.Wizard.CaseFact;
using PrideZa.SMember.Wizard.Geometry;
using PrideZa.SMember.Wizard.Processor;
using PrideZa.SMember.Wizard.Settings;
using PrideZa.SMember.Wizard.WizardModel;
using PrideZa.SMemberStore.Models;
using PrideZa.SMemberStore.States;
using RenderingMode = PrideZa.SMemberStore.States.RenderingMode;
using PrideZa.SMemberStore.Services;
using PrideZa.SettingsStore;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.Structure;
using SyneLin;
using PrideZa.ConnectionBasicTypes;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.LibCssModel;
using CI.ProjectData;
using CI.Units;

namespace PrideZa.SMember.Wizard.ViewModels
{
	/// <summary>
	/// View model of Wizard
	/// </summary>
	public partial class WizardViewModel : ViewModelBase, IPresentationSupport
	{
		private readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger;
		private readonly IApplicationCommands applicationCommands;
		private readonly IConnControlServiceMember conControlService;
		/// <summary>
		/// Collection of SM steel design codes
		/// </summary>
		private static readonly Dictionary<CodeType, string> steelDesignCodeCollection;
		/// <summary>
		/// Collection of SM concrete design codes
		/// </summary>
		private static readonly Dictionary<CodeType, string> concreteDesignCodeCollection;
		private static readonly Array nationalAnnexCollection;
		private static readonly Dictionary<CodeType, string> chnCollection;
		private static readonly Dictionary<CodeType, string> indCollection;
		private readonly IPresentationService mainPresentationService;
		private readonly IApplicationConfig applicationConfig;

		/// <summary>
		/// Passed to SMemberModule.CreateStore to build the preview store myStore.
		/// </summary>
		private readonly IModelBuilderService<
			ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object
			> myModelBuilder;

		/// <summary>
		/// Receives the final project when it is dispatched to myMainStore in OnCreateProject.
		/// </summary>
		private readonly IProjectService myMainProjectService;

		/// <summary>
		/// Private service created in the constructor around the preview store's own state history,
		/// used only when dispatching preview projects.
		/// </summary>
		private readonly IProjectService myProjectService;
		private readonly IUnitsProvider myUnits;
		private readonly string workspace;
		/// <summary>
		/// Requests a ZoomFit on the next idle redraw; RefreshView overwrites it with its zoomAll
		/// argument, and the idle handler clears it after zooming.
		/// </summary>
		private bool doZoomAll;
		/// <summary>
		/// Passed to RefreshViewport on the first idle redraw only, then set to false.
		/// </summary>
		private bool firstRefresh = true;
		private IList<GeomBuilder> geometryLst;
		private CodeType myDesignCode;
		private IEventAggregator myEventAggregator;
		private IStore<SMemberState> myMainStore;
		private object myParameters;
		/// <summary>
		/// Presentation service for the wizard's own viewport; it is created here with no
		/// collaborators and gets its viewport in AssignViewport.
		/// </summary>
		private IPresentationService myPresentationService = new PresentationService(null, null, null);
		private ISMemberProjectFactory myProjectFactory;
		private MaterialType myProjectType = MaterialType.STEEL;
		private GeomBuilder mySelectedGeometry;
		private NodeTopology mySelectedTopology;
		private SettingsVM mySettingsVM;
		private List<NodeTopology> myTopologies = new List<NodeTopology>();
		/// <summary>
		/// Preview store: every RefreshView disposes the project it holds and replaces it with a
		/// freshly built preview.
		/// </summary>
		private IStore<SMemberState> myStore;
		/// <summary>
		/// Current parameter set of the selected geometry; it is recreated when the geometry or
		/// unit settings change and fed to GetWizardData on every refresh.
		/// </summary>
		private WizardParameters parameters;
		/// <summary>
		/// Gate for RefreshView and the idle redraw; it stays false until AssignViewport has given
		/// the presenter a viewport.
		/// </summary>
		private bool presenterInitialized;
		/// <summary>
		/// Set by a successful RefreshView and cleared by the idle handler, so several refreshes
		/// between idle ticks cause one redraw.
		/// </summary>
		private bool redrawViewport;
		/// <summary>
		/// Last data produced by the geometry, completed by AddDefaults; OnCreateProject, the
		/// topology editor and ResolveAppViewProfile read it.
		/// </summary>
		private WizardData wizardData;
		private RenderingMode myRenderingMode;
		private readonly ISharedSettingsFactory sharedSettingsFactory;

        /// <summary>
        /// Builds the fixed design-code tables, keyed by CodeType with a display label, plus the
        /// national-annex array; instances only read them through DesignCodeCollection and
        /// NationalAnnexCollection.
        /// </summary>
        static WizardViewModel()
        {
            Dictionary<CodeType, string> dictionary = new Dictionary<CodeType, string>();
            dictionary.Add(CodeType.ESCode, "EN - Eurocode");
            dictionary.Add(CodeType.AISC360, "EN - AISC-360-10");
            dictionary.Add(CodeType.SNIP_2_2, "RU - SNIP");
            dictionary.Add(CodeType.SNIP_2_16, "RU - Pat Example");
            dictionary.Add(CodeType.IS800_2007, "IN - IS 800-2007");
            dictionary.Add(CodeType.CHN, "CHN");
            dictionary.Add(CodeType.INS3451_2018, "Indonesia");
            dictionary.Add(CodeType.CSA_S16_19, "CN - CSA S16-19 LRFD");
            steelDesignCodeCollection = dictionary;
            Dictionary<CodeType, string> concreteDictionary = new Dictionary<CodeType, string>();
            concreteDictionary.Add(CodeType.ESCode, "EN - Eurocode");
            concreteDesignCodeCollection = concreteDictionary;
            List<NationalAnnexCode> list = new List<NationalAnnexCode>();
            list.Add(NationalAnnexCode.EN__None);
            list.Add(NationalAnnexCode.EN__British_standard);
            list.Add(NationalAnnexCode.EN__Danish_standard);
            list.Add(NationalAnnexCode.EN__French_standard);
            list.Add(NationalAnnexCode.EN__German_standard);
            list.Add(NationalAnnexCode.EN__Italian_standard);
            list.Add(NationalAnnexCode.EN__Slovak_standard);
            list.Add(NationalAnnexCode.EN__Swedish_standard);
            list.Add(NationalAnnexCode.EN__Spanish_standard);
            list.Add(NationalAnnexCode.EN__Norwegian_standard);
            nationalAnnexCollection = list.ToArray();
            Dictionary<CodeType, string> dictionary2 = new Dictionary<CodeType, string>();
            dictionary2.Add(CodeType.CHN, "CHN");
            chnCollection = dictionary2;
            Dictionary<CodeType, string> dictionary3 = new Dictionary<CodeType, string>();
            dictionary3.Add(CodeType.INS3451_2018, "Indonesia");
            indCollection = dictionary3;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardViewModel" /> class.
		/// </summary>
		/// <param name="mainStore">The main store.</param>
		/// <param name="projectService">The main project service.</param>
		/// <param name="projectFactory">The SMember project factory.</param>
		/// <param name="modelBuilder">The SMember geometry factory.</param>
		/// <param name="presentationService">The main PresentationService.</param>
		/// <param name="units">The units.</param>
		/// <param name="eventAggregator">The eventAggregator (PRISM).</param>
		/// <param name="mprl">The MprlManager.</param>
		/// <param name="ds">The DialogService.</param>
		/// <param name="conControlService">Service providing SM connection control</param>
		public WizardViewModel(
			IStore<SMemberState> mainStore,
			IProjectService projectService,
			ISMemberProjectFactory projectFactory,
			IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>
				modelBuilder,
			IPresentationService presentationService,
			IUnitsProvider units,
			IEventAggregator eventAggregator,
			IMprlManager mprl,
			IDialogService ds,
			IFileFolderDialogService fileFolderDialogService,
			IApplicationCommands applicationCommands,
			IProjectFactory ideaProjectFactory,
			IConnControlServiceMember conControlService,
			ILibEntityReposFactory reposFactory,
			IApplicationConfig appConfig,
			ISharedSettingsFactory sharedSettingsFactory
		) : base(ds)
		{
			this.sharedSettingsFactory = sharedSettingsFactory;
			this.applicationConfig = appConfig;
			this.myProjectFactory = projectFactory;
			this.myModelBuilder = modelBuilder;
			this.myMainStore = mainStore;
			this.myUnits = units;
			this.myEventAggregator = eventAggregator;
			this.mainPresentationService = presentationService;
			this.myMainProjectService = projectService;
			this.ideaLogger = IdeaLoggerFactory.CreateLogger();
			this.workspace = CalcContext.Workspace;
			this.conControlService = conControlService;

			// Restores the last saved wizard settings; when none are stored, Eurocode and steel
			// are the defaults.
			PrideZa.SMember.Wizard.Settings.WizardSettings wizardSettings =
				SettingsStorage.ReadData<PrideZa.SMember.Wizard.Settings.WizardSettings>();

			CodeType readDesignCode = CodeType.ESCode;
			MaterialType readProjectType = MaterialType.STEEL;

			if (wizardSettings == null)
			{
				wizardSettings = new PrideZa.SMember.Wizard.Settings.WizardSettings(CodeType.ESCode,
					MaterialType.STEEL);
			}
			else
			{
				readDesignCode = wizardSettings.DesignCode;
				readProjectType = wizardSettings.ProjectType;
				// Library file paths read from storage are cleared, so they never carry over from
				// an earlier session.
				wizardSettings.DB_LibCssFilePath = string.Empty;
				wizardSettings.DB_MIPFilePath = string.Empty;
			}

			// force chinease
			if (RuntimeContext.IsCHN)
			{
				// A regional runtime overrides whatever code was saved; the Indonesian check comes
				// second, so it wins if both flags are set.
				readDesignCode = CodeType.CHN;
			}
			// force indonesia
			if (RuntimeContext.IsIND)
			{
				readDesignCode = CodeType.INS3451_2018;
			}

			// When the forced or read code differs from the stored one, the settings are rebuilt
			// with it. For example, saved Eurocode settings under a CHN runtime become new
			// WizardSettings(CHN, saved project type), with the project type kept.
			if (readDesignCode != CodeType.EMPTY)
			{
				if (wizardSettings.DesignCode != readDesignCode)
				{
					wizardSettings = new PrideZa.SMember.Wizard.Settings.WizardSettings(readDesignCode, readProjectType);
				}
			}

			// The fields are set directly, so the DesignCode setter's settings update and refresh
			// do not run during construction.
			myDesignCode = wizardSettings.DesignCode;

			myProjectType = wizardSettings.ProjectType;
			mySettingsVM = new SettingsVM(wizardSettings, this);
			CreateProjectCommand = new DelegateCommand<object>(OnCreateProject, CanCreateProject);

			PrewTopologyCommand = new DelegateCommand(OnPrewTopology);
			NextTopologyCommand = new DelegateCommand(OnNextTopology);

			geometryLst = GeomBuilderFactory.CreateGeomBuilderList(myProjectType);
			// Setting this triggers ResetTopologyData and RefreshView, which return early here
			// because presenterInitialized is still false and myStore is not yet created.
			SelectedGeometry = geometryLst.FirstOrDefault();

			// Redrawing is deferred to dispatcher idle time; RefreshView only raises the
			// redrawViewport flag.
			ComponentDispatcher.ThreadIdle += ComponentDispatcher_ThreadIdle;

			// The preview store gets its own history, so preview projects stay out of the main
			// store's undo history.
			IStateHistory<SMemberState> stateHistory = new StateHistory<SMemberState>();
			myProjectService = new ProjectService(stateHistory, mprl, ideaProjectFactory, null, eventAggregator, applicationConfig);
			myStore = SMemberModule.CreateStore(this.myModelBuilder, stateHistory, conControlService, reposFactory);
			this.applicationCommands = applicationCommands;
			// The folder picker does nothing without a dialog service, and an empty or whitespace
			// choice is ignored. A chosen folder goes through GetRealCI3Directory, is saved to the
			// config, and is announced with ProjectsDirChangedEvent.
			SetProjectsPathCommand = new DelegateCommand(() =>
			{
				if (fileFolderDialogService == null) return;
				fileFolderDialogService.SelectFolder(Workspace,
					Assembly.GetExecutingAssembly().GetName().Name, dir =>
					{
						if (string.IsNullOrWhiteSpace(dir)) return;

						dir = WizardViewModel.GetRealCI3Directory(dir);
						applicationConfig.ProjectsPath = dir;
						applicationConfig.Save();
						eventAggregator.GetEvent<ProjectsDirChangedEvent>().Publish();
					});
			});
			// Any projects-folder change, including one made from this wizard, makes the view
			// re-read FolderContent on the UI thread.
			eventAggregator.GetEvent<ProjectsDirChangedEvent>().Subscribe(() =>
			{
				OnPropertyChanged(nameof(FolderContent));
			}, ThreadOption.UIThread);
			// A units change rebuilds the parameter editor from the current geometry, so the
			// values are shown in the new units.
			eventAggregator.GetEvent<UnitsSettingsChangedEvent>().Subscribe((b) =>
			{
				if (this.Geometry != null)
				{
					this.parameters = this.Geometry.GetWizardParametersEditorVM();
					this.PrepareEditorOfParameters(this.parameters);
				}
			}, ThreadOption.UIThread);
		}

		public DelegateCommand<object> CreateProjectCommand { get; }

		public MaterialType ProjectType
		{
			get { return myProjectType; }
			set
			{
				// Re-selecting the same material does nothing, so the design code and geometry are
				// not reset.
				if (myProjectType == value)
				{
					return;
				}

				this.myProjectType = value;

				// myProjectType is already updated, so DesignCodeCollection here belongs to the
				// new material. Switching to CONCRETE, for example, picks ESCode, the only
				// concrete entry, and the DesignCode setter refreshes the preview.
				this.DesignCode = DesignCodeCollection.Select(pair => pair.Key).FirstOrDefault();

				// The geometry list depends on the material, so it is rebuilt and its first entry
				// is selected, which resets the topologies and parameters.
				geometryLst = GeomBuilderFactory.CreateGeomBuilderList(this.myProjectType);
				OnPropertyChanged("GeometryLst");
				this.SelectedGeometry = geometryLst.FirstOrDefault();
				OnPropertyChanged("SelectedGeometry");
			}
		}

		/// <summary>
		/// Concrete projects are not offered under the Chinese or Indonesian runtime, matching
		/// DesignCodeCollection, which offers only their regional code.
		/// </summary>
		public bool CanConcrete
		{
			get
			{
				if (RuntimeContext.IsCHN) return false;
				if (RuntimeContext.IsIND) return false;
				return true;
			}
		}

		/// <summary>
		/// Gets or sets the design code user design code property
		/// </summary>
		public CodeType DesignCode
		{
			get
			{
				return myDesignCode;
			}
			set
			{
				// There is no equality check: assigning even the same code pushes new settings
				// into Setting and rebuilds the preview.
				myDesignCode = value;

				Settings.WizardSettings settings = new Settings.WizardSettings(value, this.ProjectType);
				this.Setting.UpdateSettings(settings);

				this.RefreshView(false);

				this.OnPropertyChanged(nameof(DesignCode));

				this.OnPropertyChanged(nameof(DesignCodeCollection));
			}
		}

		public RenderingMode RenderingMode
		{
			get => myRenderingMode;
			set
			{
				// Only a real change of rendering mode rebuilds the preview; the idle handler
				// passes the mode to OnReady.
				if(myRenderingMode != value)
				{
					myRenderingMode = value;

					this.RefreshView(false);

					this.OnPropertyChanged(nameof(RenderingMode));
				}
			}
		}
	
		/// <summary>
		/// Gets the design code user design code collection
		/// </summary>
		public Dictionary<CodeType, string> DesignCodeCollection
		{
			get
			{
				// Steel offers a one-entry regional table under CHN or IND and the full steel
				// table otherwise; concrete always gets the Eurocode-only table.
				if (this.ProjectType == MaterialType.STEEL)
				{
					if(RuntimeContext.IsCHN) return chnCollection;
					if(RuntimeContext.IsIND) return indCollection;

					return steelDesignCodeCollection;
				}
				else
				{
					return concreteDesignCodeCollection;
				}
			}
		}

		/// <summary>
		/// Gets the national annex collection.
		/// </summary>
		public Array NationalAnnexCollection
		{
			get
			{
				// National annexes only apply to Eurocode; for any other code the view gets null
				// instead of an array.
				if (this.DesignCode != CodeType.ESCode)
					return null;

				return nationalAnnexCollection;
			}
		}

		/// <summary>
		/// Gets the content of the current project folder
		/// </summary>
		public IEnumerable<string> FolderContent
		{
			// Lists only the top-level files of the workspace, by file name without directory, and
			// re-reads the disk on each get.
			get { return Directory.GetFiles(Workspace).Select(Path.GetFileName); }
		}

		/// <summary>
		/// Gets the topology expanded collection
		/// </summary>
		public IList<GeomBuilder> GeometryLst
		{
			get { return geometryLst; }
		}

		/// <summary>
		/// Gets or sets the new name of the project
		/// </summary>
		public string NewProjectName { get; set; }

		/// <summary>
		/// Gets or sets the parameters view model.
		/// </summary>
		/// <value>The parameters ViewModel.</value>
		public object ParametersVM
		{
			get { return myParameters; }
			set
			{
				myParameters = value;
				OnPropertyChanged("ParametersVM");
			}
		}

		/// <summary>
		/// Gets or Sets the SelectedGeometry
		/// </summary>
		public GeomBuilder SelectedGeometry
		{
			get { return mySelectedGeometry; }
			set
			{
				// A null geometry leaves the previous parameters and editor in place, but
				// topologies are still cleared.
				mySelectedGeometry = value;
				if (mySelectedGeometry != null)
				{
					parameters = this.Geometry.GetWizardParametersEditorVM();

					this.PrepareEditorOfParameters(parameters);
				}

				// ResetTopologyData runs RefreshView(false), which sets doZoomAll to false, so the
				// zoom request has to be set after it to take effect on the next redraw.
				this.ResetTopologyData();
				OnPropertyChanged("SelectedGeometry");
				this.doZoomAll = true;
			}
		}

		/// <summary>
		/// Set workspace folder command
		/// </summary>
		public ICommand SetProjectsPathCommand { get; }

		/// <summary>
		/// Gets or sets the setting VM.
		/// </summary>
		/// <value>The setting VM.</value>
		public SettingsVM Setting
		{
			get { return mySettingsVM; }
			private set { SetProperty(ref mySettingsVM, value); }
		}

		/// <summary>
		/// Gets the workspace.
		/// </summary>
		/// <value>The workspace.</value>
		public string Workspace
		{
			get { return CalcContext.Workspace; }
		}

		/// <summary>
		/// Gets the command selecting the next topology.
		/// </summary>
		public DelegateCommand NextTopologyCommand { get; private set; }

		/// <summary>
		/// Gets the editor of the selected topology.
		/// </summary>
		public NodeTopologyEditorVM NodeTopologyEditor { get; private set; }

		/// <summary>
		/// Gets the view model of the selected topology.
		/// </summary>
		public NodeTopologyVM NodeTopologyVM { get; private set; }

		/// <summary>
		/// Gets the command selecting the previous topology.
		/// </summary>
		public DelegateCommand PrewTopologyCommand { get; private set; }

		/// <summary>
		/// Gets or sets the selected topology.
		/// </summary>
		public NodeTopology SelectedTopology
		{
			get { return mySelectedTopology; }
			set
			{
				mySelectedTopology = value;
				if (mySelectedTopology != null)
				{
					// The editor receives the highest beam ID currently in use; see GetMaxBeamID.
					NodeTopologyEditor = new NodeTopologyEditorVM(mySelectedTopology, GetMaxBeamID(wizardData, Topologies), this);
					NodeTopologyVM = new NodeTopologyVM(mySelectedTopology, this);
				}

				OnPropertyChanged("SelectedTopology");
				OnPropertyChanged("NodeTopologyEditor");
				OnPropertyChanged("NodeTopologyVM");
			}
		}

		/// <summary>
		/// Gets the topologies of the wizard nodes.
		/// </summary>
		public List<NodeTopology> Topologies
		{
			get { return myTopologies; }
			private set { SetProperty(ref myTopologies, value); }
		}

		/// <summary>
		/// Refresh Main App View
		/// </summary>
		public void RefreshView(bool zoomAll)
		{
			ideaLogger.LogDebug("RefreshView()");
			try
			{
				// Before AssignViewport, and without a geometry, nothing is built and no flag is
				// raised.
				if (!presenterInitialized)
				{
					return;
				}

				if (Geometry == null)
				{
					return;
				}

				// When the geometry yields no data for the current parameters, the previous
				// preview and topologies stay as they were.
				wizardData = Geometry.GetWizardData(parameters);

				if (wizardData == null)
				{
					// nepodařilo se vygenerovat data skrz aktuální Geometry a Params
					return;
				}

				// Defaults go into the data before the topologies and the preview project are
				// built from it.
				this.AddDefaults(this.wizardData, this.mySettingsVM);

				this.UpdateTopologyData();

				// The path is read before Dispose so that the old preview's folder can be removed
				// once the project is released.
				string projectPath = myStore.GetState()?.Project?.ServiceInput?.CreateProjectFilePath();
				myStore.GetState()?.Project?.Dispose();

				if (string.IsNullOrEmpty(projectPath) == false)
				{
					if (Directory.Exists(projectPath))
					{
						Directory.Delete(projectPath, true);
					}
				}

				// Creates the preview with no location, unlike OnCreateProject, and swaps it into
				// the preview store only.
				IIdeaProject project = myProjectFactory.CreateProject(wizardData, this.mySettingsVM);
				myStore.Dispatch(SMemberActions.SetProject(myProjectService, project));

				// The redraw itself happens in ComponentDispatcher_ThreadIdle; zoomAll is stored
				// for that pass.
				redrawViewport = true;
				doZoomAll = zoomAll;
			}
			catch (Exception e)
			{
				ideaLogger.LogError("Refresh failed", e);
				this.dialogService.ShowError(e.GetFullMessage(), "Error", new DialogParameters());
			}
		}

		/// <summary>
		/// Assigns the viewport to the presentation service.
		/// </summary>
		/// <param name="viewport">The viewport.</param>
		public void AssignViewport(IViewport viewport)
		{
			if (myPresentationService != null)
			{
				myPresentationService.AssignViewport(viewport);
				// The flag must be set before RefreshView, which would otherwise return without
				// building the first preview.
				presenterInitialized = true;
				this.RefreshView(false);
			}
		}

		/// <summary>
		/// Creates a new validation rules.
		/// </summary>
		protected override void CreateValidationRules()
		{
			onValidate();

			var validator = CreateValidator();
		}

		/// <summary>
		/// Gets the maximum beam identifier.
		/// </summary>
		/// <param name="wizardData">The wizard data.</param>
		/// <param name="topologies">The topologies.</param>
		/// <returns></returns>
		private static int GetMaxBeamID(WizardData wizardData, List<NodeTopology> topologies)
		{
			// Starts at 1, so an empty model still yields 1. Example: design-member keys {3, 7}
			// and connected beam DbIDs {2, 9} give max(1, 7, 9) = 9.
			int max = 1;
			max = wizardData.DesignMembers.Any() ? Math.Max(wizardData.DesignMembers.Keys.Max(), max) : max;
			foreach (NodeTopology topology in topologies)
			{
				// Topologies without connected beams are skipped, because Max on an empty sequence
				// would throw.
				max = topology.ConnectedBeams.Any() ? Math.Max(topology.ConnectedBeams.Max(bm => bm.DbID), max) : max;
			}

			return max;
		}

		/// <summary>
		/// Gets the project name validation warning.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		private static string GetProjectNameValidationWarning(string path)
		{
			return !string.IsNullOrWhiteSpace(path) ? Constants.PROJECT_PATH_IS_NOT(path) : Constants.EMPTY_STRING;
		}

		/// <summary>
		/// Gets the project part validation warning.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		private static string GetProjectPartValidationWarning(string path)
		{
			return !string.IsNullOrWhiteSpace(path) ? Constants.PROJECT_PATH_IS_NOT(path) : Constants.EMPTY_STRING;
		}

		/// <summary>
		/// Adds the defaults.
		/// </summary>
		private void AddDefaults(WizardData wizardData, Settings.WizardSettings wizardSettings)
		{
			// The code comes from the settings, not from the geometry data, so the preview and the
			// created project use the code chosen in the wizard.
			wizardData.DesignCode = wizardSettings.DesignCode;

			// Steel default material goes under ID 1 and bolt default material under ID 2; the
			// column's default cross-section goes under ID 1.
			wizardData.Materials.Add(1, new Material() { DBIndex = 1, StandardName = wizardSettings.FyStDefaultMat, });
			wizardData.Materials.Add(2, new Material() { DBIndex = 2, StandardName = wizardSettings.BoltDefaultMat, });

			wizardData.CrossSections.Add(1, new CrossSection() { DBIndex = 1, Name = wizardSettings.ColumnDefaultCs });
		}

		/// <summary>
		/// Determines whether this instance can create project.
		/// </summary>
		/// <param name="arg">The argument.</param>
		/// <returns></returns>
		private bool CanCreateProject(object arg)
		{
			return true;
		}

		/// <summary>
		/// Handles the ThreadIdle event of the ComponentDispatcher control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ComponentDispatcher_ThreadIdle(object sender, EventArgs e)
		{
			// Nothing happens until the viewport exists and RefreshView has raised the redraw
			// flag.
			if (!presenterInitialized)
			{
				return;
			}

			if (redrawViewport == false)
			{
				return;
			}

			// The flag is cleared first, so a refresh raised during this redraw schedules another
			// pass instead of being lost.
			redrawViewport = false;
			SMemberState actState = myStore.GetState();
			OnReady(actState.Project.SceneData, myRenderingMode);

			// firstRefresh is true only for the first redraw after construction.
			myPresentationService.RefreshViewport(actState, firstRefresh);
			firstRefresh = false;
			if (doZoomAll)
			{
				myPresentationService.ZoomFit();
				doZoomAll = false;
			}

			// After drawing, the store's dirty flag is reset and the preview's folder is deleted;
			// a failed delete is logged, not shown, so an idle pass never raises a dialog.
			string projectPath = actState?.Project?.ServiceInput?.CreateProjectFilePath();
			myStore.Dispatch(SMemberActions.ResetDirtyFlag(null, null));

			if (string.IsNullOrEmpty(projectPath) == false)
			{
				if (Directory.Exists(projectPath))
				{
					try
					{
						Directory.Delete(projectPath, true);
					}
					catch (Exception ex)
					{
						this.ideaLogger.LogError("Refresh failed", ex);
					}
				}
			}
		}

		/// <summary>
		/// Gets the min project type converged.
		/// </summary>
		/// <returns></returns>
		private MaterialType ResolveAppViewProfile()
		{
			// Looks at every cross-section in wizardData. Both materials found gives INVALID, only
			// concrete gives CONCRETE, and anything else, including no cross-sections, gives
			// STEEL.
			bool concreteCs = false;
			bool steelCs = false;

			foreach (KeyValuePair<int, CrossSection> pair in wizardData.CrossSections)
			{
				if (GetMaterialFromCrossSection(pair.Value) == MaterialType.CONCRETE)
				{
					concreteCs = true;
				}
				if (GetMaterialFromCrossSection(pair.Value) == MaterialType.STEEL)
				{
					steelCs = true;
				}
			}

			if (concreteCs && steelCs)
			{
				// something went horribly wrong
				return MaterialType.INVALID;
			}

			if (concreteCs)
			{
				return MaterialType.CONCRETE;
			}

			return MaterialType.STEEL;
		}

		/// <summary>
		/// Called when [create project].
		/// </summary>
		/// <param name="obj">The object.</param>
		private void OnCreateProject(object obj)
		{
			try
			{
				string newProjectName = this.NewProjectName?.Trim();

				ideaLogger.LogInformation("OnCreateProject()");
				ideaLogger.LogDebug("OnCreateProject() - project name: " + newProjectName);

				// jsou pouzity standartni materialy?
				MaterialType expectedMaterial = ProjectType;
				// The material check compares the chosen project type with the runtime's
				// multimaterial flags; INVALID passes only when both steel and concrete are
				// available.
				bool hasSteelStdMat = RuntimeContext.IsSTEELMultimaterials;
				bool hasConcreteStdMat = RuntimeContext.IsCONCRETEMultimaterials;

				bool mismatch = false;
				switch (expectedMaterial)
				{
					case MaterialType.CONCRETE:
						if (!hasConcreteStdMat)
							mismatch = true;
						break;
					case MaterialType.STEEL:
						if (!hasSteelStdMat)
							mismatch = true;
						break;
					case MaterialType.INVALID:
						if (!(hasSteelStdMat && hasConcreteStdMat))
							mismatch = true;
						break;
				}

				// Under a regional runtime the generated data must carry that region's code. CHN
				// with Eurocode data, for example, is rejected.
				bool hardcoded = RuntimeContext.IsCHN || RuntimeContext.IsIND;

				if (hardcoded)
				{
					if(RuntimeContext.IsCHN && wizardData.DesignCode != CodeType.CHN)
						mismatch = true;

					if(RuntimeContext.IsIND && wizardData.DesignCode != CodeType.INS3451_2018)
						mismatch = true;
				}

				if (mismatch)
				{
					string unsupportedMessage = "Unsupported project with material combination";

					ideaLogger.LogError(unsupportedMessage);

					this.ErrorHandlingAndShowMessage("Model not supported: " + unsupportedMessage, null);

					return;
				}

				if (IsValid(newProjectName) == false)
				{
					ideaLogger.LogError("Project not created - corrupted path");
					this.ErrorHandlingAndShowMessage(Constants.PROJECT_PATH_IS_NOT(newProjectName), null);
					return;
				}

				// An existing folder with the project's name blocks creation, so no project is
				// written over another.
				if (Directory.Exists(Path.Combine(this.Workspace, newProjectName)))
				{
					ideaLogger.LogError("Project not created - project already exists");
					this.ErrorHandlingAndShowMessage($"Project not created - project {newProjectName} already exists", null);
					return;
				}

				// If the main app already holds a project, the user is asked to save it.
				// Cancelling aborts before anything is disposed or created.
				if (myMainStore.GetState().CoreProject != null)
				{
					if (!applicationCommands.Save(applicationCommands.IsLocked, applicationCommands.IsDemo,
						this.dialogService))
					{
						ideaLogger.LogError("Nothing created - canceled from dialog");
						return;
					}
				}

				// The preview is released and its folder removed before the real project is built.
				string previewProjectPath = myStore.GetState()?.Project?.ServiceInput?.CreateProjectFilePath();
				myStore.GetState()?.Project?.Dispose();

				if (string.IsNullOrEmpty(previewProjectPath) == false)
				{
					if (Directory.Exists(previewProjectPath))
					{
						Directory.Delete(previewProjectPath, true);
					}
				}

				ProjectLocationInfo projectLocation = new ProjectLocationInfo();
				projectLocation.SetLocation(this.Workspace, newProjectName);

				PrideZa.SMember.Wizard.Settings.WizardSettings wizardSettings = mySettingsVM;

				// load default steel settings
				SettingsTemplateInfo st = SyneLin.Constants.SettingsTemplateFolder
					.GetSettingTemplates(SettingsType.RuleSetting_v22, wizardSettings.DesignCode)
					.FirstOrDefault(s => s.IsDefault);

				// Unit system comes from the default rule-setting template for the code; without
				// one, the application's unit string is parsed, and a parse failure leaves
				// default(EUnitSystem).
				EUnitSystem unitsProj = default(EUnitSystem);
				if (st != null)
				{
					unitsProj = st.SetingsUnitSystem;
				}
				else
				{
					EUnitSystem units;
					if (Enum.TryParse(ApplicationContext.UnitsSystem, out units))
					{
						unitsProj = units;
					}
				}

				// The shared settings and the project's settings subfolder are both placed under
				// this directory of the new project.
				string ccmSettingsDir = projectLocation.GetDirectory(1);
				bool isConcreteProject = wizardSettings.ProjectType == MaterialType.CONCRETE;

				IAppSettings sharedSettings = this.sharedSettingsFactory.CreateSharedSettings(wizardSettings.DesignCode, unitsProj, isConcreteProject, ccmSettingsDir);

				// Built from the same wizardData as the preview, but with a real location; the app
				// config is then initialised from the project's preferences and interface.
				IIdeaProject project = this.myProjectFactory.CreateProject(wizardData, wizardSettings, Path.Combine(ccmSettingsDir, SyneLin.Constants.CCM_ProjectSettingsDir), projectLocation);
				applicationConfig.InitFromOtherConfig(project.GetUserPreferences());
				applicationConfig.InitFromInterface(project.ServiceInput.CreateInterface());

				// Dispatched to the main store with the main project service, which is what makes
				// it the opened project; the backstage then closes and the window title shows the
				// new name.
				myMainStore.Dispatch(SMemberActions.SetProject(myMainProjectService, project, sharedSettings));

				this.mainPresentationService?.ZoomFit();

				this.myEventAggregator.GetEvent<CloseBackstageEvent>().Publish();
				this.myEventAggregator.GetEvent<WindowTitleEvent>().Publish(newProjectName);
			}
			catch (Exception e)
			{
				ideaLogger.LogError("Project not created", e);
				this.dialogService.ShowError(e.GetFullMessage(), "Error", new DialogParameters());
			}
		}

		/// <summary>
		/// Prepares the editor of parameters.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		private void PrepareEditorOfParameters(WizardParameters parameters)
		{
			if (parameters != null)
			{
				// The previous editor is disposed when it is disposable, before being replaced.
				var old = this.ParametersVM as IDisposable;
				old?.Dispose();

				if (this.Geometry is FrameGeometry)
				{
					this.ParametersVM = parameters.EditorOfParameters(
						this.Setting,
						this.RefreshView);
				}
				else
				{
					this.ParametersVM = parameters.EditorOfParameters(
						this.Setting,
						this.RefreshView);
				}
			}
		}

		/// <summary>
		/// Selects the next topology.
		/// </summary>
		private void OnNextTopology()
		{
			// If the selection is not in the list, IndexOf gives -1, so Next moves to the first
			// topology, while Prev does nothing.
			int index = Topologies.IndexOf(SelectedTopology);
			if (index < Topologies.Count - 1)
			{
				SelectedTopology = Topologies[index + 1];
			}
		}

		/// <summary>
		/// Selects the previous topology.
		/// </summary>
		private void OnPrewTopology()
		{
			int index = Topologies.IndexOf(SelectedTopology);
			if (index > 0)
			{
				SelectedTopology = Topologies[index - 1];
			}
		}

		/// <summary>
		/// Clears the topologies and refreshes the view.
		/// </summary>
		private void ResetTopologyData()
		{
			// Clears the existing list in place; RefreshView then fills Topologies again when the
			// geometry yields data.
			myTopologies.Clear();
			this.RefreshView(false);
		}

		/// <summary>
		/// Builds the topologies of the wizard nodes.
		/// </summary>
		private void UpdateTopologyData()
		{
			List<NodeTopology> topologies = new List<NodeTopology>();
			// One topology per node ID from the keys of wizardData.Nodes, all with the settings'
			// default cross-section for the main, connected and bracing members.
			foreach (int nodeId in wizardData.Nodes.Keys)
			{
				NodeTopology topology = new NodeTopology()
				{
					NodeId = nodeId,
					MainMemberDirection = wizardData.MainMemberDirection,
					MainMemberCss = mySettingsVM.DefaultCrossSection,
					ConnectedMemberCss = mySettingsVM.DefaultCrossSection,
					BracingCss = mySettingsVM.DefaultCrossSection,
				};
				topologies.Add(topology);
			}

			Topologies = topologies;
			// The selection is kept only if the new list contains it; otherwise it moves to the
			// first topology, or to null when there are no nodes.
			if (!Topologies.Contains(SelectedTopology))
			{
				SelectedTopology = Topologies.FirstOrDefault();
			}

			// Node IDs come from dictionary keys and are therefore distinct, so ToDictionary
			// cannot hit a duplicate key; the geometry then receives the topologies.
			wizardData.Topologies = topologies.ToDictionary(tp => tp.NodeId);
			Geometry.UpdateTopologies(wizardData);
		}
	}
}
