/*
 * Builds 2D scenes of the strain or stress distribution along a cut through a reinforced
 * cross-section. Each of the four public methods checks its inputs and the setup, gets the
 * cross-section from the model, and takes its bounding box rotated by the deformation-plane angle.
 * It then gets scale values from Scene3DSphereModelPrezenter and draws a vertical axis rotated by
 * lcsRotation. Setup flags decide whether it adds per-component labels, a group overlay and a
 * scale bar. The strain and stress pairs differ in how they size the picture, and the "Initials"
 * variants also take a plane deformation type, which picks per-component planes and colours. Any
 * failed precondition or scale lookup returns null instead of a scene.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
 
    using CI.GiCL2D;
    using CI.Common;

    using GALVENO.Concrete.Results;

    using CI.Presentation2D;

    using CI.SceneDrw2D;

    using GALVENO.Services.Concrete.ReinforcedSection;

    using GALVENO.Services.Concrete.SectionModel;

    using GALVENO.StructBasicTypesPresent.Include;

    using GALVENO.StructModel.Libraries.CrossSection;

    using GALVENO.UI.Services.Concrete.ReinforcedSection;

    using GALVENO.UI.Services.Concrete.SectionModel;

    /// <summary>
    /// Presenter for Strain CrossSection representing
    /// </summary>
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Get scene for CrossSection Strain 
        /// </summary>
        /// <param name="reinfSection"> CrossSection </param> 
        /// <param name="reinfSectModel"> model </param>
        /// <param name="componentResults"> </param>
        /// <param name="planeDef"> plane definition</param>
        /// <param name="setupPresent"> setup settings of input model attributes presentation etc. </param>
        /// <param name="lcsRotation"> scene rotation </param>
        /// <returns></returns>
        public static Scene2D CreateSceneCutStrain(IReinforcedSection reinfSection,
                                                   GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel,
                                                   IList<IResultComponentBase> componentResults,
                                                   PlaneDeformation planeDef,
                                                   SetupPresenter setupPresent,
                                                   double lcsRotation
                                                   )
        {
            // Every check here makes the method return null rather than throw. planeDef must be
            // non-null before its AngleRad is read below.
            if ( reinfSection == null || planeDef == null || reinfSectModel == null ||
                 !SetupPresenter.AreScene3DSeetingCompatibleWithReinfSectModel(setupPresent, reinfSectModel))
                return null;

            // create scene
            Scene2D scene2Ds = new Scene2D();

            // The plane angle in radians rotates the bounding box and is passed on to every
            // drawing helper, so all parts of the scene share one orientation.
            double angle_pl_def = planeDef.AngleRad.ValueInBaseUnit;

            // The model was already rejected above if null, so the cross-section is obtained
            // through ReinfSectionModelPresenter.GetCrossSection for this model and section.
            ICrossSection cross_section = reinfSectModel != null
                                          ? ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection)
                                          : (ICrossSection)reinfSection.CrossSection;

            // Without a cross-section there is no bounding box, so no scene is produced.
            if (cross_section == null)
                return null;

            // The box is taken in the frame rotated by the plane angle. Its Top and Bottom give
            // the ends of the vertical axis line drawn below.
            var rect = cross_section.GetRotatedBoundBox(angle_pl_def);

            // These four values are filled by the strain extreme lookup. heigth goes to each
            // component's strain labels, maxProcStrain to the group overlay and minStrainAbs to
            // the scale bar.
            double heigth = 0.0;
            double maxProcStrain = 0;
            double minStrainAbs = 0;
            double yield_strain = 0;

            // If the strain extremes cannot be computed, the method returns null, even though a
            // cross-section was found.
            if (!Scene3DSphereModelPrezenter.GeMinimalAndMaximalSectionsStrains(reinfSection, reinfSectModel, componentResults, 
                                                  planeDef, setupPresent, out heigth, out maxProcStrain, out minStrainAbs, out yield_strain))
                   return null;

            CI.Common.UnitConverters.StrainConverter strainConv = new CI.Common.UnitConverters.StrainConverter();

            // axis y
            ISceneItem sceneItem = scene2Ds.CreateLine2D(new System.Windows.Point(0, rect.Top).Rotate(lcsRotation),
                                     new System.Windows.Point(0, rect.Bottom).Rotate(lcsRotation), null, null);

            Scene2D.CreatePen(Scene2D.CreateColor(), 0);

            Scene2D.FontPattern font_style_default = Scene2D.CreateFontPattern("", Scene2D.CreateGroupColor(), Scene2D.FontStyle.Default, null);

            Scene2D.FontPattern font_style_tunnel = Scene2D.CreateFontPattern("", Scene2D.CreateColor(), Scene2D.FontStyle.Default, null);

            Scene2D.FontPattern font_style_dimension = Scene2D.CreateFontPattern("", Scene2D.CreateScaleBarColor(), Scene2D.FontStyle.Default, null);

            bool bOnlyStrainProcesStrainColor = false;
            // Unless the section is treated as a tunnel section, the flag is true when the
            // absolute plane angle equals π/2 within 1e-10. For example, an angle of −1.5707963268
            // rad differs from π/2 by about 5e-11 and sets it, while 1.57 rad does not.
            if (!SetupPresenter.IsTreatTunnelReinfConcSection(setupPresent))
                bOnlyStrainProcesStrainColor = GALVENO.Code.BasicConcrete.MathUtils.AreSame(
                                               Math.Abs(angle_pl_def), Math.PI / 2, 0.0000000001);

            // Individual components are drawn only when the setup asks for component presentation.
            if (SetupPresenter.IsShowComponentsPresentation(setupPresent))
            {
                // Reinforcement groups and components of type SectCompModelWithGeomItem are
                // filtered out, so only the remaining component models get their own strain cut
                // labels.
                var strain_set_coms = reinfSectModel.GetAllComponentsModels().Where(
                                       i => !(i is ReinfGroup) && !(i is SectCompModelWithGeomItem));

                foreach (var strain_set_com in strain_set_coms)
                {
                    // Null entries in the model's component list are skipped rather than passed
                    // on.
                    if (strain_set_com == null) continue;
                    // The `as` cast hands DrawStrainCutLabels a null component for anything that
                    // is not a ModelPolygonComponent. Every component shares the single result
                    // plane, the same heigth and the default colour.
                    DrawStrainCutLabels(strain_set_com as ModelPolygonComponent,
                                        planeDef, angle_pl_def, heigth, Scene2D.CreateColor(),
                                        setupPresent, lcsRotation, scene2Ds);
                }
            }

            // The group overlay uses the ResultPlane type, the group colour and maxProcStrain. The
            // scene is passed by ref so the helper adds its items to it.
            if (SetupPresenter.IsShowInputGroups(setupPresent))
                AddCutStrainAllGroupsPresenter(reinfSectModel, planeDef, angle_pl_def, componentResults,
                                   PlaneDeformationType.ResultPlane, maxProcStrain, Scene2D.CreateGroupColor(),
                                   setupPresent, lcsRotation, ref scene2Ds);

            // The scale bar is optional. Unlike the earlier failures, a failed scale lookup only
            // leaves the bar out and the scene is still returned.
            if (SetupPresenter.IsShowScaleBar(setupPresent))
            {
                // These bounds are filled by GetScaleBarScene3DMaximumValues for the ResultPlane
                // type. They are passed unchanged to the scale bar helper together with
                // minStrainAbs.
                double dimensions_max = 0;
                double dimensions_min = 0;

                // set coordinates for dimension and doundaries
                if (Scene3DSphereModelPrezenter.GetScaleBarScene3DMaximumValues(reinfSectModel, planeDef, out dimensions_max, out dimensions_min,
                                                    PlaneDeformationType.ResultPlane, componentResults))
                    AddCutStrainScaleBarPresenter(reinfSectModel, planeDef, angle_pl_def, componentResults,
                                   PlaneDeformationType.ResultPlane, minStrainAbs, Scene2D.CreateScaleBarColor(),
                                       setupPresent, lcsRotation, dimensions_max, dimensions_min, ref scene2Ds);
            }

            // The scene holds at least the axis line whenever it is returned.
            return scene2Ds;
        }


        /// <summary>
        /// Create scene for Strain init Cut
        /// </summary>
        /// <param name="reinfSection"></param>
        /// <param name="reinfSectModel"></param>
        /// <param name="componentResults"></param>
        /// <param name="planeDefRes"></param>
        /// <param name="setupPresent"></param>
        /// <param name="planeDefType"></param>
        /// <param name="lcsRotation"></param>
        /// <param name="anglePlaneDef"></param>
        /// <returns></returns>
        public static Scene2D CreateSceneCutStrainInitials(IReinforcedSection reinfSection,
                                                      GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel,
                                                      IList<IResultComponentBase> componentResults,
                                                      PlaneDeformation planeDefRes,
                                                      SetupPresenter setupPresent,
                                                      PlaneDeformationType planeDefType,
                                                      double lcsRotation,
                                                      double anglePlaneDef
                                                    )
        {
            // The setup compatibility check runs before the null checks. The availability check
            // also confirms that results exist for the requested plane type before any geometry is
            // built. planeDefRes itself is not tested for null here.
            if (!SetupPresenter.AreScene3DSeetingCompatibleWithReinfSectModel(setupPresent, reinfSectModel) ||
                 reinfSection == null || reinfSectModel == null ||
                !Scene3DSpherePresenterResultsCalculator.CheckResultsPresenterAvailability(reinfSectModel,
                                                                              componentResults, planeDefRes, setupPresent, planeDefType))
                return null;
 
            // create scene
            Scene2D scene2Ds = new Scene2D();

            // The model is known to be non-null at this point, so the cross-section again comes
            // from the model presenter.
            ICrossSection cross_section = reinfSectModel != null
                                          ? ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection)
                                          : (ICrossSection)reinfSection.CrossSection;

            // No cross-section means no box and no scene.
            if (cross_section == null)
                return null;

            // The box is rotated by the caller's anglePlaneDef, not by an angle read from
            // planeDefRes, so the caller controls the cut orientation.
            var rect = cross_section.GetRotatedBoundBox(anglePlaneDef);

            // As in the result-plane strain scene, these are filled by the extremes lookup. Here
            // yield_strain is used later to recompute minStrainAbs for the scale bar.
            double heigth = 0.0;
            double maxProcStrain = 0;
            double minStrainAbs = 0;
            double yield_strain = 0;

            // The extremes are taken from planeDefRes whatever planeDefType is, and a failure
            // returns null.
            if (!Scene3DSphereModelPrezenter.GeMinimalAndMaximalSectionsStrains(reinfSection, reinfSectModel, componentResults,
                                                  planeDefRes, setupPresent, out heigth, out maxProcStrain, out minStrainAbs, out yield_strain))
                return null;

            // axis y
            ISceneItem sceneItem = scene2Ds.CreateLine2D(new System.Windows.Point(0, rect.Top).Rotate(lcsRotation),
                                     new System.Windows.Point(0, rect.Bottom).Rotate(lcsRotation),
                                     Scene2D.CreatePen(planeDefType.ToColor(), 0), null);

            // Component labels depend on the same component presentation flag as the result-plane
            // strain scene.
            if (SetupPresenter.IsShowComponentsPresentation(setupPresent))
            {
                // Groups and SectCompModelWithGeomItem components are excluded, leaving only the
                // components that get per-component labels.
                var strain_set_coms = reinfSectModel.GetAllComponentsModels().Where(
                                                                    i => !(i is ReinfGroup) && !(i is SectCompModelWithGeomItem));

                foreach (var strain_set_com in strain_set_coms)
                {
                    // Null component entries are ignored.
                    if (strain_set_com == null) continue;

                    // Each component may have its own plane deformation for the chosen type,
                    // looked up from planeDefRes and the component results.
                    var planeDef = GetPlaneDeformationForCurrentRoot(planeDefType, planeDefRes, strain_set_com, componentResults);

                    // Components with no plane deformation for this type get no labels, and the
                    // rest of the scene is still built.
                    if (planeDef == null) continue;

                    // Labels use the component's own plane, the caller's angle and the type's
                    // colour, so different plane types are visually distinct.
                    DrawStrainCutLabels(strain_set_com as ModelPolygonComponent,
                                        planeDef, anglePlaneDef, heigth, planeDefType.ToColor(),
                                        setupPresent, lcsRotation, scene2Ds);
                }
            }

            // The group overlay is drawn in the shade colour of the plane type rather than the
            // fixed group colour.
            if (SetupPresenter.IsShowInputGroups(setupPresent))
                AddCutStrainAllGroupsPresenter(reinfSectModel, planeDefRes, anglePlaneDef, componentResults,
                                   planeDefType, maxProcStrain, planeDefType.ToColorShade(), setupPresent, lcsRotation, 
                                   ref scene2Ds);

            // The scale bar block is skipped entirely when the setup hides it.
            if (SetupPresenter.IsShowScaleBar(setupPresent))
            {
                // For the scale bar, minStrainAbs is recomputed for the requested plane type using
                // yield_strain. This replaces the value from the extremes lookup, but only inside
                // this block.
                minStrainAbs = Scene3DSphereModelPrezenter.GetMinimalStrainAbs(reinfSectModel, componentResults, planeDefRes,
                                                    planeDefType, yield_strain, setupPresent);

                // Bounds for the bar are taken for planeDefType. If that lookup fails, the bar is
                // left out and the scene is still returned.
                double dimensions_max = 0;
                double dimensions_min = 0;

                // set coordinates for dimension and doundaries
                if (Scene3DSphereModelPrezenter.GetScaleBarScene3DMaximumValues(reinfSectModel, planeDefRes, out dimensions_max, out dimensions_min,
                                                    planeDefType, componentResults))
                    AddCutStrainScaleBarPresenter(reinfSectModel, planeDefRes, anglePlaneDef, componentResults,
                                   planeDefType, minStrainAbs, planeDefType.ToColorScaleBar(),
                                       setupPresent, lcsRotation, dimensions_max, dimensions_min, ref scene2Ds);
            }

            // The scene contains at least the axis line coloured by the plane type.
            return scene2Ds;
        }

        /// <summary>
        /// Get scene for CrossSection stresss
        /// </summary>
        /// <param name="reinfSection"> CrossSection </param> 
        /// <param name="reinfSectModel"> model </param>
        /// <param name="componentResults"> results for all components at one patern </param>
        /// <param name="setupPresent"> setup settings of input model attributes presentation etc. </param>
        /// <returns></returns>
        public static Scene2D CreateSceneCutStress(IReinforcedSection reinfSection,
                                                   GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel,
                                                   IList<IResultComponentBase> componentResults,
                                                   PlaneDeformation planeDef,
                                                   SetupPresenter setupPresent,
                                                   double lcsRotation,
                                                   bool yieldPartDiffColor = false,
                                                   double calcMinStressConcr = double.NaN, double calcMaxStressConcr = double.NaN)
        {
            // The same input and setup checks as the strain scene apply, and any failure returns
            // null.
            if ( reinfSection == null || planeDef == null || reinfSectModel == null ||
                !SetupPresenter.AreScene3DSeetingCompatibleWithReinfSectModel(setupPresent, reinfSectModel))
                return null;

            // The plane angle in radians is used for the rotated box and by all drawing helpers.
            double angle_pl_def = planeDef.AngleRad.ValueInBaseUnit;

            System.Windows.Media.Matrix matrix;

            matrix = new System.Windows.Media.Matrix();

            // Matrix.Rotate takes degrees, so the radians are converted and negated. A plane angle
            // of π/6 gives a rotation of −30°.
            matrix.Rotate(- angle_pl_def * 180 / Math.PI);

            // The model is non-null here, so the model presenter supplies the cross-section.
            ICrossSection cross_section = reinfSectModel != null
                                          ? ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection)
                                          : (ICrossSection)reinfSection.CrossSection;

            // A missing cross-section ends the method with null.
            if (cross_section == null)
                return null;

            // The box rotated by the plane angle gives the axis ends and the size used for the
            // stress scale.
            var rect = cross_section.GetRotatedBoundBox(angle_pl_def);

            // Unlike the strain scenes, the reference height is derived from geometry. It is 0.75
            // of the larger box side, so a box 0.4 wide and 0.6 high gives 0.6 × 0.75 = 0.45.
            double minTopYSec = 0.75;
            // distance fro 0 stress  to upper edge of section
            double heigth = Math.Max(rect.Right - rect.Left, rect.Bottom - rect.Top) * minTopYSec;

            // These are filled by GetMaximumStresses, which also receives the optional concrete
            // stress limits. maxValue scales the component labels, dimensions_max feeds the group
            // overlay and dimensions_min feeds the scale bar.
            double maxValue = 0;
            double dimensions_max = 0;
            double dimensions_min = 0;

            // set coordinates for dimension and doundaries
            if (!Scene3DSphereModelPrezenter.GetMaximumStresses(reinfSectModel, componentResults, planeDef, heigth,
                setupPresent.IsUsingAutomaticScaleBar, setupPresent, calcMinStressConcr, calcMaxStressConcr,
                out maxValue, out dimensions_max, out dimensions_min))
                return null;
            
            CI.Common.UnitConverters.StressConverter stressConv = new CI.Common.UnitConverters.StressConverter(); ;


            // Create the scene
            Scene2D scene2Ds = new Scene2D();

            // axis y
            if (SetupPresenter.IsShowComponentsPresentation(setupPresent))
                scene2Ds.CreateLine2D(new System.Windows.Point(0, rect.Top).Rotate(lcsRotation),
                         new System.Windows.Point(0, rect.Bottom).Rotate(lcsRotation), null, null);

            // The flag is true only for non-tunnel setups whose absolute plane angle is π/2 within
            // 1e-10.
            bool bOnlyStrainProcesStrainColor = false;
            if (!SetupPresenter.IsTreatTunnelReinfConcSection(setupPresent))
                bOnlyStrainProcesStrainColor = GALVENO.Code.BasicConcrete.MathUtils.AreSame(
                                               Math.Abs(angle_pl_def), Math.PI / 2, 0.0000000001);

            // Stress component labels use their own setup flag, separate from the strain component
            // presentation flag that controls the axis line above.
            if (SetupPresenter.IsShowStressComponentsPresentation(setupPresent))
            {
                // Reinforcement groups and SectCompModelWithGeomItem components are filtered out
                // before drawing per-component stress.
                var strain_set_coms = reinfSectModel.GetAllComponentsModels().Where(
                                                                    i => !(i is ReinfGroup) && !(i is SectCompModelWithGeomItem));

                foreach (var strain_set_com in strain_set_coms)
                {
                    // Null component entries are skipped.
                    if (strain_set_com == null) continue;

                    // No initial model or results are passed, and the type is fixed to TotalPlane.
                    // The labels are drawn from planeDef, maxValue and yieldPartDiffColor alone.
                    DrawStressCutLabels(reinfSectModel, null, strain_set_com as ModelPolygonComponent, 
                                             planeDef, null, PlaneDeformationType.TotalPlane, angle_pl_def, maxValue, 
                                             Scene2D.CreateColor(), yieldPartDiffColor,
                                             setupPresent, lcsRotation, scene2Ds);
                    // Limit labels are drawn only when both calculated concrete stresses are
                    // given. With the NaN defaults, one supplied limit is not enough and the
                    // labels are left out.
                    if (!Double.IsNaN(calcMaxStressConcr) && !Double.IsNaN(calcMinStressConcr))
                        DrawStressLimitLabels(reinfSectModel, null, strain_set_com as ModelPolygonComponent, 
                                             planeDef, null, PlaneDeformationType.TotalPlane, angle_pl_def, maxValue, 
                                             Scene2D.CreateColor(), setupPresent, lcsRotation, scene2Ds, calcMinStressConcr, calcMaxStressConcr);
                }
            }

            // The group overlay uses the ResultPlane type with dimensions_max. yieldPartDiffColor
            // is passed through so groups follow the same yield colouring as components.
            if (SetupPresenter.IsShowInputGroups(setupPresent))
                AddCutStressAllGroupsPresenter(reinfSectModel, planeDef, angle_pl_def, componentResults,
                                   PlaneDeformationType.ResultPlane, dimensions_max, Scene2D.CreateGroupColor(),
                                   setupPresent, lcsRotation, yieldPartDiffColor, ref scene2Ds);

            // The scale bar gets dimensions_min from the same lookup. Unlike the strain scenes,
            // there is no second scale lookup that could leave it out.
            if (SetupPresenter.IsShowScaleBar(setupPresent))
                AddCutStressScaleBarPresenter(reinfSectModel, planeDef, angle_pl_def, componentResults,
                                   PlaneDeformationType.ResultPlane, dimensions_min, Scene2D.CreateScaleBarColor(),
                                       setupPresent, lcsRotation, yieldPartDiffColor, ref scene2Ds);

            // The scene always holds whatever the enabled options added. The axis line exists only
            // if component presentation is on.
            return scene2Ds;
        }

        /// <summary>
        /// Create scene for Stress Init
        /// </summary>
        /// <param name="reinfSection"></param>
        /// <param name="reinfSectModel"></param>
        /// <param name="reinfSectModelIni"></param>
        /// <param name="componentResults"></param>
        /// <param name="planeDefRes"></param>
        /// <param name="setupPresent"></param>
        /// <param name="planeDefType"></param>
        /// <param name="lcsRotation"></param>
        /// <param name="anglePlaneDef"></param>
        /// <param name="yieldPartDiffColor"></param>
        /// <returns></returns>
        public static Scene2D CreateSceneCutStressInitials(IReinforcedSection reinfSection,
                                              GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel,
                                              GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModelIni,
                                              IList<IResultComponentBase> componentResults,
                                              PlaneDeformation planeDefRes,
                                              SetupPresenter setupPresent,
                                              PlaneDeformationType planeDefType,
                                              double lcsRotation,
                                              double anglePlaneDef,
                                              bool yieldPartDiffColor = false)
        {
            // Setup compatibility, non-null section and model, and result availability for the
            // plane type must all hold before any geometry is built.
            if (!SetupPresenter.AreScene3DSeetingCompatibleWithReinfSectModel(setupPresent, reinfSectModel) ||
                    reinfSection == null || reinfSectModel == null ||
                    !Scene3DSpherePresenterResultsCalculator.CheckResultsPresenterAvailability(reinfSectModel,
                    componentResults, planeDefRes, setupPresent, planeDefType))
                return null;

            // The model is non-null here, so the cross-section is resolved through the model
            // presenter.
            ICrossSection cross_section = reinfSectModel != null
                                          ? ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection)
                                          : (ICrossSection)reinfSection.CrossSection;

            // No cross-section means null is returned.
            if (cross_section == null)
                return null;

            // The caller's anglePlaneDef sets the orientation of the box and of every helper call
            // below.
            var rect = cross_section.GetRotatedBoundBox(anglePlaneDef);

            // The reference height is again 0.75 of the larger side of the rotated box. For
            // example, a 0.5 × 0.3 box gives 0.375.
            double minTopYSec = 0.75;
            // distance from 0 stress  to upper edge of section
            double heigth = Math.Max(rect.Right - rect.Left, rect.Bottom - rect.Top) * minTopYSec;

            // The maxima are computed from the original model and planeDefRes without concrete
            // stress limits, before any swap to the initial model. The scale therefore reflects
            // the result model.
            double maxValue = 0;
            double dimensions_max = 0;
            double dimensions_min = 0;

            // set coordinates for dimension and doundaries
            if (!Scene3DSphereModelPrezenter.GetMaximumStresses(reinfSectModel, componentResults, planeDefRes, heigth,
                                 setupPresent.IsUsingAutomaticScaleBar, setupPresent, double.NaN, double.NaN,
                                 out maxValue, out dimensions_max, out dimensions_min))
                return null;


            // set results settings for initial model 
            if (planeDefType == PlaneDeformationType.InitialsPlane)
            {
                // Only for InitialsPlane, and only when an initial model is supplied, does the
                // rest of the method use the initial model. This affects the component
                // enumeration, the labels, the group overlay and the scale bar.
                if (reinfSectModelIni != null)
                    reinfSectModel = reinfSectModelIni;
            }

            CI.Common.UnitConverters.StressConverter stressConv = new CI.Common.UnitConverters.StressConverter(); ;


            // Create the scene
            Scene2D scene2Ds = new Scene2D();

            // axis y
            ISceneItem sceneItem = scene2Ds.CreateLine2D(new System.Windows.Point(0, rect.Top).Rotate(lcsRotation),
                                     new System.Windows.Point(0, rect.Bottom).Rotate(lcsRotation),
                                     Scene2D.CreatePen(planeDefType.ToColor(), 0), null);

            // Per-component stress labels depend on the stress component presentation flag.
            if (SetupPresenter.IsShowStressComponentsPresentation(setupPresent))
            {
                // Components come from whichever model is now current, with groups and
                // SectCompModelWithGeomItem excluded.
                var strain_set_coms = reinfSectModel.GetAllComponentsModels().Where(
                                                                    i => !(i is ReinfGroup) && !(i is SectCompModelWithGeomItem));

                foreach (var strain_set_com in strain_set_coms)
                {
                    // Null component entries are skipped.
                    if (strain_set_com == null) continue;

                    // The component's plane deformation for the chosen type is looked up from the
                    // results.
                    var planeDef = GetPlaneDeformationForCurrentRoot(planeDefType, planeDefRes, strain_set_com, componentResults);

                    // Components without a plane deformation for this type are skipped, so the
                    // lookup acts as a filter here.
                    if (planeDef == null) continue;

                    // The labels receive planeDefRes together with planeDefType and
                    // componentResults. Both the current model and reinfSectModelIni are passed,
                    // so the helper can relate initial and result states.
                    DrawStressCutLabels(reinfSectModel, reinfSectModelIni, strain_set_com as ModelPolygonComponent, planeDefRes, 
                                                 componentResults, planeDefType,
                                                 anglePlaneDef,
                                                 maxValue,
                                                 planeDefType.ToColor(),
                                                 yieldPartDiffColor,
                                                 setupPresent, lcsRotation, scene2Ds);
                }
            }

            // The group overlay uses the shade colour of the plane type and dimensions_max from
            // the maxima computed before the model swap.
            if (SetupPresenter.IsShowInputGroups(setupPresent))
                AddCutStressAllGroupsPresenter(reinfSectModel, planeDefRes, anglePlaneDef, componentResults,
                                   planeDefType, dimensions_max, planeDefType.ToColorShade(),
                                   setupPresent, lcsRotation, yieldPartDiffColor, ref scene2Ds);

            // The scale bar uses dimensions_min and the type's scale bar colour. It is drawn
            // whenever the setup shows it.
            if (SetupPresenter.IsShowScaleBar(setupPresent))
                AddCutStressScaleBarPresenter(reinfSectModel, planeDefRes, anglePlaneDef, componentResults,
                                   planeDefType, dimensions_min,
                                   planeDefType.ToColorScaleBar(), setupPresent, lcsRotation, yieldPartDiffColor, ref scene2Ds);

            // The returned scene always contains the axis line coloured by the plane type.
            return scene2Ds;
        }

    }
}
