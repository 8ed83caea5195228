/*
 * Backs the tendon designer's main window: it holds the current tendon designer project, the view
 * models of its design members, and the ribbon commands and presenter settings that the bound
 * views use. The constructor does the shared setup and then calls one setup method per ribbon
 * area. Selecting, adding or deleting a design member runs through DesignMembersViewModel. Each of
 * these paths rebinds tendons and check positions, recolours the 3D scene, resets the RCS project
 * and sends the selection to the modeler. Afterwards it refreshes command availability so ribbon
 * buttons follow the current members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Prism.Commands;
using GALVENO.UI.Services.Prestress.Views;
using GALVENO.UI.Services.Prestress.StressCalculation.Views;
using Prism.Regions;
using Prism.Events;
using System.ComponentModel;
using System.Windows.Input;
using GALVENO.Prestress.TendonDesignerProject;
using Microsoft.Win32;
using System.IO;
using GALVENO.PType.Controller.Controller;
using CI.Common.CheckMember;
using StructuralModelTools.CrossSectionTools;
using CI.Common;
using Unity;
using Unity.Resolution;
using StructuralModelTools;
using StructuralModelTools.BaseTypes.SectionRepresentation;

namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    using Results = GALVENO.Results;
    /// <summary>
    /// Basic class to drive main view. Uses actual rcs project and prestress project and creates other subviewmodels.
    /// </summary>
    public partial class TendonDesignerViewModel : CI.Common.NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel
    {
        #region Fields

        /// <summary>
        /// Construction stage fields and the current calculation status read by the stage and
        /// calculation parts of this view model.
        /// </summary>
        private SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage allStages;
        private SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage noFilterForStages;
        private GALVENO.ServiceTypes.CalculationControl.CalculationStatus currentCalculationStatus;
        private int selectedTabPositions;
        private GALVENO.Concrete.SingleCheckProject.Builder.CheckPositionMap checkPositionMap;
        private DesignMemberConstrStagesViewModel designMemberConstrStagesViewModel;
        private Fluent.Ribbon bar;
        private NavigatorCommands actualTab;
        private Unity.IUnityContainer container;
        private IRegionManager regionManager;
        /// <summary>
        /// Project the view model operates on; most members below dereference it without a null
        /// check, so it must be set before members are added or deleted.
        /// </summary>
        private GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project;
        private TendonDesignerObserver observer;
        private GALVENO.PresenterSetup.Setup.ResultsPresenterSetup resultsPresenterSetup;
        private GALVENO.PresenterSetup.Presenter3D.StructuralModelPresenterSetup structuralModelPresenterSetup;
        private GALVENO.Services.Setup.IPaletteSettingItems paletteSetting;
        private DesignMembersViewModel designMembersViewModel;
        private TendonsViewModel tendonsViewModel;
        private Action<object[]> actionMainView;
        private ConstrStagesViewModel constrStagesViewModel;
        private GALVENO.UI.Services.Prestress.Settings.TendonDesignerPresentationSettings presentationSettings;
        private IEventAggregator eventAggregator;
        private bool availableMainRefresh;
        private bool rcsProtectionCheck;
        private GALVENO.Concrete.SingleCheckProject.SingleCheckProject singleCheckProject;
        /// <summary>
        /// Collects views that need a refresh; the constructor starts it empty.
        /// </summary>
        private IList<object> dirtyViews;
        private bool messagingIsAllowed;
        /// <summary>
        /// Nullable so that "no navigator command used yet" can be told apart from any real
        /// command.
        /// </summary>
        private NavigatorCommands? lastCommand;
        private TendonDesignerViewModel.LoadBalancingSettings loadBalancingSettings;
        /// <summary>
        /// Suffixes for the reinforcement, deflection and results tasks.
        /// </summary>
        private const string reinforcementTask = "_Zone";
        private const string deflectionTask = "_Buckling";
        private const string resultsTask = "_Results";
        private SyneLin.Common.PlugIn.IItemSelectionsManager pluginSelection;
        private bool pluginIsActive;
        private List<SyneLin.Common.PlugIn.ModelItemIdentifier> pluginList;
        private SyneLin.Common.PlugIn.IPlugIn concretePlugin;
        private bool destroyMprlStorage;
        private SyneLin.Common.ServiceConfigurable serviceConfigurable;
        private bool destroySharedAppData;
        private GALVENO.StructModel.Loading.IResultClassProvider resultClassProvider;
        private GALVENO.Results.ResultsSettingsGlobal resultsSettingsGlobal;
        private GALVENO.Services.Common.ServiceOne.ISystemLengthProvider systemLengthProvider;
        private bool isResultsSeviceLoaded;
        private IList<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> constructionStages;
        private SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage actualConstructionStage;
        private IEnumerable<CI.DataModel.IModelItem> simpleResultItems;
        private CI.DataModel.IModelItem actualSimpleResultItem;
        private TendonResults tendonResults;
        private GALVENO.Services.Prestress.ITendonResultSetting tendonResultSetting;
        private TendonsStageResultProvider tendonsStageResultProvider;
        private bool draging;
        private const double HeaderSizeRatio = 1.2;
        private bool drawResultsDiagram;
        private GALVENO.Services.Common.ServiceOne.Controller.PresentationManager presentationManager;
        private bool structureModelDataCreated;
        private bool redrawStructureModelData;
        private GALVENO.ServicePresentationManager.StructuralPresenterObserver structuralPresenterObserver;
        /// <summary>
        /// Fixed array of 23 ribbon tab slots, allocated up front.
        /// </summary>
        private Fluent.RibbonTabItem[] tabs = new Fluent.RibbonTabItem[23];
        private bool notifyPresentationSettingsPropertyChanged = true;
        /// <summary>
        /// Lazy, so the calculation status object is only built on first access.
        /// </summary>
        private Lazy<CI.Common.CalculationControl.CalulationStatusImpl> lazycalcStatus = new Lazy<CI.Common.CalculationControl.CalulationStatusImpl>();
        private string tmpPath = string.Empty;
        private GALVENO.Results.ServiceProviderResults serviceProviderResults = new GALVENO.Results.ServiceProviderResults();
        private Guid lastSelectedTFMTreeItemID = Guid.Empty;
        private CI.Geometry3D.Axis loadAxis = CI.Geometry3D.Axis.ZAxis;
        private double resultScale = 1d;
        /// <summary>
        /// Result component indices for the XZ and XY directions, preset to 3 and 1.
        /// </summary>
        private int ResultComponentXZInx = 3;
        private int ResultComponentXYInx = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TendonDesignerViewModel"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="regionManager">The region manager.</param>
        public TendonDesignerViewModel(Unity.IUnityContainer container, IRegionManager regionManager)
        {
            tmpPath = string.Empty;
            lastCommand = null;
            messagingIsAllowed = false;
            dirtyViews = new List<object>();
            availableMainRefresh = true;
           
            // The event aggregator is resolved from the passed container before the container
            // itself is stored.
            this.eventAggregator = container.Resolve<IEventAggregator>();
            this.container = container;
            this.regionManager = regionManager;
            // The observer receives this instance, so it can reach the view model's state from its
            // own callbacks.
            this.observer = new TendonDesignerObserver(this);
            this.rcsProtectionCheck = true;
            // One view setting object is built here, switched to the results diagram mode and
            // passed to both presenter setups below, so both receive the same instance.
            GALVENO.PresenterSetup.Settings.IViewSetting viewSetting = new PresenterSetup.PresenterSetupClassFactory(null).CreateViewSetting();
            viewSetting.ViewMode = PresenterSetup.Settings.ViewMode.ResultsDiagram;
            this.resultsPresenterSetup = new GALVENO.PresenterSetup.Setup.ResultsPresenterSetup(null, viewSetting);
            this.structuralModelPresenterSetup = new GALVENO.PresenterSetup.Presenter3D.StructuralModelPresenterSetup(null, viewSetting);

            // The structural model presenter data model is created empty here; the 3D constructor
            // step runs later and can rely on it.
            StructureDataModel = new StructuralModelPresenter.DataModel.SMPresenterDataModel();

            this.SwitchMainViewCommand = new DelegateCommand<NavigatorCommands?>(this.SwitchMainView, this.CanSwitchMainView);
            this.OpenDialogCommand = new DelegateCommand<object>(this.OpenDialog, this.CanOpenDialog);
            this.SettingCommand = new DelegateCommand<System.Object>(this.Setting, this.CanSetting);
            this.CreateCommand = new DelegateCommand<object>(this.Create, this.CanCreate);
            this.ModelerCommand = new DelegateCommand<System.Object>(this.ModelerCmd, this.CanModelerCmd);
            this.ReportCommand = new DelegateCommand<System.Object>(this.ReportAction, this.CanReportAction);
            this.PrintCommand = new DelegateCommand<System.Object>(this.Print, this.CanPrint);
            this.TendonPointsExportCommand = new DelegateCommand<System.Object>(this.TendonPointsExport);

            // Global result settings start as single-check extremes, local internal force
            // direction, a 1D dimensional solver and no design member stationing.
            resultsSettingsGlobal = new GALVENO.Results.ResultsSettingsGlobal();
            this.resultsSettingsGlobal.Extreme = GALVENO.Results.ResultsExtreme.SingleCheck;
            this.resultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = GALVENO.Results.InternalForceDirection.Local;
            this.resultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = Results.InternalForcesSolverDimensional.Dimensional1D;
            this.resultsSettingsGlobal.DesignMemberStationing = false;

            // The RCS project is reset before the per-area setup methods run, so they start from a
            // reset RCS state.
            ResetRcsProject();

            // Each per-area method creates the commands and state for its ribbon group.
            // BeamDefinitionConstructor, for example, creates BeamCommand, ConstrStageCommand and
            // ChangeSelectedBeamCommand.
            this.BeamDefinitionConstructor();
            this.TendonConstructor();
            this.ViewMain2DConstructor();
            this.ViewMain3DConstructor();
            this.CalculationConstructor();
            this.CheckConstructor();
            this.ReinforcementConstructor();
            this.DeflectionConstructor();
            this.StressConstructor();
            // The PropertyChanged handler is attached last, so changes raised during construction,
            // such as the reorder button brushes, do not reach OnPropertyChanged.
            this.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// One static logger shared by all instances.
        /// </summary>
        static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("ci.prestressingui");

        #endregion

        #region Member Browser
        /// <summary>
        /// Gets the actual design member
        /// </summary>
        public CI.Common.CheckMember.IDesignMember ActualDesignMember
        {
            get
            {
                // Returns null when the members view model or its selection is missing. Otherwise
                // it unwraps the selected view model to its underlying design member.
                if (designMembersViewModel == null || designMembersViewModel.ActualDesignMember == null)
                    return null;

                return designMembersViewModel.ActualDesignMember.DesignMember;
            }
        }

        /// <summary>
        /// True when we could not edit DM 
        /// </summary>
        public Visibility VisibilityDesignMemberActionGroup
        {
            get
            {
                // With no project or no modeler, the design member actions stay visible; only a
                // modeler reporting DisableBeamProperties hides them.
                if (project == null || project.Modeler == null)
                    return Visibility.Visible;

                if (project.Modeler.GetFunctionality().Contains(GALVENO.Prestress.TendonDesignerProject.TDFunction.DisableBeamProperties))
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets if be the RCS check visible
        /// </summary>
        public Visibility DesignMemberCheckVisibility
        {
            get
            {
                // Mirrors DisableRcsCheck: the check is shown exactly when it is not disabled.
                if (DisableRcsCheck == false)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets if be the RCS check editable
        /// </summary>
        public bool DisableRcsCheck
        {
            get
            {
                // A modeler that reports DisableRcsCalculations disables the check whatever
                // rcsProtectionCheck says.
                if (this.Project != null && this.Project.Modeler != null && this.Project.Modeler.GetFunctionality().Contains(GALVENO.Prestress.TendonDesignerProject.TDFunction.DisableRcsCalculations))
                    return true;

                // Otherwise the check is disabled only when rcsProtectionCheck is false; the
                // constructor sets it to true.
                return !rcsProtectionCheck;
            }
        }

        /// <summary>
        /// Three-state override for DesignMemberPretenVisibility: 1 forces Visible, -1 forces
        /// Collapsed, and 0 lets the member list decide.
        /// </summary>
        private int tmpVisibilityGridSetter = 0;
        /// <summary>
        /// Gets a value indicating whether the design member's 
        /// pretensioning is visible
        /// </summary>
        public Visibility DesignMemberPretenVisibility
        {
            get
            {
                if (tmpVisibilityGridSetter == 1)
                    return Visibility.Visible;

                if (tmpVisibilityGridSetter == -1)
                    return Visibility.Collapsed;

                // Without any override, the column is visible only when at least one design member
                // is not post-tensioned; a null or empty list, or one with only post-tensioned
                // members, collapses it.
                if (DesignMembers == null || !DesignMembers.Any(b => b.MemberType != GALVENO.Services.Prestress.PretensionedMemberType.Posttensioned))
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Raises the visibility change first and then the two enable flags. TendonCommand is
        /// re-queried last so its availability follows the new flags.
        /// </summary>
        internal void NotifyDesignMemberPretenVisibility()
        {
            OnPropertyChanged("DesignMemberPretenVisibility");

            // post only now to enable/disable specific functions
            OnPropertyChanged("IsPretenEnabled");
            OnPropertyChanged("IsPosttenEnabled");

            TendonCommand.RaiseCanExecuteChanged();
        }

        public bool IsPretenEnabled
        {
            get
            {
                // Both enable flags delegate to IsPresionedAction, with true for pretensioning and
                // false for post-tensioning.
                return IsPresionedAction(true);
            }
        }

        public bool IsPosttenEnabled
        {
            get
            {
                return IsPresionedAction(false);
            }
        }

        #endregion

        #region Reorder Combinations warning
        private Brush reorderCombiButtonBackground;
        public Brush ReorderCombiButtonBackground
        {
            get
            {
                return reorderCombiButtonBackground;
            }
            internal set
            {
                // Notifies only when a different brush reference is assigned; assigning the same
                // brush again raises nothing.
                if (reorderCombiButtonBackground != value)
                {
                    reorderCombiButtonBackground = value;
                    OnPropertyChanged(nameof(ReorderCombiButtonBackground));
                }
            }
        }

        private Brush reorderCombiButtonBorder;
        public Brush ReorderCombiButtonBorder
        {
            get
            {
                return reorderCombiButtonBorder;
            }
            internal set
            {
                // Same rule as the background brush: change notification only on a new reference.
                if (reorderCombiButtonBorder != value)
                {
                    reorderCombiButtonBorder = value;
                    OnPropertyChanged(nameof(ReorderCombiButtonBorder));
                }
            }
        }
        #endregion


        #region Ribbon items


        #region Beam Definition
        /// <summary>
        /// Gets the popup beam commend.
        /// </summary>
        public DelegateCommand<object> BeamCommand { get; set; }

        /// <summary>
        /// Gets the popup stage commnad.
        /// </summary>
        public DelegateCommand<object> ConstrStageCommand { get; set; }

        /// <summary>
        /// Gets the change selected beam command.
        /// </summary>
        public DelegateCommand<Object> ChangeSelectedBeamCommand { get; set; }

        private void BeamDefinitionConstructor()
        {
            // Each command pairs an action with a can-execute check that takes the same string
            // parameter.
            this.BeamCommand = new DelegateCommand<object>(this.BeamAction, this.CanBeamAction);
            this.ConstrStageCommand = new DelegateCommand<object>(this.ConstrStagesAction, this.CanConstrStagesAction);
            this.ChangeSelectedBeamCommand = new DelegateCommand<object>(this.ChangeSelectedBeam, this.CanChangeSelectedBeam);
            // Both reorder button brushes start transparent. Because the setters compare
            // references, a later assignment of Transparent raises no change.
            ReorderCombiButtonBackground = ReorderCombiButtonBorder = Brushes.Transparent;
        }

        void ActualCssPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the cross-section position triggers work. The main view is redone
            // with false as its argument, and the section view is redrawn only while the view mode
            // is Prestress.
            if (e.PropertyName.Equals("CssPosition"))
            {
                DoActionMainView(new object[] { false });
                if (GetViewSetting().ViewMode == GALVENO.PresenterSetup.Settings.ViewMode.Prestress)
                    ViewCssInSection(false);
            }
        }

        /// <summary>
        /// Raises the visibility change twice: once with the override forced to Visible, then again
        /// after clearing it. Bindings therefore first see Visible and then the value derived from
        /// the members.
        /// </summary>
        private void SettingStartVisibilityGrid()
        {
            tmpVisibilityGridSetter = 1;
            OnPropertyChanged("DesignMemberPretenVisibility");
            tmpVisibilityGridSetter = 0;
            OnPropertyChanged("DesignMemberPretenVisibility");
        }

        #region commands actions
        private void BeamAction(Object obj)
        {
            // The command parameter is matched by its string form against "Create", "Copy" and
            // "Delete"; any other string does nothing.
            string command = obj.ToString();
            if (command.Equals("Create"))
            {
                AddDesignMember();
                return;
            }
            if (command.Equals("Copy"))
            {
                // Copy passes the selected design member as the prototype. With a prototype,
                // AddDesignMember skips filling construction stages and does not set the report
                // document settings or the member type.
                AddDesignMember(ActualDesignMember);
                return;
            }
            if (command.Equals("Delete"))
            {
                if (DesignMembers != null && DesignMembers.ActualDesignMember != null)
                {
                    // Deletion goes ahead only after the user confirms with Yes in the message
                    // box.
                    if (MessageBox.Show(Properties.Resources.DeleteBeamQuestion, Properties.Resources.DeleteBeam, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        DeleteDesignMember(DesignMembers.ActualDesignMember);
                }
            }
        }

        internal bool IsDemoRFEM()
        {
            object val;
            // Returns true only when both entries exist in DE.Instance.Data, are non-null and
            // equal the given values, cast to byte and uint respectively. A missing entry on
            // either key gives false.
            return DE.Instance.Data.TryGetValue(866, out val) && val != null && (byte)val == (byte)1 &&
            DE.Instance.Data.TryGetValue(1006, out val) && val != null && (uint)val == (uint)1000;
        }

        private bool CanBeamAction(Object obj)
        {
            // The flag is read once per query and shared by the Create and Copy checks below.
            bool isDemoRFEM = IsDemoRFEM();
            string command = obj.ToString();
            if (command.Equals("Create"))
            {
                // Create is always allowed except when the flag is set and at least one design
                // member already exists.
                if (isDemoRFEM && DesignMembers != null && DesignMembers.Any())
                    return false;
                else
                    return true;
            }
               
            if (command.Equals("Copy"))
            {
                // Copy needs a selected member and the flag to be false; Delete needs only a
                // selected member; any other parameter string returns false.
                if (DesignMembers != null && DesignMembers.ActualDesignMember != null && isDemoRFEM == false)
                    return true;
            }
            else if (command.Equals("Delete"))
            {
                if (DesignMembers != null && DesignMembers.ActualDesignMember != null)
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Action for changing selected design member.
        /// </summary>
        /// <param name="obj"></param>
        private void ChangeSelectedBeam(Object obj)
        {
            string command = obj.ToString();
            if (this.DesignMembers == null)
                return;
            // An index of -1 means no member is selected.
            int index = this.DesignMembers.IndexOf(DesignMembers.ActualDesignMember);
            int counter = DesignMembers.Count;


            if (command == "NextBeam")
            {
                if (counter <= 0)
                    return;

                // With nothing selected, NextBeam picks the first member. The following check then
                // computes index + 1 = 0 and picks the same member again.
                if (index == -1)
                {
                    this.DesignMembers.ActualDesignMember = this.DesignMembers[0];
                }

                // There is no wrap-around: with three members and the last one (index 2) selected,
                // 2 < 2 fails and the selection stays.
                if (index < counter - 1)
                    this.DesignMembers.ActualDesignMember = this.DesignMembers[index + 1];
            }
            else if (command == "PreviousBeam")
            {
                if (counter <= 0)
                    return;

                // With nothing selected, PreviousBeam picks the last member. At index 0 the
                // selection stays, because 0 > 0 fails.
                if (index == -1)
                {
                    this.DesignMembers.ActualDesignMember = this.DesignMembers[counter - 1];
                }

                if (index > 0)
                    this.DesignMembers.ActualDesignMember = this.DesignMembers[index - 1];
            }
        }


        private bool CanChangeSelectedBeam(Object obj)
        {
            return true;
        }
        #endregion


        private bool NotifyPropertyChangedBeamDefinition(string info)
        {
            // Returns true whenever the property is ActualDesignMember, even when nothing is sent
            // to the modeler. Every other property name returns false.
            if (info.Equals("ActualDesignMember"))
            {
                if (ActualDesignMember != null && this.Project.Modeler != null)
                {
                    // The modeler selection is made from the ids of all members that belong to the
                    // design member.
                    var selectRange = ActualDesignMember.Members.Select(member => member.Id).ToList();
                    this.Project.Modeler.SelectObject(GALVENO.Prestress.TendonDesignerProject.ModelerObjectType.ModelerCheckMember, selectRange);
                }
                
                return true;
            }

            else
                return false;
        }


        /// <summary>
        /// Deletes the design member.
        /// </summary>
        /// <param name="designMember">The design member.</param>
        private void DeleteDesignMember(DesignMemberViewModel designMember)
        {
            // A null view model or one with no design member is ignored, before the cursor is
            // changed.
            if (designMember == null || designMember.DesignMember == null)
                return;

            // The current override cursor is saved and a wait cursor is shown; the saved cursor is
            // restored at the end of the method.
            Cursor actualCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // Target for the selection after removal. Example: Index 3 gives 2; if only two
            // members are left, it is clamped to 1 below.
            int indexBeforeRemove = designMember.Index - 1;

            DesignMembers.ActualDesignMember.ActualCss.PropertyChanged -= new PropertyChangedEventHandler(ActualCssPropertyChanged);

            // Loops over a snapshot list, so the loop does not enumerate a collection that
            // RemoveTendon may change.
            foreach (var tendon1 in designMember.PrestressedAttribute.Tendons.ToList())
            {
                TendonOperation.RemoveTendon(tendon1, this.Project, designMember.DesignMember);
            }

            // The compound check member that contains this design member is looked up in the
            // structural model; it may be missing.
            GALVENO.StructModel.Structure.ICheckMember checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, designMember.DesignMember);
            if (checkMember != null)
            {
                (checkMember as GALVENO.StructModel.Structure.ICompoundCheckMember1D).RemoveMember(designMember.DesignMember);
                // If the check member has no members left, its check positions are removed and it
                // is deleted after its deletion is notified; otherwise only a change is notified.
                if ((checkMember as GALVENO.StructModel.Structure.ICompoundCheckMember1D).MemberCount == 0)
                {
                    // remove position because it stil exists position of removed member
                    CheckPositionOperation.RemoveAllPosition(this.Project, designMember.DesignMember);
                    var containerCheckMembers = this.Project.ContainerStorage.GetContainer<StructModel.Structure.ICheckMember>();
                    this.Project.StructuralModel.ModelChanges.NotifyItemDelete(checkMember);
                    containerCheckMembers.Remove(checkMember);
                }
                else
                {
                    this.Project.StructuralModel.ModelChanges.NotifyItemChange(checkMember);
                }
            }

            // The 3D scene is updated only when the main region currently holds a View3D view.
            System.Object obj = regionManager.Regions["MainRegion"].GetView("View3D");
            if (obj != null)
            {
                SceneControl3D control3d = obj as SceneControl3D;
                RemoveDesignMemberFromScene(control3d.ViewPort, designMember.DesignMember);
            }
            // Members are detached from the view model before the design member is removed from
            // the container and the storage is committed.
            designMember.RemoveAllMembers();

            var containerDM = this.Project.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>();
            // The stressing bed is read before deletion so it can be checked against the members
            // that remain.
            var stressingBed = designMember.PrestressedAttribute.StressingBed;

            this.Project.StructuralModel.ModelChanges.NotifyItemDelete(designMember.DesignMember);
            containerDM.Remove(designMember.DesignMember.Id);
            this.Project.ContainerStorage.Commit();
            containerDM.Refresh();
            this.DesignMembers.RemoveDesignMember(designMember);

            bool freeStressingBed = false;
            // Scans the remaining design members. The flag is set as soon as one of them still
            // uses the same stressing bed.
            foreach (var dm in containerDM.GetElements().Values)
            {
                var ppa = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, dm, false);
                if (ppa != null && ppa.StressingBed == stressingBed)
                {
                    freeStressingBed = true;
                    break;
                }
            }

            // The stressing bed is removed from its container only when no remaining design member
            // uses it.
            if (!freeStressingBed)
            {
                var containerBeds = this.Project.ContainerStorage.GetContainer<StructModel.Libraries.Prestress.IStressingBed>();
                containerBeds.Remove(stressingBed);
                containerBeds.Refresh();
            }

            if (indexBeforeRemove >= DesignMembers.Count)
                indexBeforeRemove = DesignMembers.Count - 1;

            // Selects the clamped neighbour by id. An empty list gives -1, which is passed on as
            // the selection.
            if (indexBeforeRemove > -1)
                DesignMembers.SelectDesignMember(DesignMembers[indexBeforeRemove].DesignMember.Id);
            else DesignMembers.SelectDesignMember(-1);

            // Availability of the tendon, slice, RCS, deflection and stress commands depends on
            // the member list, so all of them are re-queried.
            TendonCommand.RaiseCanExecuteChanged();
            SliceCommand.RaiseCanExecuteChanged();
            RcsCommand.RaiseCanExecuteChanged();
            DeflectionCommand.RaiseCanExecuteChanged();
            StressCommand.RaiseCanExecuteChanged();

            System.Windows.Input.Mouse.OverrideCursor = actualCursor;
        }

        /// <summary>
        /// Adds the design member.
        /// </summary>
        /// <param name="prototype">The prototype.</param>
        private void AddDesignMember(CI.Common.CheckMember.IDesignMember prototype = null)
        {
            Cursor actualCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            bool isNewVisibilityDesignMemberListDefined = false;

            // The list is null only before the first member exists. In that case the member
            // bindings are built once the first member has been added.
            if (this.Project.ListDesignMember == null)
                isNewVisibilityDesignMemberListDefined = true;

            var designMember = this.Project.StructuralModel.CheckStructMemberFactory.CreateDesignMember();
            designMember.Name = Properties.Resources.DesignMemberName;
            var prestressedAttribute = this.Project.StructuralModel.CheckStructMemberFactory.CreatePrestressedAttribute();
            prestressedAttribute.Description = Properties.Resources.Description;

            // Setup below runs only for a positive id. Example: id 4 turns the name into the
            // resource name followed by " 4", and the description gets the same suffix.
            if (designMember.Id > 0)
            {
                string suffix = " ";
                suffix += designMember.Id.ToString();
                designMember.Name += suffix;
                prestressedAttribute.Description += suffix;

                designMember.Members.Clear();

                prestressedAttribute.Tendons.Clear();
                // The result list for the new member is cleared along with its members and
                // tendons, so it starts empty.
                this.Project.DesignMembersResult[designMember].Clear();

                // Without a prototype, the attribute gets one design member stage for each
                // construction stage in the container, the project's document settings and the
                // preferred member type.
                if (prototype == null)
                {
                    // creates all construction stages and adds them in prestressed design member
                    var conStagesContainer = this.Project.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();
                    prestressedAttribute.ConstructionStages.Clear();
                    foreach (var stage in conStagesContainer.GetElements().Values)
                        prestressedAttribute.ConstructionStages.Add(this.Project.StructuralModel.CheckStructMemberFactory.CreateDesignMemberConstructionStage(stage));
                    prestressedAttribute.ReportSetting.DocumentSettings = this.Project.DesingMemberDocumentSetting;
                    prestressedAttribute.MemberType = this.Project.PreferedPretensionedMemberType;
                }
            }

            this.Project.StructuralModel.ModelChanges.NotifyItemAdd(designMember);

            // Each new design member is wrapped in its own compound check member, which takes the
            // same name and is registered with the model changes.
            var beam = this.Project.StructuralModel.CheckStructMemberFactory.CreateCompoundCheckMember1D(new CI.Common.CheckMember.Validator.SameDesignMember1DValidator(true, true)) as GALVENO.StructModel.Structure.ICompoundCheckMember1D;
            beam.Name = designMember.Name;
            beam.AddMember(designMember, this.Project.ContainerStorage);
            this.Project.StructuralModel.ModelChanges.NotifyItemAdd(beam);

            if (isNewVisibilityDesignMemberListDefined) SetDesignMembersBinding();

            // The new view model is created with index -1.
            int index = -1;

            var newDesignMemberViewModel = new DesignMemberViewModel(this.Project.StructuralModel, container, designMember, this.Project.Modeler, this.MainWindow, index);
            // The cross-section handler is attached, so position changes on the new member refresh
            // the main view.
            newDesignMemberViewModel.ActualCss.PropertyChanged += new PropertyChangedEventHandler(ActualCssPropertyChanged);
            DesignMembers.AddNewDesignMember(newDesignMemberViewModel);

            this.Project.ListDesignMember.Refresh();
            // The container is committed before the new id is selected, so the selection runs
            // against the stored member.
            this.Project.ContainerStorage.Commit();

            DesignMembers.SelectDesignMember(designMember.Id);

            System.Object obj = regionManager.Regions["MainRegion"].GetView("View3D");
            if (obj != null)
            {
                SceneControl3D control3d = obj as SceneControl3D;
                AddDesignMemberIntoScene(control3d.ViewPort, designMember);
                // The new member is added to the 3D scene and coloured with the design member
                // palette entry; the ARGB value is passed along with that entry.
                SetBeamColor(PresenterSetup.Settings.ViewMode.Default, designMember, GetMemberColor(GALVENO.Services.Setup.PaletteSettingItem.DesignMember, Color.FromArgb(255, 255, 255, 0)));
            }

            TendonCommand.RaiseCanExecuteChanged();
            SliceCommand.RaiseCanExecuteChanged();
            RcsCommand.RaiseCanExecuteChanged();
            DeflectionCommand.RaiseCanExecuteChanged();
            StressCommand.RaiseCanExecuteChanged();
            System.Windows.Input.Mouse.OverrideCursor = actualCursor;
        }

        /// <summary>
        /// Set binding on the DesignMember
        /// </summary>
        private void SetDesignMembersBinding()
        {
            // Any previous list is unsubscribed from selection changes and disposed before a new
            // one is built, so the old list no longer calls back into this view model.
            if (DesignMembers != null)
            {
                DesignMembers.SelectionChanged -= DesignMembersOnSelectedSectionChanged;
                DesignMembers.Dispose();
                DesignMembers = null;
            }

            if (this.Project.ListDesignMember != null)
            {
                // Builds the member list view model from the project's list; with no list,
                // DesignMembers stays null.
                DesignMembers = DesignMembersViewModel.CreateInstance(this.Project.StructuralModel, container, this.Project.ListDesignMember, this.Project.Modeler, this.MainWindow, this);

                DesignMembers.SelectionChanged += DesignMembersOnSelectedSectionChanged;
                DesignMembers.DesignMemberPropertyChanged += DesignMembersOnPropertyChanged;

                // Every member already in the list gets the cross-section handler, matching what
                // AddDesignMember does for new members.
                foreach (var dmvm in this.DesignMembers)
                    dmvm.ActualCss.PropertyChanged += new PropertyChangedEventHandler(ActualCssPropertyChanged);
            }
        }

        private void DesignMembersOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void DesignMembersOnSelectedSectionChanged(object sender, DesignMemberViewModel oldValue, DesignMemberViewModel newValue)
        {
            Action<object[]> actionBackup = actionMainView;
            actionMainView = null;  // this protection is applied because after SetTendonsBinding tendons.ActualTendon is null and main view is set to empty.

            // Clears the new member's check positions before rebinding, so the binding below
            // starts without them.
            if (newValue != null)
                newValue.CheckPositions = null;

            SetTendonsBinding(oldValue, newValue);
            SetCheckPositionsBinding(oldValue, newValue, false);

            System.Object obj = regionManager.Regions["MainRegion"].GetView("View3D");
            if (obj != null)
            {
                SceneControl3D control3d = obj as SceneControl3D;
                var setup = GetViewSetting();

                if (oldValue != null)
                {
                    // The previously selected member goes back to the project item palette colour;
                    // the current one gets the design member colour, and the viewport is then
                    // invalidated.
                    SetBeamColor(PresenterSetup.Settings.ViewMode.Default, oldValue.DesignMember, GetMemberColor(GALVENO.Services.Setup.PaletteSettingItem.ProjectItem, Color.FromArgb(255, 0, 255, 0)));
                }
                SetBeamColor(PresenterSetup.Settings.ViewMode.Default, ActualDesignMember, GetMemberColor(GALVENO.Services.Setup.PaletteSettingItem.DesignMember, Color.FromArgb(255, 255, 255, 0)));
                control3d.ViewPort.Invalidate();
            }
            if (newValue != null)
                newValue.ActualCss.NotifyAllProperties();

            actionMainView = actionBackup;
            // The RCS project is reset only after the main view action has been restored.
            this.ResetRcsProject();

            bool skipMainView = false;
            // If the main view is showing load balancing and the new member does not allow it, a
            // reset control event is published instead of redrawing the main view.
            if (actionMainView == DoLoadBalancing && !this.IsEnableLoadBalancing())
            {
                NavigatorSetting setting = new NavigatorSetting(2, 0, 0);
                eventAggregator.GetEvent<Common.ResetControlEvent>().Publish(setting);
                skipMainView = true;
            }

            if (!skipMainView)
                DoActionMainView(null);

            // The navigation, beam, tendon, slice, RCS and stress commands are re-queried, and the
            // preten visibility and enable flags are raised again for the new selection.
            SwitchMainViewCommand.RaiseCanExecuteChanged();
            BeamCommand.RaiseCanExecuteChanged();
            TendonCommand.RaiseCanExecuteChanged();
            SliceCommand.RaiseCanExecuteChanged();
            RcsCommand.RaiseCanExecuteChanged();
            NotifyDesignMemberPretenVisibility();
            StressCommand.RaiseCanExecuteChanged();
            // Ends by sending the new selection to the modeler; a null member sends an empty id
            // list.
            SelectDesignMemberInModeler(ActualDesignMember);
        }

        /// <summary>
        /// Selects the design member in modeler via service
        /// </summary>
        /// <param name="designMember"></param>
        private void SelectDesignMemberInModeler(CI.Common.CheckMember.IDesignMember designMember)
        {
            // Starts as an empty list, so a null member or one without members still sends a list
            // to the modeler.
            IList<int> selectRange = new List<int>();
            if (designMember != null && designMember.Members != null)
            {
                selectRange = designMember.Members.Select(member => member.Id).ToList();
            }
            
            // Nothing is sent when the project has no modeler.
            if (this.Project.Modeler != null)
            {
                this.Project.Modeler.SelectObject(GALVENO.Prestress.TendonDesignerProject.ModelerObjectType.ModelerCheckMember, selectRange);
            }
        }


        #endregion        
    }
}
