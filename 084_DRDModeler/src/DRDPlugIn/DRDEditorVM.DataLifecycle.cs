/*
 * Manages the editor view model's lifecycle: one-time setup and matching teardown of the data
 * contract, view-model setup, default drawing-setup values, and handling of data-change
 * notifications. The bInitialize flag pairs InitializeDataContract with CleanDataContract, and
 * OnDispose removes event handlers that CreateSetupWrapper and InitializeDrawingSetup attach. Data
 * changes go from OnDataChanged, which wraps a dispatch call between true and false flag calls, to
 * OnDataChangedHandler. That handler sets bChangedBeforeUpdate so that UpdateData later decides
 * whether to call the service or finish at once. Most asynchronous methods pass their own
 * continuation to myService and call the caller's callback from there, so CreateDataWrapper must
 * assign myService first. Closing goes CloseData, then CleanAll, which waits for the service's
 * CloseData before running CleanVM and CleanDataContract and then calling back.
 */
using GALVENO.UI.Common.Controls;
using DRDModeler.DataProviderService;
using DRDModeler.PresentationModel;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign.Enums;
using SyneLin.DRDesignPresenter;
using SyneLin.IdeaProject;
using SyneLin.MprlManager.DataProvider;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// ViewModel of MultiPage task.
    /// </summary>
    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        #region Methods

        /// <summary>
        /// Initialize DataContract by binding.
        /// </summary>
        /// <param name="bStart">bStart flag</param>
        protected override void InitializeDataContract(bool bStart)
        {
            // bInitialize makes repeated calls no-ops until CleanDataContract clears it; the flag
            // is set after the first two calls and before the plug-in controller step.
            if (!bInitialize)
            {
                NodeSerializer.QuotePlugin(this);
                AssistantSet.QuotePlugin(this, bStart);
                bInitialize = true;

                // Only a controller that casts to PlugInControllerBase gets the follow-up call; a
                // null result or any other type skips it without error.
                PlugInControllerBase plugInController = ContextInfo.QuotePlugin(this) as PlugInControllerBase;
                if (plugInController != null)
                    PartitionAttribute.QuotePlugin(plugInController);
            }
        }

        /// <summary>
        /// Initialize VM
        /// </summary>
        private void InitializeVM()
        {
            // The header is stored in a field that OnDataChangedHandler rebuilds the same way when
            // one particular key changes and the field is already non-null.
            headerForComparisonOfChanges = ActionInvoker.QuotePlugin(EmulatorSerializer.QuotePlugin(ServerSet.QuotePlugin(this)));

            // firstOpen is cleared at the end of this block, so the milestone checks run only on
            // the first InitializeVM call.
            if (firstOpen)
            {
                bool? bSelectedMilestone = MemoryConverter.QuotePlugin(headerForComparisonOfChanges);
                // The nullable bool is passed by ref and may be changed by this call, so it is
                // read again from the header before it is handed to the second check.
                if (ContextSettings.QuotePlugin(ref bSelectedMilestone))
                {
                    bSelectedMilestone = MemoryConverter.QuotePlugin(headerForComparisonOfChanges);
                    // PackageEditor runs only when the first check succeeds and the second one
                    // returns false.
                    if (!ProjectResolver.QuotePlugin(ref bSelectedMilestone))
                        PackageEditor.QuotePlugin(this);
                }
                firstOpen = false;
            }

            ViewList.QuotePlugin(PluginToken.QuotePlugin(this), null);

            PathScope.QuotePlugin(VectorDictionary.QuotePlugin(this), null);

            OutlineHelper.QuotePlugin(BitmapService.QuotePlugin(this), null);

            // The row index is read from the drawing setup and passed to the second of the two
            // calls made on the same NodeEventArgs child.
            int nSelectedRow = ResourceProvider.QuotePlugin(NetworkSet.SelectDisk(this));

            PaneFactory.QuotePlugin(NodeEventArgs.QuotePlugin(this), null);

            WindowSite.QuotePlugin(NodeEventArgs.QuotePlugin(this), nSelectedRow);

            FormFactory.QuotePlugin(DirectorySerializer.QuotePlugin(this), null);

            DriveCollection.QuotePlugin(DirectorySerializer.QuotePlugin(this), FormScope.QuotePlugin(NetworkSet.SelectDisk(this)));

            ServerEditor.QuotePlugin(PathAttribute.QuotePlugin(this), null);

            ProjectList.QuotePlugin(ProjectLoader.QuotePlugin(this), null);

            TemplateContext.QuotePlugin(EditorTree.QuotePlugin(this), null);

            ConfigInfo.QuotePlugin(this);

            // The same StubHelper value goes to both this call, together with myService, and the
            // FileProvider call below.
            NodeContext.QuotePlugin(myService, StubHelper.QuotePlugin(this));

            FileProvider.QuotePlugin(this, StubHelper.QuotePlugin(this));

            SymbolSettings.QuotePlugin(this);

            AddinDesigner.QuotePlugin(this);

            // The three results are local variables and are not read again within this method.
            bool hitRC = ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eoReinforceConcreteArea, null);
            bool hitMember = ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eoMemberArea, null);
            bool hitMeshReinf = ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eoSupportReinf, null);
        }

        private void SetFlagClearResultItem()
        {
            // The completion lambda returns at once, so nothing here waits for or reacts to the
            // service's completion.
            AssemblyContext.QuotePlugin(myService, (b) => { return; });
        }

        /// <summary>
        /// Initialize DrawingSetup
        /// </summary>
        private void InitializeDrawingSetup()
        {
            // XA file preview
            string previewXAPath = null;
            object prefMainXA = null;
            // The preference is read by ref into an object; when it stays null, the SymbolDesigner
            // check is skipped and previewXAPath keeps its current value.
            ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 874, ref prefMainXA);
            if (prefMainXA != null)
            {
                if (SymbolDesigner.QuotePlugin(prefMainXA))
                    previewXAPath = ServerProvider.QuotePlugin();
            }
            object prefPlugInCSS = null;
            // This preference is checked after the first one, so when both pass, the ViewHelper
            // path replaces the ServerProvider path.
            ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 875, ref prefPlugInCSS);
            if (prefPlugInCSS != null && SymbolDesigner.QuotePlugin(prefPlugInCSS))
                previewXAPath = ViewHelper.QuotePlugin();

            // Layout section
            DiskContext.QuotePlugin(NetworkSet.SelectDisk(this), ActivatorEventArgs.QuotePlugin(NodeEventArgs.QuotePlugin(this)));

            ImageLoader.QuotePlugin(NetworkSet.SelectDisk(this), OptionsFactory.QuotePlugin(DirectorySerializer.QuotePlugin(this)));

            ActionSet.QuotePlugin(NetworkSet.SelectDisk(this), AddinStack.QuotePlugin(PluginToken.QuotePlugin(this)));

            // The extra setup call runs only when the count from the PluginToken child is above
            // zero; zero skips it.
            if (AddinStack.QuotePlugin(PluginToken.QuotePlugin(this))> 0)
                ConditionResolver.QuotePlugin(NetworkSet.SelectDisk(this), NodeOptions.QuotePlugin(TemplateDesigner.QuotePlugin(SolutionType.QuotePlugin(PluginToken.QuotePlugin(this)))));
            DatabaseLayout.QuotePlugin(NetworkSet.SelectDisk(this), SummaryResultType.sdBasicLoadsReinfArea);

            // The value is read once and picks the broader or narrower enum value for two result
            // settings; the VectorEditor line below calls ControlSet again instead of reusing it.
            bool bIsOpenedProjectCOM = ControlSet.QuotePlugin();
            AssemblyHelper.QuotePlugin(
                NetworkSet.SelectDisk(this), bIsOpenedProjectCOM ? ConcreteUlsResultType.cdrAll : ConcreteUlsResultType.cdrDocumentResults);
            StreamType.QuotePlugin(NetworkSet.SelectDisk(this), default(TypeValueCut));

            DeploymentDictionary.QuotePlugin(NetworkSet.SelectDisk(this), ReinforcementUlsResultType.rsdResults);

            BookmarkSite.QuotePlugin(NetworkSet.SelectDisk(this), false);
            PaneProvider.QuotePlugin(
                NetworkSet.SelectDisk(this), bIsOpenedProjectCOM ? BondModelResultType.prAll : BondModelResultType.prSelected);
            BookmarkManager.QuotePlugin(NetworkSet.SelectDisk(this), DeflectionResultType.rtExtremeValues);

            XmlFileService.QuotePlugin(NetworkSet.SelectDisk(this), DeflectionCheckResultType.tsdAllMembers);

            ConditionTable.QuotePlugin(NetworkSet.SelectDisk(this), false);
            
            WindowEditor.QuotePlugin(NetworkSet.SelectDisk(this), StressLimitationResultType.sdpResults);
            MenuItemDesigner.QuotePlugin(NetworkSet.SelectDisk(this), CrackWidthResultType.crsdSelectedMembers);

            ToolboxSite.QuotePlugin(NetworkSet.SelectDisk(this), false);
            PartitionContext.QuotePlugin(NetworkSet.SelectDisk(this), SLSDeflectionType.rsdExtreme);

            VectorEditor.QuotePlugin(NetworkSet.SelectDisk(this), ControlSet.QuotePlugin() ? AuxiliaryResultType.rsdFRPAllResults : AuxiliaryResultType.rsdFRPResults);

            ControlEditor.QuotePlugin(
                NetworkSet.SelectDisk(this), ReinforcementRatioResultType.rsdAddedReinfRatio);

            StubList.QuotePlugin(NetworkSet.SelectDisk(this), ReinforcementModelType.msRCCrossSection);

            ReferenceScope.QuotePlugin(NetworkSet.SelectDisk(this), false);

            // Each of the lines from here to the zoom values writes a fixed default into the
            // drawing setup returned by NetworkSet.SelectDisk(this).
            Page.QuotePlugin(NetworkSet.SelectDisk(this), 1.0);
            
            // report contents of reports
            PartitionDictionary.QuotePlugin(NetworkSet.SelectDisk(this), 1.0);
            ComponentStream.QuotePlugin(NetworkSet.SelectDisk(this), 0.0);
            PcitureLayout.QuotePlugin(NetworkSet.SelectDisk(this), eLoadReactionDrawItem.ertDesignLoad);

            DirectoryStream.QuotePlugin(NetworkSet.SelectDisk(this), false);

            DialogSettings.QuotePlugin(NetworkSet.SelectDisk(this), true);

            // for SubItem
            SelectionSerializer.QuotePlugin(NetworkSet.SelectDisk(this), true);
            MenuItemDictionary.QuotePlugin(NetworkSet.SelectDisk(this), true);
            ConfigFactory.QuotePlugin(NetworkSet.SelectDisk(this), true);

            //load impulse
            PartitionHelper.QuotePlugin(NetworkSet.SelectDisk(this), LabelValueType.lvtValue);
            TemplateEditor.QuotePlugin(NetworkSet.SelectDisk(this), NonCurrentLoadTypePresentation.nltNone);

            // zoom parameters
            PageToken.QuotePlugin(NetworkSet.SelectDisk(this), 1.0);
            ServerManager.QuotePlugin(NetworkSet.SelectDisk(this), 1.0);

            // The as-cast yields null when the control is not a Drawing2DControl; the scene steps
            // are then skipped, but scene2D is still passed, possibly null, when the chart window
            // is built.
            SyneLin.Common.PlugIn.Drawing2DControl scene2D = DiskSet.QuotePlugin(this) as SyneLin.Common.PlugIn.Drawing2DControl;
            if (scene2D != null)
            {
                if (ActivityList.QuotePlugin(scene2D) != null)
                {
                    // OnHitMouseInScene is attached here and detached in CleanVM by the matching
                    // call on the same object, so the two calls have to stay paired.
                    ProjectHelper.QuotePlugin(ToolboxLayout.QuotePlugin(ActivityList.QuotePlugin(scene2D)), OnHitMouseInScene);
                    if (NodeType.QuotePlugin(ActivityList.QuotePlugin(scene2D)))
                    {
                        DeploymentSettings.QuotePlugin(ActivityList.QuotePlugin(scene2D), false);
                        RegistryQueue.QuotePlugin(ActivityList.QuotePlugin(scene2D), default(CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape));
                    }

                    ProjectContext.QuotePlugin(ToolboxLayout.QuotePlugin(ActivityList.QuotePlugin(scene2D)), previewXAPath);
                    DriveHelper.QuotePlugin(ActivityList.QuotePlugin(scene2D), ProjectTable.QuotePlugin(this));
                }
            }

            // When no check child exists for the key, CheckVM is not assigned and the preview path
            // is not passed on.
            TaskCheckVM checkTaskRC = GetChild<TaskCheckVM>(OutlineTree.QuotePlugin(16975));
            if (checkTaskRC != null)
            {
                ProjectTable.QuotePlugin(this).CheckVM = checkTaskRC;
                TemplateHelper.QuotePlugin(checkTaskRC, previewXAPath);
            }

            // The chart window is built only once; later calls keep the existing window and leave
            // its settings unchanged. It starts with Collapsed visibility.
            if (chartWindow == null)
            {
                chartWindow = ActionOptions.QuotePlugin(PackageQueue.QuotePlugin(ConfigScope.QuotePlugin()), scene2D, default(FloatingWindowPositionMode));
                ControlService.QuotePlugin(chartWindow, TemplateInvoker.QuotePlugin(scene2D, ProjectTable.QuotePlugin(this)));
                ActivitySet.QuotePlugin(chartWindow, BookmarkQueue.QuotePlugin());
                ServerEventArgs.QuotePlugin(chartWindow, System.Windows.Visibility.Collapsed);
            }

        }

        /// <summary>
        /// Handling of item selection event in drawing
        /// </summary>
        private bool SetActualLoadImpulseAfterSelection(int operationId)
        {
            // The predicate matches impulses by operationId, and FirstOrDefault returns the first
            // match or null.
            Func<LoadImpulseDataVM, bool> df = t => t.operationId == operationId;

            TaskLoadsVM taskLoadsVM = GetChild<TaskLoadsVM>(OutlineTree.QuotePlugin(21728));
            if (taskLoadsVM != null)
            {
                // The impulse list is searched only when the loads child reports 5; any other
                // value, or a missing child, returns false.
                if (DriveEditor.QuotePlugin(taskLoadsVM) == 5)
                {
                    LoadImpulseDataVM loadImpulse = ActivatorTree.QuotePlugin(BitmapService.QuotePlugin(this)).FirstOrDefault(df);
                    if (loadImpulse != null)
                    {
                        // A found impulse has its value passed to the loads child's object and is
                        // then handed both to this view model's child and to a second presenter;
                        // true tells the caller the selection was handled.
                        Options.QuotePlugin(SolutionType.QuotePlugin(EmulatorHelper.QuotePlugin(taskLoadsVM)));
                        FileInvoker.QuotePlugin(SolutionType.QuotePlugin(EmulatorHelper.QuotePlugin(taskLoadsVM)), AspectContext.QuotePlugin(loadImpulse));
                        PartitionResolver.QuotePlugin(BitmapService.QuotePlugin(this), loadImpulse);
                        PartitionResolver.QuotePlugin(ResourceInvoker.QuotePlugin(SolutionType.QuotePlugin(PluginToken.QuotePlugin(this))), loadImpulse);
                        return true;
                    }
                }
            }
            // Reached when the loads child is missing, reports a value other than 5, or no impulse
            // has the given operationId.
            return false;
        }

        /// <summary>
        /// Clean attach data
        /// </summary>
        protected override void CleanDataContract()
        {
            // This is the reverse of InitializeDataContract: it runs only after initialization and
            // clears the flag, so a later InitializeDataContract runs its steps again.
            if (bInitialize)
            {
                NodeSettings.QuotePlugin(this);

                IconTable.QuotePlugin(this);
                bInitialize = false;
            }
        }

        /// <summary>
        /// Clean attach data
        /// </summary>
        private void CleanVM()
        {
            // The null check keeps SymbolConverter from being called when the PluginToken child
            // has no object.
            if (SolutionType.QuotePlugin(PluginToken.QuotePlugin(this)) != null)
                SymbolConverter.QuotePlugin(SolutionType.QuotePlugin(PluginToken.QuotePlugin(this)));

            TaskCheckVM checkTaskRC = GetChild<TaskCheckVM>(OutlineTree.QuotePlugin(16975));
            if (checkTaskRC != null)
                AspectSettings.QuotePlugin(checkTaskRC, false);

            ConfigAttribute.QuotePlugin(DirectorySerializer.QuotePlugin(this));

            TreeNodeStack.QuotePlugin(PluginToken.QuotePlugin(this));

            BookmarkInfo.QuotePlugin(VectorDictionary.QuotePlugin(this));
            MemoryTree.QuotePlugin(BitmapService.QuotePlugin(this));

            FunctionQueue.QuotePlugin(NodeEventArgs.QuotePlugin(this));

            OutlineScope.QuotePlugin(PathAttribute.QuotePlugin(this));

            MenuItemSettings.QuotePlugin(ProjectLoader.QuotePlugin(this));

            ContextStack.QuotePlugin(EditorTree.QuotePlugin(this));

            // The dictionary's enumerator is a struct, so it is advanced and read through ref; a
            // copy passed by value would never move the original forward.
            Dictionary<TaskIdent, IVMControllerChild>.Enumerator childEnumerator = ActivatorEditor.QuotePlugin(myChildVM);
            try
            {
                while (AspectStack.QuotePlugin(ref childEnumerator))
                {
                    KeyValuePair<TaskIdent, IVMControllerChild> childTaskVM = MethodSite.QuotePlugin(ref childEnumerator);
                    MenuItemType.QuotePlugin(Client.QuotePlugin(ref childTaskVM));
                }
            }
            finally
            {
                // The finally block disposes the enumerator even if a child's cleanup call throws
                // partway through the loop.
                childEnumerator.Dispose();
            }

            // This removes the mouse handler that InitializeDrawingSetup added, on the same scene
            // object, when that object is present.
            Drawing2DControl scene2D = DiskSet.QuotePlugin(this) as Drawing2DControl;
            if (scene2D != null)
            {
                if (ActivityList.QuotePlugin(scene2D) != null)
                    AssistantHelper.QuotePlugin(ToolboxLayout.QuotePlugin(ActivityList.QuotePlugin(scene2D)), OnHitMouseInScene);
            }
        }

        /// <summary>
        /// Called when DataContract is being disposed
        /// </summary>
        protected override void OnDispose()
        {
            // Layout is written to settings storage before references and handlers are released.
            SyneLin.Common.SettingsStorage.WriteData(Layout);
            myEyeshotControl = null;
            // This removes MainDrawingSetup_OnChanged, the handler that CreateSetupWrapper
            // attaches, so setup changes no longer reach a disposed view model.
            DriveInvoker.QuotePlugin(NetworkSet.SelectDisk(this), MainDrawingSetup_OnChanged);
            // The preferences-changed subscription is removed here as well, so
            // OnPreferencesHasBeenChanged is not called after disposal.
            DeploymentAttribute.QuotePlugin(BuilderOptions.QuotePlugin(this).GetEvent<SyneLin.WsBase.ApplicationPreferencesChangedEvent>(), OnPreferencesHasBeenChanged);
            SolutionEventArgs.QuotePlugin(this);
        }
        #endregion

        #region Binding / Copy & Clone DataContracts (implements IVMController<DRDDataContract_old,DRDDrawingSetupWr, TaskIdent>)

        /// <summary>
        /// Create concrete DataWrapper
        /// </summary>
        protected override IWrController<DRDDataContract> CreateDataWrapper(IUnityContainer container, IUrService ur)
        {
            // Register service
            myService = container.Resolve<IDRDEditorDAL>();
            // The wrapper is built on the service resolved just above and is registered as
            // IWrDataRecorder, so later resolves of that interface return this same instance.
            DRDEditorWr reportDataWrapper = new DRDEditorWr(ur, myService);
            container.RegisterInstance<IWrDataRecorder>(reportDataWrapper);

            // The library data object is built from an IWsPipe taken from a container, stored in
            // myDalLibData and registered under the same key in the wrapper's container.
            myDalLibData = GroupConverter.QuotePlugin(NetworkProvider.QuotePlugin(this).Resolve<IWsPipe>(), OutlineTree.QuotePlugin(28029));
            PaneStack.QuotePlugin(reportDataWrapper).RegisterInstance<IDalWsLibMulti>(OutlineTree.QuotePlugin(28029), myDalLibData);

            return reportDataWrapper;
        }

        /// <summary>
        /// Repeats the controller step from InitializeDataContract whenever the report setup
        /// collection changes; sender and arguments are not used.
        /// </summary>
        private void ReportSetup_OnChanged(object sender, DiCollectionChangedArgs arg)
        {
            PlugInControllerBase plugInController = ContextInfo.QuotePlugin(this) as PlugInControllerBase;
            if (plugInController != null)
                PartitionAttribute.QuotePlugin(plugInController);
        }

        /// <summary>
        /// Create concrete SetupWrapper
        /// </summary>
        protected override DRDDrawingSetupWr CreateSetupWrapper(IUnityContainer container, IUrService ur)
        {
            DRDDrawingSetupWr wrapper = QueueResolver.QuotePlugin();
            WindowService.QuotePlugin(wrapper, DeploymentDesigner.QuotePlugin());
            BuilderSet.QuotePlugin(ur, wrapper);
            // The handler attached to the wrapper here is removed again in OnDispose.
            PathType.QuotePlugin(wrapper, MainDrawingSetup_OnChanged);
            return wrapper;
        }

        /// <summary>
        /// Process DataChanged message and notify
        /// </summary>
        protected override void OnDataChanged(DataChangedEventArg arg)
        {
            // The dispatch call is placed between a true call and a false call, so it runs while
            // the true state is set.
            ActivatorResolver.QuotePlugin(this, true);

            MethodEditor.QuotePlugin(this, arg);

            ActivatorResolver.QuotePlugin(this, false);
        }

        private void OnDataChangedHandler(DataChangedEventArg arg)
        {
            // bChangedBeforeUpdate is set below, ahead of every early return, so UpdateData sees
            // the change even when the rest of this handler is skipped.
            StreamStack.QuotePlugin(this, arg);
            ActivityResolver.QuotePlugin(StubLoader.QuotePlugin(this));

            // Update Attached Wrappers
            bChangedBeforeUpdate = true;

            // When the change list holds exactly one entry and it matches this key, the handler
            // stops here.
            if (BuilderScope.QuotePlugin(EmulatorFactory.QuotePlugin(arg)) == 1)
                if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(16594)))
                    return;

            // The header is rebuilt only if InitializeVM has already set it; while it is null,
            // this key leaves it null.
            if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(28044)) && headerForComparisonOfChanges != null)
                headerForComparisonOfChanges = ActionInvoker.QuotePlugin(EmulatorSerializer.QuotePlugin(ServerSet.QuotePlugin(this)));

            // Any of these three keys clears the selection and calls ControlQueue; all other
            // changes go to the else branch.
            if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(15833))
                || ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(6232))
                || ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(16504)))
            {
                ActionDictionary.SelectDisk(this, null);
                ControlQueue.QuotePlugin(this);
            }
            else
            {
                // In the else branch, each of these three keys ends the handler before PageManager
                // is called.
                if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(28044)))
                    return;

                if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(18467)))
                    return;

                if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(18500)))
                    return;

                // bData is true when at least one changed entry does not match the key tested at
                // the end of this method; an empty list gives false.
                bool bData = EmulatorFactory.QuotePlugin(arg).Any(k => !AssistantLoaderResourceContext.QuotePlugin(DockingPaneSerializerPcitureEditor.QuotePlugin(ref k), OutlineTree.QuotePlugin(18434)));
                PageManager.QuotePlugin(this, bData);
            }

            // This final check runs after either branch unless an earlier return has been taken.
            if (ActionDesigner.QuotePlugin(EmulatorFactory.QuotePlugin(arg), OutlineTree.QuotePlugin(18434)))
                PathConverter.QuotePlugin(this, arg);
        }

        /// <summary>
        /// The result-clearing call runs at most once per event: only when FunctionStack is true
        /// and the change list is non-null and non-empty, and only if some entry is a delete or
        /// some entry matching the key has a non-null record value.
        /// </summary>
        public void AssessAreaOptimizationResultsDeleteOnReinfChange(DataChangedEventArg arg)
        {
            // the check results are immediately deleted if reinforcement is changed
            if (FunctionStack.QuotePlugin(this))
            {
                if (EmulatorFactory.QuotePlugin(arg) != null)
                {
                    if (BuilderScope.QuotePlugin(EmulatorFactory.QuotePlugin(arg)) > 0)
                    {
                        if (EmulatorFactory.QuotePlugin(arg).Any(f => f.Key == DataChangedEventArg.cDataChanged_Delete) ||
                            EmulatorFactory.QuotePlugin(arg).Any(x =>
                            {
                                if (RegistrySet.QuotePlugin(DockingPaneSerializerPcitureEditor.QuotePlugin(ref x), OutlineTree.QuotePlugin(18434)))
                                {
                                    DataChangedEventArg.Rec rec = ConditionEditorPcitureEditor.QuotePlugin(ref x);
                                    return BitmapSettingsPcitureEditor.QuotePlugin(ref rec) != null;
                                }
                                return false;
                            }))
                            DeviceEventArgs.QuotePlugin(this);
                    }
                }
            }
        }

        #endregion

        // Callbacks:
        private void ActualItemDataChanged(bool deleteDesignResults)
        {
            // The continuation regenerates the scene without a callback of its own, so the caller
            // is not told when regeneration ends.
            PluginEditor.QuotePlugin(this, deleteDesignResults, () => ItemChangedSceneRegenerate(null));
        }

        internal void ItemChangedSceneRegenerate(Action callback)
        {
            // The optimization value is computed with a default CombinationType, and the callback
            // runs only after the service reports completion.
            int avOptimization = EditorCollection.QuotePlugin(this, default(SyneLin.DRDesign.CombinationType));
            StoreLoader.QuotePlugin(myService, avOptimization, (done) =>
            {
                if (callback != null)
                    callback();
            });
        }

        public void ItemDataChanged(List<System.Guid> selItemChanged)
        {
            // The public overload supplies tt as the continuation that runs after the service
            // finishes.
            ItemDataChanged(selItemChanged, () => tt());
        }

        private void ItemDataChanged(List<System.Guid> selItemChanged, Action callback)
        {
            // Both this overload and the two-argument ActualItemDataChanged make the same two
            // calls before the service request; they differ only in the service operation.
            ToolboxDesigner.QuotePlugin(this, false);

            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(27114));
            AssemblyDesigner.QuotePlugin(myService, selItemChanged, (done) =>
            {
                if (callback != null)
                    callback();
            });
        }

        private void ActualItemDataChanged(bool deleteDesignResults, Action callback)
        {
            ToolboxDesigner.QuotePlugin(this, false);

            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(27114));
            LineSerializer.QuotePlugin(myService, deleteDesignResults, (done) =>
            {
                if (callback != null)
                    callback();
            });
        }

        public override void OpenData(Action<bool> callback)
        {
            // The service's done flag is passed on unchanged; a null callback simply discards it.
            MethodScope.QuotePlugin(myService, (done) =>
            {
                if (callback != null)
                    callback(done);
            });
        }

        internal void Scene3DClean(Action callback)
        {
            ResourceContextResourceContext.QuotePlugin(myService, DriveLoader.QuotePlugin(FormLoader.SelectDisk(this)), callback);
        }

        public override void RefreshUI()
        {
            // refreshUIlock blocks a nested RefreshUI while the plug-in refresh runs; the refresh
            // happens only when the owner is a DRDPlugIn.
            if (!refreshUIlock)
            {
                if (ContextInfo.QuotePlugin(this) is DRDPlugIn)
                {
                    refreshUIlock = true;
                    PcitureEditorResourceContext.QuotePlugin(ContextInfo.QuotePlugin(this) as DRDPlugIn);
                    refreshUIlock = false;
                }
            }
        }

        public override void RefreshData(Action<bool> callback)
        {
            // The caller's callback always receives false, whatever the refresh did.
            ToolboxServiceResourceContext.QuotePlugin(this, () =>
            {
                if (callback != null)
                    callback(false);
            });
        }

        public override void CanClose(Action<bool> callback)
        {
            // The report child is cast directly, so a child of another type throws; when the
            // report step completes, the callback always gets true.
            TaskReportVM reportTask = (TaskReportVM)OptionsType.QuotePlugin(myChildVM, TaskIdent.tidReport);
            ConfigTypeResourceContext.QuotePlugin(TextFileInvokerResourceContext.QuotePlugin(reportTask), () => callback(true));
        }

        public override void UpdateData(Action callback)
        {
            // When no data change has been handled since the flag was last cleared, the callback
            // runs at once without calling the service.
            if (bChangedBeforeUpdate)
            {
                OptionsScopeResourceContext.QuotePlugin(myService, (done) =>
                {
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

        public override void CloseData(Action callback)
        {
            // The done value is ignored, so cleanup starts whenever the close step completes.
            PluginSiteResourceContext.QuotePlugin(this, (done) =>
            {
                CleanAll(callback);
            });
        }

        private void CleanAll(Action callback)
        {
            // In the nested callbacks, the service's CloseData completes before CleanVM and
            // CleanDataContract run, and the caller's callback comes last; discardView is not
            // used.
            DomainProvider.SelectDisk(this, () =>
            {
                myService.CloseData((discardView) =>
                {
                    CleanVM();
                    CleanDataContract();
                    callback();
                });
            });
        }
    }
}
