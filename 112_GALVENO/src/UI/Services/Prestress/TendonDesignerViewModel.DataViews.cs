/*
 * Handles the tendon designer's navigator actions by pointing the Prism region manager's
 * "MainRegion" and "DataRegion" at the right views (the 2D scene control, the 3D view, the tendon
 * result view, project data, the HTML preview) and refilling them. Each Do* handler takes an
 * object[] of parameters: where read, p[0] is a zoom-all flag and p[1] says whether equivalent
 * loads or documents must be recalculated, and a missing entry takes a per-method default. The
 * handlers share the current design member, the current tendon and PresentationSettings. In a
 * staged model most of them draw the uncoiled view for the latest construction stage by time. The
 * notifyPresentationSettingsPropertyChanged flag stops settings changes from redrawing while the
 * settings dialog is open. Tendon losses flow from DoTendonLosses into PresentTendonLosses, which
 * writes an HTML protocol and, when needed, error text into the 2D scene.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Unity;

using Prism.Commands;
using Prism.Regions;

using PrideZa.WebBrowser;

using CI.Common;
using CI.Common.CheckMember;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using GALVENO.ResultsServices;
using CI.SceneDrw2D;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Prestress;
using GALVENO.Services.Prestress.SIA262;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.SThinTypes;
using GALVENO.StructuralElements;
using GALVENO.StructuralModelTools;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.View;
using SyneLin.Controls;
using SyneLin.Controls.Html;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.TemplateFileManager;
using GALVENO.PresenterSetup.Settings;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// <p>View model for Tendon Designer Plugin</p>
    /// </summary>
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Private methods

        #region Present tendon losses

        /// <summary>
        /// <p>Present tendon losses</p>
        /// </summary>
        private void PresentTendonLosses(ITendon tendon, ITendonResult tendonResult, IList<IShortTermLosses> losses, IList<ITendonStageResult> stageResults)
        {
            // Picks the container registration name of the HTML protocol chapter from the design
            // code. Only ECEN and SIA are handled; any other code throws NotImplementedException
            // before any region or view is touched.
            Type htmlProtocolType;
            switch (Project.StructuralModel.DesignCode)
            {
                case CountryCode.ECEN:
                    htmlProtocolType = typeof(TendonResultViewModelEc2);
                    break;

                case CountryCode.SIA:
                    htmlProtocolType = typeof(TendonResultViewModelSIA);
                    break;

                default:
                    throw new NotImplementedException("Not implemented code type");

            }
            // The chapter is looked up in the Unity container by the view model type's name. If
            // nothing is registered under that name, the else branch only shows an empty HTML
            // document and no scene message is drawn.
            if (container.IsRegistered<HtmlProtocolChapter>(htmlProtocolType.Name))
            {
                // The preview control is fetched and activated first because the same instance is
                // handed to EndGenerateHtmlDocument at the end to show the finished document.
                var documentControl = GetDataView("DocPreview");
                regionManager.Regions["DataRegion"].Activate(documentControl);
                StringBuilder doc = new StringBuilder();
                // Everything appended to doc from here on lies between StartGenerateHtmlDocument
                // and the EndGenerateHtmlDocument call below, which must be made on the same
                // builder.
                StartGenerateHtmlDocument(doc, false);

                // firstStage is the first stage result when any exist; lastStage is set only for
                // two or more results. With one stage result, firstStage is that result and
                // lastStage is null; with three, they are elements 0 and 2; with null or empty
                // input both are null.
                ITendonStageResult firstStage = stageResults != null && stageResults.Any() ? stageResults.FirstOrDefault() : null;
                ITendonStageResult lastStage = stageResults != null && stageResults.Count > 1 ? stageResults.LastOrDefault() : null;

                // With presented short-term losses the full registered chapter is rendered from a
                // result view model. Otherwise a chapter holding only the error-info table is
                // built, and the 2D scene explains why no losses exist.
                if (losses != null && losses.Any())
                {
                    TendonResultViewModel tendonResultVM;
                    // This switch matches the one above, so the view model type always fits the
                    // chapter registered under htmlProtocolType.Name.
                    switch (Project.StructuralModel.DesignCode)
                    {
                        case CountryCode.ECEN:
                            tendonResultVM = new TendonResultViewModelEc2();
                            break;

                        case CountryCode.SIA:
                            tendonResultVM = new TendonResultViewModelSIA();
                            break;

                        default:
                            throw new NotImplementedException("Not implemented code type");

                    }

                    // Short-term losses come from the caller's filtered list, while the relaxation
                    // and info lists come from the tendon result itself. Long-term losses are
                    // passed through SetLTL instead of a property.
                    tendonResultVM.ListShortTermLosses = losses;
                    tendonResultVM.ListShortTermLossesRelaxationInfo = tendonResult.ListShortTermLossesRelaxationInfo;
                    tendonResultVM.ListShortTermLossesInfo = tendonResult.ListShortTermLossesInfo;
                    tendonResultVM.SetLTL(tendonResult.ListLongTermLosses);
                    // The losses view model gets the first and last stage results computed above,
                    // so with fewer than two stage results the last stage is null.
                    tendonResultVM.TendonResult = new TendonLossesViewModel(tendonResult, firstStage, lastStage, (Project.ConcreteSetup as IConcSetup));
                    tendonResultVM.Tendon = tendon;

                    HtmlProtocolChapter tendonResultChapter = container.Resolve<HtmlProtocolChapter>(htmlProtocolType.Name) as HtmlProtocolChapter;
                    // The chapter renders from its DataContext, so the view model must be assigned
                    // before AddChapterToStringBuilder writes the chapter into doc.
                    tendonResultChapter.DataContext = tendonResultVM;

                    if (tendonResultChapter != null)
                    {
                        tendonResultChapter.AddChapterToStringBuilder(doc);
                    }

                    // When the short-term losses check is not OK, the 2D view is activated in
                    // MainRegion and a new scene with the error text replaces its content,
                    // refitted with limits.
                    if (tendonResult.ResultSTL != GALVENO.Results.Checks.CheckResult.OK)
                    {
                        Scene2D scene = new Scene2D();
                        AddTendonLossesErrMessage(scene, tendonResult.ErrorInfoSTL);
                        object graphicsView = regionManager.Regions["MainRegion"].GetView("View2D");
                        regionManager.Regions["MainRegion"].Activate(graphicsView);
                        (graphicsView as SceneControl2D).UpdateScene(scene, limits: true);  // update scene only when 3D scene is removed
                    }
                }
                else
                {
                    // Without presented losses, the chapter is created directly rather than
                    // resolved from the container. The error-info table is built from the
                    // chapter's resources and a losses view model, and it is added only when
                    // Table() returns one.
                    TendonLossesViewModel losesVM = new TendonLossesViewModel(tendonResult, firstStage, lastStage,
                        (Project.ConcreteSetup as IConcSetup));
                    HtmlProtocolChapter protocolChapter = new HtmlProtocolChapter();
                    GALVENO.UI.Common.HtmlProtocol.SimpleTable table = (new HtmlTableShortTermLossesErrorInfoEc2(protocolChapter.Resources, losesVM).Table());
                    if (table != null)
                    {
                        protocolChapter.AddTable(table);
                    }
                    if (protocolChapter != null)
                    {
                        protocolChapter.AddChapterToStringBuilder(doc);
                    }

                    object graphicsView = regionManager.Regions["MainRegion"].GetView("View2D");
                    regionManager.Regions["MainRegion"].Activate(graphicsView);
                    SceneControl2D gScene = graphicsView as SceneControl2D;

                    // Scene messages are checked in order, and only the first that matches is
                    // drawn: no design member, design member without members, invalid design
                    // member, no tendon, then a failed short-term losses check. When all pass and
                    // the check is OK, the scene is shown empty.
                    Scene2D sc = new Scene2D();
                    if (ActualDesignMember == null)
                    {
                        AddNoBeamMessage(sc);
                    }
                    else if (!ActualDesignMember.Members.Any())
                    {
                        AddNoMemberMessage(sc);
                    }
                    else if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                    {
                        AddNoValidDesignMemberMessage(sc);
                    }
                    else if (tendon == null)
                    {
                        AddNoTendonMessage(sc);
                    }
                    else
                    {
                        if (tendonResult.ResultSTL != GALVENO.Results.Checks.CheckResult.OK)
                        {
                            AddTendonLossesErrMessage(sc, tendonResult.ErrorInfoSTL);
                        }
                    }

                    gScene.UpdateScene(sc, limits: true);
                }

                // The generated document is finished against the project's HTML output directory
                // and its project data.
                string pathToEquivalentLoadFile = this.Project.GetOutputHtmlDirectory();
                EndGenerateHtmlDocument(doc, documentControl as HtmlControlIE, pathToEquivalentLoadFile, Project.ProjectData, false);
            }
            else
            {
                var documentControl = GetDataView("DocPreview");
                regionManager.Regions["DataRegion"].Activate(documentControl);
                // otevře prazny html 
                HtmlControlIE htmlViewIe = documentControl as HtmlControlIE;
                string pathToEquivalentLoadFile = this.Project.GetOutputHtmlDirectory();
                EmptyHtmlDocument(htmlViewIe, pathToEquivalentLoadFile);
            }

            // RefreshResultLosses(false) runs on both branches, so it runs whenever no exception
            // was thrown earlier.
            RefreshResultLosses(false);   //   //potřeba aktualizovat
        }

        #endregion Present tendon losses

        /// <summary>
        /// <p>Do Application Settings</p>
        /// </summary>
        private void ShowAppSetting()
        {
            // The handler flag is cleared so edits made in the dialog do not each trigger a redraw
            // through PresentationSettings_PropertyChanged. The settings are saved before the
            // dialog opens.
            notifyPresentationSettingsPropertyChanged = false;
            PresentationSettings.Save();

            SettingsPresenterWindow appDlg =
                new SettingsPresenterWindow(Project.ContainerStorage, container, PresentationSettings, LimitValueProvider)
                {
                    Owner = MainWindow,
                    MinWidth = 550,
                    MinHeight = 300,
                    Title = Properties.Resources.PresentationSettings,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
            // ShowDialog returns bool?, and GetValueOrDefault turns a null result into false. The
            // main view is redrawn only on a true result, with a single false parameter, which
            // handlers read as "no zoom all"; p[1] is missing, so handlers that check it take the
            // recalculation path.
            if (appDlg.ShowDialog().GetValueOrDefault())
            {
                DoActionMainView(new object[] { false });
            }
            // The flag is restored whatever the dialog result, so later settings changes refresh
            // the view again.
            notifyPresentationSettingsPropertyChanged = true;
        }

        /// <summary>
        /// <p>Handle presentation setting property changing</p>
        /// </summary>
        /// <param name="s">sender</param>
        /// <param name="e">Arguments</param>
        private void PresentationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when a main view action is set and the settings dialog is not
            // suppressing notifications.
            if (actionMainView != null && notifyPresentationSettingsPropertyChanged)
            {
                // Refresh visualization after setting changing
                bool zoomAll = true;
                bool needToCompute = true;
                // Scale factors, scale and interpolation weight only need a redraw, so both flags
                // become false. Any other property forces zoom all and a new calculation. For
                // example, a change of "Scale" calls DoActionMainView with {false, false}, and
                // DoEquivalentLoad then neither zooms nor raises DocumentEquivalentLoad.
                if (e.PropertyName == "ScaleFactorXY" || e.PropertyName == "ScaleFactorXZ" || e.PropertyName == "Scale" ||
                    e.PropertyName == "InterpolationWeight")
                {
                    // no needed new calculation after these setting changes
                    zoomAll = false;
                    needToCompute = false;
                }

                DoActionMainView(new object[] { zoomAll, needToCompute });

                // ViewXY and ViewXZ back the two visibility properties below, so their change is
                // sent on under those property names for WPF bindings.
                if (e.PropertyName == "ViewXY")
                {
                    OnPropertyChanged("UncoliedViewXY");
                }
                else if (e.PropertyName == "ViewXZ")
                {
                    OnPropertyChanged("UncoliedViewXZ");
                }
            }
        }

        /// <summary>
        /// <p>Get visibility uncoiled view in XY presentation</p>
        /// </summary>
        public Visibility UncoliedViewXY
        {
            // Maps the stored bool to Visible or Collapsed; never returns Hidden.
            get
            {
                if (PresentationSettings.UncoiledView.ViewXY)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }

            // Any value other than Visible, Hidden included, stores false.
            set
            {
                PresentationSettings.UncoiledView.ViewXY = value == Visibility.Visible;
            }
        }

        /// <summary>
        /// <p>Get visibility uncoiled view in XZ presentation</p>
        /// </summary>
        public Visibility UncoliedViewXZ
        {
            // Same mapping as UncoliedViewXY, for the XZ flag.
            get
            {
                if (PresentationSettings.UncoiledView.ViewXZ)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }

            // Any value other than Visible, Hidden included, stores false.
            set
            {
                PresentationSettings.UncoiledView.ViewXZ = value == Visibility.Visible;
            }
        }

        #region Tendons operation

        /// <summary>
        /// <p>Do action for Tendons</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoTendons(object[] p)
        {
            // Prepare actual load case part context, if project is loading from project XML
            if (DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsLoadCaseContext && ActualTendon != null)
            {
                // Searches for a load case context whose post-tensioned or pretensioned load case
                // is the tendon's load case, then for the first part whose member block is in the
                // tendon's allocation. The first hit becomes the actual part context and ends both
                // loops. With no hit, the previous part context stays.
                foreach (var lc in DesignMembers.ActualDesignMember.PrestressedLoadCasesContext)
                {
                    if (lc.PosttensionedLC == ActualTendon.LoadCase ||
                        lc.PretensionedLC == ActualTendon.LoadCase)
                    {
                        bool found = false;
                        foreach (var part in lc.Contexts)
                        {
                            if ((ActualTendon as ITendonSolverData).Allocation.Any(a => part.Member.Block == a))
                            {
                                DesignMembers.ActualDesignMember.ActualLoadCasePartContext = part;
                                found = true;
                                break;
                            }
                        }
                        // found carries the inner loop's break out to the outer loop, so later
                        // load case contexts cannot overwrite the first match.
                        if (found)
                        {
                            break;
                        }
                    }
                }
            }

            IViewSetting viewSetting = GetViewSetting();

            // Three view modes are served: 3D model with tendon layout off, cross-section view,
            // and any other mode falling back to the uncoiled 2D view.
            if (viewSetting.ViewMode == GALVENO.PresenterSetup.Settings.ViewMode.Model3D)
            {
                // View 3D
                ViewMain3D(true);
                ShowTendonsLayout(false);
            }
            else if (viewSetting.ViewMode == GALVENO.PresenterSetup.Settings.ViewMode.CssInSection)
            {
                // Zoom all defaults to true when no parameter is given.
                bool zoomAll = p != null && p.Length > 0 ? (bool)p[0] : true;
                ViewCssInSection(zoomAll);
            }
            else
            {
                // No 3d view
                UncoliedView(p);
            }
        }

        /// <summary>
        /// Draws the uncoiled 2D view of the design member for the selected construction stage and
        /// refreshes the bound visibility and tab state.
        /// </summary>
        private void UncoliedView(object[] p)
        {
            // In a staged model, the stage is taken from the actual load case part context when
            // the member works in load case context, and that stage may be null when no part
            // context is set. Otherwise it is the last stage by time. In a model without stages it
            // stays null.
            IConstructionStage actualConstructionStage = null;
            if (project.IsStructuralModelStaged)
            {
                var csOrdered = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);

                if (csOrdered != null)
                {
                    if (DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsLoadCaseContext)
                    {
                        actualConstructionStage = DesignMembers.ActualDesignMember.ActualLoadCasePartContext?.Stage;
                    }
                    else
                    {
                        actualConstructionStage = csOrdered.LastOrDefault();
                    }
                }
            }

            // Uncoiled view
            object graphicsView = regionManager.Regions["MainRegion"].GetView("View2D");
            regionManager.Regions["MainRegion"].Activate(graphicsView);
            SceneControl2D gScene = graphicsView as SceneControl2D;
            // The presenter's existing scene is reused and cleared when one exists, so
            // RewriteScene works on the same scene object; a new scene is made only when none
            // exists.
            Scene2D sc = gScene.PresenterScene.Scene == null ? new Scene2D() : gScene.PresenterScene.Scene;
            sc.ClearItems();

            UncoiledView(sc, true, true, true, true, PresentationSettings.UncoiledView.DimensionLines, false, true, actualConstructionStage, true);
            gScene.PresenterScene.RewriteScene(sc, true);
            // zoom all
            if (p != null && p.Length > 0 ? (bool)p[0] : true)
            {
                gScene.PresenterScene.ZoomAll();
            }

            // Both uncoiled visibility properties are raised because the scene now reflects the
            // current settings, and the tendon tab index is refreshed after it.
            OnPropertyChanged("UncoliedViewXY");
            OnPropertyChanged("UncoliedViewXZ");
            Tendons.NotifyTabIndex();
        }

        /// <summary>
        /// <p>Do action for Equivalent Load</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoEquivalentLoad(object[] p)
        {
            // Equivalent load is always shown in the uncoiled view, so the view mode is forced
            // before drawing.
            GetViewSetting().ViewMode = GALVENO.PresenterSetup.Settings.ViewMode.UncoiledView;
            SceneControl2D gScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;

            Scene2D sc = gScene.PresenterScene.Scene == null ? new Scene2D() : gScene.PresenterScene.Scene;
            sc.ClearItems();

            if (ActualTendon != null)
            {
                // Equivalent loads are generated only for an actual tendon, with the result type
                // from the load balancing settings. The second argument is true only for the line
                // type.
                var results = GenerateEquivalentLoads(LoadBalancingSett.ResultType, TendonResults.EqLoadType == EquivalentLoadType.Line);
                // The canvas height of the presenter scene is passed to the drawing; 500 is used
                // when the presenter scene or its canvas is missing.
                var heigthAxisYtendonsScene = gScene.PresenterScene != null && gScene.PresenterScene.Canvas != null ? gScene.PresenterScene.Canvas.ActualHeight : 500;
                this.PresentEquivalentLoad(sc, results, heigthAxisYtendonsScene);
            }
            else
            {
                // Without a tendon, only the uncoiled view for equivalent load is drawn.
                PresentUncoiledViewForEquivalentLoad(sc);
            }
            // Activates the 2D view only when MainRegion does not already show it.
            if (!regionManager.Regions["MainRegion"].ActiveViews.Contains(gScene))
            {
                regionManager.Regions["MainRegion"].Activate(gScene);
            }
            gScene.PresenterScene.RewriteScene(sc, true);

            //zoom all
            if (p != null && p.Length > 0 && (bool)p[0])
            {
                int zoomAllCorrect = 10;
                gScene.UpdateScene(sc, limits: true);
                gScene.PresenterScene.ZoomAll(zoomAllCorrect);
            }

            ShowTendonsLayout(true);

            // Uncoiled view in document was displayed only when equivalent load is  calculated
            if (p == null || p.Length <= 1 || (bool)p[1])
            {
                OnPropertyChanged("DocumentEquivalentLoad");
            }
        }

        /// <summary>
        /// Loads Load Balancing action
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoLoadBalancing(object[] p)
        {
            GetViewSetting().ViewMode = GALVENO.PresenterSetup.Settings.ViewMode.UncoiledView;

            SceneControl2D gScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;

            Scene2D sc = gScene.PresenterScene.Scene == null ? new Scene2D() : gScene.PresenterScene.Scene;
            sc.ClearItems();

            if (ActualDesignMember != null)
            {
                // Same rule as in DoEquivalentLoad: only an explicit false p[1] skips the document
                // and the calculation it needs.
                bool calculateEquivalentLoad = p == null || p.Length <= 1 || (bool)p[1];

                if (ActualTendon != null)
                {
                    // Concrete area load balancing
                    IEnumerable<ITendonResult> results = GenerateEquivalentLoads(LoadBalancingSett.ResultType,
                        TendonResults.EqLoadType == EquivalentLoadType.Line);

                    // With a tendon, load balancing is drawn from freshly generated equivalent
                    // loads, with the same arguments DoEquivalentLoad uses.
                    PresentLoadBalancing(sc, results, calculateEquivalentLoad);
                }
                else
                {
                    // Uncoiled view
                    IConstructionStage actualConstructionStage = null;
                    // Without a tendon, the stage is always the latest by time, even in load case
                    // context, unlike UncoliedView.
                    if (project.IsStructuralModelStaged)
                    {
                        var csOrdered = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                        if (csOrdered != null)
                        {
                            actualConstructionStage = csOrdered.LastOrDefault();
                        }
                    }

                    UncoiledView(sc, true, true, true, false, PresentationSettings.UncoiledView.DimensionLines, false, false,
                        actualConstructionStage);

                    if (calculateEquivalentLoad)
                    {
                        // The load balancing document is still generated, from an empty result set
                        // and a new load case, so the document area matches the scene that has no
                        // tendon.
                        this.PresentLoadBalancingDocument(Enumerable.Empty<ITendonResult>(), new LoadCase());
                    }
                }
            }
            else
            {
                // Without a design member, the scene holds only the no-beam message and no
                // document is generated.
                AddNoBeamMessage(sc);    //Load Balancing - scene messages
            }

            if (!regionManager.Regions["MainRegion"].ActiveViews.Contains(gScene))
            {
                regionManager.Regions["MainRegion"].Activate(gScene);
            }

            gScene.PresenterScene.RewriteScene(sc, true);

            //zoom all
            if (p != null && p.Length > 0 && (bool)p[0])
            {
                gScene.PresenterScene.ZoomAll();
            }
        }

        #endregion Tendons operation

        #region Construction Stage

        /// <summary>
        /// <p>Do action for construction stages</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoConstrStages(object[] p)
        {
            // All drawing is skipped when the 2D view is not a SceneControl2D; the data region is
            // still updated below.
            SceneControl2D gScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;

            if (gScene != null)
            {
                Scene2D sc = gScene.PresenterScene.Scene == null ? new Scene2D() : gScene.PresenterScene.Scene;
                sc.ClearItems();
                // The time axis label is the resource text followed by the time unit sign in
                // brackets. The sign comes from TimeConverter converting 1.0 with the "signOnly"
                // parameter.
                string sTimeAxis = Properties.Resources.TimeAxis + " [" +
                    (string)new CI.Common.UnitConverters.TimeConverter().Convert(1.0, typeof(string), "signOnly", null) + "]";
                // The time-dependent concrete flag comes from the modeler's functionality list.
                bool hasTimeDependentConcrete = Project.Modeler.GetFunctionality().Contains(TDFunction.TimeDependent);
                // The time axis is drawn for every construction stage in the project's container
                // storage.
                TimeAxisView(sc, Project.ContainerStorage.GetContainer<IConstructionStage>(), null, sTimeAxis, hasTimeDependentConcrete);
                // Refresh scene
                regionManager.Regions["MainRegion"].Activate(gScene);
                // Rewrite, zoom all, reset of the coordinate shape flag to NONE, then UpdateScene
                // with limits; the view is activated before any of them.
                gScene.PresenterScene.RewriteScene(sc, true);
                gScene.PresenterScene.ZoomAll();
                gScene.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NONE;
                gScene.UpdateScene(sc, limits: true);
            }

            // The "Default" data view is bound to the construction stages view model. When
            // GetDataView does not return a UserControl, the data region is left as it is.
            UserControl opDataUserControl = GetDataView("Default") as UserControl;
            if (opDataUserControl != null)
            {
                opDataUserControl.DataContext = ConstrStagesViewModel;
                regionManager.Regions["DataRegion"].Activate(opDataUserControl);
            }
        }
        #endregion Construction Stage

        #region Beams

        /// <summary>
        /// <p>Do action for beams</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoBeams(object[] p)
        {
            // The beam report type is reset to NoReport every time this action runs.
            PresentationSettings.UncoiledView.BeamReportType = BeamReportType.NoReport;

            IViewSetting viewSetting = GetViewSetting();

            // The 3D mode is kept; any other mode, cross-section included, is switched to the
            // uncoiled view.
            if (viewSetting.ViewMode == GALVENO.PresenterSetup.Settings.ViewMode.Model3D)
            {
                // View 3D
                ViewMain3D(true);
            }
            else
            {
                // Uncoiled view
                viewSetting.ViewMode = GALVENO.PresenterSetup.Settings.ViewMode.UncoiledView;
                SceneControl2D gScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
                // Drawing is skipped when the 2D view is not a SceneControl2D.
                if (gScene != null)
                {
                    Scene2D sc = gScene.PresenterScene.Scene == null ? new Scene2D() : gScene.PresenterScene.Scene;
                    sc.ClearItems();

                    IConstructionStage actualConstructionStage = null;
                    if (project.IsStructuralModelStaged)
                    {
                        var csOrdered = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                        if (csOrdered != null)
                        {
                            actualConstructionStage = csOrdered.LastOrDefault();
                        }
                    }

                    // Dimension lines and member numbers come from the uncoiled view settings; the
                    // stage is the latest by time in a staged model.
                    UncoiledView(sc, false, false, false, false, PresentationSettings.UncoiledView.DimensionLines, PresentationSettings.UncoiledView.MemberNumber,
                        false, actualConstructionStage);

                    regionManager.Regions["MainRegion"].Activate(gScene);
                    gScene.PresenterScene.RewriteScene(sc, true);
                    gScene.PresenterScene.ZoomAll();
                    gScene.UpdateScene(sc, limits: true);
                }
            }

            // The beam definition view takes the data region in both view modes.
            object designDataView = GetDataView("BeamDefinition");
            regionManager.Regions["DataRegion"].Activate(designDataView);

            // Refresh print command after changing the control in data region
            OnPropertyChanged("DesignMemberCheckVisibility");
            OnPropertyChanged("DesignMemberPretenVisibility");
            PrintCommand.RaiseCanExecuteChanged();
        }
        #endregion Beams

        #region Tendon Summary

        /// <summary>
        /// <p>Do action for Tendon summary</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoTendonSummary(object[] p)
        {
            // The view mode is forced to uncoiled, and the 2D view is activated before drawing.
            GetViewSetting().ViewMode = GALVENO.PresenterSetup.Settings.ViewMode.UncoiledView;
            SceneControl2D gScene = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
            regionManager.Regions["MainRegion"].Activate(gScene);

            // A new scene is built here instead of the presenter's existing one being reused, and
            // UpdateScene is applied to it.
            Scene2D sc = new Scene2D();

            IConstructionStage actualConstructionStage = null;
            if (project.IsStructuralModelStaged)
            {
                var csOrdered = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                if (csOrdered != null)
                {
                    actualConstructionStage = csOrdered.LastOrDefault();
                }
            }

            // The summary scene uses the latest construction stage in a staged model.
            UncoiledView(sc, true, false, false, true, PresentationSettings.UncoiledView.DimensionLines, false, false, actualConstructionStage);

            gScene.UpdateScene(sc, limits: true);

            // The summary document is written after the scene is drawn.
            PresentTendonSummary();
        }

        #endregion Tendon Summary

        #region Tendon Losses

        /// <summary>
        /// <p>Do action for Tendon Losses</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoTendonLosses(object[] p)
        {
            // The losses action uses the tendon result view in MainRegion instead of the 2D view.
            object tendonResultView = regionManager.Regions["MainRegion"].GetView("TendonResult");
            regionManager.Regions["MainRegion"].Activate(tendonResultView);

            ICalculationSetup calcSetup = Project.ConcreteSetup;

            ITendon tendon = null;

            // The actual tendon is used only for a valid design member; otherwise a null tendon is
            // passed to GetLosses and Init.
            if (ActualDesignMember != null && PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
            {
                tendon = ActualTendon;
            }

            ITendonResult tendonResult = TendonResults.GetLosses(tendon, calcSetup);

            IList<IShortTermLosses> listLosses;
            (tendonResultView as TendonLosses).Init(ActualDesignMember, tendon, Project.StructuralModel, TendonResultSetting, ref tendonResult, out listLosses,
                PresentationSettings.Results, Project.PrestressSetup, Project.ConcreteSetup, Project.ProjectConcreteCalcData, tendonsStageResultProvider);

            // A new TendonResultSetting is built from the current one, and only the new one gets
            // LossesDisplayDistanceOnly set, so the current setting object is not changed by this
            // action.
            GALVENO.Services.Prestress.TendonResultSetting tendonSetting = new GALVENO.Services.Prestress.TendonResultSetting(TendonResultSetting as GALVENO.Services.Prestress.TendonResultSetting);
            tendonSetting.LossesDisplayDistanceOnly = true;
            // Present tendon losses
            IList<double> referencedMemberVirtSupport = null;
            IList<ITendonStageResult> prestressedStageResult = null;
            // With no tendon result nothing is presented, and the document and scene keep their
            // previous content.
            if (tendonResult != null)
            {
                // When a result exists, the list from Init is replaced by the presented short-term
                // losses for the distance-only setting. The virtual support output is not used
                // further.
                listLosses = tendonResult.GetPresentedShortTermLosses(tendonSetting, out referencedMemberVirtSupport);
                // Stage results are requested only when short-term losses exist; otherwise null
                // goes on, and PresentTendonLosses then works with null first and last stages.
                if (tendonResult.ListShortTermLosses.Any())
                {
                    prestressedStageResult = TendonsStageResultProvider.GetTendonPrestressedStageResult(tendon, tendonResult);
                }
                PresentTendonLosses(tendon, tendonResult, listLosses, prestressedStageResult);
            }
        }
        #endregion Tendon Losses

        #region Results

        /// <summary>
        /// <p>Do action for Beam Result</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoBeamResult(object[] p)
        {
            // Results need every FEM calculation finished; otherwise only the not-calculated
            // message and an empty document are shown.
            if (Project.FemCalcManager.IsAllCalculated)
            {
                // Sets the internal forces
                bool classCombIsPresent = false;
                if (Project != null && Project.Modeler != null)
                {
                    // The combination-class functionality decides whether the current navigator
                    // selection or the stored result class drives the results.
                    classCombIsPresent = Project.Modeler.GetFunctionality().Contains(TDFunction.Activ_ULS_LS_Residual_STR_Comb_Stress);
                }
                // The navigator result class in use is kept here and written back after drawing,
                // so the stage-specific class set below is only active while this action runs.
                IResultClass savedOldResultClass = resultClassProvider.GetResultsClass(TypeResultsClass.ModelNavigatorResults);
                IResultClass actualResultClass = null;

                if (classCombIsPresent)
                {
                    // A selected result class is narrowed to the actual construction stage. A
                    // single selected library item is first wrapped in a new stand-alone class,
                    // with 1 and false as passed here. With nothing selected, the new class stays
                    // empty before the narrowing.
                    if (ActualSimpleResultItem is IResultClass)
                    {
                        actualResultClass = CreateResultClassForStage(ActualSimpleResultItem as IResultClass, ActualConstructionStage);
                    }
                    else
                    {
                        // no result class prepare, when single item selected
                        IResultClass resClass = Project.StructuralModel.LoadingFactory.CreateStandAloneResultClass();
                        if (ActualSimpleResultItem != null)
                        {
                            ISelectionItemForResults selectedItem = Project.StructuralModel.LoadingFactory.
                                CreateStandAloneResultsClassItem(ActualSimpleResultItem as ILibraryItem, 1, false);
                            resClass.AddItem(selectedItem);
                        }
                        actualResultClass = CreateResultClassForStage(resClass, ActualConstructionStage);
                    }
                    resultClassProvider.SetResultsClass(actualResultClass, TypeResultsClass.ModelNavigatorResults);
                }
                else
                {
                    // Without that functionality, the stored class itself is narrowed to the
                    // actual stage.
                    actualResultClass = CreateResultClassForStage(savedOldResultClass, ActualConstructionStage);
                    resultClassProvider.SetResultsClass(actualResultClass, TypeResultsClass.ModelNavigatorResults);
                }

                //GUI 
                object graphicsView = regionManager.Regions["MainRegion"].GetView("View2D");
                regionManager.Regions["MainRegion"].Activate(graphicsView);
                SceneControl2D gScene = graphicsView as SceneControl2D;
                List<IModelItem> designObjectsList = new List<IModelItem>();
                ServiceProviderBase resultServProv = GetServiceAccToName("Member1DInternalForces");

                // The results service is set up only once per view model. The flag is set first,
                // and the settings use a null check-result storage and the batch calculations
                // check setting.
                if (!isResultsSeviceLoaded)
                {
                    isResultsSeviceLoaded = true;
                    ICheckResultStorage checkResultStorage = null;
                    var settings = new ResultsServiceSettings()
                    {
                        StructuralModel = Project.StructuralModel,
                        CheckResultStorage = checkResultStorage,
                        ServiceInputParam = Project.ServiceInputParam,
                        SystemLengthProvider = systemLengthProvider,
                        CheckResultsSettings = CheckResultsSettings.BatchCalculations
                    };
                    resultServProv.InitData(resultsSettingsGlobal, "Member1DInternalForces", settings);
                    resultServProv.SetSelection(resultClassProvider, designObjectsList, null);

                    // setting CheckBoxes with stress results
                    SetChecked("Member1DInternalForces.Vy");
                    SetChecked("Member1DInternalForces.Mx");
                    SetChecked("Member1DInternalForces.Mz");

                    OnPropertyChanged("VyIsChecked");
                    OnPropertyChanged("MxIsChecked");
                    OnPropertyChanged("MzIsChecked");
                }

                // Unlike the one-time setup above, this call runs on every invocation.
                resultServProv.SetChecked(Project.StructuralModel, "Member1DInternalForces");

                PrepareServisDocManStartCheck("Member1DInternalForces", resultServProv, "ActualMember");

                // setting only CombiStage for Results
                var backupSettings = resultsSettingsGlobal.CalcCombiForStage;
                resultsSettingsGlobal.CalcCombiForStage = true;

                // A null or empty stage result class gets three info texts, each in its own scene,
                // stacked from the lower left corner in one block. No results are drawn in that
                // case.
                if (actualResultClass == null || (actualResultClass.Items.Count == 0))
                {
                    // Scene at first element of scene2D stack 
                    List<Scene2D> stackedScenes = new List<Scene2D>();
                    Scene2D scene = new Scene2D();
                    scene.AddText(Properties.Resources.NoCorrespondingCombinationClassVsStageInfo2, -0.00500, new System.Windows.Point(), 0, Scene2D.TextAlign.DownLeft, null, null);
                    stackedScenes.Add(scene);
                    scene = new Scene2D();
                    scene.AddText(Properties.Resources.NoCorrespondingCombinationClassVsStageInfo1, -0.00500, new System.Windows.Point(), 0, Scene2D.TextAlign.DownLeft, null, null);
                    stackedScenes.Add(scene);
                    scene = new Scene2D();
                    scene.AddText(Properties.Resources.NoCorrespondingCombinationClassVsStage, -0.00500, new System.Windows.Point(), 0, Scene2D.TextAlign.DownLeft, null, null);
                    stackedScenes.Add(scene);
                    scene = new Scene2D();
                    scene.AddBlockInsertStack(stackedScenes, 0, new System.Windows.Point(), -0.2 / 100, Scene2D.BlockInsertStack.Orientation.LEFT_BOTTOM_CORNER);
                    gScene.UpdateScene(scene, true);
                }
                else
                {
                    Update2DScene(gScene, serviceProviderResults, NavigatorCommands.BeamInternalForces);
                }

                // The easy document is generated in both branches, so it runs even when the scene
                // shows only the info texts.
                GenerateEasyDocument("Member1DInternalForces", serviceProviderResults);

                // Writing back the saved class keeps the navigator results as they were before
                // this action.
                resultClassProvider.SetResultsClass(savedOldResultClass, TypeResultsClass.ModelNavigatorResults);
                // restore backup settings
                resultsSettingsGlobal.CalcCombiForStage = backupSettings;
            }
            else
            {
                // Not Calculated!
                MessageToScene2D();
            }
            // Runs whether or not the project was calculated.
            UpdateSettingForResultPrestress();
        }

        /// <summary>
        /// Puts the not-calculated text in the 2D view, with a short WhiteSmoke line centred on the
        /// origin drawn beside it, and shows an empty HTML document in the preview.
        /// </summary>
        private void MessageToScene2D()
        {
            object graphicsView = regionManager.Regions["MainRegion"].GetView("View2D");
            regionManager.Regions["MainRegion"].Activate(graphicsView);
            SceneControl2D gScene = graphicsView as SceneControl2D;
            Scene2D scene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(System.Windows.Media.Colors.WhiteSmoke, -0.00010);
            scene.AddLine(new Point(-1.0 / 1000, 0), new Point(1.0 / 1000, 0), pen);
            scene.AddText(Properties.Resources.ProjectNotCalculated, -0.00500, new System.Windows.Point(), 0, Scene2D.TextAlign.DownLeft, null, null);
            gScene.UpdateScene(scene, true);

            //pokud je present 2D results prazdna document tez je prazdny
            object graphicsViewResult = GetDataView("DocPreview");
            // The preview control is activated in DataRegion before it is cleared.
            regionManager.Regions["DataRegion"].Activate(graphicsViewResult);

            // otevře prazny html 
            HtmlControlIE htmlViewIe = graphicsViewResult as HtmlControlIE;
            EmptyHtmlDocument(htmlViewIe, this.Project.GetOutputHtmlDirectory());
        }
        #endregion Results

        #region Project

        /// <summary>
        /// <p>Do action for Project Data</p>
        /// </summary>
        /// <param name="p">Parameters of action</param>
        private void DoProjectData(object[] p)
        {
            UserControl opMainUserControl = regionManager.Regions["MainRegion"].GetView("ProjectData") as UserControl;

            // DataContext is set to null first because assigning the same object again raises no
            // change in WPF, so the bindings of the project data view would not refresh.
            opMainUserControl.DataContext = null; 
            opMainUserControl.DataContext = Project.ProjectData;
            regionManager.Regions["MainRegion"].Activate(opMainUserControl);

            Control opDataControl = GetDataView("Default") as Control;
            // The default data view is shown with no DataContext, so it shows no data while
            // project data is open.
            opDataControl.DataContext = null;
            regionManager.Regions["DataRegion"].Activate(opDataControl);
        }

        #endregion Project

        #endregion Private methods
    }
}
