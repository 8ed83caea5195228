/*
 * Holds the state behind a steel check service screen: the current member or design group, the 3D
 * or uncoiled view mode, the result settings, and the commands bound to the UI. There are two
 * constructors. One wires the commands and the region manager, and the project is supplied later
 * through Project. The other takes the project directly and builds the system length provider and
 * steel data controller from its setup. Showing the 3D view creates the presentation manager on
 * first use. Each later call then queues the old and the new selection in its modified-data list,
 * so the highlight can be redrawn. Dispose unhooks the viewport and model events before it
 * releases the shared objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using CI.BasicTypes.Graphics;
using CI.Common.CalculationControl;
using CI.Common.CheckMember;
using CI.Common.DataConversion;
using CI.DataModel;
using CI.GraphicModel;
using CI.GraphicModel.Line;
using CI.GraphicModel.Point;
using CI.GraphicModel.Text;
using GALVENO.HandlerBase;
using GALVENO.PresenterSetup;
using GALVENO.PresenterSetup.Presentation;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Setup;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Steel.ServiceOne.Controller;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.SWCCCheckData;
using GALVENO.SWCCDesignData;
using GALVENO.SWCCDesignData.CheckData;
using GALVENO.SWCCUtilities;
using GALVENO.Drawing2D;
using GALVENO.Drawing2D.Colors;
using GALVENO.Drawing2D.Colors.ColorResolvers;
using GALVENO.Drawing2D.Labels;
using CI.DataModel.HandlingType;
using CI.Geometry2D;
using GALVENO.ServicePresentationManager;
using GALVENO.ServicePresentationManager.ItemPresenters3D.GeometrySelectionObserver;
using GALVENO.ServicePresentationManager.ItemPresenters3D.ObserverItems;
using GALVENO.ServiceProvider;
using GALVENO.ServiceProvider.ResultsSettings;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using GALVENO.ServiceOnePresentation;
using Unity;
using GALVENO.Unity.Utilities;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.Common;
using StructuralModelTools;
using GALVENO.Services.Steel.ServiceOne.PresentationUtilities;
using Point = System.Windows.Point;
using Viewport = CI.SceneDrw2D.Scene2DViewport;
using GALVENO.Services.Common.ServiceOne.Settings;
using GALVENO.Services.Common.ServiceOne.Results;
using GALVENO.PresenterSetup.ColorSetup;
using GALVENO.PresenterSetup.LabelSetup;
using GALVENO.PresenterSetup.Setup.LineSetup;
using GALVENO.PresenterSetup.Setup.PointSetup;
using GALVENO.PresenterSetup.Setup.TextSetup;
using CI.SceneDrw2D.Viewport;
using GALVENO.ServicesPresentation;
using GALVENO.ServicesPresentation.CheckData;
using GALVENO.ServicesPresentation.Sections;
using GALVENO.StructureModel3D;
using GALVENO.Services.Common.ServiceOne.PresentationUtilities;
using GALVENO.StructuralItems.Geometry3D.Point;
using GALVENO.StructModel.Collection;
using GALVENO.StructModel.MemberGroup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.ServiceOne.Calculation;
using GALVENO.UI.Services.ServiceOne.ChangeHandling;
using GALVENO.UI.Services.ServiceOne.CheckVisualization;
using GALVENO.UI.Services.ServiceOne.FEARunning;
using GALVENO.UI.Services.ServiceOne.FEARunning.FeaVizualization;
using GALVENO.UI.Services.ServiceOne.ServiceOneViewModel;
using GALVENO.UI.Services.ServiceOne.UncoiledView2D;
using GALVENO.UI.Services.ServiceOne.UncoiledView2D.MappingTools;
using GALVENO.UI.StructModel;
using GALVENO.StructuralElements.MemberGroup;
using GALVENO.ServicesPresentation.ResultsStorage;
using GALVENO.StructuralElements.Collection;
using GALVENO.ServicesPresentation.StructModel.Collection;
using GALVENO.ServiceOnePresentation.GeometryComponent;
using GALVENO.ServiceOnePresentation.ResultsPresentation;
using GALVENO.ServicesPresentation.StructModel;
using GALVENO.StructuralElements.CrossSection;
using GALVENO.StructuralElements.MemberHinge;
using GALVENO.PresenterSetup.Presentation.Presenter3D;
using GALVENO.Services.Common.ServiceOne;
using System.Windows.Interop;
using CI.BasicTypes;
using GALVENO.CRSCheckData;
using GALVENO.IO.SwccData;
using GALVENO.UI.Services.ServiceOne.DataHandling;
using GALVENO.UI.Services.ServiceOne.FEARunning.Settings;
using GALVENO.UI.Services.ServiceOne.Verification;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    ///     The ViewModel class for Check Table Services.
    /// </summary>
    public partial class SteelServiceOneViewModel : IServiceViewModel, INotifyPropertyChanged, IHandlerController, IDisposable, IWeakEventListener
    {
        #region fields

        /// <summary>
        /// The view mode ribbon
        /// </summary>
        private ViewMode viewModeribbon;

        /// <summary>
        /// Created with the instance and exposed through ToolsViewModel. The first constructor
        /// collapses its FEA group, and TypeLocationNavigator switches which extreme combo box it
        /// shows.
        /// </summary>
        private ToolsVM toolsVm = new ToolsVM();

        /// <summary>
        ///     The commandsLocked field determinates whether to lock commands.
        /// </summary>
        private bool commandsLocked;

        /// <summary>
        ///     The structure data load
        /// </summary>
        private bool isStructureDataLoad;

        private string lastActionSteelCheckCommand = string.Empty;
        /// <summary>
        /// Name of the current service or view command. It is passed to GetServiceAccToName,
        /// SwitchMainView and SwitchDataRegion when result settings change. ShowStructureInMainView
        /// also compares it with lastViewtype to skip re-showing a view that is already active.
        /// </summary>
        private string lastCommand;
        private string lastCommandDataView;

        /// <summary>
        /// Name of the view last activated by ShowStructureInMainView. The ViewMode and
        /// ViewModeRibbon setters reset it to empty so the next show call is not skipped by the
        /// lastViewtype == lastCommand guard.
        /// </summary>
        private string lastViewtype = string.Empty;

        /// <summary>
        ///     The member1D in project
        /// </summary>
        private IList<IMember1DViewModel> membersInProjectList;

        /// <summary>
        /// The cross-sections in project
        /// </summary>
        private IList<CSSInProjectViewModel> listCSSInProjectViewModel;

        /// <summary>
        /// Starts as None, so the first real assignment always passes the inequality check in the
        /// ViewMode setter and triggers a view switch.
        /// </summary>
        private ViewMode viewMode = ViewMode.None;

        /// <summary>
        /// Set to All by the first constructor. ShowStructureInMainView compares it with
        /// currentViewMember1DState to decide whether to apply member view settings or refresh only
        /// the selected item.
        /// </summary>
        private ViewMember1D viewMemberID;

        /// <summary>
        ///     The property controller.
        /// </summary>
        private PropertyControllerBase propertyController;

        /// <summary>
        ///     The eventAggregator.
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// The steel check project
        /// </summary>
        private SteelServiceOneModel steelCheckProject;

        /// <summary>
        /// The domain container.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        ///     The regionManager field that determinates what app region's will be shown.
        /// </summary>
        private IRegionManager regionManager;

        /// <summary>
        ///     The steel data.
        /// </summary>
        private SteelDataControler steelData;

        /// <summary>
        ///     The uncoiledViewController field that determinates what has been changed in the Uncoiled View.
        /// </summary>
        private UncoiledViewController uncoiledViewController;

        /// <summary>
        ///     The actualMember
        /// </summary>
        private IMember1DViewModel actualCheckMember;

        /// <summary>
        ///     The presentationManager
        /// </summary>
        private GALVENO.ServicePresentationManager.ServicePresentationManager presentationManager;

        /// <summary>
        /// The scene
        /// </summary>
        private Scene2D scene = new Scene2D();

        /// <summary>
        /// The observer
        /// </summary>
        private SteelServiceOneObserver observer;

        /// <summary>
        /// The result presenter setup
        /// </summary>
        private ResultsPresenterSetup resultPresenterSetup;

        /// <summary>
        /// The structModel
        /// </summary>
        private IStructuralModel structModel;

        /// <summary>
        /// The type extreme member
        /// </summary>
        private ResultsExtreme typeExtremeMember = ResultsExtreme.Design;

        /// <summary>
        /// The type extreme group
        /// </summary>
        private ResultsExtreme typeExtremeGroup = ResultsExtreme.OverallGroup;

        /// <summary>
        /// The resultClassProvider
        /// </summary>
        private IResultClassProvider resultClassProvider;

        /// <summary>
        /// The document settings
        /// </summary>
        private IDocumentSettings documentSettings;

        /// <summary>
        /// The active data context property object
        /// </summary>
        private Object activeDataContextPropertyObject;

        /// <summary>
        /// The default item container
        /// </summary>
        private IDefaultItemContainer defaultItemContainer;

        /// <summary>
        /// The design group in project
        /// </summary>
        private IList<DesignGroupViewModel> designGroupInProjectList;

        /// <summary>
        /// The steel data properties view model
        /// </summary>
        private SteelDataPropVM steelDataPropVM;

        /// <summary>
        /// The analysis model manager data
        /// </summary>
        private IAnalysisModelManager analysisModelManagerData;

        /// <summary>
        /// The current view member1 d state
        /// </summary>
        private ViewMember1D currentViewMember1DState;

        /// <summary>
        /// The current viewode state
        /// </summary>
        private ViewMode currentViewodeState;

        /// <summary>
        /// The previous member1 d item
        /// </summary>
        private IModelItem previousMember1DItem;

        /// <summary>
        /// The previous design group item
        /// </summary>
        private IModelItem previousDesignGroupItem = null;

        /// <summary>
        /// The previoustype location
        /// </summary>
        private ValueSelectionCheckType previoustypeLocation;

        /// <summary>
        /// The draw setup object
        /// </summary>
        private IDrawSetup drawSetupObject;

        /// <summary>
        /// The results settings
        /// </summary>
        private CheckResultsSettings checkResultsSettings;

        /// <summary>
        /// The disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The steel project data view model
        /// </summary>
        private SteelProjectDataVM steelProjectDataVM;

        /// <summary>
        /// The members grouped by cross-section
        /// </summary>
        public Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICrossSection, List<IMember1D>> CrossSectionMember1DDict;

        private GALVENO.ServiceTypes.CalculationControl.CalculationStatus currentCalculationStatus;

        /// <summary>
        /// Backing store for TypeForces and for the Extreme value. TypeLocationNavigator and
        /// TypeExtremeMember copy the member or group extreme into it.
        /// </summary>
        private ResultsSettingsGlobal resultsSettingsGlobal;

        /// <summary>
        /// The system length provider
        /// </summary>
        private ISystemLengthProvider systemLengthProvider;

        /// <summary>
        /// The actual design option steel SWCC data
        /// </summary>
        private IDesignOptionSteelData actualDesignOptionSteelSWCCData;

        /// <summary>
        /// Created with the instance and set to null in Dispose.
        /// </summary>
        private ServiceProviderResults serviceProviderResults = new ServiceProviderResults();

        private ServiceProviderCheck serviceProviderCheck = new ServiceProviderCheck();

        private bool isFEAEnabled;

        /// <summary>
        /// The status object is built only on the first access to Value. Dispose therefore disposes
        /// it only when IsValueCreated is true, and then swaps in a new Lazy so that a later access
        /// yields a fresh instance.
        /// </summary>
        private Lazy<CalulationStatusImpl> lazycalcStatus = new Lazy<CalulationStatusImpl>();

        private bool isFEAFirstTime = true;

        #endregion
        #region ctor
        /// <summary>
        /// This constructor does not assign steelCheckProject. Setters that read the project
        /// (ViewMode, ActualCheckMember) need Project to be set first. The Project setter depends
        /// on the region manager stored here.
        /// </summary>
        public SteelServiceOneViewModel(IUnityContainer container,
            IRegionManager regionManager,
             IStructuralModel structModel)
        {
            // The event aggregator comes from the same container that is kept for later
            // resolution.
            eventAggregator = container.Resolve<IEventAggregator>();

            this.container = container;
            this.regionManager = regionManager;

            // Each Prism command pairs an execute method with a can-execute predicate. The UI
            // re-queries the predicate when RaiseCanExecuteChanged is called, as
            // TypeLocationNavigator does for NavigateCommand.
            this.CreateCommand = new DelegateCommand<object>(this.Create, this.CanCreate);
            this.DeleteCommand = new DelegateCommand<object>(this.Delete, this.CanDelete);
            this.ViewXCommand = new DelegateCommand<object>(this.ViewX, this.CanView);
            this.ViewYCommand = new DelegateCommand<object>(this.ViewY, this.CanView);
            this.ViewZCommand = new DelegateCommand<object>(this.ViewZ, this.CanView);
            this.ViewAXOCommand = new DelegateCommand<object>(this.ViewAXO, this.CanView);
            this.ZoomWindowCommand = new DelegateCommand<object>(this.ZoomWindow, this.Canzoom);
            this.CameraProjectionCommand = new DelegateCommand<object>(this.ProjectCamera, this.CanProjectCamera);
            this.ImportEpwCommand = new DelegateCommand<object>(this.ImportEpw, this.CanImportEpw);
            this.OpenDialogCommand = new DelegateCommand<object>(this.OpenDialog, this.CanOpenDialog);
            this.NavigateCommand = new DelegateCommand<object>(this.Navigate, this.CanNavigate);
            this.CheckAllCommand = new DelegateCommand<object>(this.CheckAll, this.CanCheckAll);
            this.PrintCommand = new DelegateCommand<object>(this.Print, this.CanPrint);
            this.UpdateResultsSettingsCommand = new DelegateCommand<object>(this.UpdateResultsSettings, this.CanUpdateResultsSettings);
            this.ChangeSelectedItem = new DelegateCommand<object>(this.ButtonSelectedItem, this.CanButtonSelectedItem);
            this.FEAnalysisCommand = new DelegateCommand<object>(this.RunFEAnalysis, this.CanRunFEAnalysis);

            // Must be assigned before the lines below, because StructModel only returns this field
            // and the result class provider and analysis model manager read it.
            this.structModel = structModel;

            // The controller starts without a scene argument. ShowStructureInMainView clears its
            // Scene2D whenever the 3D view is shown, and ShowStructureInUncoiledView presents the
            // active beam through it.
            uncoiledViewController = new UncoiledViewController(null);
            propertyController = new PropertyController(this);
            defaultItemContainer = new DefaultItemsContainer();
            resultsSettingsGlobal = new ResultsSettingsGlobal();
            documentSettings = new DocumentSettings();

            // The provider is limited to analysis results through TypeConditionRC.AnalysisResults
            // and is built over the current structural model.
            var resultClassProviderData = new ResultClassProviderData(this.StructModel);
            resultClassProvider = new ResultClassProvider(resultClassProviderData, container, TypeConditionRC.AnalysisResults);

            // The explicit cast requires the model to be a StructuralModel instance, because only
            // that type exposes the Storage passed here. Any other IStructuralModel throws
            // InvalidCastException.
            analysisModelManagerData = new AnalysisModelManager(((StructuralModel)StructModel).Storage);

            // Resolves the named registration "MainView" from the container, not the default
            // Window registration.
            MainViewWindow = container.Resolve<Window>("MainView");
            viewMemberID = ViewMember1D.All;
            (structModel.ContainerStorage.GetContainer<IResultClass>() as INotifyCollectionChanged).CollectionChanged += ResultClassCollectionChanged;
            // Created last, after the fields it may read have been set. Dispose disposes it and
            // sets it to null.
            observer = new SteelServiceOneObserver(this);

            // The FEA tool group starts hidden.
            ToolsViewModel.FEAnalysisGroupVysibility = Visibility.Collapsed;
        }

        /// <summary>
        ///     Initializes a new instance of the SteelServiceOneViewModel class.
        /// </summary>
        /// <param name="container">The domain container.</param>
        /// <param name="structModel">The structModel.</param>
        /// <param name="steelCheckProject">The steelCheckProject.</param>
        public SteelServiceOneViewModel(IUnityContainer container,
             IStructuralModel structModel, SteelServiceOneModel steelCheckProject)
        {
            // The model, project and container are stored first, because
            // ResultValidationServiceCommitChanges and the Project property read below depend on
            // them.
            this.structModel = structModel;
            this.steelCheckProject = steelCheckProject;
            this.container = container;
            this.ResultValidationServiceCommitChanges();
            defaultItemContainer = new DefaultItemsContainer();
            resultsSettingsGlobal = new ResultsSettingsGlobal();
            documentSettings = new DocumentSettings();

            var resultClassProviderData = new ResultClassProviderData(this.StructModel);
            resultClassProvider = new ResultClassProvider(resultClassProviderData, container, TypeConditionRC.AnalysisResults);

            this.StructModel.ContainerStorage.GetContainer<IMember1D>();
            // Copies five buckling and sway flags from the project's ECEN setup into the provider
            // data. Project returns steelCheckProject, which is assigned above, so this must run
            // after that assignment.
            var providerData = new SystemLengthProviderData();
            providerData.UseLTBForZZandYZ = this.Project.SteelSetupECEN.UseLTBForZZandYZ;
            providerData.SupressBucklingInvestigation = this.Project.SteelSetupECEN.SupressBucklingInvestigation;
            providerData.SwayZZ = this.Project.SteelSetupECEN.SwayZZ;
            providerData.SwayYY = this.Project.SteelSetupECEN.SwayYY;
            providerData.MaxRatioBucklingLength = this.Project.SteelSetupECEN.MaxRatioBucklingLength;

            // Combines the service input parameters with the copied setup flags. The same provider
            // instance is handed to the steel data controller.
            systemLengthProvider = new SystemLengthProvider(steelCheckProject.ServiceInputParam, providerData);

            // In this constructor regionManager refers to the field, which nothing here has
            // assigned, so the controller receives its current value.
            steelData = new SteelDataControler(container, regionManager, structModel, this, systemLengthProvider);

            // The setter goes through MembersGroupsInProjectList. That setter stores the list only
            // while TypeLocationNavigator is Members, so in design group mode the list built here
            // is not kept.
            this.MembersInProjectList = CreateVMforMembers1D(steelCheckProject);
            this.CreateDesignDataGroup(steelCheckProject);

            // As in the other constructor, the observer is created after every field it may need.
            observer = new SteelServiceOneObserver(this);
        }
        #endregion
        #region properties
        /// <summary>
        /// Mirrors the ribbon choice into ViewMode and forces a switch to "View3D". It then
        /// notifies the scale-related properties whose values depend on the mode.
        /// </summary>
        public ViewMode ViewModeRibbon
        {
            get { return viewModeribbon; }
            set
            {
                if (viewModeribbon != value)
                {
                    viewModeribbon = value;
                    // Assigning through the ViewMode property, not the field, applies its design
                    // group coercion and its uncoiled view handling.
                    ViewMode = viewModeribbon;
                    lastViewtype = string.Empty;
                    SwitchMainView("View3D");
                    NotifyPropertyChanged("ViewModeRibbon");
                    NotifyPropertyChanged("CanShowExceededScale");
                    NotifyPropertyChanged("ScaleValue");
                    NotifyPropertyChanged("TextScaleValue");
                    NotifyPropertyChanged("SliderStepPositionValue");
                }
            }
        }

        /// <summary>
        /// The value actually stored can differ from the value requested. While
        /// TypeLocationNavigator is DesignGroup, every assignment is stored as View3D, because a
        /// design group is only shown in 3D. For example, requesting an uncoiled mode in group mode
        /// stores View3D and switches to the 3D view.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                // The comparison uses the requested value. Requesting a non-3D mode again while it
                // is coerced to View3D therefore reruns the whole block.
                if (viewMode != value)
                {
                    if (TypeLocationNavigator == ValueSelectionCheckType.DesignGroup)
                    {
                        viewMode = ViewMode.View3D;
                    }
                    else
                    {
                        viewMode = value;
                    }

                    // Persists the mode into the project's view settings when they exist.
                    // steelCheckProject itself must already be set, because it is dereferenced
                    // without a check.
                    if (steelCheckProject.ViewSettings != null)
                    {
                        steelCheckProject.ViewSettings.ViewMode = viewMode;
                    }

                    lastViewtype = string.Empty;

                    if (viewMode == ViewMode.View3D)
                    {
                        SwitchMainView("View3D");
                    }
                    else
                    {
                        // Any mode other than View3D shows the currently selected 1D member in the
                        // uncoiled view.
                        this.ShowUnCoiledView(Selected1DMember);
                    }

                    NotifyPropertyChanged("ViewMode");
                    NotifyPropertyChanged("CanShowExceededScale");
                    NotifyPropertyChanged("ScaleValue");
                    NotifyPropertyChanged("TextScaleValue");
                    NotifyPropertyChanged("SliderStepPositionValue");
                }
            }
        }

        /// <summary>
        /// Two paths. The 3D path runs when the saved view mode is View3D or design groups are
        /// navigated: it activates the region view, creates the presentation manager once, and
        /// queues changed items for redraw. Otherwise the active member's beam is presented in the
        /// uncoiled view. obj must be a non-null view name.
        /// </summary>
        private void ShowStructureInMainView(object obj)
        {
             if (steelCheckProject.ViewSettings.ViewMode == ViewMode.View3D ||
                TypeLocationNavigator == ValueSelectionCheckType.DesignGroup)
            {
                // Clears the uncoiled scene so the 2D controller no longer holds a scene while the
                // 3D view is active.
                this.uncoiledViewController.Scene2D = null;
                // Skips the rest when the last shown view already matches the current command,
                // which avoids re-activating and redrawing the same view.
                if (lastViewtype == lastCommand) return;

                lastViewtype = obj.ToString();
                // The view is looked up in MainRegion by the name passed in obj and then
                // activated. The cast below yields null if that view is not a SceneControl3D.
                object selectedView = regionManager.Regions["MainRegion"].GetView(obj.ToString());
                regionManager.Regions["MainRegion"].Activate(selectedView);

                var view3D = selectedView as SceneControl3D;
                // The presentation manager is built on first use without result or model setups,
                // and the mouse-click handler is attached only then. Later calls therefore never
                // subscribe twice. The Project setter replaces this manager with one that has
                // setups.
                if (presentationManager == null)
                {

                    presentationManager = new GALVENO.ServicePresentationManager.ServicePresentationManager(view3D.ViewPort, StructModel,
                                                                         this.steelCheckProject.ServiceInputParam.AnalysisModel, null,
                                                                         null);

                    view3D.ViewPort.OnViewportMouseClick += this.OnViewPortMouseClick;
                }
                // While isStructureDataLoad is false, the structure data is refilled, the viewport
                // is cleared and notified, and the camera is reset to the axonometric view with
                // zoom-to-fit.
                if (!isStructureDataLoad)
                {
                    this.FillStructureDataModel();
                    view3D.ViewPort.Clear();
                    view3D.ViewPort.Invalidate();
                    presentationManager.StructuralDataModel.Notify();
                    Viewport.TypeOfView = ViewType.AxonomtricEnd1FyDown;
                    Viewport.ZoomFit();
                    Viewport.Invalidate();
                }

                // Seeds the previous selections on the first pass, so the selected-item refresh
                // below has an old item to redraw.
                if (this.previousDesignGroupItem == null && this.ActualDesignOptionSteelSWCCData != null)
                {
                    this.previousDesignGroupItem = this.ActualDesignOptionSteelSWCCData;
                }

                if (this.previousMember1DItem == null && this.ActualCheckMember != null)
                {
                    this.previousMember1DItem = this.ActualCheckMember.BeamCheck.Beam;
                }

                // After the view mode changes, redraws the 3D view and resets the camera once,
                // then records the mode so later calls skip this step.
                if (this.currentViewodeState != this.ViewMode)
                {
                    this.ShowView3D();
                    this.currentViewodeState = this.ViewMode;

                    Viewport.TypeOfView = ViewType.AxonomtricEnd1FyDown;
                    Viewport.ZoomFit();
                    Viewport.Invalidate();
                }

                // When the member view filter changed since the last call, the new filter is
                // applied and remembered. Otherwise only the selected-item case refreshes
                // individual items.
                if (currentViewMember1DState != ViewMemberID)
                {
                    ApplyMember1DViewSettingChanges(ViewMemberID);
                    currentViewMember1DState = ViewMemberID;
                }
                else if (this.ViewMemberID == ViewMember1D.SelectedItem)
                {

                    // Queues the previously highlighted item so its old highlight is redrawn. That
                    // item is a single beam in member mode, or every member of the previous design
                    // group otherwise. Design members are expanded into their underlying members.
                    if (this.previoustypeLocation == ValueSelectionCheckType.Members)
                    {
                        presentationManager.StructuralDataModel.ModifiedDataList.Add(previousMember1DItem);
                    }
                    else if (this.previousDesignGroupItem != null)
                    {
                        foreach (var item in this.StructModel.ContainerStorage.GetMembersForDesignOptionSteelData(this.previousDesignGroupItem.Id))
                        {
                            if (item is IDesignMember)
                            {
                                foreach (var item1 in (item as IDesignMember).Members)
                                {
                                    presentationManager.StructuralDataModel.ModifiedDataList.Add(item1);
                                }
                            }
                            else
                            {
                                presentationManager.StructuralDataModel.ModifiedDataList.Add(item);
                            }

                        }

                    }

                    // Queues the new selection the same way. In member mode, ActualCheckMember
                    // must be non-null because its beam is read without a check.
                    if (TypeLocationNavigator == ValueSelectionCheckType.Members)
                    {
                        presentationManager.StructuralDataModel.ModifiedDataList.Add(ActualCheckMember.BeamCheck.Beam);
                    }

                    else if (ActualDesignOptionSteelSWCCData != null)
                    {
                        foreach (var item in this.StructModel.ContainerStorage.GetMembersForDesignOptionSteelData(ActualDesignOptionSteelSWCCData.Id))
                        {
                            if (item is IDesignMember)
                            {
                                foreach (var item1 in (item as IDesignMember).Members)
                                {
                                    presentationManager.StructuralDataModel.ModifiedDataList.Add(item1);
                                }
                            }
                            else
                            {
                                presentationManager.StructuralDataModel.ModifiedDataList.Add(item);
                            }


                        }
                    }

                    // Pushes the queued ModifiedDataList entries to the presentation.
                    NotifyDataModel();
                }

                // Remembers the current selection and navigation mode, so the next call can redraw
                // what is about to become the previous highlight.
                if (ActualCheckMember != null)
                {
                    previousMember1DItem = ActualCheckMember.BeamCheck.Beam;
                }

                if (ActualDesignOptionSteelSWCCData != null)
                {
                    previousDesignGroupItem = ActualDesignOptionSteelSWCCData;
                }

                previoustypeLocation = this.TypeLocationNavigator;
            }
            else
            {
                // The uncoiled path needs an active member with a beam, and it is guarded by the
                // same lastViewtype check as the 3D path.
                if (ActualCheckMember == null) return;
                if (ActualCheckMember.BeamCheck.Beam == null) return;
                {
                    if (lastViewtype == lastCommand) return;
                    lastViewtype = obj.ToString();
                    this.ShowStructureInUncoiledView();
               }

            }
        }

        /// <summary>
        /// Expects ActualCheckMember and its beam to be non-null, as checked by the caller.
        /// </summary>
        private void ShowStructureInUncoiledView()
        {
            this.uncoiledViewController.Present(ActualCheckMember.BeamCheck.Beam);
        }
        /// <summary>
        /// Rebuilds the project's highlight set from the current selection. It returns early
        /// without changes when there is no member, no project or no view settings. In design group
        /// mode no member is active and every member of the group is highlighted. Otherwise the
        /// single beam becomes both the active member and the only highlight.
        /// </summary>
        private void UpdateActiveMember()
        {
            if (actualCheckMember == null)
            {
                return;
            }

            if (steelCheckProject == null)
            {
                return;
            }

            var viewSetting = steelCheckProject.ViewSettings;
            if (viewSetting == null)
            {
                return;
            }

            // Clearing first ensures that highlights from the previous selection never remain.
            viewSetting.HighlitedMembers.Clear();

            if (this.TypeLocationNavigator == ValueSelectionCheckType.DesignGroup)
            {
                viewSetting.ActiveMember = null;
                var members = new List<IModelItem>();
                // ActualDesignOptionSteelSWCCData must be non-null here, because its Id is read
                // directly. Design members are expanded into their 1D members.
                foreach (var item in this.StructModel.ContainerStorage.GetMembersForDesignOptionSteelData(ActualDesignOptionSteelSWCCData.Id))
                {
                    if (item is IDesignMember)
                    {
                        foreach (var item1 in (item as IDesignMember).Members)
                        {
                            viewSetting.HighlitedMembers.Add(item1 as IMember1D);
                        }
                    }
                    else
                    {
                        viewSetting.HighlitedMembers.Add(item as IMember1D);
                    }
                  
                }
            }
            else
            {

                // The `as` cast yields null when the beam is not an IMember1D, and that null is
                // then added as the highlight.
                viewSetting.ActiveMember = actualCheckMember.BeamCheck.Beam as IMember1D;
                viewSetting.HighlitedMembers.Add(viewSetting.ActiveMember);
            }
        }

        private void ApplyMember1DViewSettingChanges(ViewMember1D value)
        {
        }

        /// <summary>
        /// Adds the 1 d members to modified list.
        /// </summary>
        private void Add1DMembersToModifiedList()
        {
            foreach (var item in this.StructModel.ContainerStorage.GetContainer<IMember1D>().GetElements())
            {
                IModelItem member1D = item.Value;

                if (member1D != null)
                {
                    presentationManager.StructuralDataModel.ModifiedDataList.Add(member1D);
                }
            }
        }

        internal void HighlightCurrentlySelectedItem(bool select)
        {
        }



        /// <summary>
        /// Standard dispose pattern. Managed cleanup runs once, and the finalizer is suppressed
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. Event unhooking and the release of
        /// references happen only when disposing is true. The finalizer passes false, so it only
        /// sets the flag.
        /// </summary>
        virtual protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    DisnnectEventOnCheckData();
                    DisconnectFromSM();
                    if (regionManager != null)
                    {
                        // Looks up the 3D view by name and detaches the click handler attached in
                        // ShowStructureInMainView or in the Project setter.
                        var view3D = regionManager.Regions["MainRegion"].GetView("View3D") as SceneControl3D;
                        view3D.ViewPort.OnViewportMouseClick -= this.OnViewPortMouseClick;
                    }
                    (structModel.ContainerStorage.GetContainer<IResultClass>() as INotifyCollectionChanged).CollectionChanged -= ResultClassCollectionChanged;

                    this.observer.Dispose();
                    this.observer = null;

                    // Runs before steelCheckProject is set to null, because Project reads that
                    // field.
                    this.Project.Close();

                    container = null;
                    this.regionManager = null;
                    serviceProviderResults = null;
                    serviceProviderCheck = null;

                    // The steel data controller is disposed before its reference is dropped.
                    this.steelData.Dispose();
                    this.steelData = null;

                    this.propertyController = null;
                    this.eventAggregator = null;
                    this.toolsVm = null;
                    this.steelCheckProject = null;

                    this.uncoiledViewController = null;
                    this.actualCheckMember = null;

                    // Disposal goes through a cast to the common PresentationManager type, so the
                    // stored manager must be of that type for the cast to succeed.
                    if (this.presentationManager != null)
                    {
                        ((GALVENO.Services.Common.ServiceOne.Controller.PresentationManager)this.presentationManager).Dispose();
                    }

                    this.resultPresenterSetup = null;
                    this.scene = null;
                    this.structModel = null;
                    this.resultClassProvider = null;
                    this.documentSettings = null;
                    this.activeDataContextPropertyObject = null;
                    this.defaultItemContainer = null;
                    this.membersInProjectList = null;

                    this.steelDataPropVM = null;
                    this.analysisModelManagerData = null;
                    this.previousMember1DItem = null;
                    this.previousDesignGroupItem = null;
                    this.drawSetupObject = null;
                    this.steelProjectDataVM = null;

                    // Only a status object that was actually created is disposed. The fresh Lazy
                    // means a later access does not return the disposed instance.
                    if (lazycalcStatus.IsValueCreated)
                    {
                        lazycalcStatus.Value.Dispose();
                        lazycalcStatus = new Lazy<CalulationStatusImpl>();
                    }
                }

                // Set even when disposing is false, so a later call does nothing.
                disposed = true;
            }
        }

        /// <summary>
        ///     Finalizes an instance of the SteelServiceOneViewModel class.
        /// </summary>
        ~SteelServiceOneViewModel()
        {
            // Passes false, so no managed objects are touched from the finalizer thread.
            Dispose(false);
        }
        #endregion
        #region ToolsViewModel
        /// <summary>
        /// Read-only access to the tools view model created with this instance.
        /// </summary>
        public ToolsVM ToolsViewModel { get { return toolsVm; } }
        #endregion
        #region IServiceViewModel implementation
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Gets or sets the value of structModel.
        /// </summary>
        public IStructuralModel StructModel
        {
            get { return structModel; }
        }

        /// <summary>
        /// Gets or sets the value of SteelDataController.
        /// </summary>
        public SteelDataControler SteelDataController
        {
            get { return steelData; }
        }

        /// <summary>
        /// Gets or sets the value of uncoiled view.
        /// </summary>
        public UncoiledViewController UncoiledView
        {
            get { return uncoiledViewController; }
        }

        /// <summary>
        /// Gets or sets the value of presentation manager.
        /// </summary>
        public GALVENO.ServicePresentationManager.ServicePresentationManager PresentationManager
        {
            // Replaces the manager without further setup, and notifies bindings.
            get { return presentationManager; }
            set
            {
                presentationManager = value;
                NotifyPropertyChanged("PresentationManager");
            }
        }

        /// <summary>
        /// Gets or sets the value of Project.
        /// </summary>
        public SteelServiceOneModel Project
        {
            // Assigning a project rebuilds everything that depends on it, in order. The click
            // handler is re-hooked, the presentation manager is rebuilt with result and model
            // setups, the system length provider is rebuilt from the project's ECEN setup, and the
            // steel data controller is replaced. Finally the highlight is refreshed. regionManager
            // must be set, which only the first constructor does.
            get { return steelCheckProject; }
            set
            {
                steelCheckProject = value;
                var view3D = regionManager.Regions["MainRegion"].GetView("View3D") as SceneControl3D;
                // Removing the handler before adding it keeps exactly one subscription, however
                // many times a project is assigned.
                view3D.ViewPort.OnViewportMouseClick -= this.OnViewPortMouseClick;
                view3D.ViewPort.OnViewportMouseClick += this.OnViewPortMouseClick;

                // Both presenter setups share the project's palette and view settings, so colour
                // and view changes reach the results and the model drawing alike.
                resultPresenterSetup = new ResultsPresenterSetup(steelCheckProject.PaletteSettingItems,
                    steelCheckProject.ViewSettings);
                StructuralModelPresenterSetup structModelPresentationSetup
                    = new StructuralModelPresenterSetup(steelCheckProject.PaletteSettingItems, steelCheckProject.ViewSettings);

                structModelPresentationSetup.DrawLabelsBackground = true;

                this.presentationManager = new GALVENO.ServicePresentationManager.ServicePresentationManager(view3D.ViewPort, StructModel,
                    steelCheckProject.ServiceInputParam.AnalysisModel, resultPresenterSetup,
                    structModelPresentationSetup);

                this.StructModel.ContainerStorage.GetContainer<IMember1D>();
                // Same flag copy as in the constructor. this.Project already returns the new
                // project at this point.
                var providerData = new SystemLengthProviderData();
                providerData.UseLTBForZZandYZ = this.Project.SteelSetupECEN.UseLTBForZZandYZ;
                providerData.SupressBucklingInvestigation = this.Project.SteelSetupECEN.SupressBucklingInvestigation;
                providerData.SwayZZ = this.Project.SteelSetupECEN.SwayZZ;
                providerData.SwayYY = this.Project.SteelSetupECEN.SwayYY;
                providerData.MaxRatioBucklingLength = this.Project.SteelSetupECEN.MaxRatioBucklingLength;
                this.systemLengthProvider = new SystemLengthProvider(steelCheckProject.ServiceInputParam, providerData);

                // The old controller is disposed before it is replaced, so it does not stay
                // attached to the model.
                if (this.steelData != null)
                {
                    this.steelData.Dispose();
                }

                this.steelData = new SteelDataControler(this.container, this.regionManager, structModel, this, systemLengthProvider);
                // Rebuilds the highlight from the new project's view settings.
                this.UpdateActiveMember();
                NotifyPropertyChanged("Project");
            }
        }

        /// <summary>
        /// Locking is passed on to the LTB restraint and buckling length editors, so they follow
        /// the main lock. SteelDataController must be non-null when this is set.
        /// </summary>
        public bool CommandsLock
        {
            get { return commandsLocked; }

            set
            {
                commandsLocked = value;
                this.SteelDataController.LTBRestraints.CommandLock = value;
                this.SteelDataController.BucklingLength.CommandLock = value;
                UpdateCommandsState();
                NotifyPropertyChanged("CommandsLock");
            }
        }

        /// <summary>
        /// The selection kind is stored in ResultsSettingsGlobal. Switching to DesignGroup forces
        /// the 3D view through ViewMode. The branch then sets LTB group selection, the visible
        /// extreme combo box, and which extreme (member or group) is written into the global
        /// settings.
        /// </summary>
        public ValueSelectionCheckType TypeLocationNavigator
        {
            get
            {

                return ResultsSettingsGlobal.ValueSelectionCheckType;
            }
            set
            {
                ResultsSettingsGlobal.ValueSelectionCheckType = value;
                if (value == ValueSelectionCheckType.DesignGroup)
                {
                    this.ViewMode = ViewMode.View3D;
                }
                if (TypeLocationNavigator == ValueSelectionCheckType.Members)
                {
                    if (SteelDataController != null)
                    {
                        SteelDataController.LTBRestraints.MemberGroupSelectionMode = false;
                    }

                    this.ToolsViewModel.ComboBoxNavigatorGroupExtremeVisibility = Visibility.Collapsed;
                    this.ToolsViewModel.ComboBoxNavigatorMemberExtremeVisibility = Visibility.Visible;
                    resultsSettingsGlobal.Extreme = this.TypeExtremeMember;
                }
                else
                {
                    if (SteelDataController != null)
                    {
                        SteelDataController.LTBRestraints.MemberGroupSelectionMode = true;
                    }

                    this.ToolsViewModel.ComboBoxNavigatorMemberExtremeVisibility = Visibility.Collapsed;
                    this.ToolsViewModel.ComboBoxNavigatorGroupExtremeVisibility = Visibility.Visible;
                    resultsSettingsGlobal.Extreme = this.TypeExtremeGroup;
                }
                ((DelegateCommandBase)NavigateCommand).RaiseCanExecuteChanged();
                NotifyPropertyChanged("TypeLocationNavigator");
                NotifyPropertyChanged("ActualMembersGroupsInProjectList");
                NotifyPropertyChanged("MembersGroupsInProjectList");
                // Self-assigning the current member or group reruns its setter. That raises the
                // property notifications and the selection-changed handling for the new mode.
                if (this.ResultsSettingsGlobal.ValueSelectionCheckType == ValueSelectionCheckType.Members)
                {
                    this.ActualCheckMember = this.ActualCheckMember;
                }
                else
                {
                    this.ActualDesignOptionSteelSWCCData = this.ActualDesignOptionSteelSWCCData;
                }
            }

        }

        /// <summary>
        /// One binding point for the navigator's current item. It returns or sets the member in
        /// Members mode and the design group otherwise. Values of the wrong type become null
        /// through the `as` casts.
        /// </summary>
        public object ActualMembersGroupsInProjectList
        {
            get
            {
                if (this.TypeLocationNavigator == ValueSelectionCheckType.Members)
                {
                    return actualCheckMember;
                }
                return actualDesignOptionSteelSWCCData;
            }
            set
            {
                if (this.TypeLocationNavigator == ValueSelectionCheckType.Members)
                {
                    this.ActualCheckMember = value as IMember1DViewModel;
                    this.OnSelectedMemberChanged(this);
                }
                else
                {
                    this.ActualDesignOptionSteelSWCCData = value as IDesignOptionSteelData;
                    NotifyPropertyChanged("ActualMembersGroupsInProjectList");
                }

            }
        }

        /// <summary>
        /// Returns the member list in Members mode and the design group list otherwise. The setter
        /// stores a value only in Members mode, so an assignment in group mode is ignored.
        /// </summary>
        public IEnumerable MembersGroupsInProjectList
        {
            get
            {
                if (this.TypeLocationNavigator == ValueSelectionCheckType.Members)
                {
                    return this.membersInProjectList;
                }

                return this.ListActualDesignOptionSteelSWCCData;
            }
            set
            {
                if (this.TypeLocationNavigator == ValueSelectionCheckType.Members)
                {
                    this.membersInProjectList = value as IList<IMember1DViewModel>;
                    NotifyPropertyChanged("MembersGroupsInProjectList");
                }
            }
        }

        /// <summary>
        /// Writes go through MembersGroupsInProjectList and are subject to its mode check.
        /// </summary>
        public IList<IMember1DViewModel> MembersInProjectList
        {
            get { return membersInProjectList; }
            set { this.MembersGroupsInProjectList = value; }
        }

        /// <summary>
        /// Also keeps the design group in step with the member. When the project holds design data
        /// for the member's beam, that data becomes the current group if none is set or its Id
        /// differs. For example, selecting a member whose group Id is 7 while group 3 is current
        /// switches to group 7. A member without design data leaves the group unchanged.
        /// </summary>
        public IMember1DViewModel ActualCheckMember
        {
            get { return actualCheckMember; }
            set
            {
                actualCheckMember = value;

                if (actualCheckMember != null)
                {
                    // steelCheckProject must be set for this lookup.
                    var designOptionSteelSwccData =
                steelCheckProject.StructModel.ContainerStorage.GetDesignOptionSteelData(
                        actualCheckMember.BeamCheck.Beam as IMember1D);
                    if (designOptionSteelSwccData != null)
                    {
                        if (this.actualDesignOptionSteelSWCCData == null)
                        {
                            this.actualDesignOptionSteelSWCCData = designOptionSteelSwccData;
                        }

                        if (designOptionSteelSwccData.Id != this.actualDesignOptionSteelSWCCData.Id)
                        {
                            this.actualDesignOptionSteelSWCCData = designOptionSteelSwccData;
                        }
                    }
                }

                NotifyPropertyChanged("ActualDesignOptionSteelSWCCData");
                NotifyPropertyChanged("ActualMembersGroupsInProjectList");
                NotifyPropertyChanged("ActualCheckMember");
                // Runs even when the new value is null, so listeners are told that the selection
                // was cleared.
                OnSelectedMemberChanged(this);
            }
        }

        public ILimitValueProvider LimitValueProvider { get; set; }

        /// <summary>
        /// When the force type changes, the check is restarted for the service named by
        /// lastCommand, if one is found. The main view and the data region are then switched to
        /// that command again. Assigning the same value does nothing.
        /// </summary>
        public TypeForces TypeForces
        {
            get { return this.resultsSettingsGlobal.TypeForces; }
            set
            {
                if (this.resultsSettingsGlobal.TypeForces != value)
                {
                    this.resultsSettingsGlobal.TypeForces = value;
                    NotifyPropertyChanged("TypeForces");
                    var serviceProvider = GetServiceAccToName(lastCommand);
                    if (serviceProvider != null)
                    {
                        PrepareServisDocManStartCheck(lastCommand, serviceProvider, "ActualMember");
                    }

                    SwitchMainView(lastCommand);
                    SwitchDataRegion(lastCommand);
                }
            }
        }
        /// <summary>
        /// Same flow as TypeForces, but the new member extreme is also written into the global
        /// settings before the check restarts.
        /// </summary>
        public ResultsExtreme TypeExtremeMember
        {
            get
            {
                return this.typeExtremeMember;
            }

            set
            {
                if (this.typeExtremeMember != value)
                {
                    this.typeExtremeMember = value;
                    this.resultsSettingsGlobal.Extreme = this.typeExtremeMember;
                    NotifyPropertyChanged("TypeExtremeMember");
                    var serviceProvider = GetServiceAccToName(lastCommand);
                    if (serviceProvider != null)
                    {
                        PrepareServisDocManStartCheck(lastCommand, serviceProvider, "ActualMember");
                    }
                    
                    SwitchMainView(lastCommand);
                    SwitchDataRegion(lastCommand);
                }
            }
        }

        #endregion
    }
}
