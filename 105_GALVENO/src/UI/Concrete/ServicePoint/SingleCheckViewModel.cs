/*
 * Part of a Prism/Unity WPF view model that edits reinforced cross-sections and shows check
 * results. The constructor first resolves the event aggregator, then creates helper objects and,
 * in stand-alone mode only, an autosave timer. It then binds every ribbon command to its execute
 * and can-execute methods, creates the drawing scene and hooks mouse hits from two registered
 * scene views to one handler. The private Load and Save shape methods move beam shape dimensions
 * between a shape object and an XML element named after its ShapeType. Each element name is read
 * back under the same name it was written.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;
using CI.Common;
using CI.Common.CalculationControl;
using GALVENO.ConcServicePresentation;
using Window = System.Windows.Window;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.Concrete.Calculations;
using CI.ControlLibraryWpf;
using CI.Geometry2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
        /// <summary>
        /// Two section selections are kept in separate fields, so changing one leaves the other in
        /// place.
        /// </summary>
        private ISingleCheckSection actualSection;

		private ISingleCheckSection actualSectionExtreme;

		/// <summary>
		/// Set once in the constructor, so the same delegate instance is reused wherever it is
		/// attached to or detached from the calculation setup change.
		/// </summary>
		private Action<object, PropertyChangedEventArgs> actionCalcSetup;
        /// <summary>
        /// Starts null and holds a reinforced section only after code elsewhere assigns one.
        /// </summary>
        private IReinforcedSection tempReinfSection = null;
        
        /// <summary>
        /// Dispose guard. It starts false, as for a freshly built instance.
        /// </summary>
        private bool disposed = false;

        private IUnityContainer container;
        private IRegionManager regionManager;

        /// <summary>
        /// Static, so one value is shared by every instance of this view model. It starts true.
        /// </summary>
        private static bool recycleInstance = true;
        /// <summary>
        /// Static like recycleInstance and shared across instances. It starts false.
        /// </summary>
        private static bool notClearModelCache = false;

        private GALVENO.Concrete.SingleCheckProject.SingleCheckProject project;
        private Scene2D scene;

        private Scene2D sceneStrain;
        /// <summary>
        /// Created by the field initializer, so it exists before the constructor body runs.
        /// </summary>
        private ReinforcementCreators reinforcementCreators = new ReinforcementCreators();

        private ReinfSectVMProvideService reinfSetionVMProvider;

        /// <summary>
        /// Defaults to true for each new instance.
        /// </summary>
        private bool saveShape = true;

        /// <summary>
        /// Temporary folder to run the calculation in
        /// </summary>
        private string tmpPath = String.Empty;

        /// <summary>
        /// Actual calculation status.
        /// </summary>
        private CalculationStatus currentCalculationStatus;

        /// <summary>
        /// The status object is built only on the first read of Value, using its parameterless
        /// constructor. With the default Lazy mode, concurrent first reads still produce a single
        /// instance.
        /// </summary>
        private Lazy<CalulationStatusImpl> lazycalcStatus = new Lazy<CalulationStatusImpl>();

        /// <summary>
        /// Nullable, so "not set yet" (null) stays distinct from an explicit false.
        /// </summary>
        private bool? canFix2DRotation = null;

        private FrameModeler.ConnectionInfo mySFLibInstance;

        /// <summary>
        /// Assigned only when IsStandAloneRCS is true in the constructor. In other modes it stays
        /// null, so any use must allow for that.
        /// </summary>
        private DispatcherTimer autoSaveTimer;

        private Guid selectedTMTreeItemID = Guid.Empty;

		/// <summary>
		/// These actSelected fields hold the last picked item of each kind. Like the other fields
		/// with no initializer, they start null until a selection is made.
		/// </summary>
		private IResultCheckPoint actSelectedReinfSectPoint;

		private IResultCheckBase actSelectedResULSCheckResponse;

        private Window mainView;

		private IOneStirrup actSelectedStirrup;

		private IShearLoopedBars actSelectedLoopedBarLayer;

		private IReinfBarBase actSelectedReinfBar;

		private ICssCut actSelectedCut;

		private IPolyLine2D actSelectedOpening;

		private ICssJoint actSelectedJoint;

		/// <summary>
		/// Nullable cover value. It stays null until something assigns it.
		/// </summary>
		private double? openingsCover;

		private IReinfBarsGroupBase actSelectedReinfGroup;

		/// <summary>
		/// With no initializer, this enum field starts at the enum's underlying value 0.
		/// </summary>
		private ConcServicePresentStateEnum controlerState;

        private SectionsInProjectViewModel sectionsViewModel;

		private SingleCheckProjectObserver projectObserver;

		private SingleCheckSectionLimitProvider limitValueProvider;

		/// <summary>
		/// Explicitly null until a first section change records the previous selection.
		/// </summary>
		private ISingleCheckSection previousSelectedSection = null;

		private SectionDataPropVM sectDataPropVM;

        private MaterialsVM materialsVM;

        private IEventAggregator eventAggregator;
        /// <summary>
        /// Internal rather than private, so other types in the same assembly can reach it.
        /// </summary>
        internal SingleCheckViewModelOperations viewModelOperations;

        private CssComponentsViewModel cssComponentsVM;

        private CssLongReinfLayersVMCollection longLayersVM;
		private CssTendonLayersVMCollection tendonsVM;
		private CssTendonLayersVMCollection ductsVM;
		private StirrupsVMCollection stirrupsVM;
		private EdgesCoverVMColection edgeCoverVM;
		private LoopedBarLayersVMCollection loopedBarLayerVM;

        /// <summary>
        /// VM of the results even checks
        /// </summary>
        private AllResultTabsVM allResultTabsVM = null;

        #region Class properties

        #region Visibility properties
        //Visibility of the buttons in Supports group in ribbon menu
        private Visibility btnTendonsVisibility = Visibility.Collapsed;
        /// <summary>
        /// Every button visibility in this region starts Collapsed, so each ribbon button stays
        /// hidden until its field is changed.
        /// </summary>
        private Visibility btnColumnDataVisibility = Visibility.Collapsed;
        private Visibility btnBeamDataVisibility = Visibility.Collapsed;
        private Visibility btnDesignMemberVisibility = Visibility.Collapsed;
        private Visibility btnFireResistanceVisibility = Visibility.Collapsed;
        private Visibility btnTimeAxisVisibility = Visibility.Collapsed;
        private Visibility btnActionStagesVisibility = Visibility.Collapsed;
        private Visibility btnInitialsVisibility = Visibility.Collapsed;
        private Visibility btnBeamForcesVisibility = Visibility.Collapsed;
        private Visibility btnShearCheckVisibility = Visibility.Collapsed;
        private Visibility btnTorsionCheckVisibility = Visibility.Collapsed;
        private Visibility btnInteractionCheckVisibility = Visibility.Collapsed;
        private Visibility btnStressLimitationCheckVisibility = Visibility.Collapsed;
        private Visibility btnDeflectionCheckVisibility = Visibility.Collapsed;
        private Visibility btnFatigueCheckVisibility = Visibility.Collapsed;
        private Visibility btnBrittleFailureCheckVisibility = Visibility.Collapsed;
        private Visibility btnStiffnessCheckVisibility = Visibility.Collapsed;
        private Visibility btnMNKappaDiagramVisibility = Visibility.Collapsed;
        private Visibility btnSLSCheckCheckVisibility = Visibility.Collapsed;
        private Visibility btnCrackWidthVisibility = Visibility.Collapsed;
        private Visibility btnDetailingCheckVisibility = Visibility.Collapsed;
        private Visibility btnSectionCheckDiagramVisibility = Visibility.Collapsed;
        private Visibility btnLinearStressVisibility = Visibility.Collapsed;
        #endregion

        /// <summary>
        /// The factory, calculator manager and model cache all start null and stay null until
        /// assigned outside the constructor.
        /// </summary>
        private IReinforcedSectModelFactory modelFactory = null;

        private CalculatorManager calcManager = null;

        private ReinforcedSectModelCache modelCache = null;

        /// <summary>
        /// Property enables to rebuild project group in Ribbon. It is valid after calculation.
        /// </summary>
        private bool canRebuildProjectGroup = false;

        /// <summary>
        /// Property enables to rebuild whole project in  Ribbon menu →  Project section.
        /// </summary>
        private bool canRebuildProject = false;

        /// <summary>
        /// CSS visibility group ribbon
        /// </summary>
        private VisibilityRibbon visibilityGroupRibbon=null;

        /// <summary>
        /// CSS visibility view button
        /// </summary>
        private ViewVisibilityButton visibilityViewButton = null;

        /// <summary>
        /// CSS visibility ribbon button
        /// </summary>
        private RibbonVisibilityButton visibilityRibbonButton = null;

        #endregion

        #region Commands methods

        /// <summary>
        /// Initializes a new instance of SingleCheckViewModel
        /// </summary>
        /// <param name="container">The container</param>
        public SingleCheckViewModel(IUnityContainer container, IRegionManager regionManager)
        {
            // this must be created first - its singleton used inside of createdCmdGroups
            this.eventAggregator = container.Resolve<IEventAggregator>();

            // Stored after the event aggregator, matching the order the existing comment requires.
            this.container = container;
            this.regionManager = regionManager;

            // The observer receives this instance before any command has been created. Anything
            // its constructor reads from the view model therefore sees the command properties
            // still null.
            this.projectObserver = new SingleCheckProjectObserver(this);

            // Like the observer, the provider is handed the instance while it is still being
            // built.
            this.reinfSetionVMProvider = new ReinfSectVMProvideService(this);
            this.limitValueProvider = new SingleCheckSectionLimitProvider();

            // AutoSaveMode (in StandAlone app. only)
            if (this.IsStandAloneRCS)
            {
                // The parameterless DispatcherTimer runs on the dispatcher of the constructing
                // thread, normally the UI thread, so Tick handlers can touch UI-bound state.
                this.autoSaveTimer = new System.Windows.Threading.DispatcherTimer();
                this.autoSaveTimer.Tick += OnAutoSaveTimer;
                // The Tick handler is attached before the timing is configured, so no tick can
                // occur without a handler.
                this.SetAutosaveTiming();
            }
            
            // File Command Init
            this.NewProjectCommand = new DelegateCommand<object>(this.NewProject, this.CanNewProject);
            // Each command pairs an execute method with a can-execute method. Prism asks the
            // can-execute method whether the bound button is enabled.
            this.OpenProjectCommand = new DelegateCommand<object>(this.OpenProject, this.CanOpenProject);
            this.OpenRecentProjectCommand = new DelegateCommand<object>(this.OpenRecentProject, this.CanOpenRecentProject);
            this.SaveProjectCommand = new DelegateCommand<object>(this.SaveProject, this.CanSaveProject);
            this.SaveProjectAsCommand = new DelegateCommand<object>(this.SaveProjectAs, this.CanSaveProjectAs);

            // Edit Command Init
            this.CreateCommand = new DelegateCommand<object>(this.Create, this.CanCreate);
            this.DeleteCommand = new DelegateCommand<object>(this.Delete, this.CanDelete);
            this.CopyCommand = new DelegateCommand<object>(this.Copy, this.CanCopy);

            // View Command Init
            this.NavigateCommand = new DelegateCommand<ConcServicePresentStateEnum?>(this.Navigate, this.CanNavigate);
            // Navigate, Calculation, Rebuild and the section change commands are typed on a
            // nullable enum because Prism's DelegateCommand<T> accepts only reference types or
            // Nullable value types.
            this.UpdateViewCommand = new DelegateCommand<object>(this.UpdateView, this.CanUpdateView);
            this.OpenDialogCommand = new DelegateCommand<object>(this.OpenDialog, this.CanOpenDialog);

            // Structural Analyses Command Init
            this.StartLMCommand = new DelegateCommand<object>(this.OnStartLM);

            // Support Command Init
            this.ReinfLayerCreatorCommand = new DelegateCommand<object>(this.ReinfLayerCreator, this.CanReinfLayerCreator);
            this.UpdateViewStrainCommand = new DelegateCommand<object>(this.UpdateViewStrain, this.CanUpdateViewStrain);
            this.DeleteAllReinfCommand = new DelegateCommand<object>(this.DeleteAllReinf, this.CanDeleteAllReinf);
            this.EditCoverCommand = new DelegateCommand<object>(this.EditCover, this.CanEditCover);
            this.RemoveTendonCommand = new DelegateCommand<object>(this.RemoveTendon, this.CanRemoveTendon);

            // Design Command Init
            this.MemberDataCommand = new DelegateCommand<object>(this.MemberData, this.CanMemberData);
            this.CalculationCommand = new DelegateCommand<ConcServicePresentStateEnum?>(this.Calculation, this.CanCalculation);
            // The can-execute lambda always returns true, so this command is enabled in every
            // state.
            this.CleanMaterialsCommand = new DelegateCommand<object>(CleanMaterials, o => true);
            this.RebuildCommand = new DelegateCommand<ConcServicePresentStateEnum?>(this.Rebuild, this.CanRebuild);
            this.InternalForcesCommand = new DelegateCommand<object>(this.LoadInternalForces, this.CanLoadInternalForces);
            this.InternalForcesToCssCommand = new DelegateCommand<object>(this.InternalForcesToCSS, this.CanLoadInternalForcesToCss);

            // Result Command Init
            this.ChangeSelectedSectionCommand = new DelegateCommand<ConcServicePresentStateEnum?>(this.ChangeSelectedSection, this.CanChangeSelectedSection);
            // Has its own execute and can-execute pair, separate from
            // ChangeSelectedSectionCommand, so each can be enabled independently.
            this.ChangeSelectedSectionExtremeCommand = new DelegateCommand<ConcServicePresentStateEnum?>(this.ChangeSelectedSectionExtreme, this.CanChangeSelectedSectionExtreme);

            // Command Init of RtkReinfs 
            this.ExplodeReinfLayerCommand = new DelegateCommand<object>(this.ExplodeReinfLayer, this.CanExplodeReinfLayer);
            this.ExplodeStirrupVertexesCommand = new DelegateCommand<object>(this.ExplodeStirrupVertexes, this.CanExplodeStirrupVertexes);
            this.ExplodeTendonCommand = new DelegateCommand<object>(this.ExplodeTendon, this.CanExplodeTendon);

            // Command Init of RtkReinfSect
            this.ImportReinfSectCommand = new DelegateCommand<object>(this.ImportReinfSect, this.CanImportReinfSect);
            this.ExportReinfSectCommand = new DelegateCommand<object>(this.ExportReinfSect, this.CanExportReinfSect);

            // Command Init of Cross Section
            this.CreateOpeningCommand = new DelegateCommand<object>(this.CreateOpening, CanCreateOpening);
            this.DeleteOpeningCommand = new DelegateCommand<object>(this.DeleteOpening, CanDeleteOpening);
			
            // Command Init of Help group
            this.PrintCommand = new DelegateCommand<object>(this.Print, this.CanPrint);
            // Help and Exit, like StartLM and the import and export commands below, are created
            // without a can-execute method, so Prism treats them as always executable.
            this.HelpCommand = new DelegateCommand<object>(this.Help);
            this.ExitCommand = new DelegateCommand<object>(this.ExitApplication);

            // No can-execute delegate is given here either, so XML import and the three export
            // commands are never disabled by the view model.
            this.ImportXmlCommand = new DelegateCommand<object>(this.ImportXml);
            this.ExportIDCommand = new DelegateCommand<object>(this.ExportId);
            this.ExportResultPointsCommand = new DelegateCommand<object>(this.ExportPoints);
            this.ExportPointsCommand = new DelegateCommand<object>(this.PointsExport);
            // From here on the commands again get a can-execute method, so their buttons follow
            // the current state.
            this.DeleteCutCommand = new DelegateCommand<object>(this.DeleteCut, this.CanDeleteCut);
            this.OnOffBarsDimStyleCommand = new DelegateCommand<object>(this.OnOffBarsDimStyle, this.CanOnOffBarsDimStyle);
            this.OnOffTendonsDimStyleCommand = new DelegateCommand<object>(this.OnOffTendonsDimStyle, this.CanOnOffTendonsDimStyle);
            this.ChangeLableCssPointsCommand = new DelegateCommand<object>(this.ChangeLableCssPoints, this.CanChangeLableCssPoints);
            this.ShiftOriginCommand = new DelegateCommand<object>(this.ShiftOrigin, this.CanShiftOrigin);
            this.ProtocolSettingCommand = new DelegateCommand<object>(this.ProtocolSetting, this.CanProtocolSetting);

            // Recalc
            this.RecalcForcesByUserCommand = new DelegateCommand<object>(this.RecalcForcesByUser, this.CanRecalcForcesByUser);

            // Reinf TMTree template
            this.ReinfTemplateCommand = new DelegateCommand<object>(this.ReinfTemplate, this.CanReinfTemplate);

            // GRCS
            this.GRCSCommand = new DelegateCommand<object>(this.StartGRCS, this.CanStartGRCS);

            // ActionCommand is the execute command of the ribbon menu button control (button is used for all ribbon menu activities)
            // List of the ActionCommand CommandParameter:
            // - OpenMprlEditor                        
            this.ActionCommand = new DelegateCommand<string>((string param) =>
            {
                // Only this exact parameter string is handled. Any other string or a null
                // parameter falls through and the command does nothing, without an error.
                if (param == "OpenMprlEditor")
                {
                    OpenMprlEditor();
                }
            });

            // Create Dimension Line settings for CSS and Bars
            this.CssDimLineSettingVM = new DimLinesSettingVM();
            // Separate instances for cross-section, bar and tendon dimension lines, so each
            // group's settings change independently.
            this.BarDimLineSettingVM = new DimLinesSettingVM();
			this.TendonDimLineSettingVM = new DimLinesSettingVM();
            // The handler is captured here, after all commands exist.
            actionCalcSetup = SingleCheckController_PropertyCalulationSetupChanged;

            // Only the main scene is created in the constructor. The strain scene field is left
            // unassigned here.
            this.scene = new Scene2D();

            //  Create and initialize commands
            InitializeCrossSectionCommands();
            // Runs after the scene and all the commands above exist, so both initializers see that
            // state.
            InitializeResultCommands();

            // hook the click method to the presenters
            (RegionManager.Regions["MainRegion"].GetView("CssView") as SceneControl2D).PresenterScene.OnHitMouse += OnHitMouseInScene;
            (RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D).PresenterScene.OnHitMouse += OnHitMouseInScene;
            // The mouse hook lines above require that the region "MainRegion" already holds views
            // named "CssView" and "concrResultView", both of type SceneControl2D. Otherwise the
            // as-cast yields null and reading PresenterScene throws. Both views share one hit
            // handler. The ULS load coefficient is then set to 1.35 as the last constructor step.
            this.LoadCoeffULS = 1.35;
        }

        /// <summary>
        /// Load shape dimensions from file
        /// </summary>
        private IRegion2D LoadShapeBeamShapeBox(ShapeType shapeType)
        {
            // The box is built with its own values. These values are passed as the second argument
            // of each conversion, and the box is returned unchanged when no saved element is
            // found.
            BeamShapeBox beamShapeBox = new BeamShapeBox(true);
            // Elements are keyed by the enum's ToString, which is the member name of the ShapeType
            // value.
            XElement rectElementShape = TryFindShapeElement(shapeType.ToString());
            // Without a saved element the dimensions are not touched and SetDimensions is skipped.
            if (rectElementShape != null)
            {
                // XContainer.Element returns null when the child is absent, so a missing entry
                // passes null together with the box's current value of that property.
                double bw = DoubleConvertFrom(rectElementShape.Element("Bw"), beamShapeBox.Bw);
                double bw2 = DoubleConvertFrom(rectElementShape.Element("Bw2"), beamShapeBox.Bw2);
                double bw3 = DoubleConvertFrom(rectElementShape.Element("Bw3"), beamShapeBox.Bw3);
                double h2 = DoubleConvertFrom(rectElementShape.Element("H2"), beamShapeBox.H2);
                double c = DoubleConvertFrom(rectElementShape.Element("C"), beamShapeBox.C);
                double c2 = DoubleConvertFrom(rectElementShape.Element("C2"), beamShapeBox.C2);
                double htf = DoubleConvertFrom(rectElementShape.Element("Htf"), beamShapeBox.Htf);
                double hf = DoubleConvertFrom(rectElementShape.Element("Hf"), beamShapeBox.Hf);
                double hf2 = DoubleConvertFrom(rectElementShape.Element("Hf2"), beamShapeBox.Hf2);
                double o = DoubleConvertFrom(rectElementShape.Element("O"), beamShapeBox.O);
                // All values are applied in one call. The arguments are positional, so their order
                // must match the SetDimensions signature and not the order the names were read in.
                beamShapeBox.SetDimensions(bw, bw2, bw3, h2, c, c2, htf, hf, hf2, o);
            }
            // Returned as IRegion2D, so callers get the interface whether or not a saved element
            // existed.
            return beamShapeBox;
        }

        /// <summary>
        /// Save shape dimensions to file
        /// </summary>
        private void SaveShapeBeamShapeBox(ShapeType shapeType, IRegion2D region)
        {
            // Callers must pass a BeamShapeBox instance. The as-cast gives null for any other
            // region type.
            BeamShapeBox beamShapeBox = region as BeamShapeBox;
            // The null check below means nothing is written when no root element is returned.
            XElement rootElement = LoadOrCreateRoot();
            if (rootElement != null)
            {
                // The element is keyed by the same ShapeType name that LoadShapeBeamShapeBox looks
                // up, so a save followed by a load round-trips through one element.
                XElement rectElement = FindAndClearOrCreateElement(rootElement, shapeType.ToString());
                // XElement formats a double content value with XmlConvert, which does not depend
                // on culture. Element names must stay spelled exactly as the loader reads them.
                rectElement.Add(new XElement("Bw", beamShapeBox.Bw));
                rectElement.Add(new XElement("Bw2", beamShapeBox.Bw2));
                rectElement.Add(new XElement("Bw3", beamShapeBox.Bw3));
                rectElement.Add(new XElement("H2", beamShapeBox.H2));
                rectElement.Add(new XElement("C", beamShapeBox.C));
                rectElement.Add(new XElement("C2", beamShapeBox.C2));
                rectElement.Add(new XElement("Htf", beamShapeBox.Htf));
                rectElement.Add(new XElement("Hf", beamShapeBox.Hf));
                rectElement.Add(new XElement("Hf2", beamShapeBox.Hf2));
                rectElement.Add(new XElement("O", beamShapeBox.O));
                // Saved once, after all ten children are added, so the stored element is complete.
                SaveRoot(rootElement);
            }
        }

        /// <summary>
        /// Load shape dimensions from file
        /// </summary>
        private IRegion2D LoadShapeBeamShapeBox1(ShapeType shapeType)
        {
            // Same pattern as LoadShapeBeamShapeBox, for a shape type that adds an Htf2 dimension.
            BeamShapeBox1 beamShapeBox = new BeamShapeBox1(true);
            XElement rectElementShape = TryFindShapeElement(shapeType.ToString());
            if (rectElementShape != null)
            {
                double bw = DoubleConvertFrom(rectElementShape.Element("Bw"), beamShapeBox.Bw);
                double bw2 = DoubleConvertFrom(rectElementShape.Element("Bw2"), beamShapeBox.Bw2);
                double bw3 = DoubleConvertFrom(rectElementShape.Element("Bw3"), beamShapeBox.Bw3);
                double h2 = DoubleConvertFrom(rectElementShape.Element("H2"), beamShapeBox.H2);
                double c = DoubleConvertFrom(rectElementShape.Element("C"), beamShapeBox.C);
                double c2 = DoubleConvertFrom(rectElementShape.Element("C2"), beamShapeBox.C2);
                double htf = DoubleConvertFrom(rectElementShape.Element("Htf"), beamShapeBox.Htf);
                // Htf2 is the dimension this shape has that BeamShapeBox does not have.
                double htf2 = DoubleConvertFrom(rectElementShape.Element("Htf2"), beamShapeBox.Htf2);
                double hf = DoubleConvertFrom(rectElementShape.Element("Hf"), beamShapeBox.Hf);
                double hf2 = DoubleConvertFrom(rectElementShape.Element("Hf2"), beamShapeBox.Hf2);
                double o = DoubleConvertFrom(rectElementShape.Element("O"), beamShapeBox.O);
                // Eleven positional arguments, with htf2 placed directly after htf. Reordering
                // them would assign values to the wrong dimensions.
                beamShapeBox.SetDimensions(bw, bw2, bw3, h2, c, c2, htf, htf2, hf, hf2, o);
            }
            return beamShapeBox;
        }

        /// <summary>
        /// Save shape dimensions to file
        /// </summary>
        private void SaveShapeBeamShapeBox1(ShapeType shapeType, IRegion2D region)
        {
            // Requires a BeamShapeBox1. A BeamShapeBox passed here gives null from the as-cast.
            BeamShapeBox1 beamShapeBox = region as BeamShapeBox1;
            XElement rootElement = LoadOrCreateRoot();
            if (rootElement != null)
            {
                // Shares the element lookup of SaveShapeBeamShapeBox, keyed by the shape type
                // name.
                XElement rectElement = FindAndClearOrCreateElement(rootElement, shapeType.ToString());
                rectElement.Add(new XElement("Bw", beamShapeBox.Bw));
                rectElement.Add(new XElement("Bw2", beamShapeBox.Bw2));
                rectElement.Add(new XElement("Bw3", beamShapeBox.Bw3));
                rectElement.Add(new XElement("H2", beamShapeBox.H2));
                rectElement.Add(new XElement("C", beamShapeBox.C));
                rectElement.Add(new XElement("C2", beamShapeBox.C2));
                rectElement.Add(new XElement("Htf", beamShapeBox.Htf));
                // Written under the same name the BeamShapeBox1 loader reads, "Htf2".
                rectElement.Add(new XElement("Htf2", beamShapeBox.Htf2));
                rectElement.Add(new XElement("Hf", beamShapeBox.Hf));
                rectElement.Add(new XElement("Hf2", beamShapeBox.Hf2));
                rectElement.Add(new XElement("O", beamShapeBox.O));
                // Written once, after all eleven children are added.
                SaveRoot(rootElement);
            }
        }

        /// <summary>
        /// Load shape dimensions from file
        /// </summary>
        private IRegion2D LoadShapeBeamShapeIHaunchChamfer(ShapeType shapeType)
        {
            // Same load pattern for an I-shaped section type with nine dimensions. Its own values
            // are what the conversions receive when an entry is missing.
            BeamShapeIHaunchChamfer beamShapeIHaunchChamfer = new BeamShapeIHaunchChamfer(true);
            XElement rectElementShape = TryFindShapeElement(shapeType.ToString());
            if (rectElementShape != null)
            {
                // Each element name matches the property it falls back to, for example "Bbf" with
                // Bbf.
                double bbf = DoubleConvertFrom(rectElementShape.Element("Bbf"), beamShapeIHaunchChamfer.Bbf);
                double hbf = DoubleConvertFrom(rectElementShape.Element("Hbf"), beamShapeIHaunchChamfer.Hbf);
                double hbfh = DoubleConvertFrom(rectElementShape.Element("Hbfh"), beamShapeIHaunchChamfer.Hbfh);
                double bw = DoubleConvertFrom(rectElementShape.Element("Bw"), beamShapeIHaunchChamfer.Bw);
                double h = DoubleConvertFrom(rectElementShape.Element("H"), beamShapeIHaunchChamfer.H);
                double htfh = DoubleConvertFrom(rectElementShape.Element("Htfh"), beamShapeIHaunchChamfer.Htfh);
                double htf = DoubleConvertFrom(rectElementShape.Element("Htf"), beamShapeIHaunchChamfer.Htf);
                double btf = DoubleConvertFrom(rectElementShape.Element("Btf"), beamShapeIHaunchChamfer.Btf);
                double bwh = DoubleConvertFrom(rectElementShape.Element("Bwh"), beamShapeIHaunchChamfer.Bwh);
                // The positional order here puts bwh last, after btf. The asymmetric variant below
                // places bwh right after bw, so the two calls cannot be copied between classes as
                // they are.
                beamShapeIHaunchChamfer.SetDimensions(bbf, hbf, hbfh, bw, h, htfh, htf, btf, bwh);
            }
            // Returned whether or not a saved element was found.
            return beamShapeIHaunchChamfer;
        }

        /// <summary>
        /// Save shape dimensions to file
        /// </summary>
        private void SaveShapeBeamShapeIHaunchChamfer(ShapeType shapeType, IRegion2D region)
        {
            // The region must be a BeamShapeIHaunchChamfer for the property reads below.
            BeamShapeIHaunchChamfer beamShapeIHaunchChamfer = region as BeamShapeIHaunchChamfer;
            XElement rootElement = LoadOrCreateRoot();
            if (rootElement != null)
            {
                // Uses the same shape-type key the matching loader reads.
                XElement rectElement = FindAndClearOrCreateElement(rootElement, shapeType.ToString());
                // Names written here are the nine the loader reads. Adding a dimension needs a
                // matching line in both methods.
                rectElement.Add(new XElement("Bbf", beamShapeIHaunchChamfer.Bbf));
                rectElement.Add(new XElement("Hbf", beamShapeIHaunchChamfer.Hbf));
                rectElement.Add(new XElement("Hbfh", beamShapeIHaunchChamfer.Hbfh));
                rectElement.Add(new XElement("Bw", beamShapeIHaunchChamfer.Bw));
                rectElement.Add(new XElement("H", beamShapeIHaunchChamfer.H));
                rectElement.Add(new XElement("Htfh", beamShapeIHaunchChamfer.Htfh));
                rectElement.Add(new XElement("Htf", beamShapeIHaunchChamfer.Htf));
                rectElement.Add(new XElement("Btf", beamShapeIHaunchChamfer.Btf));
                rectElement.Add(new XElement("Bwh", beamShapeIHaunchChamfer.Bwh));
                // Written once, after all nine children are added.
                SaveRoot(rootElement);
            }
        }

        /// <summary>
        /// Load shape dimensions from file
        /// </summary>
        private IRegion2D LoadShapeBeamShapeIHaunchChamferAssym(ShapeType shapeType)
        {
            // The asymmetric variant replaces the single Btf with separate Btfl and Btfr values,
            // giving ten dimensions.
            BeamShapeIHaunchChamferAssym beamShapeIHaunchChamferAssym = new BeamShapeIHaunchChamferAssym(true);
            XElement rectElementShape = TryFindShapeElement(shapeType.ToString());
            if (rectElementShape != null)
            {
                // Missing entries pass null together with the current property value, as in the
                // other loaders.
                double bbf = DoubleConvertFrom(rectElementShape.Element("Bbf"), beamShapeIHaunchChamferAssym.Bbf);
                double hbf = DoubleConvertFrom(rectElementShape.Element("Hbf"), beamShapeIHaunchChamferAssym.Hbf);
                double hbfh = DoubleConvertFrom(rectElementShape.Element("Hbfh"), beamShapeIHaunchChamferAssym.Hbfh);
                double bw = DoubleConvertFrom(rectElementShape.Element("Bw"), beamShapeIHaunchChamferAssym.Bw);
                // Read here in the position where SetDimensions expects it, directly after bw.
                double bwh = DoubleConvertFrom(rectElementShape.Element("Bwh"), beamShapeIHaunchChamferAssym.Bwh);
                double h = DoubleConvertFrom(rectElementShape.Element("H"), beamShapeIHaunchChamferAssym.H);
                double htfh = DoubleConvertFrom(rectElementShape.Element("Htfh"), beamShapeIHaunchChamferAssym.Htfh);
                double htf = DoubleConvertFrom(rectElementShape.Element("Htf"), beamShapeIHaunchChamferAssym.Htf);
                // Btfl and Btfr are read separately and passed as the last two arguments.
                double btfl = DoubleConvertFrom(rectElementShape.Element("Btfl"), beamShapeIHaunchChamferAssym.Btfl);
                double btfr = DoubleConvertFrom(rectElementShape.Element("Btfr"), beamShapeIHaunchChamferAssym.Btfr);
                // Ten positional arguments in this class's own order: bbf, hbf, hbfh, bw, bwh, h,
                // htfh, htf, btfl, btfr.
                beamShapeIHaunchChamferAssym.SetDimensions(bbf, hbf, hbfh, bw, bwh, h, htfh, htf, btfl, btfr);
            }
            // Returned as IRegion2D, with or without loaded values.
            return beamShapeIHaunchChamferAssym;
        }
        #endregion
    }
}
