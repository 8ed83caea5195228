/*
 * View model for the loads task of the DRD editor. It manages load cases, combinations, point,
 * line and surface load impulses and internal forces, and turns ribbon and dialog actions into
 * calls on the owner's data provider. The selected tab sets which list is synchronised and which
 * item is passed as the active part of the embedded scene. For each calc case it remembers the
 * last chosen impulse in four dictionaries: LoadImpulses_OnChangedActualItem writes them and
 * SceneProvider reads them. InitializeVM subscribes the list handlers and CleanVM or OnDispose
 * removes them. It also hands out nonconformity issues and fetches resultant and equilibrium
 * forces lazily from the core service.
 */
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using GALVENO.Services.NonConformity;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Child controller of DRDEditorVM with LoadsSetupDataWr as its persisted setup. Almost all
    /// data access goes through the owner's DataProvider; this class holds only selection state,
    /// caches and the command dispatch.
    /// </summary>
    public class TaskLoadsVM : VMControllerChild<DRDEditorVM, LoadsSetupDataWr, IDRDEditorDAL>
    {
        /// <summary>
        /// Backing field of SelectedTabIndex. Enter writes this field directly, so it can reset the
        /// tab without the scene and notification work the setter does.
        /// </summary>
        private int selectedTabIndex;
        /// <summary>
        /// Maps a calc case id to the id of the point load impulse last selected in that case.
        /// SceneProvider reads it for tab 2.
        /// </summary>
        private Dictionary<int, int> actualPointImpulsInCalcCase;
        /// <summary>
        /// Same map for line load impulses, read by SceneProvider for tab 3.
        /// </summary>
        private Dictionary<int, int> actualLineImpulsInCalcCase;
        /// <summary>
        /// Same map for surface load impulses, read by SceneProvider for tab 4.
        /// </summary>
        private Dictionary<int, int> actualSurfaceImpulsInCalcCase;
        /// <summary>
        /// Map filled for every selected impulse whatever its kind, read by SceneProvider for tab
        /// 5.
        /// </summary>
        private Dictionary<int, int> actualLoadImpulsInCalcCase;
        
        /// <summary>
        /// Static map from an action argument to text that OnAction's default branch parses as a
        /// Guid. It is filled once, by the static constructor.
        /// </summary>
        private static Dictionary<string, string> commandNameVsId;
        
        /// <summary>
        /// Runs before the first instance exists, so OnAction can always rely on commandNameVsId
        /// being non-null.
        /// </summary>
        static TaskLoadsVM()
        {
            InitializeCommandMaps();
        }

        /// <summary>
        /// Both lists wrap collections that the data provider owns. Their change handlers are
        /// attached later, in InitializeVM, not here.
        /// </summary>
        public TaskLoadsVM(DRDEditorVM owner) : base(owner)
        {
            Forces = new DiViewModelList<InternalForcesDataVM>(UrService, myOwner.DataProvider.InternalForces, null);
            LoadImpulses = new DiViewModelList<LoadImpulseDataVM>(UrService, myOwner.DataProvider.LoadImpulses, null);
            actualPointImpulsInCalcCase = new Dictionary<int, int>();
            actualLineImpulsInCalcCase = new Dictionary<int, int>();
            actualSurfaceImpulsInCalcCase = new Dictionary<int, int>();
            actualLoadImpulsInCalcCase = new Dictionary<int, int>();
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string Explanation
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Get/set selected tab in Task View
        /// </summary>
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            // Stores the index first, then points LoadImpulses.ActualId at the actual item of the
            // current analysis's list for that tab. For example, value 3 copies
            // LineLoads.ActualId. Tab 0 and any index above 5 skip this step. After that it raises
            // the panel notifications, saves the index in Setup and rebuilds the scene.
            set
            {
                selectedTabIndex = value;

                switch (value)
                {
                    // Tab 1 does not sync a list. It only drops the cached resultant and
                    // equilibrium data so they are fetched again.
                    case 1:
                        RaiseLoadResultant();
                        break;
                    case 2:
                        // Tabs 2 to 5 read DataProvider.CurrentAnalysis without a null check, so
                        // they expect a current analysis to exist.
                        LoadImpulses.ActualId = DataProvider.CurrentAnalysis.PointLoads.ActualId;
                        break;
                    case 3:
                        LoadImpulses.ActualId = DataProvider.CurrentAnalysis.LineLoads.ActualId;
                        break;
                    case 4:
                        LoadImpulses.ActualId = DataProvider.CurrentAnalysis.SurfaceLoads.ActualId;
                        break;
                    case 5:
                        LoadImpulses.ActualId = DataProvider.CurrentAnalysis.LoadImpulses.ActualId;
                        break;
                }

                NotifyPropertyChanged(Commands.DR1100_D1100_ResultsContent);
                NotifyPropertyChanged(Commands.DR1300_D1300_MemberProblems);
                NotifyPropertyChanged(Commands.DR1400_D1400_NCLATable);
                NotifyPropertyChanged(Commands.DR1500_D1500_InternalForcesTable);
                NotifyPropertyChanged(Commands.DR1600_D1600_SectionCheckProblem);
                NotifyPropertyChanged(Commands.DR1610_D1610_LegendView);
                NotifyPropertyChanged(Commands.DR1501_D1501_LoadsPanel);
                NotifyPropertyChanged(Commands.DR1531_D1531_DisplayOptions);

                // Saves the tab in the setup wrapper. CreateSetup starts this at -1, meaning no
                // tab has been chosen yet.
                Setup.ColumIndex = selectedTabIndex;

                // We need to change the scene content
                myOwner.RegenerateScene();
                myOwner.RefreshDetail();
            }
        }

        /// <summary>
        /// Raises only the section check and legend notifications. Enter calls it last, after the
        /// lists have been reloaded.
        /// </summary>
        public void RaiseDetailViewRegenerate()
        {
            NotifyPropertyChanged(Commands.DR1600_D1600_SectionCheckProblem);
            NotifyPropertyChanged(Commands.DR1610_D1610_LegendView);
        }

        #region Settings -----------------------------------

        /// <summary>
        /// Get/set actual loadcase as source of data for Loads/Forces tables
        /// </summary>
        public CalcCaseDataVM ActualCalcCase
        {
            get { return DataProvider.CurrentAnalysis; }
            // Sets the provider's current analysis first, then refreshes the ribbon so the enabled
            // flags below, which all read ActualCalcCase, are checked again.
            set
            {
                DataProvider.SetCurrentAnalysis(value);
                RefreshTaskVMRibbon();
            }
        }

        /// <summary>
        /// Load cases of type Standard
        /// </summary>
        public IEnumerable<CalcCaseDataVM> AvailableCasesForLoads
        {
            // Keeps only cases created by the load case command, so combinations never appear in
            // this list.
            get { return (DataProvider.LoadCases.Where(l => l.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLoadCaseCommandGuid)); }
        }

        /// <summary>
        /// Get/set analysis types
        /// </summary>
        public DiViewModelList<CalcCaseDataVM> Loads
        {
            // Returns the owner's list itself, so any change made through this property is seen by
            // every other task of the owner.
            get { return myOwner.LoadCases; }
        }

        /// <summary>
        /// Get/set list of all predefined internal forces table
        /// </summary>
        public DiViewModelList<InternalForcesDataVM> Forces { get; private set; }

        /// <summary>
        /// Get/set list of all predefined load base impulse
        /// </summary>
        public DiViewModelList<LoadImpulseDataVM> LoadImpulses { get; private set; }

        public DiViewModelList<ReactionResDataVM> LoadResultantList
        {
            // Each read builds a new list and starts a new core request for the current reference
            // point. It needs RefPointSource to have been built first, because CurrentRefPoint
            // reads the cached list.
            get { return GetLoadResultant(null); }
        }

        #endregion Settings --------------------------------

        protected override LoadsSetupDataWr CreateSetup(Unity.IUnityContainer unityContainer, IUrService urService)
        {
            // ColumIndex starts at -1 so no tab counts as chosen until the SelectedTabIndex setter
            // runs.
            LoadsSetupDataWr loadsSetupWr = new LoadsSetupDataWr();
            loadsSetupWr.ColumIndex = -1;
            // Registers the wrapper with the undo/redo service before the change handler is
            // attached.
            urService.RegisterWrapper(loadsSetupWr);
            // OnDispose removes this handler. CleanVM does not.
            loadsSetupWr.OnChanged += Setup_OnChanged;

            return loadsSetupWr;
        }

        private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            // Reacts only to a change of the loads setup property. Every other setup property
            // change leaves the scene as it is.
            if (propName == Commands.DR1000_D1000_LoadsSetup)
            {
                myOwner.RegenerateScene();
            }
        }

        private void Forces_OnChangedActualItem(InternalForcesDataVM arg1, InternalForcesDataVM arg2)
        {
            // Copies the selected force id to the drawing setup so the scene can highlight it. No
            // selection gives 0.
            myOwner.DrawingSetup.ActualInternalForceId = arg2 == null ? 0 : arg2.Id;
        }

        private void LoadImpulses_OnChangedActualItem(LoadImpulseDataVM arg1, LoadImpulseDataVM arg2)
        {
            // Sets the drawing's active impulse before the per-case bookkeeping. A null selection
            // sets 0 and leaves the maps unchanged.
            myOwner.DrawingSetup.ActualLoadImpulseId = arg2 == null ? 0 : arg2.Id;

            // remember the actual impulse for the actual load case
            int caseID = myOwner.DrawingSetup.ActualCalcCaseId;
            // A case id of 0 or less is not recorded. Clearing the selection does not remove an
            // earlier entry, so SceneProvider still finds the last real choice.
            if (caseID > 0 && arg2 != null)
            {
                // Only the kind-specific map matching the impulse's command guid is updated. For
                // example, case 7 with line impulse 42 gives line map[7] = 42.
                if (arg2.Wrapper.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid)
                {
                    SetActualImpulseInCalcCase(actualPointImpulsInCalcCase, caseID, arg2.Id); 
                }
                else if (arg2.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid)
                {
                    SetActualImpulseInCalcCase(actualLineImpulsInCalcCase, caseID, arg2.Id);
                }
                else if (arg2.Wrapper.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
                {
                    SetActualImpulseInCalcCase(actualSurfaceImpulsInCalcCase, caseID, arg2.Id);
                }

                // The general map is updated for every kind. In the example above it also gets
                // map[7] = 42, which tab 5 uses.
                SetActualImpulseInCalcCase(actualLoadImpulsInCalcCase, caseID, arg2.Id);
            }
        }

        /// <summary>
        /// Replaces any entry for the case. The earlier Remove keeps Dictionary.Add from throwing
        /// ArgumentException on a duplicate key.
        /// </summary>
        private void SetActualImpulseInCalcCase(Dictionary<int, int> actualImpulsInCalcCase, int calcCaseId, int impulseId)
        {
            if (actualImpulsInCalcCase.Any(c => c.Key == calcCaseId))
            {
                var res = actualImpulsInCalcCase.Remove(calcCaseId);
            }

            actualImpulsInCalcCase.Add(calcCaseId, impulseId);
        }

        /// <summary>
        /// Raises the panel notifications, clears the reference point cache and reloads both lists.
        /// For each list it then calls the handler once for the current actual item, and only after
        /// that attaches the handler. Each call attaches the handlers again, so calls must
        /// alternate with CleanVM.
        /// </summary>
        public override void InitializeVM(bool bStart)
        {
            NotifyPropertyChanged(Commands.DR1010_D1010_CheckEquilibrium);
            NotifyPropertyChanged(Commands.DR1511_D1511_FFPanel);
            NotifyPropertyChanged(Commands.DR1200_D1200_DrdResults);
            NotifyPropertyChanged(Commands.DR1521_D1521_DesignCode);
            // A null cache makes the next RefPointSource read rebuild the list from the drawing's
            // current point supports.
            refPointSource = null;
            NotifyPropertyChanged(Commands.DR1570_D1570_RefPointSource);
            NotifyPropertyChanged(Commands.DR1571_D1571_CurrentRefPoint);

            if (DataProvider != null && DataProvider.CurrentAnalysis != null)
            {
                DataProvider.CurrentAnalysis.Refresh();
            }

            // SetList(null) reloads the list from its source collection. The manual handler call
            // after it makes the drawing setup match the reloaded selection even though no change
            // event has fired yet.
            Forces.SetList(null);
            if (Forces.Actual != null)
            {
                Forces_OnChangedActualItem(null, Forces.Actual);
            }

            Forces.OnChangedActualItem += Forces_OnChangedActualItem;

            LoadImpulses.SetList(null);
            if (LoadImpulses.Actual != null)
            {
                LoadImpulses_OnChangedActualItem(null, LoadImpulses.Actual);
            }

            LoadImpulses.OnChangedActualItem += LoadImpulses_OnChangedActualItem;
        }

        /// <summary>
        /// Handlers are removed before Clear, so a change of the actual item during clearing no
        /// longer reaches the drawing setup.
        /// </summary>
        public override void CleanVM()
        {
            Forces.OnChangedActualItem -= Forces_OnChangedActualItem;
            Forces.Clear();
            LoadImpulses.OnChangedActualItem -= LoadImpulses_OnChangedActualItem;
            LoadImpulses.Clear();
        }

        /// <summary>
        /// Visibility of advanced view/command button
        /// </summary>
        public Visibility ShowExtendedView
        {
            get
            {
                // The extended view is shown only while the check-equilibrium setting is on.
                if (!myOwner.DataProvider.Settings.CheckEquilibrium)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visibility of load cases tables
        /// </summary>
        public Visibility ShowAnalysisStressStrainView
        {
            get
            {
                // Always collapsed, whatever the data.
                return Visibility.Collapsed;
            }
        }

        public bool IsLoadImpulsesEnabled
        {
            // True only when the actual case was made by the load case command, so combinations
            // are excluded, and its input type is Standard. With no actual case the
            // null-conditional comparison gives false.
            get => ActualCalcCase?.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLoadCaseCommandGuid &&
                   ActualCalcCase.Wrapper.LoadInputType == LoadInputType.Standard;
        }

        public bool IsInternalForcesEnabled
        {
            // False for combinations and when there is no actual case.
            get => ActualCalcCase?.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLoadCaseCommandGuid;
        }

        public bool CalcCaseTypeStandard
        {
            // False when there is no actual case, because null is not equal to Standard.
            get => ActualCalcCase?.Wrapper.LoadInputType == LoadInputType.Standard;
        }

        /// <summary>
        /// Internal forces could be entered in Relative or absolute position mode, when drd model is of type Connection
        /// </summary>
        public bool AbsPositionInternalForcesReadOnly
        {
            // The chain gives null when there is no case, no force list or no actual force, and
            // null is not equal to Connection, so the field is read-only then. It is editable only
            // when the actual force's position type is Connection.
            get => ActualCalcCase?.InternalForces?.Actual?.Wrapper.InternalForcesPosType != InternalForcesPosType.Connection;
        }

        /// <summary>
        /// Rebuild of RefPoint Combobox source and others command to force recheack if they are enabled
        /// </summary>
        internal void RefreshTaskVMRibbon()
        {
            // Notifications come first, then the plugin functions, then the ribbon refresh, so the
            // ribbon's CanAction checks see the new state.
            NotifyPropertyChanged(Commands.DR1580_D1580_ShowInternalForces);
            NotifyPropertyChanged(Commands.DR1522_D1522_CalcCase);
            NotifyPropertyChanged(Commands.DR1590_D1590_LoadImpulsesEnabled);
            NotifyPropertyChanged(Commands.DR1660_ProblemManager);
            myOwner.RefreshPluginFunctions();
            Ribbon.Refresh();
        }

        /// <summary>
        /// Cache behind RefPointSource. Null means it must be rebuilt. InitializeVM and Enter reset
        /// it.
        /// </summary>
        private IList<LoadResultantsRefPointVM> refPointSource;

        /// <summary>
        /// Source and actual RefPoint for resuldant reaction summary (we could compute resultants reaction in selected RefPoint or in all RefPoints)
        /// </summary>
        public IEnumerable<LoadResultantsRefPointVM> RefPointSource
        {
            get
            {
                // The first entry is the all-points choice with id 0. One entry follows for each
                // point support element in the drawing, made from its label and id. The list is
                // stored in the field before the loop, and the loop adds to that same list.
                if (refPointSource == null)
                {
                    List<LoadResultantsRefPointVM> items = new List<LoadResultantsRefPointVM>();
                    items.Add(new LoadResultantsRefPointVM(Commands.DR1571_D1571_RefPointAllColumns, 0));
                    refPointSource = items;
                    var combos = myOwner.Drawing.Elements.Where(g => g.Wrapper.CommandGuid == DRDesignCmdTypes.CreatePointSupportCommandGuid);
                    foreach (GeomVM combo in combos)
                    {
                        refPointSource.Add(new LoadResultantsRefPointVM(combo.Label, combo.Id));
                    }
                }

                return refPointSource;
            }
        }

        /// <summary>
        /// Id of the chosen reference point. Its default of 0 matches the all-points entry.
        /// </summary>
        private int currentRefPoint;

        /// <summary>
        /// Actual refPoint
        /// </summary>
        public LoadResultantsRefPointVM CurrentRefPoint
        {
            get
            {
                // Reads the field, not RefPointSource, so the list must have been built since the
                // last reset. If the stored id is no longer present, for example support 12 was
                // deleted, it falls back to the first entry, the all-points choice.
                return refPointSource.Any(c => c.Id == currentRefPoint) ? refPointSource.FirstOrDefault(c => c.Id == currentRefPoint) : refPointSource.FirstOrDefault();
            }

            set
            {
                // A null value, such as a combo box being cleared, changes nothing.
                if (value != null)
                {
                    currentRefPoint = value.Id;
                    NotifyPropertyChanged(Commands.DR1571_D1571_CurrentRefPoint);
                    // A new reference point makes the cached resultant and equilibrium data stale,
                    // so they are dropped and notified.
                    RaiseLoadResultant();
                }
            }
        }

        /// <summary>
        /// This si called when selected tab is activated
        /// </summary>
        public override void Enter()
        {
            // When no current analysis exists, a load case is created from the core's defaults and
            // the provider is refreshed, so the tab opens with at least one case.
            if (DataProvider != null)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    DataProvider.CurrentAnalysis.Refresh();
                }
                else
                {
                    int newId = AddLoad(null);
                    myOwner.DataProvider.Refresh();
                }
            }

            // The tab is active again, refresh its content
            if (SelectedTabIndex == 1)
            {
                // If tab 1 is restored for a Standard case that has no internal forces, the field
                // is reset to tab 0. This bypasses the setter, so no scene rebuild or notification
                // happens at this step.
                if (ActualCalcCase != null)
                {
                    if (ActualCalcCase.Wrapper.LoadInputType == LoadInputType.Standard)
                    {
                        // AnyInternalForces dereferences ActualCalcCase, which the checks above
                        // have made sure is non-null.
                        if (!AnyInternalForces())
                            selectedTabIndex = 0;
                    }
                }
            }

            // Reloads the load impulse list after the data may have changed while the tab was
            // inactive.
            RefreshInternalForceTables();
            myOwner.SetSelectedObject(null);
            // Clearing the cache lets supports added elsewhere show up as reference points.
            refPointSource = null;
            NotifyPropertyChanged(Commands.DR1570_D1570_RefPointSource);
            NotifyPropertyChanged(Commands.DR1571_D1571_CurrentRefPoint);
            RaiseDetailViewRegenerate();
        }

        public bool CheckEquilibrium
        {
            get { return myOwner.DataProvider.Settings.CheckEquilibrium; }
            // The setting change is wrapped in an undo recording: start, assign, commit, stop, so
            // one undo step reverts it. It then refreshes the current analysis, which must exist
            // here.
            set
            {
                myOwner.DataProvider.UndoManager.StartRecording(new UndoInfo(TaskIdent.Loading, Commands.DR1010_D1010_CheckEquilibrium));
                myOwner.DataProvider.Settings.CheckEquilibrium = value;
                myOwner.DataProvider.Settings.Commit();
                myOwner.DataProvider.UndoManager.StopRecording(false, null);
                NotifyPropertyChanged(Commands.DR1511_D1511_FFPanel);
                DataProvider.CurrentAnalysis.Refresh();
            }
        }

        /// <summary>
        /// Get/Set DesignSubocode
        /// </summary>
        public AmericanSubcode DesignSubcode
        {
            get { return myOwner.DataProvider.Settings.AmericanSubcode; }
            // Same undo-recorded pattern as CheckEquilibrium, followed by a notification of the
            // design code property.
            set
            {
                myOwner.DataProvider.UndoManager.StartRecording(new UndoInfo(TaskIdent.Loading, Commands.DR1521_D1521_DesignCode));
                myOwner.DataProvider.Settings.AmericanSubcode = value;
                myOwner.DataProvider.Settings.Commit();
                myOwner.DataProvider.UndoManager.StopRecording(false, null);
                NotifyPropertyChanged(Commands.DR1521_D1521_DesignCode);
            }
        }

        #region DataUpdate

        /// <summary>
        /// Things to rebuild, after anything has been changed somewhere
        /// </summary>
        /// <param name="arg"></param>
        public override void OnDataChanged(DataChangedEventArg arg)
        {
            // Only a non-empty change record for the DRD type triggers a ribbon rebuild. Changes
            // to other types are ignored.
            DataChangedEventArg.Rec rec = arg.GetRecord(TypeIdent.DRD.ToString());
            if (!rec.IsEmpty)
            {
                // just rebuild all ribbons
                Ribbon.Refresh();
            }
        }

        #endregion DataUpdate

        #region Commands -----------------------------------

        /// <summary>
        /// Adding things into ribbon
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="typeRibbon"></param>
        public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
        {
            // Base controls go first, then the view, label, load presentation and gallery groups,
            // all bound to the owner. Help groups go last.
            base.AddRibbonControls(controls, typeRibbon);

            ViewSettingGroup viewSettingGroup = new ViewSettingGroup();
            viewSettingGroup.DataContext = myOwner;
            controls.Add(viewSettingGroup);

            LabelSettingGroup labelSettingGroup = new LabelSettingGroup();
            labelSettingGroup.DataContext = myOwner;
            controls.Add(labelSettingGroup);

            LoadPresentationGroup loadPresentationGroup = new LoadPresentationGroup();
            loadPresentationGroup.DataContext = myOwner;
            controls.Add(loadPresentationGroup);

            // The internal forces presentation group is added only for Member2D and Frame2D
            // models.
            if (myOwner.DrdType == DRDType.Member2D || myOwner.DrdType == DRDType.Frame2D)
            {
                InternalForcesPresentationGroup internalForcesGroup = new InternalForcesPresentationGroup();
                internalForcesGroup.DataContext = myOwner;
                controls.Add(internalForcesGroup);
            }

            GalleryGroup galleryGroup = new GalleryGroup();
            galleryGroup.DataContext = myOwner;
            controls.Add(galleryGroup);

            // Help
            controls.AddRange(RibbonHelpGroups.Create(myOwner.DataProvider.Settings.HelpTopic, this));
        }

        /// <summary>
        /// What is under the client content pane
        /// This is control of pop data table
        /// </summary>
        /// <returns></returns>
        public override Control GetDataControl()
        {
            // The data control is the pop-up data table view.
            return DataView;
        }

        /// <summary>
        /// No detail control for this task
        /// </summary>
        /// <returns></returns>
        public override Control GetDetailControl()
        {
            // Returns null, so this task never supplies a detail control.
            return null;
        }

        /// <summary>
        /// What is under the client content pane
        /// This is control of the content, this is shown first.
        /// </summary>
        /// <returns></returns>
        public override Control GetMainControl()
        {
            // Before drd model is created return standard scene, after the drd model is avaliable show form
            if (!myOwner.DrawingSetup.IsDrdModelAvailable && !myOwner.DrawingSetup.DrdCalcStatus)
            {
                return null;
            }

            return myOwner.Form;
        }

        /// <summary>
        /// Provides the scene for the actual tab, the active part is the actual item of the selected tab
        /// </summary>
        /// <param name="callback"></param>
        public override void SceneProvider(Action<Scene2D> callback)
        {
            // Picks the id of the active part for the scene from the selected tab, stores it in
            // Setup.FFPart and builds the embedded scene around it. For example, on tab 3 with
            // current case 7 and line map {7: 42}, active is 42. Without an entry it is 0. Tab 0
            // always gives 0.
            int active = 0;
            if (SelectedTabIndex == 1)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    // On tab 1 only Standard cases use the drawing's active impulse. Other input
                    // types keep 0.
                    if (DataProvider.CurrentAnalysis.Wrapper.LoadInputType == LoadInputType.Standard)
                        active = myOwner.DrawingSetup.ActualLoadImpulseId;
                }
            }
            else if (SelectedTabIndex == 2)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    if (!actualPointImpulsInCalcCase.TryGetValue(DataProvider.CurrentAnalysis.Id, out active))
                    {
                        // A failed TryGetValue already sets active to 0. The explicit assignment
                        // only makes that visible.
                        active = 0;
                    }
                }
            }
            else if (SelectedTabIndex == 3)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    if (!actualLineImpulsInCalcCase.TryGetValue(DataProvider.CurrentAnalysis.Id, out active))
                    {
                        active = 0;
                    }
                }
            }
            else if (SelectedTabIndex == 4)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    if (!actualSurfaceImpulsInCalcCase.TryGetValue(DataProvider.CurrentAnalysis.Id, out active))
                    {
                        active = 0;
                    }
                }
            }
            else if (SelectedTabIndex == 5)
            {
                if (DataProvider.CurrentAnalysis != null)
                {
                    if (!actualLoadImpulsInCalcCase.TryGetValue(DataProvider.CurrentAnalysis.Id, out active))
                    {
                        // Only tab 5 falls back to the list's current actual item when the case
                        // has no remembered impulse.
                        active = LoadImpulses.Actual == null ? 0 : LoadImpulses.Actual.Id;
                    }
                }
            }

            // Stored in the setup so OnSceneRegenerate later uses the same active part without
            // choosing it again.
            Setup.FFPart = active;
            EmbSceneService.CreateEmbeddedScene(myService, Setup.FFPart, myOwner.DrawingSetup.Model, callback);
        }

        public override void OnSceneRegenerate()
        {
            // Reuses FFPart from the last SceneProvider call and updates the existing scene
            // control rather than building a new one.
            EmbSceneService.UpdateEmbeddedScene(myService, myOwner.Form.scene2DControl, Setup.FFPart, myOwner.DrawingSetup.Model);
        }

        protected override void OnDispose()
        {
            // Removes all three handlers, including the setup handler that CleanVM leaves in
            // place.
            Forces.OnChangedActualItem -= Forces_OnChangedActualItem;
            LoadImpulses.OnChangedActualItem -= LoadImpulses_OnChangedActualItem;
            Setup.OnChanged -= Setup_OnChanged;
        }

        /// <summary>
        /// Prepare key/value dictionary to fill actions with description
        /// </summary>
        private static void InitializeCommandMaps()
        {
            // this map assigns the command guid of the created load to the action name
            commandNameVsId = new Dictionary<string, string>();
            // Each key is an action argument and each value is the text that OnAction's default
            // branch turns into a Guid.
            commandNameVsId.Add(Commands.DR1011_D1011_CreateLoadCase, Commands.DR1012_D1012_CreateLoadCase);
            commandNameVsId.Add(Commands.DR1021_D1021_CreateCombination, Commands.DR1022_D1022_CreateCombination);
            commandNameVsId.Add(Commands.DR1031_D1031_CreatePointLoad, Commands.DR1032_D1032_CreatePointLoad);
        }

        /// <summary>
        /// Execute the action
        /// </summary>
        /// <param name="arg"></param>
        protected override void OnAction(string arg)
        {
            // TryGetValue leaves name null when the argument has no map entry. The default branch
            // uses that null to hand the action to the base class.
            string name;
            commandNameVsId.TryGetValue(arg, out name);
            switch (arg)
            {
                case Commands.DR1070_D1070_resPointsTable:
                    if (SelectedTabIndex == 5)
                    {
                        // The dialog calls back into OnAction with the DR1080 prefix joined to its
                        // chosen parameter. It opens only on tab 5.
                        LoadsCmdSelectDialog dialog = new LoadsCmdSelectDialog(par => OnAction(Commands.DR1080_D1080_refPointsTable + par));
                        dialog.DataContext = this;
                        dialog.ShowDialog();
                    }

                    break;
                case Commands.DR1011_D1011_CreateLoadCase:
                    // Creates a case from the core's defaults, then refreshes the case drop-down
                    // and the internal forces flag.
                    AddLoad(null);
                    NotifyPropertyChanged(Commands.DR1421_D1421_LoadCaseDropDown);
                    NotifyPropertyChanged(Commands.DR1580_D1580_ShowInternalForces);
                    break;
                case Commands.DR1021_D1021_CreateCombination:
                    AddCombination(null);
                    NotifyPropertyChanged(Commands.DR1421_D1421_LoadCaseDropDown);
                    break;
                case Commands.DR1610_D1610_CopyLoads:
                    // Copies the current case using its wrapper as the pattern: a load case
                    // through AddLoad, a combination through AddCombination. Any other guid adds
                    // nothing, but the drop-down is still notified.
                    if (DataProvider.CurrentAnalysis.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLoadCaseCommandGuid)
                    {
                        AddLoad(DataProvider.CurrentAnalysis?.Wrapper);
                    }
                    else if (DataProvider.CurrentAnalysis.Wrapper.CommandGuid == DRDesignCmdTypes.CreateCombinationCommandGuid)
                    {
                        AddCombination(DataProvider.CurrentAnalysis?.Wrapper);
                    }

                    NotifyPropertyChanged(Commands.DR1421_D1421_LoadCaseDropDown);
                    break;
                case Commands.DR1041_D1041_DeleteLoadCase:
                    // Deletes the current case. CanAction allows this only through CanDeleteLoad.
                    DeleteLoad(DataProvider.CurrentAnalysis.Wrapper);
                    NotifyPropertyChanged(Commands.DR1421_D1421_LoadCaseDropDown);
                    break;
                case Commands.DR1030_D1030_DeleteAllLoads:
                    DeleteAllLoads();
                    break;
                case Commands.DR1620_D1620_CopyLoadsToOtherCases:
                    CopyX();
                    break;
                // Both arguments run the same CSV export.
                case Commands.DR1050_D1050_cvsImp:
                case Commands.DR1650_D1650_ExportToCsv:
                    csvExp();
                    break;
                case Commands.DR1160_D1160_ExportToXML:
                case Commands.DR1161_D1161_ImportFromXML:
                    // Passes the actual force as the pattern, or null when none is selected.
                    AddInternalForce(Forces.Actual?.Wrapper);
                    break;
                case Commands.DR1031_D1031_CreatePointLoad:
                    AddPointLoadImpulse();
                    break;
                case Commands.DR1231_D1231_LoadsLineImpuls:
                    AddLineLoadImpulse();
                    break;
                case Commands.DR1280_D1280_LoadsSurfaceImpulse:
                    AddSurfaceLoadImpulse();
                    break;
                case Commands.DR1171_D1171_InternalForcesDelete:
                    DeleteInternalForce(Forces.Actual.Wrapper);
                    break;
                // The cases below read LoadImpulses.Actual or CurrentAnalysis without null checks.
                // For most of them CanAction enables the argument only when the actual impulse
                // exists and has the matching kind.
                case Commands.DR1141_D1141_LoadsPointDelete:
                    DeletePointLoadImpulse(LoadImpulses.Actual.Wrapper);
                    break;
                case Commands.DR1150_D1150_LoadsPointDelete:
                    DeleteAllPointLoadImpulse(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                case Commands.DR1261_D1261_LoadsLineImpulsDelete:
                    DeleteLineLoadImpulse(LoadImpulses.Actual.Wrapper);
                    break;
                case Commands.DR1271_D1271_LoadsLineImpulsDeleteAll:
                    DeleteAllLineLoadImpulse(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                case Commands.DR1311_D1311_LoadsSurfaceImpulseDelete:
                    DeleteSurfaceLoadImpulse(LoadImpulses.Actual.Wrapper);
                    break;
                case Commands.DR1321_D1321_LoadsSurfaceImpulseDeleteAll:
                    DeleteAllSurfaceLoadImpulse(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                case Commands.DR1180_D1180_InternalForcesDelete:
                    DeleteAllInternalForces(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                case Commands.DR1190_D1190_CleanInternalForces:
                    CleanInternalForces(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                case Commands.DR1131_D1131_LoadsPointAppend:
                    // Adds a new impulse of the same kind as the actual one. The Add methods take
                    // the actual impulse as their pattern.
                    CopyLoadImpulse(LoadImpulses.Actual.Wrapper);
                    break;
                case Commands.DR1221_D1221_ForcesPointRemove:
                    // Runs all three kind-specific deletes. Each one ignores wrappers of other
                    // kinds, so only the matching delete acts.
                    DeleteLoadImpulse(LoadImpulses.Actual.Wrapper);
                    break;
                case Commands.DR1040_D1040_DeleteLoadCase:
                    // Removes every point, line and surface impulse of the current case. The case
                    // itself stays.
                    DeleteAllLoadImpulses(DataProvider.CurrentAnalysis.Wrapper);
                    break;
                default:
                    // Arguments with no map entry belong to the base controller.
                    if (string.IsNullOrEmpty(name))
                    {
                        base.OnAction(arg);
                        return;
                    }

                    // The Guid constructor throws FormatException if the mapped text is not a
                    // GUID.
                    Guid commandGuid = new Guid(name);
                    if (commandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid)
                    {
                        AddPointLoadImpulse();
                        return;
                    }

                    if (commandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid)
                    {
                        AddLineLoadImpulse();
                        return;
                    }

                    if (commandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
                    {
                        AddSurfaceLoadImpulse();
                        return;
                    }

                    // A mapped argument whose guid is none of the three load kinds ends here.
                    throw new ArgumentException(Commands.DR1090_D1090_UnknownLoadCommand);
            }
        }

        /// <summary>
        /// Copy load impuls to data base (append)
        /// </summary>
        /// <param name="loadImpulseDataWr"></param>
        private void CopyLoadImpulse(LoadImpulseDataWr loadImpulseDataWr)
        {
            if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid)
                AddPointLoadImpulse();
            else if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid)
                AddLineLoadImpulse();
            else if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
                AddSurfaceLoadImpulse();
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// Delete load impulse from data tree
        /// </summary>
        /// <param name="loadImpulseDataWr"></param>
        private void DeleteLoadImpulse(LoadImpulseDataWr loadImpulseDataWr)
        {
            // The order does not matter, because at most one of the three guid checks matches the
            // wrapper.
            DeletePointLoadImpulse(loadImpulseDataWr);
            DeleteLineLoadImpulse(loadImpulseDataWr);
            DeleteSurfaceLoadImpulse(loadImpulseDataWr);
        }

        private void DeleteAllLoadImpulses(CalcCaseDataWr calcCaseDataWr)
        {
            // Each delete goes straight to the provider for the given case, one load kind after
            // another.
            myOwner.DataProvider.DeleteAllPointLoadImpulse(calcCaseDataWr);
            myOwner.DataProvider.DeleteAllLineLoadImpulse(calcCaseDataWr);
            myOwner.DataProvider.DeleteAllSurfaceLoadImpulse(calcCaseDataWr);
        }

        /// <summary>
        /// Export internal forces of all load cases to CSV file
        /// </summary>
        private void csvExp()
        {
            // Writes one CSV line per internal force of every load case, using display units taken
            // from the units converter.
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = CsvExportSettings.Filter;
            dlg.DefaultExt = CsvExportSettings.DefaultExtension;
            // ShowDialog returns a nullable bool. Cancel or closing the dialog returns before
            // anything is built or written.
            if (dlg.ShowDialog() != true)
                return;
            StringBuilder sbStr = new StringBuilder();
            string UNIT_MOMENT = CsvExportSettings.FormatUnit(UnitsConverter.Instance.GetUnit(UnitsEnum.Moment).Abbreviation);
            string UNIT_FORCE = CsvExportSettings.FormatUnit(UnitsConverter.Instance.GetUnit(UnitsEnum.Force).Abbreviation);
            // The header gets the moment and force unit abbreviations, in that order.
            sbStr.AppendFormat(Commands.DR1057_D1058_internFHeadLine, UNIT_MOMENT, UNIT_FORCE);

            // Converting 1 gives the factor from stored to display units. For example, if that
            // factor for force were 0.001, a stored FX of 5000 would be written as 5.
            double scaleM = UnitsConverter.Instance.Convert(UnitsEnum.Moment, 1d);
            double scaleF = UnitsConverter.Instance.Convert(UnitsEnum.Force, 1d);

            for (int i = 0; i < DataProvider.LoadCases.Count; i++)
            {
                CalcCaseDataVM effect = DataProvider.LoadCases[i];

                for (int k = 0; k < effect.InternalForces.DataList.Count; k++)
                {
                    // The newline goes before each data line rather than after it, so the file has
                    // no trailing line break. Cases without forces add no lines.
                    sbStr.AppendLine();
                    InternalForcesDataVM forceData = effect.InternalForces.DataList[k];

                    // Field order: case name, description, formatted position, MX, MY, MZ, FX, FY,
                    // FZ. Position is formatted as a length and is not scaled by these factors.
                    sbStr.AppendFormat(Commands.DR1040_D1060_internFLine, new object[]
                    {
                        effect.Name,
                        effect.Description,
                        UnitsConverter.FormatLength(forceData.Position),
                        scaleM * forceData.MX,
                        scaleM * forceData.MY,
                        scaleM * forceData.MZ,
                        scaleF * forceData.FX,
                        scaleF * forceData.FY,
                        scaleF * forceData.FZ
                    });
                }
            }

            // Overwrites the chosen file with UTF-8 text.
            File.WriteAllText(dlg.FileName, sbStr.ToString(), Encoding.UTF8);
        }

        #region DataOperation active document

        private void CopyX()
        {
            // Asks a yes/no/cancel question. The actual copying happens in the ws callback, and
            // only on Yes.
            if (DataProvider.CurrentAnalysis != null)
            {
                MessageBoxService.Show(LoadsResources.CopyLoadsToOtherCasesQuestion, LoadsResources.CopyLoadsToOtherCasesCaption,
                  MessageDesign.YesNoCancel, ws);
            }
        }

        internal void DeleteAllLoads()
        {
            // Passes the call straight to the data provider.
            myOwner.DataProvider.DeleteAllLoads();
        }

        internal void CleanInternalForces(CalcCaseDataWr loadEffectDataWr)
        {
            // Passes the given case wrapper to the provider to clean its internal forces.
            myOwner.DataProvider.CleanInternalForces(loadEffectDataWr);
        }
        #endregion

        /// <summary>
        /// Decides if the action is available
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override bool CanAction(string arg)
        {
            // Arguments in the first group are always enabled and those in the second always
            // disabled. The rest depend on the current data, and unlisted arguments go to the base
            // class.
            switch (arg)
            {
                case Commands.DR1021_D1021_CreateCombination:
                case Commands.DR1050_D1050_cvsImp:
                case Commands.DR1192_D1191_InternalForcesPasteMirrY:
                case Commands.DR1200_D1200_LoadsLineAppend:
                case Commands.DR1251_D1251_LoadsLineImpulsAppend:
                case Commands.DR1620_D1620_CopyLoadsToOtherCases:
                case Commands.DR1011_D1011_CreateLoadCase:
                case Commands.DR1610_D1610_CopyLoads:
                case Commands.DR1121_D1121_ExportLoadsPointToXml:
                case Commands.DR1650_D1650_ExportToCsv:
                case Commands.DR1301_D1301_LoadsSurfaceImpulseAppend:
                    return true;
                case Commands.DR1160_D1160_ExportToXML:
                case Commands.DR1161_D1161_ImportFromXML:
                case Commands.DR1171_D1171_InternalForcesDelete:
                case Commands.DR1180_D1180_InternalForcesDelete:
                    return false;
                case Commands.DR1070_D1070_resPointsTable:
                    // Enabled only if the model has a wall, a diaphragm or a 1D member.
                    return ExistAnyWall();
                case Commands.DR1041_D1041_DeleteLoadCase:
                    return CanDeleteLoad();
                case Commands.DR1030_D1030_DeleteAllLoads:
                    return DataProvider.CurrentAnalysis != null;
                case Commands.DR1031_D1031_CreatePointLoad:
                case Commands.DR1141_D1141_LoadsPointDelete:
                case Commands.DR1150_D1150_LoadsPointDelete:
                    // Create and delete for point loads both need a selected point impulse. The
                    // line and surface groups below follow the same rule for their own kind.
                    return LoadImpulses.Actual != null && LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid;
                case Commands.DR1231_D1231_LoadsLineImpuls:
                case Commands.DR1261_D1261_LoadsLineImpulsDelete:
                case Commands.DR1271_D1271_LoadsLineImpulsDeleteAll:
                    return LoadImpulses.Actual != null && LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid;
                case Commands.DR1280_D1280_LoadsSurfaceImpulse:
                case Commands.DR1311_D1311_LoadsSurfaceImpulseDelete:
                case Commands.DR1321_D1321_LoadsSurfaceImpulseDeleteAll:
                    return LoadImpulses.Actual != null && LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid;
                case Commands.DR1131_D1131_LoadsPointAppend:
                case Commands.DR1221_D1221_ForcesPointRemove:
                case Commands.DR1040_D1040_DeleteLoadCase:
                    // Enabled only when the actual impulse is in the current analysis's own
                    // impulse list, compared by id.
                    if (LoadImpulses.Actual != null && DataProvider.CurrentAnalysis != null)
                    {
                        return DataProvider.CurrentAnalysis.LoadImpulses.DataList.Any(c => c.Id == LoadImpulses.Actual.Id);
                    }

                    return false;
                case Commands.DR1190_D1190_CleanInternalForces:
                    // Cleaning needs at least one internal force in the list.
                    return !Forces.IsEmpty;
            }

            return base.CanAction(arg);
        }

        /// <summary>
        /// Returns false when there is no current case, or when any prestressing tendon's operation
        /// property, read with ReadObject at index 4, selects the current case's id. Otherwise it
        /// returns true.
        /// </summary>
        private bool CanDeleteLoad()
        {
            if (DataProvider.CurrentAnalysis == null)
            {
                return false;
            }

            IEnumerable<ReinforWr> buttons = myOwner.DataProvider.XmlFileStream.PrestressingTendons.Where(g => g.CommandGuid == DRDesignCmdTypes.CreatePrestressingTendonCommandGuid);
            if (buttons.Any())
            {
                foreach (var button in buttons)
                {
                    if (button.PrestOperation.ReadObject<SelectOpCmdProp>(4).SelectedId == DataProvider.CurrentAnalysis.Id)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool ExistAnyWall()
        {
            // True if any component was made by the wall, diaphragm or 1D member command.
            return myOwner.DataProvider.XmlFileStream.Components.Any(g => g.CommandGuid == DRDesignCmdTypes.CreateWallCommandGuid
                || g.CommandGuid == DRDesignCmdTypes.CreateDiaphragmCommandGuid
                || g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid);
        }
        #endregion Commands --------------------------------

        #region New Actions

        /// <summary>
        /// Add simple load case of type Standard
        /// </summary>
        internal int AddLoad(CalcCaseDataWr pattern)
        {
            int newId = 0;
            if (pattern != null)
                newId = myOwner.DataProvider.AddNewLoadCase(pattern, null);
            else
            {
                myService.GetFromCore(DRDesignCmdTypes.CreateLoadCaseCommandGuid, Commands.DR1011_D1011_CreateLoadCase, delegate (LibItemData d)
                {
                    newId = myOwner.DataProvider.AddNewLoadCase(pattern, d);
                });
            }

            DataProvider.CurrentAnalysis.Refresh();
            return newId;
        }

        /// <summary>
        /// Add new load case of type Combination
        /// </summary>
        /// <param name="pattern"></param>
        internal int AddCombination(CalcCaseDataWr pattern)
        {
            int newId = 0;
            if (pattern != null)
                newId = myOwner.DataProvider.AddNewCombination(pattern, null);
            else
            {
                myService.GetFromCore(DRDesignCmdTypes.CreateCombinationCommandGuid, Commands.DR1012_D1022_CreateCombination, delegate (LibItemData d)
                {
                    newId = myOwner.DataProvider.AddNewCombination(pattern, d);
                });
            }

            return newId;
        }

        /// <summary>
        /// Delete data
        /// </summary>
        /// <param name="diWrapper"></param>
        internal void DeleteLoad(IDiWrapper diWrapper)
        {
            myOwner.DataProvider.DeleteLoadCase((CalcCaseDataWr)diWrapper);
        }

        /// <summary>
        /// Add dialog hanlder for creatgin of internal forces
        /// </summary>
        internal void AddInternalForce(InternalForcesDataWr pattern)
        {
            CalcCaseDataWr calcWr = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            myOwner.DataProvider.AddNewGeneralPicture(pattern, calcWr, DRDesignCmdTypes.CreateInternalForceCommandGuid.ToString());
            DataProvider.CurrentAnalysis.Refresh();
        }

        /// <summary>
        /// Add point load case
        /// </summary>
        internal void AddPointLoadImpulse()
        {
            CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            LoadImpulseDataWr pattern = GetSourceDataFromExisting(DRDesignCmdTypes.CreatePointLoadCommandGuid);
            if (pattern != null)
            {
                myOwner.DataProvider.AddNewLoadPicture(pattern, calcCase, DRDesignCmdTypes.CreatePointLoadCommandGuid.ToString(), null);
            }
            else
            {
                myService.GetFromCore(DRDesignCmdTypes.CreatePointLoadCommandGuid, Commands.DR1031_D1031_CreatePointLoad, delegate (LibItemData d)
                {
                    myOwner.DataProvider.AddNewLoadPicture(null, calcCase, DRDesignCmdTypes.CreatePointLoadCommandGuid.ToString(), d);
                });
            }

            // The id is read after the add and written back after Refresh, so the list's selection
            // at that point survives the refresh. It is set on the case and on the list.
            int active = LoadImpulses.ActualId;
            DataProvider.CurrentAnalysis.Refresh();
            DataProvider.CurrentAnalysis.SetActualPointLoad(active);
            LoadImpulses.ActualId = active;
        }

        /// <summary>
        /// Add line load case
        /// </summary>
        internal void AddLineLoadImpulse()
        {
            CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            var pattern = GetSourceDataFromExisting(DRDesignCmdTypes.CreateLineLoadCommandGuid);
            if (pattern != null)
            {
                myOwner.DataProvider.AddNewLoadPicture(pattern, calcCase, DRDesignCmdTypes.CreateLineLoadCommandGuid.ToString(), null);
            }
            else
            {
                myService.GetFromCore(DRDesignCmdTypes.CreateLineLoadCommandGuid, Commands.DR1031_D1032_CreatePointLoad, delegate (LibItemData d)
                {
                    myOwner.DataProvider.AddNewLoadPicture(pattern, calcCase, DRDesignCmdTypes.CreateLineLoadCommandGuid.ToString(), d);
                });
            }

            int active = LoadImpulses.ActualId;
            DataProvider.CurrentAnalysis.Refresh();
            DataProvider.CurrentAnalysis.SetActualLineLoad(active);
            LoadImpulses.ActualId = active;
        }

        /// <summary>
        /// Add surface load case
        /// </summary>
        internal void AddSurfaceLoadImpulse()
        {
            CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            var pattern = GetSourceDataFromExisting(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid);
            if (pattern != null)
            {
                myOwner.DataProvider.AddNewLoadPicture(pattern, calcCase, DRDesignCmdTypes.CreateSurfaceLoadCommandGuid.ToString(), null);
            }
            else
            {
                myService.GetFromCore(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid, Commands.DR1031_D1033_CreateSurfaceLoad, delegate (LibItemData d)
                {
                    myOwner.DataProvider.AddNewLoadPicture(pattern, calcCase, DRDesignCmdTypes.CreateSurfaceLoadCommandGuid.ToString(), d);
                });
            }

            int active = LoadImpulses.ActualId;
            DataProvider.CurrentAnalysis.Refresh();
            DataProvider.CurrentAnalysis.SetActualSurfaceLoad(active);
            LoadImpulses.ActualId = active;
        }

        /// <summary>
        /// This is ued to initialize the add data dialog
        /// </summary>
        /// <returns></returns>
        private LoadImpulseDataWr GetSourceDataFromExisting(Guid commandGuid)
        {
            if (LoadImpulses.Actual != null
                && LoadImpulses.Actual.Wrapper.CommandGuid == commandGuid)
            {
                return LoadImpulses.Actual.Wrapper;
            }

            if (LoadImpulses.DataList.Any(f => f.Wrapper.CommandGuid == commandGuid))
            {
                // LastOrDefault cannot return null here, because the Any check above found a
                // match.
                return LoadImpulses.DataList.LastOrDefault(f => f.Wrapper.CommandGuid == commandGuid).Wrapper;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Delete all compute internal forces
        /// </summary>
        /// <param name="loadEffectDataWr"></param>
        internal void DeleteAllInternalForces(CalcCaseDataWr loadEffectDataWr)
        {
            // Hands the given case wrapper to the provider, which deletes its internal forces.
            myOwner.DataProvider.DeleteAllInternalForces(loadEffectDataWr);
        }

        /// <summary>
        /// Delete single internal force
        /// </summary>
        /// <param name="internalForcesDataWr"></param>
        internal void DeleteInternalForce(InternalForcesDataWr internalForcesDataWr)
        {
            // The removal is done for the current case, or for null when there is none.
            CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            myOwner.DataProvider.RemoveLoadAction(internalForcesDataWr, calcCase);
        }

        /// <summary>
        /// Insert back a removed internal force
        /// </summary>
        /// <param name="internalForcesDataWr"></param>
        internal void InsertInternalForces(InternalForcesDataWr internalForcesDataWr)
        {
            // Re-adds a force through the logging variant of the provider call, then refreshes the
            // current analysis.
            CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
            myOwner.DataProvider.AddNewGeneralPictureWithLog(internalForcesDataWr, calcCase, DRDesignCmdTypes.CreateInternalForceCommandGuid.ToString());
            DataProvider.CurrentAnalysis.Refresh();
        }

        private void DeleteAllPointLoadImpulse(CalcCaseDataWr calcCaseDataWr)
        {
            // Hands the given case wrapper to the provider, which deletes its point load impulses.
            myOwner.DataProvider.DeleteAllPointLoadImpulse(calcCaseDataWr);
        }

        /// <summary>
        /// Delete single point load impulse
        /// </summary>
        /// <param name="loadImpulseDataWr"></param>
        private void DeletePointLoadImpulse(LoadImpulseDataWr loadImpulseDataWr)
        {
            // Wrappers of other kinds are ignored, which is what lets DeleteLoadImpulse call all
            // three delete methods.
            if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid)
            {
                CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
                myOwner.DataProvider.RemovePointLoadPicture(loadImpulseDataWr, calcCase);
            }
        }

        private void DeleteAllLineLoadImpulse(CalcCaseDataWr calcCaseDataWr)
        {
            // Hands the given case wrapper to the provider, which deletes its line load impulses.
            myOwner.DataProvider.DeleteAllLineLoadImpulse(calcCaseDataWr);
        }

        /// <summary>
        /// Delete single line load impulse
        /// </summary>
        /// <param name="loadImpulseDataWr"></param>
        private void DeleteLineLoadImpulse(LoadImpulseDataWr loadImpulseDataWr)
        {
            // Wrappers of other kinds are ignored.
            if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid)
            {
                CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
                myOwner.DataProvider.RemoveLineLoadPicture(loadImpulseDataWr, calcCase);
            }
        }

        private void DeleteAllSurfaceLoadImpulse(CalcCaseDataWr calcCaseDataWr)
        {
            // Hands the given case wrapper to the provider, which deletes its surface load
            // impulses.
            myOwner.DataProvider.DeleteAllSurfaceLoadImpulse(calcCaseDataWr);
        }

        /// <summary>
        /// Delete single surface load impulse
        /// </summary>
        /// <param name="loadImpulseDataWr"></param>
        private void DeleteSurfaceLoadImpulse(LoadImpulseDataWr loadImpulseDataWr)
        {
            // Wrappers of other kinds are ignored.
            if (loadImpulseDataWr.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
            {
                CalcCaseDataWr calcCase = DataProvider.CurrentAnalysis == null ? null : DataProvider.CurrentAnalysis.Wrapper;
                myOwner.DataProvider.RemoveSurfaceLoadPicture(loadImpulseDataWr, calcCase);
            }
        }

        #endregion

        #region ValidityProblems

        /// <summary>
        /// Returns the id of the first stored load case whose impulse id list contains the impulse.
        /// It returns -1 for a null impulse or when no case holds it.
        /// </summary>
        private int GetImpulsCalcCase(LoadImpulseDataVM impulse)
        {
            if (impulse != null)
            {
                CalcCaseDataWr f = myOwner.DataProvider.XmlFileStream.LoadCases.FirstOrDefault(c => c.LoadImpulses != null && c.LoadImpulses.Any(l => l == impulse.Id));
                if (f == null)
                    return -1;
                return f.Id;
            }

            return -1;
        }

        /// <summary>
        /// Same lookup as GetImpulsCalcCase, but over the cases' internal force id lists, with -1
        /// for null or not found.
        /// </summary>
        private int GetForceCalcCase(InternalForcesDataVM force)
        {
            if (force != null)
            {
                CalcCaseDataWr f = myOwner.DataProvider.XmlFileStream.LoadCases.FirstOrDefault(c => c.InternalForces != null && c.InternalForces.Any(l => l == force.Id));
                if (f == null)
                    return -1;
                return f.Id;
            }

            return -1;
        }

        /// <summary>
        /// Get/set internal forces show, it is only avaliable for member and frame with lines
        /// </summary>
        public bool ShowTabItemInternalForces
        {
            get
            {
                // The tab is offered only if the model has a 1D member or a frame joint. It is
                // then shown for a case with internal forces input, or for any case that already
                // holds forces.
                var nodes = myOwner.DataProvider.XmlFileStream.Components.Where(c => c.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid || c.CommandGuid == DRDesignCmdTypes.CreateFrameJointCommandGuid);
                if (nodes.Any())
                {
                    if (ActualCalcCase != null)
                    {
                        if (ActualCalcCase.Wrapper.LoadInputType == LoadInputType.InternalForces)
                            return true;
                    }
                    if (ActualCalcCase != null && AnyInternalForces())
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Get if the actual load case has any internal forces
        /// </summary>
        private bool AnyInternalForces()
        {
            // Dereferences ActualCalcCase without a check, so every caller tests it for null
            // first.
            return ActualCalcCase.InternalForces.Collection.Items.Any();
        }
        #endregion

        public System.Windows.GridLength HeightPicture
        {
            get
            {
                // The height is kept in the owner's layout, so it is the same for every task of
                // that owner.
                return myOwner.Layout.HeightPicture;
            }
            set { myOwner.Layout.HeightPicture = value; }
        }

        public Control DetailedView
        {
            get
            {
                // An empty name gives no view. Otherwise a new image control is built on each
                // read, from the prefix joined to the name and read as a relative or absolute URI.
                string pictureName = GetPictureName();
                if (string.IsNullOrEmpty(pictureName))
                {
                    return null;
                }

                pictureName = Commands.DR1622_D1621_PictureOperation + pictureName;
                ContentControl content = new ContentControl();

                Image image = new Image
                {
                    Stretch = System.Windows.Media.Stretch.Uniform,
                    Source = new BitmapImage(new Uri(pictureName, UriKind.RelativeOrAbsolute))
                };

                content.Content = image;
                return content;
            }
        }

        /// <summary>
        /// Concat picture name
        /// </summary>
        /// <returns></returns>
        private string GetPictureName()
        {
            // Tab 1 always shows the forces picture. On other tabs the picture follows the kind of
            // the actual impulse, with a separate picture for Member2D models. With no actual
            // impulse it falls back to the general loads picture.
            if (SelectedTabIndex == 1)
            {
                return LoadsActionDictInOut.Text.Forces_Small;
            }

            if (LoadImpulses.Actual != null)
            {
                if (LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid)
                {
                    return myOwner.DrdType != DRDType.Member2D ? LoadsActionDictInOut.Text.LoadsVector_Icon : LoadsActionDictInOut.Text.LoadsVector_Member_Icon;
                }

                if (LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid)
                {
                    return myOwner.DrdType != DRDType.Member2D ? LoadsActionDictInOut.Text.LoadsSymbol_Icon : LoadsActionDictInOut.Text.LoadsSymbol_Member_Icon;
                }

                if (LoadImpulses.Actual.Wrapper.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
                {
                    return myOwner.DrdType != DRDType.Member2D ? LoadsActionDictInOut.Text.SurfaceLoadsVector_Icon : LoadsActionDictInOut.Text.SurfaceLoadsVector_Member_Icon;
                }
            }

            return myOwner.DrdType != DRDType.Member2D ? LoadsActionDictInOut.Text.Loads_Icon : LoadsActionDictInOut.Text.Loads_Member_Icon;
        }

        public System.Windows.Controls.Control LegendView
        {
            get
            {
                // Always returns null.
                return null;
            }
        }

        private DiViewModelList<ReactionResDataVM> GetLoadResultant(Action<bool> callback)
        {
            // The returned list wraps the results wrapper's reaction collection. The core callback
            // fills that wrapper and then reloads the list, so the caller receives the list before
            // its contents may have arrived.
            CheckResultsDataWr resultsWr = myOwner.DataProvider.ResultsWr;

            DiViewModelList<ReactionResDataVM> summary = new DiViewModelList<ReactionResDataVM>(UrService, resultsWr.Reactions, null);

            // Uses CurrentRefPoint, which needs the reference point list to be built. Id 0 asks
            // for the all-points result.
            myService.GetFromCore(myOwner.DrawingSetup.Model, CurrentRefPoint.Id, delegate (CheckResultsData res)
            {
                resultsWr.SetData(res);
                summary.SetList(null);
                // The optional callback is told whether the core returned any result.
                if (callback != null)
                    callback(res != null);
            });
            return summary;
        }

        internal void RaiseLoadResultant()
        {
            // Clearing each cache makes the next read of EquilibriumForce or
            // EquilibriumForceFrameJoint ask the core again. The notifications make the bindings
            // do that read.
            equilibriumForce = null;
            NotifyPropertyChanged(Commands.DR1541_D1541_LoadResultant);
            NotifyPropertyChanged(Commands.DR1551_D1551_LoadResultant);
            equilibriumForceFrameJoint = null;
            NotifyPropertyChanged(Commands.DR1561_D1561_LoadResultant);
            NotifyPropertyChanged(Commands.DR1581_D1581_LoadResultant);
        }

        internal void RefreshInternalForceTables()
        {
            // Resets the provider's check-layer entities before the impulse list is reloaded.
            DataProvider.SetCheckLayerEntities(null);
            LoadImpulses.SetList(null);
        }

        internal void RefreshLoadCasesList()
        {
            // Only the drop-down is notified. The list itself is not reloaded here.
            NotifyPropertyChanged(Commands.DR1421_D1421_LoadCaseDropDown);
        }

        /// <summary>
        /// Issues that belong to load impulses, kept as a group. Null when there are none.
        /// </summary>
        private IEnumerable<DRModel2DNonConformity> loadImpulseNonconformity;

        public IEnumerable<DRModel2DNonConformity> LoadImpulseNonconformity
        {
            get { return loadImpulseNonconformity; }
            set
            {
                loadImpulseNonconformity = value;
                NotifyPropertyChanged(Commands.DR1410_D1410_LoadImpulseType);
            }
        }

        /// <summary>
        /// Distributes nonconformity issues to load cases, load impulses and internal forces
        /// </summary>
        internal void SetNonconformityIssues(DRModel2DNonConformities nonconformities)
        {
            // First every case, then the global impulse list, then the group of impulse issues.
            // The last loop fills the per-case point, line, surface and general impulse lists and
            // the internal forces.
            foreach (var calcCaseVM in DataProvider.LoadCases)
            {
                SetCalcCaseNonconformityIssues(nonconformities, calcCaseVM);
            }

            // also the loads
            foreach (var impulseVM in LoadImpulses.DataList)
            {
                SetImpulseNonconformityIssues(nonconformities, impulseVM);
            }

            // load impulse issues are consumed separetly
            IEnumerable<DRModel2DNonConformity> b = nonconformities.NonConformities.Where(o => o.DrdObject is LoadImpulse2D);
            // Set once after the loop, even with an empty impulse list, so earlier issues do not
            // remain; null when there are none.
            this.LoadImpulseNonconformity = b != null && b.Any() ? b : null;

            foreach (var calcCaseVM in DataProvider.LoadCases)
            {
                foreach (var impulseVM in calcCaseVM.PointLoads.DataList)
                {
                    SetImpulseNonconformityIssues(nonconformities, impulseVM);
                }

                foreach (var impulseVM in calcCaseVM.LineLoads.DataList)
                {
                    SetImpulseNonconformityIssues(nonconformities, impulseVM);
                }

                foreach (var impulseVM in calcCaseVM.SurfaceLoads.DataList)
                {
                    SetImpulseNonconformityIssues(nonconformities, impulseVM);
                }

                foreach (var impulseVM in calcCaseVM.LoadImpulses.DataList)
                {
                    SetImpulseNonconformityIssues(nonconformities, impulseVM);
                }

                foreach (var forceVM in calcCaseVM.InternalForces.DataList)
                {
                    SetInternalForcesNonconformityIssue(nonconformities, forceVM);
                }
            }
        }

        /// <summary>
        /// Finds issues whose object is a calc case with this case's id. It gives the case a new
        /// list of converted issues, or null when there are none, so issues from an earlier run
        /// never remain.
        /// </summary>
        private static void SetCalcCaseNonconformityIssues(DRModel2DNonConformities nonconformities, CalcCaseDataVM calcCaseVM)
        {
            IEnumerable<DRModel2DNonConformity> nonConf = nonconformities.NonConformities.Where(o => o.DrdObject is DRCalcCase
                && o.DrdObject.Id == calcCaseVM.Id);

            if (nonConf != null && nonConf.Any())
            {
                calcCaseVM.NonconformityIssues = new List<INonConformityIssue>();
                foreach (var issue in nonConf)
                {
                    calcCaseVM.NonconformityIssues.Add(nonconformities.GetNonConformityIssue(issue));
                }
            }
            else
            {
                calcCaseVM.NonconformityIssues = null;
            }
        }

        /// <summary>
        /// Same rebuild-or-null rule for a load impulse, matching LoadImpulse2D objects by id.
        /// </summary>
        private static void SetImpulseNonconformityIssues(DRModel2DNonConformities nonconformities, LoadImpulseDataVM impulseVM)
        {
            IEnumerable<DRModel2DNonConformity> nonConf = nonconformities.NonConformities.Where(o => o.DrdObject is LoadImpulse2D
                && o.DrdObject.Id == impulseVM.Id);
            if (nonConf != null && nonConf.Any())
            {
                impulseVM.NonconformityIssues = new List<INonConformityIssue>();
                foreach (var issue in nonConf)
                {
                    impulseVM.NonconformityIssues.Add(nonconformities.GetNonConformityIssue(issue));
                }
            }
            else
            {
                impulseVM.NonconformityIssues = null;
            }
        }

        /// <summary>
        /// Same rebuild-or-null rule for an internal force, matching MemberInternalForce objects by
        /// id.
        /// </summary>
        private static void SetInternalForcesNonconformityIssue(DRModel2DNonConformities nonconformities, InternalForcesDataVM intForceVM)
        {
            IEnumerable<DRModel2DNonConformity> nonConf = nonconformities.NonConformities.Where(o => o.DrdObject is MemberInternalForce
                && o.DrdObject.Id == intForceVM.Id);
            if (nonConf != null && nonConf.Any())
            {
                intForceVM.NonconformityIssues = new List<INonConformityIssue>();
                foreach (var issue in nonConf)
                {
                    intForceVM.NonconformityIssues.Add(nonconformities.GetNonConformityIssue(issue));
                }
            }
            else
            {
                intForceVM.NonconformityIssues = null;
            }
        }

        /// <summary>
        /// Copies the issues of each point, line and surface impulse of every case from the global
        /// impulse list entry with the same id. ToList gives each a separate list. An id not found,
        /// or an entry without issues, gives null.
        /// </summary>
        internal void RefreshCalcCaseImpulseNonconformities()
        {
            foreach (var calcCaseVM in DataProvider.LoadCases)
            {
                foreach (var impulseCalcCaseVM in calcCaseVM.PointLoads.DataList)
                {
                    LoadImpulseDataVM impuls = LoadImpulses.DataList.FirstOrDefault(i => i.Id == impulseCalcCaseVM.Id);
                    impulseCalcCaseVM.NonconformityIssues = impuls?.NonconformityIssues == null ? null : impuls.NonconformityIssues.ToList();
                }

                foreach (var impulseCalcCaseVM in calcCaseVM.LineLoads.DataList)
                {
                    LoadImpulseDataVM impuls = LoadImpulses.DataList.FirstOrDefault(i => i.Id == impulseCalcCaseVM.Id);
                    impulseCalcCaseVM.NonconformityIssues = impuls?.NonconformityIssues == null ? null : impuls.NonconformityIssues.ToList();
                }

                foreach (var impulseCalcCaseVM in calcCaseVM.SurfaceLoads.DataList)
                {
                    LoadImpulseDataVM impuls = LoadImpulses.DataList.FirstOrDefault(i => i.Id == impulseCalcCaseVM.Id);
                    impulseCalcCaseVM.NonconformityIssues = impuls?.NonconformityIssues == null ? null : impuls.NonconformityIssues.ToList();
                }
            }
        }

        /// <summary>
        /// Cache for EquilibriumForce. Null means not fetched yet, cleared by RaiseLoadResultant,
        /// or the core returned nothing.
        /// </summary>
        private List<EquilibriumForceVM> equilibriumForce;

        public List<EquilibriumForceVM> EquilibriumForce
        {
            get
            {
                // If the fetch gives null, the cache stays null and the next read asks the core
                // again.
                if (equilibriumForce == null)
                {
                    equilibriumForce = GetEquilibriumForce();
                }

                return equilibriumForce;
            }
        }

        public bool EquilibriumForceVisibility
        {
            get
            {
                // Reads the field, not the property, so it is false until EquilibriumForce has
                // been read and received data.
                return equilibriumForce != null;
            }
        }

        /// <summary>
        /// Builds one entry per returned force, labelled by the drawing element with the same id,
        /// or null when no element matches. MX is not passed on. The result is set inside the
        /// callback, so it is null if the callback has not run or the core returned null.
        /// </summary>
        private List<EquilibriumForceVM> GetEquilibriumForce()
        {
            List<EquilibriumForceVM> items = null;

            if (ActualCalcCase != null)
            {
                myService.GetFromCore(ActualCalcCase.Id, delegate (List<InternalForcesData> ret)
               {
                   if (ret != null)
                   {
                       items = new List<EquilibriumForceVM>();
                       foreach (InternalForcesData item in ret)
                       {
                           GeomVM member = myOwner.Drawing.Elements.FirstOrDefault(c => c.Id == item.Id);
                           items.Add(new EquilibriumForceVM(member != null ? member.Label : null,
                               item.FX, item.FY, item.FZ,
                               item.MY, item.MZ));
                       }
                   }
               });
            }

            return items;
        }

        /// <summary>
        /// Cache for EquilibriumForceFrameJoint, with the same null meaning as equilibriumForce.
        /// </summary>
        private List<EquilibriumForceVM> equilibriumForceFrameJoint;

        /// <summary>
        /// The result internal force in locan point
        /// </summary>
        public List<EquilibriumForceVM> EquilibriumForceFrameJoint
        {
            get
            {
                if (equilibriumForceFrameJoint == null)
                {
                    equilibriumForceFrameJoint = GetEquilibriumForceFrameJoint();
                }

                return equilibriumForceFrameJoint;
            }
        }

        public bool EquilibriumForceFrameJointVisibility
        {
            get
            {
                // Like EquilibriumForceVisibility, it reads the field, so a read of the property
                // must come first.
                return equilibriumForceFrameJoint != null;
            }
        }

        /// <summary>
        /// Asks the core for a single force of the actual case and wraps it in a one-entry list,
        /// labelled as in GetEquilibriumForce. It returns null when there is no case or no data.
        /// </summary>
        private List<EquilibriumForceVM> GetEquilibriumForceFrameJoint()
        {
            List<EquilibriumForceVM> items = null;
            if (ActualCalcCase != null)
            {
                myService.GetFromCore(ActualCalcCase.Id, delegate (InternalForcesData ret)
                {
                    if (ret != null)
                    {
                        GeomVM member = myOwner.Drawing.Elements.FirstOrDefault(c => c.Id == ret.Id);
                        List<EquilibriumForceVM> list = new List<EquilibriumForceVM>();
                        list.Add(new EquilibriumForceVM(member != null ? member.Label : null,
                            ret.FX, ret.FY, ret.FZ,
                            ret.MY, ret.MZ));
                        items = list;
                    }
                });
            }

            return items;
        }

        /// <summary>
        /// Callback of the copy question in CopyX. Only a true result copies the current case's
        /// actual internal force to the other cases. False, null or no actual force do nothing.
        /// </summary>
        private void ws(System.Nullable<bool> ret)
        {
            if (ret == true && DataProvider.CurrentAnalysis?.InternalForces.Actual != null)
            {
                myOwner.DataProvider.SetLoadsToOtherCases(DataProvider.CurrentAnalysis.InternalForces.Actual.Wrapper);
            }
        }
    }
}
