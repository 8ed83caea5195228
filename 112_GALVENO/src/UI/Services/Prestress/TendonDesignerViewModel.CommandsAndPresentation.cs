/*
 * Wires up the tendon commands and the tendon-result display settings of the designer view model,
 * and draws the linear elastic stress presentation of a design member. TendonConstructor must run
 * first: it creates the result store, the display setting object and the stage result provider
 * that several properties here read without a null check, and it builds both commands.
 * TendonAction maps each string command parameter to one tendon operation, such as create, copy,
 * delete, import, export or detailing. Changing a result display setting calls DoTendonLosses,
 * while changing MaxAngleChange throws away every computed tendon result. The instance
 * PresentLinearElasticStress checks the actual design member, picks the last construction stage
 * and passes the work to a static overload, which draws the beam, the stress and the uncoiled
 * views and then arranges them into one scene.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.Common.CheckMember;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using SyneLin.Prestress.DataContract;
using SyneLin.Prestress.DxfSelector;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Prism.Commands;

namespace GALVENO.UI.Services.Prestress
{
        /// <summary>
        /// Xaml view model.
        /// </summary>
        public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
        {
                #region Commands

                /// <summary>
                /// Receives a parameter that TendonAction turns into a string with ToString, and
                /// CanTendonAction decides whether it is enabled; both are attached in
                /// TendonConstructor.
                /// </summary>
                public DelegateCommand<object> TendonCommand { get; set; }

                /// <summary>
                /// Command for change actual tendon after selection of design member
                /// </summary>
                public DelegateCommand<object> ChangeSelectedTendonCommand { get; set; }


                /// <summary>
                /// Angle limit that is stored in the project's prestress setup. A changed value
                /// makes every existing tendon result out of date, so the setter clears them all.
                /// </summary>
                public double MaxAngleChange
                {
                        get
                        {
                                // Fallback when no project or prestress setup is loaded: Math.PI /
                                // 180, which is one degree in radians. Setting the value in that
                                // state does nothing, so the getter keeps returning this default.
                                if (Project == null || Project.PrestressSetup == null)
                                        return Math.PI / 180;

                                return Project.PrestressSetup.MaxAngleChange;
                        }
                        set
                        {
                                if (Project == null || Project.PrestressSetup == null) return;
                                // The 1e-10 tolerance stops a value that comes back from the
                                // binding with only floating point noise from clearing all
                                // results.
                                if (!(Project.PrestressSetup.MaxAngleChange.IsEqual(value, 1e-10)))
                                {
                                        Project.PrestressSetup.MaxAngleChange = value;
                                        OnPropertyChanged(nameof(MaxAngleChange));
                                        // Results are removed from every design member, not only
                                        // the actual one, and the load case of each of their
                                        // tendons is marked as having no result.
                                        foreach (DesignMemberViewModel dmvm in DesignMembers)
                                        {
                                                DeleteResultsOnDesignMember(dmvm);
                                                foreach (ITendon tendon in dmvm.PrestressedAttribute.Tendons)
                                                        SetHasResult(tendon.LoadCase, false);
                                        }

                                        // The global stores are cleared only after the per-member
                                        // deletion. The RCS project is then reset and the main
                                        // view is refreshed, so nothing shown still uses the old
                                        // angle limit.
                                        TendonResults.ClearAllResult();
                                        TendonsStageResultProvider.Clear();
                                        ResetRcsProject();
                                        DoActionMainView(new object[] {false});
                                }
                        }
                }


                /// <summary>
                /// Returns null when there is no tendon collection or no actual tendon; otherwise
                /// returns the model tendon wrapped by the actual tendon view model.
                /// </summary>
                public ITendon ActualTendon
                {
                        get
                        {
                                if (Tendons == null)
                                        return null;

                                return Tendons.ActualTendon?.Tendon == null ? null : Tendons.ActualTendon.Tendon;
                        }

                        set
                        {
                                if (Tendons == null) return;
                                // Selecting the tendon that is already actual returns early, so it
                                // raises no selection and no change notification. Any other value
                                // is passed to Tendons.SelectTendon with false as its second
                                // argument.
                                if (Tendons.ActualTendon != null && Tendons.ActualTendon.Tendon == value) return;

                                Tendons.SelectTendon(value, false);
                                OnPropertyChanged(nameof(ActualTendon));
                        }
                }

                /// <summary>
                /// Property contains all tendons results.  Obsolete.
                /// Now for tendon result use property TendonsStageResultProvider
                /// </summary>
                public TendonResults TendonResults
                {
                        // Backing field created in TendonConstructor, so the property is null
                        // before that runs.
                        get { return tendonResults; }                        
                }

                public TendonsStageResultProvider TendonsStageResultProvider
                {
                        // The provider is built from the project and the TendonResults instance,
                        // so stage results and the per-tendon results share one store; the
                        // MaxAngleChange setter clears both.
                        get { return tendonsStageResultProvider; }
                }

                public ITendonResultSetting TendonResultSetting
                {
                        get { return tendonResultSetting; }
                }

                public double TendonResultSettingDisplayDistance
                {
                        // Reads and writes the setting object directly, with no null check, so
                        // TendonConstructor must have run before a binding touches this property.
                        get { return tendonResultSetting.LossesDisplayDistance; }
                        set
                        {
                                // Values within 0.001 of the stored distance count as unchanged.
                                // Only a real change stores the value and calls
                                // DoTendonLosses(null) to rebuild the losses view.
                                if (!tendonResultSetting.LossesDisplayDistance.IsEqual(value, 0.001))
                                {
                                        tendonResultSetting.LossesDisplayDistance = value;
                                        DoTendonLosses(null);
                                }
                        }
                }

                public GraphZeroLevel TendonResultSettingZeroLevel
                {
                        get { return tendonResultSetting.ZeroLevel; }
                        set
                        {
                                // Enum values are compared exactly, and DoTendonLosses(null) runs
                                // only when the zero level really changes.
                                if (tendonResultSetting.ZeroLevel != value)
                                {
                                        tendonResultSetting.ZeroLevel = value;
                                        DoTendonLosses(null);
                                }
                        }
                }

                public bool DisplayLTL
                {
                        get { return tendonResultSetting.DisplayLTL; }
                        set
                        {
                                // Same pattern as the zero level: the losses view is rebuilt only
                                // when the flag actually flips.
                                if (tendonResultSetting.DisplayLTL != value)
                                {
                                        tendonResultSetting.DisplayLTL = value;
                                        DoTendonLosses(null);
                                }
                        }
                }

                /// <summary>
                /// Tooltip text for the result status, chosen by the structural model's design
                /// code.
                /// </summary>
                public string ResultStatusTT
                {
                        get
                        {
                                // Only ECEN and SIA have a limit-stress tooltip; every other
                                // design code returns null. Project and StructuralModel are read
                                // without a null check.
                                switch (Project.StructuralModel.DesignCode)
                                {
                                        case CountryCode.ECEN:
                                                return Properties.Resources.LimitTendonStressEc2TT;
                                        case CountryCode.SIA:
                                                return Properties.Resources.LimitTendonStressSIATT;
                                }
                                return null;
                        }
                }

                #endregion

                #region Tendon

                /// <summary>
                /// Order matters here: tendonResults must exist before the stage result provider is
                /// created, because the provider is handed the TendonResults property, which reads
                /// that field.
                /// </summary>
                private void TendonConstructor()
                {
                        // results
                        tendonResults = new TendonResults(Project);
                        // The subscription lets the view react when the result store changes its
                        // equivalent load type; see TendonResultsPropertyChanged.
                        tendonResults.PropertyChanged += TendonResultsPropertyChanged;

                        tendonResultSetting = new TendonResultSetting();
                        tendonsStageResultProvider = new TendonsStageResultProvider(this.Project, this.TendonResults);

                        // tendon
                        TendonCommand = new DelegateCommand<object>(TendonAction, CanTendonAction);
                        ChangeSelectedTendonCommand = new DelegateCommand<object>(ChangeSelectedTendon, CanChangeSelectedTendon);
                }

                private void TendonResultsPropertyChanged(object sender, PropertyChangedEventArgs e)
                {
                        // Only a change of the property named "EqLoadType" is handled, and all
                        // other notifications from the result store are ignored. The main view is
                        // refreshed first, and the load-balancing document is refreshed only when
                        // load balancing is the current main view action.
                        if (e != null && e.PropertyName == "EqLoadType")
                        {
                                DoActionMainView(new object[] { false });
                                if (actionMainView == DoLoadBalancing)
                                {
                                        //action DoLoadBalancing needs to have set load balance equilibrium first
                                        RefreshDocumentLoadBalancing();
                                }
                        }
                }

                /// <summary>
                /// Returns false for any property name, so a caller that branches on the result
                /// never sees a tendon property as handled here.
                /// </summary>
                private bool NotifyPropertyChangedTendon(string info)
                {
                        return false;
                }        

                #region Actions

                /// <summary>
                /// Command handler for TendonCommand. A null parameter is ignored, and an unknown
                /// string falls through every branch and does nothing. The comparisons are ordinal
                /// and case sensitive: "Create" makes a one-span tendon, and the names ending in P
                /// make polygon tendons.
                /// </summary>
                private void TendonAction(object obj)
                {
                        if (obj == null) return;
                        // The parameter can be any object; only the text from its ToString is
                        // compared.
                        string action = obj.ToString();

                        if (action.Equals("Create"))
                                CreateTendon(TendonCreationType.Spans1);
                        else if (action.Equals("Create2"))
                                CreateTendon(TendonCreationType.Spans2);
                        else if (action.Equals("Create3"))
                                CreateTendon(TendonCreationType.Spans3);
                        else if (action.Equals("Create1P"))
                                CreateTendon(TendonCreationType.Polygon1);
                        else if (action.Equals("Create2P"))
                                CreateTendon(TendonCreationType.Polygon2);
                        else if (action.Equals("Create3P"))
                                CreateTendon(TendonCreationType.Polygon3);
                        else if (action.Equals("CreatePretensionedGroupOnEdge"))
                        {
                                // Creating a pretensioned group also raises the change of
                                // DesignMemberPretenVisibility and makes the actual design member
                                // update its visibility. This dereferences
                                // DesignMembers.ActualDesignMember, so an actual design member is
                                // expected here.
                                CreateTendon(TendonCreationType.PretensionedGroupOnEdge);
                                OnPropertyChanged(nameof(DesignMemberPretenVisibility));
                                DesignMembers.ActualDesignMember.UpdateVisibility();
                        }
                        else if (action.Equals("CreatePretensionedGroupInLine"))
                        {
                                CreateTendon(TendonCreationType.PretensionedGroupInLine);
                                OnPropertyChanged(nameof(DesignMemberPretenVisibility));
                                DesignMembers.ActualDesignMember.UpdateVisibility();
                        }
                        else if (action.Equals("Copy"))
                                CopyTendons();
                        else if (action.Equals("Move"))
                                MoveTendons();
                        else if (action.Equals("Delete"))
                        {
                                // Deletion happens only after a Yes answer in the confirmation
                                // box. OfType keeps only the selected items that are
                                // TendonViewModel instances.
                                if (MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteTendonQuestion, GALVENO.UI.Services.Prestress.Properties.Resources.DeleteTendon, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                        DeleteTendons(Tendons.SelectedTendons.OfType<TendonViewModel>());
                                        OnPropertyChanged(nameof(DesignMemberPretenVisibility));
                                        DesignMembers.ActualDesignMember.UpdateVisibility();
                                }
                        }
                        else if (action.Equals("DeleteAll"))
                        {
                                // Same confirmation pattern as "Delete", but it removes all
                                // tendons and then refreshes the pretensioned visibility in the
                                // same way.
                                if (MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteAllTendonQuestion, GALVENO.UI.Services.Prestress.Properties.Resources.DeleteTendon, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                        DeleteAllTendon();
                                        OnPropertyChanged(nameof(DesignMemberPretenVisibility));
                                        DesignMembers.ActualDesignMember.UpdateVisibility();
                                }
                        }
                        else if (action.Equals("ExportSelected"))
                                ExportTendons(false);
                        else if (action.Equals("ExportAll"))
                                ExportTendons(true);
                        else if (action.Equals("Import"))
                                ImportTendon();
                        else if (action.Equals("ExtendTendon"))
                                ExtendTendons();
                        else if (action.Equals("ImportDxf"))
                        {
                                // The modal dialog returns its result through the callback, which
                                // writes this captured local. If the callback never runs,
                                // resultData stays null and is still passed on to
                                // CreateTendonFromPolyline.
                                TendonResultData resultData = null;

                                TendonSingleDxfSelectorPlugIn.GoDialog(UnityContainer, delegate (TendonResultData result) { resultData = result; },
                                        MainWindow, null);


                                CreateTendonFromPolyline(resultData);
                        }
                        else if (action.Equals("ImportDxfXY"))
                        {
                                TendonResultData resultData = null;

                                TendonSingleDxfSelectorPlugIn.GoDialog(UnityContainer, delegate (TendonResultData result) { resultData = result; },
                                        MainWindow, null);

                                // The imported polyline is used only when the actual tendon's
                                // source geometry is a 2D polygon view model, and it goes into the
                                // XY projection. For any other geometry type the dialog result is
                                // dropped. Tendons.ActualTendon is dereferenced without a null
                                // check.
                                if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel sourceGeometry2D)
                                    SettingTendonSourcePolygonFromPolyline(sourceGeometry2D, resultData, Projection2D.XY);
                                
                        }
                        else if (action.Equals("ImportDxfXZ"))
                        {
                                TendonResultData resultData = null;

                                TendonSingleDxfSelectorPlugIn.GoDialog(UnityContainer, delegate (TendonResultData result) { resultData = result; },
                                        MainWindow, null);


                                // XZ version of the branch above: the as-cast and the null test do
                                // the same job as the pattern match used for XY.
                                TendonSourceGeometry2DPolygonsViewModel poly = Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel;
                                if (poly != null)
                                        SettingTendonSourcePolygonFromPolyline(poly, resultData, Projection2D.XZ);
                        }
                        else if (action.Equals("ImportTable"))
                                CreateTendonFromPointsTable();
                        else if (action.Equals("LoadTemplate"))
                                CreateTendonFromTemplate();
                        else if (action.Equals("SaveTemplate"))
                                SaveTendonAsTemplate();
                        else if (action.Equals("DetailSelectedBondedTendons"))
                                DetailSelectedBondedTendons();
                        else if (action.Equals("DetailSelectedPretensionedTendons"))
                                DetailSelectedPretensionedTendons();
                }

                /// <summary>
                /// Returns false unless an actual design member exists and is valid for the
                /// structural model. In load-case context it uses the pretensioned or
                /// post-tensioned flag of the actual load case part, and falls through to false
                /// when no part context is set. Otherwise it looks at MemberType. With pretensioned
                /// true, the result is true when the type is not PretensionedMember. With
                /// pretensioned false, the result is true when the type is not the enum default.
                /// For example, a default MemberType with pretensioned true returns true.
                /// </summary>
                bool IsPresionedAction(bool pretensioned)
                {
                        if (DesignMembers != null && DesignMembers.ActualDesignMember != null && PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, DesignMembers.ActualDesignMember.DesignMember))
                        {
                                if (DesignMembers.ActualDesignMember.IsLoadCaseContext)
                                {
                                        if (DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null)
                                                return pretensioned ? DesignMembers.ActualDesignMember.ActualLoadCasePartContext.IsPretensionedLC : DesignMembers.ActualDesignMember.ActualLoadCasePartContext.IsPosttensionedLC;
                                }
                                else
                                        return pretensioned ? DesignMembers.ActualDesignMember.MemberType != PretensionedMemberType.PretensionedMember : DesignMembers.ActualDesignMember.MemberType != default(PretensionedMemberType);
                        }

                        return false;
                }

                #endregion

                #endregion

                #region Present presentation

                /// <summary>
                /// Entry point for callers outside the view model. It takes the last construction
                /// stage in time order when the model is staged, otherwise null, and passes null
                /// for both the cross-section and the tendon collection view models.
                /// </summary>
                internal static void PresentLinearElasticStress(ConcServicePresentation.Presenters.LinearElasticMemberStress linearElasticMemberStress,
                        Scene2D scene,
                        GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project,
                        IDesignMember actualDesignMember,
                        ITendon tendon, 
                        TendonResults tendonResult,
                        TendonDesignerPresentationSettings presentationSettings,
                        double actualSceneHeight)
                 {
                        IConstructionStage stage = null;
                        if (project.IsStructuralModelStaged)
                        {
                                var stages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                                if (stages != null)
                                {
                                        // LastOrDefault returns null for an empty stage list, so a
                                        // staged model with no stages is drawn as if it were not
                                        // staged.
                                        stage = stages.LastOrDefault();
                                }
                        }

                        PresentLinearElasticStress(linearElasticMemberStress, scene, project, actualDesignMember, null, tendon, null, presentationSettings, stage, actualSceneHeight);
                }

                /// <summary>
                /// Builds the stress presentation in a fixed order: beam elevation with stress,
                /// then the optional XY and XZ uncoiled views, then the arrangement into the target
                /// scene.
                /// </summary>
                private static void PresentLinearElasticStress(ConcServicePresentation.Presenters.LinearElasticMemberStress linearElasticMemberStress, 
                        Scene2D scene, 
                        GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project, 
                        IDesignMember actualDesignMember,
                        CssViewModel actualCss,
                        ITendon actualTendon,
                        TendonsViewModel tendons,
                        TendonDesignerPresentationSettings presentationSettings,
                        IConstructionStage stage,
                        double actualSceneHeight)
                {
                        double length = 0;
                        // The total developed length is the sum of the geometric lengths of all
                        // members in the design member. It sets the width used for text sizing and
                        // is passed to the stress drawing.
                        foreach (IMember1D m in actualDesignMember.Members)
                        {
                                length += GeomOperation.GetLength(m.Geometry);
                        }

                        // A new stress settings object replaces the one in presentationSettings on
                        // every call, so any earlier stress settings are lost; GetAutoTextHeight
                        // then sizes the text for a rectangle that is length wide and zero high.
                        presentationSettings.Stress = new Settings.StressPresentationSettings();

                        GetAutoTextHeight(new System.Windows.Rect(new System.Windows.Size(length, 0)), presentationSettings.Stress);

                        // The beam pens are cast from the presentation settings to the scene pen
                        // type; the brush is built as a new scene brush from the settings brush.
                        Scene2D.Pen beamOutlinePen = (Scene2D.Pen)presentationSettings.Beam.PenOutline;
                        Scene2D.Pen beamCentreLinePen = (Scene2D.Pen)presentationSettings.Beam.PenCentreLine;
                        Scene2D.Pen beamEdgePen = (Scene2D.Pen)presentationSettings.Beam.PenEdge;

                        Scene2D.Brush infillBrush = new Scene2D.Brush(presentationSettings.Beam.Brush);

                        List<Scene2D> scenes = new List<Scene2D>();

                        Dictionary<string, Scene2D> scenesByMemberName = new Dictionary<string, Scene2D>();

                        string blockNameBeam = Properties.Resources.LinearElasticStress;
                        Scene2D scene2D = new Scene2D();
                        Scene2D sceneHeader = new Scene2D();
                        // Draws the members in XZ elevation into scene2D. drawingMembers is an
                        // output list, and its members are handed to the stress presenter in the
                        // same order they were drawn.
                        DrawMembers1D(actualDesignMember, project, scene2D, new System.Windows.Media.Matrix(), Projection2D.XZ, PresenterSetup.Settings.ViewMember1D.Elevation, beamOutlinePen, beamEdgePen, beamCentreLinePen, infillBrush, infillBrush, false, null, out var drawingMembers, out var segmentElementCount);

                        var IMember1dList = drawingMembers.Select(x => x.Member).ToList();

                        // The stress is drawn into the same scene2D as the beam outline, so both
                        // share one coordinate system in the final picture.
                        ConcServicePresentation.Protocol.ProtocolPictures.PresentStress(scene2D, linearElasticMemberStress, IMember1dList, Projection2D.XZ, new ConcServicePresentation.Protocol.ProtocolStressPresentationSettings(), null, length);
                        // The beam-and-stress scene goes both into the plain scene list and into
                        // the dictionary keyed by the localized block name, together with its
                        // header scene.
                        AddScenesInBlock(scene2D, sceneHeader, scenes);
                        AddScenesInBlock(blockNameBeam, scene2D, sceneHeader, scenesByMemberName);


                        #region uncoiled load and anchors + Detailing З3
                        Scene2D sceneUncoiledXY = null;
                        // DrawDimLine decides from the scenes collected so far, the settings and
                        // the available height whether dimension lines are shown, and that choice
                        // feeds the uncoiled view setting.
                        bool displayDimLine = DrawDimLine(scenesByMemberName, presentationSettings, actualSceneHeight);
                        // The uncoiled views are limited by tendon, ignore the C model, show all
                        // tendons rather than only the actual one and hide detail labels.
                        UncoiledViewSetting uncoiledViewSetting = new UncoiledViewSetting(limitByTendon: true,ignoreCModel: true,displayDimLine:displayDimLine,actualTendonOnly: false, displayDetailLabels: false);
                        if (presentationSettings.UncoiledView.ViewXY)
                        {
                                sceneUncoiledXY = new Scene2D();
                                // Each projection is built twice: UncoiledViewPlane draws into its
                                // own scene for the arrangement step, and UncoiledViewPlaneScenes
                                // returns separate body and header scenes for the dictionary.
                                UncoiledViewPlane(actualDesignMember, null, actualCss, actualTendon, project, sceneUncoiledXY, Projection2D.XY, 0, presentationSettings.UncoiledView.ScaleFactorXY, uncoiledViewSetting, presentationSettings, tendons, stage, out _, out _);
                                var uncoiledViewPlaneList = UncoiledViewPlaneScenes(actualDesignMember, null, actualCss, actualTendon, project, Projection2D.XY, 0, presentationSettings.UncoiledView.ScaleFactorXY, uncoiledViewSetting, presentationSettings, tendons, stage, out _, out _);
                                // Only a list of exactly two scenes is used, with index 0 as the
                                // body and index 1 as the header; any other count adds nothing
                                // under the XY keys.
                                if (uncoiledViewPlaneList != null && uncoiledViewPlaneList.Count == 2)
                                {
                                    scenesByMemberName.Add("XYHeader", uncoiledViewPlaneList[1]);
                                    scenesByMemberName.Add("XY", uncoiledViewPlaneList[0]);
                                }
                        }
                        Scene2D sceneUncoiledXZ = null;
                        if (presentationSettings.UncoiledView.ViewXZ)
                        {
                                sceneUncoiledXZ = new Scene2D();
                                UncoiledViewPlane(actualDesignMember, null, actualCss, actualTendon, project, sceneUncoiledXZ, Projection2D.XZ, 0, presentationSettings.UncoiledView.ScaleFactorXZ, uncoiledViewSetting, presentationSettings, tendons, stage, out _, out _);
                                var uncoiledViewPlaneList = UncoiledViewPlaneScenes(actualDesignMember, null, actualCss, actualTendon, project, Projection2D.XZ, 0, presentationSettings.UncoiledView.ScaleFactorXZ, uncoiledViewSetting, presentationSettings, tendons, stage, out _, out _);
                                // Same rule for XZ; the keys differ from the XY keys, so adding
                                // them to the fresh dictionary cannot collide.
                                if (uncoiledViewPlaneList != null && uncoiledViewPlaneList.Count == 2)
                                {
                                     scenesByMemberName.Add("XZHeader", uncoiledViewPlaneList[1]);
                                     scenesByMemberName.Add("XZ", uncoiledViewPlaneList[0]);
                                }
                        }
                        #endregion

                        // ArrangeScenesForStress gets the lists, the dictionary and the two
                        // uncoiled scenes, which stay null when their view is switched off, and
                        // composes them into the target scene.
                        ArrangeScenesForStress(scene, scenes, scenesByMemberName, sceneUncoiledXY, sceneUncoiledXZ, presentationSettings);
                }

                /// <summary>
                /// This presentation for TendonDesigner is independent and depend on TendonProjectDesigner
                /// </summary>
                /// <param name="scene"></param>
                /// <param name="actualSceneHeight"></param>
                private void PresentLinearElasticStress(Scene2D scene, ConcServicePresentation.Presenters.LinearElasticMemberStress linearElasticMemberStress, double actualSceneHeight)
                {
                        // Each failed precondition writes its own message into the scene and
                        // stops. The checks run in order: no design member, no members, then a
                        // member that is not valid for the structural model.
                        if (ActualDesignMember == null)
                        {
                                AddNoBeamMessage(scene);
                                return;
                        }
                        if ((ActualDesignMember.Members == null) || !ActualDesignMember.Members.Any())
                        {
                                AddNoMemberMessage(scene);
                                return;
                        }
                        if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                        {
                                AddNoValidDesignMemberMessage(scene);
                                return;
                        }

                        // Stage selection is the same as in the static entry point: the last stage
                        // in time order, or null when the model is not staged or no stage list is
                        // returned.
                        IConstructionStage stage = null;
                        if (project.IsStructuralModelStaged)
                        {                               
                                var stages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                                if (stages != null)
                                {
                                        stage = stages.LastOrDefault();
                                }
                        }

                        // Unlike the static entry point, this passes the actual design member's
                        // current cross-section, the actual tendon and the tendon collection, so
                        // the uncoiled views can use them.
                        PresentLinearElasticStress(linearElasticMemberStress, scene, Project, ActualDesignMember, DesignMembers.ActualDesignMember.ActualCss, ActualTendon, Tendons, PresentationSettings, stage, actualSceneHeight);
                }

               

                #endregion
        }
}
