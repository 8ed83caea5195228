/*
 * Supplies the editor's views, its ribbon actions and its readiness checks. The 3D scene view,
 * info view and legend are each built on first access and cached in the myEyeshotControl,
 * myInfoView and myLegendControl fields. CanAction decides which ribbon actions are enabled, and
 * OnAction dispatches them and then calls RefreshRibbon so that enabled state is evaluated again.
 * Most queries and commands go through myService and read their answers from callbacks into
 * locals. If a callback has not run by the time the call returns, the method returns its preset
 * default.
 */
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using DRDModeler;
using DRDModeler.DRDesign;
using DRDModeler.DRDesign.CrossSectionDesign.CrossSectionMembers;
using DRDModeler.DRDPlugIn.Extensions;
using DRDModeler.DRDPlugIn.OutLimitStates;
using SyneLin.Common;
using SyneLin.Common.Help;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.WsBasicTypes.File;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorVM
    {
        /// <summary>
        /// Builds the scene view once and caches it in myEyeshotControl, so every later access
        /// returns the same instance. Setup order: attach mouse handlers, initialise the design
        /// helper with palette colours, generate content, apply default display settings, then
        /// override them from an optional setup assembly. After that it loads network and
        /// context-menu content, binds the view to this editor and hands the viewport to the
        /// service.
        /// </summary>
        public Scene3DView Eyeshot
        {
            get
            {
                if (myEyeshotControl == null)
                {
					myEyeshotControl = new Scene3DView();

                    // The handlers are attached only here, so they are attached exactly once per
                    // view.
                    myEyeshotControl.GetViewport().MouseDown += OnViewportMouseDown;
                    myEyeshotControl.GetViewport().MouseMove += OnViewportMouseMove;

                    IViewport viewport = myEyeshotControl.GetViewport();
                    System.Windows.Media.Color selectionColor = paletteSetting.SelectionColor;
                    // Copies the WPF colour into a System.Drawing colour channel by channel, so
                    // A=255, R=0, G=120, B=215 gives the same ARGB value; the normal and
                    // highlighted colours both come from the selection colour.
                    System.Drawing.Color colorNormal = System.Drawing.Color.FromArgb(selectionColor.A, selectionColor.R, selectionColor.G, selectionColor.B);
                    System.Drawing.Color colorHighlighted = System.Drawing.Color.FromArgb(selectionColor.A, selectionColor.R, selectionColor.G, selectionColor.B);
                    System.Windows.Media.Color highlightColor = paletteSetting.HighlightColor;
                    System.Drawing.Color colorHighContrast = System.Drawing.Color.FromArgb(highlightColor.A, highlightColor.R, highlightColor.G, highlightColor.B);
                    // Runs before GenerateSceneContent, so the helper already holds the viewport
                    // and colours when content is generated.
                    DRDesignHelper.Init(viewport, colorNormal, colorHighlighted, colorHighContrast, 0.7);

                    myEyeshotControl.GetViewport().GenerateSceneContent();

                    // Default display settings; the setup block below may replace each of them.
                    myEyeshotControl.GetViewport().SetAntialiasingSamplesNumberType(AntialiasingSamplesNumberType.x4);
                    myEyeshotControl.GetViewport().ShowCoordSystemIcon = true;
                    myEyeshotControl.GetViewport().ShowConditionsBackground = true;
					myEyeshotControl.GetViewport().ShowSymbolBackground = true;

                    System.Reflection.Assembly setupAssembly = null;
                    try
                    {
                        // Assembly.Load throws FileNotFoundException when no assembly of this name
                        // can be found; that case is caught so the defaults above stay, while any
                        // other load exception propagates out of the getter.
                        setupAssembly = System.Reflection.Assembly.Load("SceneSetup");
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                    }
					if (setupAssembly != null)
                    {
                        // CreateInstance returns null when the type is absent, and the 'as' cast
                        // yields null when the object does not implement IScene3DSetup; either way
                        // the defaults are kept.
                        object setupInstance = setupAssembly.CreateInstance("SceneSetup.Scene3DSetup");
                        if (setupInstance != null)
                        {
                            IScene3DSetup scene3DSetup = setupInstance as IScene3DSetup;
                            if (scene3DSetup != null)
                            {
                                myEyeshotControl.GetViewport().SceneElements = scene3DSetup.Elements;
                                myEyeshotControl.GetViewport().SetAntialiasingSamplesNumberType(scene3DSetup.AntialiasingSamplesNumberType);
                                // The coordinate-system icon and the conditions background both
                                // follow the single ShowBackground flag.
                                myEyeshotControl.GetViewport().ShowCoordSystemIcon = scene3DSetup.ShowBackground;
                                myEyeshotControl.GetViewport().ShowConditionsBackground = scene3DSetup.ShowBackground;
                                myEyeshotControl.GetViewport().ShowSymbolBackground = scene3DSetup.ShowSymbolBackground;
                            }
                        }
                    }

                    // Server
                    object serverSettingsProjectServer;
                    // The network is loaded only when the out value is non-null and
                    // DRDSettingsProject.GetServerSettings accepts it; the decision rests on the
                    // out value, not on the returned bool.
                    bool resultSettingsProject = ServerHelper.Singleton.LanIo.GetServerSettings((ushort)eWsKey.DLG_PRJ_SET, out serverSettingsProjectServer);
                    if (serverSettingsProjectServer != null)
                    {
                        if (DRDSettingsProject.GetServerSettings(serverSettingsProjectServer))
                        {
                            DRDesignHelper.SceneLoadNetwork(myEyeshotControl.GetViewport(), ServerHelper.Singleton);
                        }
                    }
					
                    // Same test for the program settings key; this branch loads the network
                    // through ViewHelper.Singleton instead of ServerHelper.Singleton.
                    object serverSettingsProgramServer;
                    bool resultSettingsProgram = ServerHelper.Singleton.LanIo.GetServerSettings(
                        (ushort)eWsKey.DLG_SER_SET, out serverSettingsProgramServer);
                    if (serverSettingsProgramServer != null)
                    {
                        if (DRDSettingsProject.GetServerSettings(serverSettingsProgramServer))
                        {
                            DRDesignHelper.SceneLoadNetwork(myEyeshotControl.GetViewport(), ViewHelper.Singleton);
                        }
                    }

                    DRDesignHelper.SceneLoadContextMenu(myEyeshotControl.GetViewport());

                    // Bindings inside the scene view resolve against this editor.
                    myEyeshotControl.DataContext = this;

                    // The service gets the viewport only after the scene has been fully
                    // configured.
                    myService.SetViewport(myEyeshotControl.GetViewport());

                    IntPtr windowScene3DHandle = ViewTools.GetWindowFromControl(myEyeshotControl.GetViewport() as System.Windows.Forms.Control);
                }
                return myEyeshotControl;
            }
        }

        /// <summary>
        /// Returns the inverse of the service's "controlled by user" flag. If the callback has not
        /// run before the method returns, the default true is returned.
        /// </summary>
        public bool IsPointLoadPosEnabled(int id)
        {
            bool isEnabled = true;
            myService.GetLoadControlledByUser(id, (bool isControlled) => { isEnabled = !isControlled; });
            return isEnabled;
        }

        /// <summary>
        /// Line-load counterpart of IsPointLoadPosEnabled, with the same default of true.
        /// </summary>
        public bool IsLineLoadPosEnabled(int id)
        {
            bool isEnabled = true;
            myService.GetLineLoadControlledByUser(id, (bool isControlled) => { isEnabled = !isControlled; });
            return isEnabled;
        }

        /// <summary>
        /// Collects the Value of each IntParam from the service callback into a list of ints.
        /// </summary>
        public IList<int> AvailableCssForHaunch(int actualCssId)
        {
            var listCss = new List<int>();
            myService.GetAvailableCssForHaunches(actualCssId, (List<IntParam> list) =>
            {
                listCss = list.ConvertAll(item => item.Value);
            });
            // An empty list, or a callback that never ran, yields null rather than an empty list,
            // so callers must check for null.
            if (listCss.Count <= 0)
            {
                return null;
            }
            return listCss;

        }

        /// <summary>
        /// The haunch's cross-sections under the name that the item view models call on the editor
        /// (IDRDEditorVM, as LibDataItemVM reaches it).
        /// </summary>
        IList<int> IDRDEditorVM.GetAvailableCssForHaunch(int cssId) => AvailableCssForHaunch(cssId);



        /// <summary>
        /// Gets a content control containing user controls providing additional task info and graphics.
        /// </summary>
        /// <returns> control containing task description. This control will be placed onto control 
        /// panel in application main window.</returns>
        public override Control GetDetailControl()
        {

            // Only these four task kinds have an info view; any other active task gets null.
            if (ActiveTask.Ident == TaskIdent.GeneralDrd ||
                ActiveTask.Ident == TaskIdent.PointDrd ||
                ActiveTask.Ident == TaskIdent.ShearStud3d ||
                ActiveTask.Ident == TaskIdent.ShearStud)
            {
                // Called on every request for these tasks, including when the info view is already
                // cached.
                App.SceneManipulator(this);
                //creating and registration of DetailedView control
                if (myInfoView == null)
                {
                    myInfoView = DRDSimpleInfoView.GetSimpleInfo();

                    // A binding with Source set and no Path binds the info view's DataContext to
                    // this editor itself.
                    var binding = new Binding();
                    binding.Source = this;

                    BindingExpressionBase expressionBase = BindingOperations.SetBinding(myInfoView, Control.DataContextProperty, binding);
                }

                return myInfoView;
            }

            return null;
        }

        public SimpleInfoView InfoView
        {
            get
            {
                // Called for its side effect of creating myInfoView; the returned control is not
                // needed. For other task kinds, myInfoView stays null unless it was created
                // earlier.
                Control control = GetDetailControl();
                return myInfoView;
            }
        }

        public SyneLin.Common.PlugIn.Drawing2DControl LegendControl
        {
            get
            {
                // Created on first access with its toolbar hidden, then reused.
                if (myLegendControl == null)
                {
                    myLegendControl = new SyneLin.Common.PlugIn.Drawing2DControl();
                    myLegendControl.CustomPanel.ShowToolbar(CI.ControlLibraryWpf.SceneControl2D.ToolbarAction.None);

                }
                return myLegendControl;
            }
        }

        public SyneLin.Common.PlugIn.Drawing2DControl DetailedControl
        {
            get
            {
                // The 'as' cast gives null when myDetailDrawing is null or is not a
                // Drawing2DControl.
                return this.myDetailDrawing as SyneLin.Common.PlugIn.Drawing2DControl;
            }
        }

        #region Some protected function
        /// <summary>
        /// The four reinforcement actions share CanReinforcementDesign, and both check actions
        /// share CanRunCheck. SetupDialog is disabled under RunAway or SectionDrd parents and
        /// otherwise falls out of the switch to true. AddLc is always disabled, and any unlisted
        /// action is enabled.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            switch (arg)
            {
                case ActionName.NormBlockVis:
                case ActionName.ReinfDesign:
                case ActionName.ReinfDesignNode:
                case ActionName.ExpTreeNode:
                    return CanReinforcementDesign;

                case ActionName.RunCheck:
                case ActionName.RunTaskCheck:
                    return CanRunCheck;

                case ActionName.SetupDialog:
                    // ActiveTask and its Parent must be non-null here; otherwise this throws
                    // NullReferenceException.
                    if (ActiveTask.Parent.Ident == TaskIdent.RunAway || ActiveTask.Parent.Ident == TaskIdent.SectionDrd)
                    {
                        return false;
                    }

                    break;
                case ActionName.AddLc:
                    return false;

                case ActionName.DRDAnalysis:
                    return CanDRDAnalysis();
            }

            return true;
        }

        /// <summary>
        /// Returns false unless a network is set and the service reports the model ready through a
        /// callback that has run before the method returns.
        /// </summary>
        private bool CanDRDAnalysis()
        {
            bool canAnalysis = false;

            if (NetworkHelper.IsNetworkSetted(this))
            {
                myService.IsModelAnalysisReady(
                    (bool isReady) =>
                    {
                        canAnalysis = isReady;
                    });
            }

            return canAnalysis;
        }

        private bool CheckDesignCode()
        {
            // Accepts only the two listed design codes; any other code throws rather than
            // returning false, so callers must expect an exception.
            switch (CssEditor.EmulatorInfo.DesignCode)
            {
                case CodeType.CSN_EN:
                case CodeType.CZ_EN1992_2005:
                    return true;
                default:
                    throw new ApplicationException(ExceptionText.EUROCODE);
            }
        }

        /// <summary>
        /// Dispatches a ribbon action. Every branch, including the base fallback, ends at
        /// RefreshRibbon so that CanAction results are refreshed.
        /// </summary>
        protected override void OnAction(string arg)
        {
            switch (arg)
            {
                case ActionName.NewProject:
                    CanExecuteNewProject();
                    break;

                case ActionName.ReinfDesign:
                    // Each reinforcement action sets its optimisation mode through
                    // MemoryResolverContext before QueueTypeContext, so the queue is built for
                    // that mode.
                    this.MemoryResolverContext(eDRDesignOptimization.eRiglet);
                    QueueTypeContext();
                    break;
                case ActionName.ReinfDesignNode:
                    this.MemoryResolverContext(eDRDesignOptimization.eRigletNode);
                    QueueTypeContext();
                    break;
                case ActionName.ExpTree:
                    this.MemoryResolverContext(eDRDesignOptimization.eRigletOptimization);
                    QueueTypeContext();
                    // Only ExpTree also runs the analysis, controller and manager contexts after
                    // queueing.
                    DRDAnalysisContext();
                    this.ControllerContext();
                    ManagerContext();
                    break;
                case ActionName.ExpTreeNode:
                    this.MemoryResolverContext(eDRDesignOptimization.eRigletNodeOptimization);
                    QueueTypeContext();
                    break;
                case ActionName.PackageQueue:
                    this.PackageQueueContext(false);
                    ManagerContext();
                    break;
                case ActionName.MoveForce:
                    // Design options are applied before the controller, queue and manager contexts
                    // are rebuilt.
                    this.DRDesignOptionsApply();
                    this.ControllerContext();
                    QueueTypeContext();
                    ManagerContext();
                    break;
                case ActionName.EditLoad:
                    CloneLoad();
                    break;
                case ActionName.NormBlockVis:
                    BlockLimitVisibilityLoad();
                    QueueTypeContext();
                    break;
                case ActionName.EditCs:
                    EditCrossSection();
                    break;
                case ActionName.EditCss:
                    CanExecuteCssEdit();
                    break;
                // Does nothing except the ribbon refresh at the end.
                case ActionName.RepainSymbol:
                    break;
                case ActionName.RunCheck:
                    try
                    {
                        // Uses the GeneralDrd child's check settings. If that child is not a
                        // TaskCheckVM, the cast gives null and the Setup access throws; that
                        // exception is logged and shown like any other exception raised
                        // synchronously by the call.
                        myService.RunCheck((myChildVM[TaskIdent.GeneralDrd] as TaskCheckVM).Setup.CheckSettings,
                            SelectedCaseId, SelectedCombinationId, SelectedCaseType, (bool b) => { });
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogError("Check failed", ex, null);
                        MessageBoxResult result = MessageBox.Show(Properties.Resources.CheckFailedText, Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    break;
                case ActionName.RunTaskCheck:
                    try
                    {
                        // Same as RunCheck, but passes ActiveTask.Parent so the check is run for
                        // that task.
                        myService.RunTaskCheck((myChildVM[TaskIdent.GeneralDrd] as TaskCheckVM).Setup.CheckSettings, ActiveTask.Parent,
                            SelectedCaseId, SelectedCombinationId, SelectedCaseType, (bool b) => { });
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogError("Check failed", ex, null);
                        MessageBoxResult result = MessageBox.Show(Properties.Resources.CheckFailedText, Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    break;
                case ActionName.SetupDialog:
                    DesignSetupDialog();
                    break;
                case ActionName.AddCss:
                    myService.AddCrossSection((bool b) => { });
                    break;
                case ActionName.AddLc:
                    myService.AddLoadCase((bool b) => { });
                    break;
                case ActionName.DRDAnalysis:
                    RunDRDAnalysis();
                    break;
                default:
                    base.OnAction(arg);
                    break;
            }

            RefreshRibbon();
        }

        private void DesignSetupDialog()
        {
            // Shows a fixed message in place of a real dialog.
            App.DatabaseMessageBox("Setup Dialog", "Dialog for setup builder and steel design", MessageDesign.NoImage);
        }


        /// <summary>
        /// Clears the optimisation results only while CanActionGetServerStatus is true; otherwise
        /// it does nothing.
        /// </summary>
        public  void ClearAreaOptimizationResultsIfAny()
        {
            if (CanActionGetServerStatus)
            {
                ClearAreaOptimizationResults();
            }
        }
        private void ClearAreaOptimizationResults()
        {
            DRDEditorWr editorWr = CssEditor;
            // The lambda sets IsOptimizationVer to false on what FreeCaches passes it, before the
            // service is told to reset its optimal-solution state.
            editorWr.FreeCaches((h) => { h.IsOptimizationVer = false; });
            myService.SetOptimalSolutionState((bool x) => { });
        }
        #endregion
        /// <summary>
        /// Asks for confirmation first. A closed dialog gives a null answer, which
        /// GetValueOrDefault turns into false, so nothing is cleared. The server status is checked
        /// again inside ClearAreaOptimizationResultsIfAny.
        /// </summary>
        private void ClearAreaOptimizationResultsRequestConfirm()
        {
            if (CanActionGetServerStatus)
            {
                App.DatabaseMessageBox(Properties.Resources.ClearAreaOptimizationCaption, Properties.Resources.ClearAreaOptimizationQuestion, MessageDesign.Question,
                    (bool? delete) =>
                    {
                        if (delete.GetValueOrDefault())
                        {
                            this.ClearAreaOptimizationResultsIfAny();
                        }
                    });
            }
        }

        /// <summary>
        /// The case is picked with a default CombinationType. The callback warns when the result is
        /// missing and then passes the service's answer on to the caller. The method's own return
        /// value comes from NetworkHelper.IsModelAnalysisReady and does not depend on that answer.
        /// </summary>
        private bool CheckDRDesignResultsReady(CaseCaseSelectType caseSelectType, Action<bool> callback)
        {
            CaseCaseSelectType caseSelectTypeInt = caseSelectType;
            int selectedCase = SetupGetSelectedCase(default(CombinationType));
            myService.IsResultReady(selectedCase, (bool isResOk) =>
            {
                if (!isResOk)
                {
                    switch (caseSelectTypeInt)
                    {
                        case CaseCaseSelectType.eDRDCST_LoadCase:
                            App.DatabaseMessageBox("No DRD results", "DRD result are not ready, DRD result for selected LC is not available.", MessageDesign.NoImage);
                            break;
                        case CaseCaseSelectType.eDRDCST_Combo:
                            App.DatabaseMessageBox("No DRD results", "DRD result are not ready, DRD result for selected COMBO is not available.", MessageDesign.NoImage);
                            break;
                        default:
                            // Thrown inside the callback before callback(isResOk) runs, so the
                            // caller's callback is not invoked for an unknown selection type.
                            throw new Exception("Unknown eDRDCaseSelectType");
                    }
                }
                callback(isResOk);
            });  
            return NetworkHelper.IsModelAnalysisReady(ActiveTask);
        }

        /// <summary>
        /// Accepts only the four reinforcement optimisation types and throws for any other type. A
        /// failed readiness check shows a message, and the answer is always passed on to the
        /// callback.
        /// </summary>
        internal bool CheckDRDReinforcementDesignReady(eDRDesignOptimization type, Action<bool> callback)
        {
            switch (type)
            {
                case eDRDesignOptimization.eRiglet:
                case eDRDesignOptimization.eRigletNode:
                case eDRDesignOptimization.eRigletOptimization:
                case eDRDesignOptimization.eRigletNodeOptimization:
                // Reinforcement design
                {
                    bool resOK = false;
                    myService.IsReinforcementReadyForPrestressDesign(type, (bool resOk) =>
                    {
                        resOK = resOk;
                        if (!resOk)
                        {
                            App.DatabaseMessageBox("Some items are not ready for reinforcement design", "Reinforcement design could be done according to the result information shown in the tree. The user should adjust the design options and run Reinforcement design once again.", MessageDesign.NoImage);
                        }
                        callback(resOk);
                    });  
                    // This reflects the service's answer only if the callback ran before this
                    // line; otherwise the initial false is returned.
                    return resOK;
                }

                default:
                    throw new ApplicationException("Unknown DesignType");
            }
        }
    }
}
