/*
 * Provides the plug-in editor's dialog, refresh and calculation entry points. Some methods open
 * modal dialogs, such as the calculation setup and the cross-section editors, and pass the user's
 * result back through callbacks. Others ask the active child task view model, chosen by its
 * TaskIdent, to refresh its legend, values or ribbon entries. The calculation starters build a log
 * file path and hand a completion callback to wsPipe.StartCalculation. Service queries through
 * myService deliver their results in callbacks, which then fill wrappers, header data or the child
 * tasks' nonconformity views.
 */
using CI.GraphicModel;
using GALVENO.UI.Common.Controls;
using DRDModeler.DRDDataHolders;
using DRDModeler.DRDPlugIn._03_Reinforcement.VM;
using DRDModeler.DRDPlugIn._04_Check;
using DRDModeler.DRDPlugIn._04_Check.VM;
using DRDModeler.DRDPlugIn._04_Check.VM.CheckResult;
using DRDModeler.DRDPlugIn.Scene3D;
using DRDModeler.Geometry;
using DRDModeler.InfoControls;
using DRDModeler.IronConcrete.ViewModels;
using DRDModeler.IronConcrete.Views;
using DRDModeler.IronConcrete.Views.SettingsDialog;
using DRDModeler.Localization;
using DRDModeler.Operations;
using DRDModeler.Res;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignPresenter;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    // class, which contains all core data and functions
    // aggregates other VM and data objects and services (singletons)
    public partial class DRDEditorVM : 
        VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>,
        IDRDEditorVM
    {
        /// <summary>
        /// Does nothing until the 3D control exists. Otherwise it resets the viewport style first,
        /// so the palette colours and anti-aliasing set below are applied on top of the default
        /// style and not merged with earlier settings.
        /// </summary>
        private void SetViewPortSetting(PaletteSettingData paletteSetting)
        {
            if (myEyeshotControl == null) return;

            myEyeshotControl.GetViewportLayout().ResetStyle();

            IViewport v = myEyeshotControl.GetViewportLayout();

            System.Windows.Media.Color backColor = paletteSetting.BackgroundColor;
            System.Windows.Media.Color fadeColor = paletteSetting.FadeColor;

            // WPF colours are copied channel by channel into System.Drawing colours for the
            // viewport API. The first two colours passed both come from the background colour, and
            // the third comes from the fade colour.
            System.Drawing.Color colorUp = System.Drawing.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
            System.Drawing.Color colorDown = System.Drawing.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
            System.Drawing.Color colorFade = System.Drawing.Color.FromArgb(fadeColor.A, fadeColor.R, fadeColor.G, fadeColor.B);

            v.SetBackgroundColors(colorUp, colorDown, colorFade, 0.7);

            myEyeshotControl.GetViewportLayout().AntiAliasing = true;
            myEyeshotControl.GetViewportLayout().AntiAliasingSamplesNumber = AntialiasingSamplesNumberType.x8;
        }

        /// <summary>
        /// Only the reinforcement and check tasks have a legend to rebuild. With any other active
        /// task the call has no effect.
        /// </summary>
        public void RaiseLegendRegenerate()
        {
            if (ActiveChildItem.Ident == TaskIdent.OBJ_REINFORCEMENT)
            {
                ((TaskReinforcementVM)myChildVM[TaskIdent.OBJ_REINFORCEMENT]).RefreshLegend();
            }
            else
            {
                if (ActiveChildItem.Ident == TaskIdent.OBJ_CHECK)
                {
                    ((TaskCheckVM)myChildVM[TaskIdent.OBJ_CHECK]).RefreshLegend();
                }
            }
        }

        /// <summary>
        /// Which refresh runs depends on the active task. Check reloads its nonconformities and
        /// loads re-reads densities. Reinforcement regenerates its values only under area
        /// optimization; for example, with the reinforcement task active and any other optimization
        /// type, nothing happens.
        /// </summary>
        public void RaiseDetailedRegenerate()
        {
            if (ActiveChildItem.Ident == TaskIdent.OBJ_CHECK)
            {
                ((TaskCheckVM)myChildVM[TaskIdent.OBJ_CHECK]).ReloadNonconformities();
            }
            else
            {
                if (ActiveChildItem.Ident == TaskIdent.OBJ_LOADS)
                {
                    ((TaskLoadsVM)myChildVM[TaskIdent.OBJ_LOADS]).GetDensities();
                }
                else
                {
                    if (ActiveChildItem.Ident == TaskIdent.OBJ_REINFORCEMENT)
                    {
                        if (OptimizationType == eDRDesignOptimization.Area)
                        {
                            ((TaskReinforcementVM)myChildVM[TaskIdent.OBJ_REINFORCEMENT]).RegenerateValues();
                        }
                    }
                }             
            }
        }        

        public void RefreshReinforcementEditationButtons()
        {
            if (ActiveChildItem.Ident == TaskIdent.OBJ_REINFORCEMENT)
            {
                ((TaskReinforcementVM)myChildVM[TaskIdent.OBJ_REINFORCEMENT]).RefreshValuesDirect();
            }
        }

        #region New/Edit Css dlg     


        /// <summary>
        /// Opens the copy-cross-section dialog for cssId, falling back to the first cross section
        /// when the id is not found. First() throws if there are no cross sections. Materials are
        /// passed only when materialEdit is true, and the callback receives the new section's Id.
        /// </summary>
        public static void DirectNewCrossSectionDialog(IDRDEditorWr wrapper, int cssId, Action<int> callback, bool materialEdit = false)
        {
            CssDiWrapper cssWrapper = wrapper.DataCssInstances.GetCssWrapper(cssId);

            if (cssWrapper == null)
            {
                cssWrapper = wrapper.DataCssInstances.Values.First();
            }

            CssEditorDialogs.CopyCrossSection(cssWrapper.Instance, (type) => ((DRDEditorVM)wrapper.ThisVM).GetActualMaterial(type),
                materialEdit ? wrapper.Materials : null, materialEdit,
                wrapper.Container.Resolve<IDictionary<int, IUnitData>>(), (css) => { callback(css.Id); });
        }

        /// <summary>
        /// Opens the new-cross-section dialog. The filter excludes composite sections and allows
        /// design sections. Material lookup goes through the editor's GetActualMaterial, and the
        /// callback receives the created section's Id.
        /// </summary>
        public static void NewCrossSectionDialog(IDRDEditorWr wrapper, Action<int> callback)
        {
            CssTypeFilter filter = new CssTypeFilter();

            // filter used to view only steel cross sections
            filter.MaterialFilter = MaterialType.mtUndefined;
            filter.CompositeCss = false;
            filter.DRDesignCss = true;

            Func<MaterialType, MaterialMprlData> materialFunc = (MaterialType type) => ((DRDEditorVM)wrapper.ThisVM).GetActualMaterial(type);

            DiWrapperDictionary<MaterialData, MaterialDiWrapper> materials;
            // An empty materials collection is passed as null rather than as an empty dictionary.
            if (wrapper.Materials.Count != 0)
            {
                materials = wrapper.Materials;
            }
            else
            {
                materials = null;
            }

            CssEditorDialogs.NewCrossSection(filter, materialFunc, materials,
                wrapper.Container.Resolve<IDictionary<int, IUnitData>>(), wrapper.DataSettings.ConnectionService, (css) => { callback.Invoke(css.Id); }, true);
        }

        /// <summary>
        /// An id below 1 means no selection, and the method returns without calling the callback.
        /// Otherwise it shows a waiting cursor and opens the editor on the section, or on the first
        /// section if the id is unknown. The callback gets true only when the dialog returns an
        /// item.
        /// </summary>
        public static void EditCrossSectionDialog(IDRDEditorWr wrapper, int cssId, Action<bool> callback)
        {
            if (cssId < 1)
            {
                // nothing selected
                return;
            }

            (wrapper as DRDEditorWr).DRDesignViewModelWrapper.SetWaitingCursor(new WaitingInfo(TaskIdent.OBJ_GEOMETRY, Res.StringTable.msg_EditCrossSection));

            try
            {
                CssDiWrapper cssWrapper = wrapper.DataCssInstances.GetCssWrapper(cssId);

                if (cssWrapper == null)
                {
                    cssWrapper = wrapper.DataCssInstances.Values.First();
                }

                CssEditorDialogs.EditCrossSection((mt) => ((DRDEditorVM)wrapper.ThisVM).GetActualMaterial(mt), wrapper.Materials,
                    true, cssWrapper.Instance, wrapper.Container.Resolve<IDictionary<int, IUnitData>>(), (item) => callback(item != null));
            }
            catch (Exception)
            {
                (wrapper as DRDEditorWr).DRDesignViewModelWrapper.SetRestoreCursor(null);
                // On any exception the waiting cursor is restored here and the caller still gets a
                // false result, so it is not left waiting for a callback.
                callback?.Invoke(false);
            }
        }
        #endregion Css

        #region Result checks                       

        /// <summary>
        /// Copying the handler to a local guards against it being unsubscribed between the null
        /// test and the call. A null property name tells WPF bindings that every property of this
        /// object may have changed.
        /// </summary>
        private void OnCheckResultsChanged()
        {
            PropertyChangedEventHandler changed = PropertyChanged;

            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(null));
            }            
        }

        /// <summary>
        /// Returns the current material data of the first material of the given type. When none
        /// matches, FirstOrDefault yields a default pair whose Value is null, so the result is
        /// null. It is also null when ActualMprl is not a MaterialMprlData.
        /// </summary>
        private MaterialMprlData GetActualMaterial(MaterialType type)
        {
            var material = EditorWrapper.MaterialsData.Instance.FirstOrDefault(l => l.Value.MaterialType == type);
            return material.Value?.ActualMprl as MaterialMprlData;
        }

        /// <summary>
        /// Builds and shows the modal calculation-setup dialog on the current CalcSetup wrapper.
        /// Change tracking is switched off before the dialog opens. Closing and library filtering
        /// are routed to OnCalcSetupDialogClosed and OnCalcSetupLibraryFilter, together with the
        /// same wrapper and view model.
        /// </summary>
        private void CalcSetupDialog()
        {
            SetOperationFlagVM flag = new SetOperationFlagVM(this, true);
            ProjectChangesTracker.Instance.IsTracking = false;

            var wr = EditorWrapper.CalcSetup;
            DRDSetupVM vm = new DRDSetupVM(Container);
            vm.Header = Container.Resolve<IWsPipe>().GetLocText(Res.StringTable.dlghd_CalcParam);
            vm.Load(wr);
            vm.DialogSettings.LeftPanelWidth = 290;

            DRDSetupDlg dlg = vm.DialogSettings.CreateDialog(
                (result) => OnCalcSetupDialogClosed(result, wr, vm),
                (filter) => OnCalcSetupLibraryFilter(filter, wr, vm));

            dlg.MinWidth = 900;
            dlg.MinHeight = 450;

            dlg.WindowStartupLocation = WindowStartupLocation.Manual;
            // The dialog opens 20 units right of and below the owner window's top-left corner,
            // converted to screen coordinates, instead of at the system default position.
            Point position = dlg.Owner.PointToScreen(new Point(20d, 20d));
            dlg.Left = position.X;
            dlg.Top = position.Y;
            dlg.Icon = AppResources.ApplicationIcon;

            dlg.ShowDialog();
        }

        /// <summary>
        /// Parses the stored concrete setup id, or uses Guid.Empty when it is not a valid Guid, and
        /// asks the service for the default setup data. The returned value is whatever the callback
        /// assigned before the method returns; it stays null if the callback has not run by then.
        /// </summary>
        private SyneLin.WsLib.LibItemData GetDefaultConcreteSetupData()
        {
            SyneLin.WsLib.LibItemData retData = null;

            Guid id = Guid.Empty;

            Guid.TryParse(EditorWrapper.GeometryData.Setup.ConcreteSetupId, out id);

            myService.GetDefaultConcreteSetupDataId(id, (data) =>
            {
                retData = data;
            });

            return retData;
        }

        /// <summary>
        /// Both check and load-stability controls updating
        /// </summary>
        private void CalcSetupDialogChanged()
        {
            #region TaskIdent.OBJ_CHECK
            // If the check task shows the fatigue table but fatigue is no longer active after the
            // setup change, it switches to the summary table so that no unavailable table stays
            // selected. It then refreshes the check ribbons and invalidates the results.
            if (ActiveChildItem.Ident == TaskIdent.OBJ_CHECK)
            {
                if ((myChildVM[TaskIdent.OBJ_CHECK] as TaskCheckVM).TableType == CheckSetupData.TypeTable.Fatigue)
                {
                    if (!IsFatigueActive)
                    {
                        (myChildVM[TaskIdent.OBJ_CHECK] as TaskCheckVM).TableType = CheckSetupData.TypeTable.Summary;
                    }
                }

                RefreshRibbon(Res.StringTable.dlghd_Check);
                RefreshRibbon(Res.StringTable.dlghd_CheckOfMembers);
                InvalidateResults(true);
            }
            else
            {
                #region TaskIdent.OBJ_REINFORCEMENT
                if (ActiveChildItem.Ident == TaskIdent.OBJ_REINFORCEMENT)
                {
                    RefreshRibbon(Res.StringTable.rb_RecalculateReending);
                    RefreshRibbon(Res.StringTable.rb_ReinforcementSetting);
                }
                #endregion TaskIdent.OBJ_REINFORCEMENT
            }
            #endregion TaskIdent.OBJ_CHECK

            // Runs for every active task. Clearing the cached densities means they are fetched
            // again after any setup change.
            allDensities = null;
        }
        #endregion Result checks

        /// <summary>
        /// The boolean argument is ignored. The viewport is always reset to the default palette,
        /// and then all ribbons are refreshed.
        /// </summary>
        private void OnPreferencesHasBeenChanged(bool obj)
        {
            SetViewPortSetting(PaletteSettingData.Default);
            RefreshRibbons();
        }

        public void RaiseSummaryList()
        {
            // The eleven result-opening ribbon entries are refreshed only while the info view
            // exists.
            if (myInfoView != null)
            {
                RefreshRibbon(Res.StringTable.km_Open_Strength);
                RefreshRibbon(Res.StringTable.km_Open_Global);
                RefreshRibbon(Res.StringTable.km_Open_Anchorage);
                RefreshRibbon(Res.StringTable.km_Open_Punching);
                RefreshRibbon(Res.StringTable.km_Open_SlabDef);
                RefreshRibbon(Res.StringTable.km_Open_Forces);
                RefreshRibbon(Res.StringTable.km_Open_Stress);
                RefreshRibbon(Res.StringTable.km_Open_MembersCap);
                RefreshRibbon(Res.StringTable.km_Open_Shear);
                RefreshRibbon(Res.StringTable.km_Open_Serviceability);
                RefreshRibbon(Res.StringTable.km_Open_Fatigue);
            }
        }

        /// <summary>
        /// Tests the current model and, in the callback, builds a fresh header from the test
        /// result. Only the geometry and design parts are filled here before the header is passed
        /// to the caller's callback.
        /// </summary>
        public void OnRefreshResults(Action<DRDHeaderDataWr> callback)
        {
            bool success = this.TestModel(ProjectData.ModelId, (res) =>
           {
               DRDHeaderDataWr header = new DRDHeaderDataWr();
               SetHeaderResultsData(header, res);
               SetHeaderResultsDesignData(header, res);

               callback(header);
           });
        }

        public void StartDRDAnalysisAll(List<Guid> calcIds)
        {
            SetWaitingCursor();

            // The log path is the local data folder, then the log-files folder name, then the
            // project file name without its extension. For example, a project named Plate.drd logs
            // under a name of Plate.
            string logFile = Path.Combine(AppPaths.LocalDataFolder, Res.StringTable.sid_Logfiles, Path.GetFileNameWithoutExtension(ProjectData.Header.FileName));

            wsPipe.StartCalculation(CalcEngineSettings.Current, logFile, true, (disp, act) =>
            {
                OnDRDAnalysisAllFinished(calcIds, disp, act);
            });
        }

        internal void StartDRDAnalysis()
        {
            SetWaitingCursor();

            string logFile = Path.Combine(AppPaths.LocalDataFolder, Res.StringTable.sid_Logfiles, Path.GetFileNameWithoutExtension(ProjectData.Header.FileName));
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            // Unlike StartDRDAnalysisAll, the completion handler here runs on a newly started task
            // instead of directly in the calculation callback.
            wsPipe.StartCalculation(CalcEngineSettings.Current, logFile, true, (disp, act) =>
            {
                new System.Threading.Tasks.Task(() =>
                {
                    OnDRDAnalysisFinished(disp, act);
                }).Start();
            });
        }

        private void SetHeaderResultsData(DRDHeaderDataWr header, bool res)
        {
            bool foundData = false;

            // Geometry values are taken from the model results only when the test succeeded and
            // both the data model and the results are present.
            if (res)
            {
                if (DataModel != null && ModelResults != null)
                {
                    #region TaskIdent.OBJ_GEOMETRY 
                    header.SetGeometryData(ModelResults.MinThickness, ModelResults.MaxThickness, ModelResults.HasLoads, ModelResults.HasSupports);
                    #endregion TaskIdent.OBJ_GEOMETRY

                    #region TaskIdent.OBJ_LOADS
                    // Geometry data counts as found whenever model results exist; otherwise the
                    // defaults below are used.
                    foundData = true;
                    #endregion TaskIdent.OBJ_LOADS
                }
            }

            // For example, res true with ModelResults null leaves foundData false, so the header
            // gets thickness 0.0 to 1.0 with no loads and no supports.
            if (!foundData)
            {
                #region TaskIdent.OBJ_GEOMETRY
                header.SetGeometryData(0.0, 1.0, false, false);
                #endregion TaskIdent.OBJ_GEOMETRY
            }
        }

        private void SetHeaderResultsDesignData(DRDHeaderDataWr header, bool res)
        {
            header.SetDesignData(res);
        }
        private void SetHeaderResultsTopoData(DRDHeaderDataWr header, bool res)
        {
            header.SetTopoData(res);
        }
        private void SetHeaderResultsNonlinTopoData(DRDHeaderDataWr header, bool res)
        {
            header.SetNonlinTopoData(res);
        }

        private void SetHeaderResultsAreaData(DRDHeaderDataWr header, bool res)
        {
            header.SetAreaData(res);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the method returns early when a
        /// topology-density type cannot be designed or when the area type cannot be designed. Other
        /// design types always proceed. This log path uses the temp folder, not the local data
        /// folder.
        /// </summary>
        internal void StartDRDReinforcementDesing(eDRDesignOptimization type)
        {
            if ((DesignType == DRDType.drdtTopoDensity || DesignType == DRDType.drdtTopoDensityNonlinear) && !TopoDensityCanDesing || DesignType == DRDType.drdtArea && !AreaDesignCanDesing)
            {
                return;
            }

            string logFile = Path.Combine(AppPaths.TempFolder, Res.StringTable.sid_Logfiles, Path.GetFileNameWithoutExtension(ProjectData.Header.FileName));

            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;

            wsPipe.StartCalculation(CalcEngineSettings.Current, logFile, true, (disp, act) =>
            {
                OnDRDReinforcementDesignFinished(type, disp, act);
            });
        }

        /// <summary>
        /// Returns the edge count that the service callback delivers for the wall. It stays 0 if
        /// the callback has not run before the method returns.
        /// </summary>
        internal int GetCountWallEdges(int wallId)
        {
            int countEdges = 0;
            myService.GetCountWallEdges(wallId, (nr) =>
            {
                countEdges = nr;
            }
            );
            return countEdges;
        }


        /// <summary>
        /// Correction for the area optimization
        /// </summary>
        public void RefreshAreaOptimizationNonconformities()
        {
            // Nothing to refresh for the area optimization.
            if (!HasAreaOptimization) return;

            // A default check setup is sent to the service. The result is written back into the
            // check-results wrapper, and then any waiting dialog is closed.
            CheckSetupData checkSetup = new CheckSetupData();
            var resultsWr = EditorWrapper.CheckResults;

            myService.TestResultsNonconformity(checkSetup, false, (check) =>
             {
                 resultsWr.Resave(check);
                 NotificationFactory.Instance.GetNotification()?.CloseWaitingDlg();
            });
        }

        /// <summary>
        /// Requests nonconformity results for all cases, with the active task's current case as the
        /// individual case and -1 as the load-case index. The view-model lists wrap the wrapper's
        /// collections and are built before the request. The summary list is returned at once, and
        /// OnCheckSummaryResultsLoaded fills in the data and calls the callback when the service
        /// answers.
        /// </summary>
        private DiViewModelList<SummaryCheckResDataVM> GetDRDCheckSummaryResults(Action<bool> callback)
        {
            CheckSetupData checkSetup = new CheckSetupData();
            checkSetup.CasesCheckType = CaseCaseSelectType.AllCases;
            checkSetup.IndividualCase = ActiveChildItem.ViewModel.ActualCaseName;
            checkSetup.ActLC = -1;

            var resultsWr = EditorWrapper.CheckResults;
            DiViewModelList<SummaryCheckResDataVM> summary = new DiViewModelList<SummaryCheckResDataVM>(Container, resultsWr.Summary, null);
            DiViewModelList<CheckResGroupVM> overallChecks = new DiViewModelList<CheckResGroupVM>(Container, resultsWr.OverallChecks, null);
            CheckSummaryGroupList summaryGroups = new CheckSummaryGroupList(Container, resultsWr.SummaryGroups, null);

            myService.TestResultsNonconformity(checkSetup, true, (check) =>
            {
                OnCheckSummaryResultsLoaded(check, resultsWr, summary, overallChecks, summaryGroups, callback);
            });

            return summary;
        }

        /// <summary>
        /// Fetches the model's nonconformities from the service and passes them to the private
        /// overload. The optional callback runs only after all three tasks have been updated.
        /// </summary>
        internal void SetModelNonconformities(Action callback)
        {
            myService.GetModelNonconformities(nonconformities =>
            {
                SetModelNonconformities(nonconformities);
                callback?.Invoke();
            });
        }
        /// <summary>
        /// The same nonconformity set is handed to the geometry, loads and reinforcement tasks,
        /// each found by its string key.
        /// </summary>
        private void SetModelNonconformities(DRModel2DNonConformities nonconformities)
        {
            base.GetChild<TaskGeometryVM>(Res.StringTable.IDM_GEOMETRY).SetNonconformities(nonconformities);

            base.GetChild<TaskLoadsVM>(Res.StringTable.dlgrc_SECLoads).SetNonconformities(nonconformities);

            base.GetChild<TaskReinforcementVM>(Res.StringTable.IDM_CALCULATION).SetNonconformities(nonconformities);
        }

        /// <summary>
        /// When SECLOADS->Solve/reapply results is done, effective case should be changed, because old case may not be valid
        /// </summary>
        internal void CheckActualItemLoadCase()
        {
            // If the active item's collection path matches no calculation case, the first
            // calculation case becomes the active one. For example, after re-solving, if the
            // selected path is no longer marked IsCalcCase, the first flagged case is chosen. When
            // no case is flagged, the selection is left unchanged.
            if (!CalcCases.Any(l => l.IsCalcCase && l.CollectionPath == ActualItem.CollectionPath))
            {
                // the currently selected case is not a calculation case any more
                if (CalcCases.Any(l => l.IsCalcCase))
                {
                    ActualCalcCase = CalcCases.FirstOrDefault(l => l.IsCalcCase);
                }
            }
        }

        internal void RefreshRibbonLoad()
        {
            RefreshRibbon(StringTableExt.Instance.ir_LoadsSetting);
        }

        internal void RefreshLoadCasesCombo()
        {
            RefreshRibbon(StringTableExt.Instance.ir_LoadCasesCombo_SubGroup_Name);
        }

        /// <summary>
        /// Refreshes the chart only while its window exists. The window's data context is expected
        /// to be a CheckChartVM.
        /// </summary>
        internal void RefreshCheckChart()
        {
            if (chartWindow != null)
            {
                (chartWindow.DataContext as CheckChartVM).Refresh();
            }
        }

    }
}
