/*
 * Draws the check results of one load combination for a reinforced cross-section into a 2D scene.
 * PresentResultStressStrain is the entry point. It checks the result type, then either hands off
 * to PresentForceResults when the model contains the result's critical force, or builds the
 * section picture itself and adds strain, stress and text graphs according to the requested graph
 * type. Both paths start from ReinforcedSectionPresent, which draws the section, the
 * pressed-concrete area, stresses, displacements, internal-force markers and critical strain
 * points into a new sub-scene that the caller places. The pressed area is found by turning each
 * component into the strain plane's frame, locating the height where the strain changes sign and
 * splitting the shape there.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using GALVENO.AppRes.Presenters.Concrete.ReinforcedSection;
    using CI.Common;
    using CI.Common.UnitConverters;
    using GALVENO.Concrete.Results;
    using CI.Geometry2D;
    using CI.GiCL2D;
    using CI.Math;
    using CI.Presentation2D.CrossSection;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.UI.Presentation2D.CrossSection;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using GALVENO.UI.Services.Concrete.SectionModel.Visualiz;

    /// <summary>
    /// Every member is static and works only on its arguments and on the scenes passed in, so calls
    /// need no instance and share no fields.
    /// </summary>
    public static class StressStrainPresenter
    {
        /// <summary>
        /// Throws ArgumentException when resultBase is null or is not an
        /// IResULSCheckResponseOneCombi, and returns without drawing when the section or the model
        /// is null. Otherwise one of three routes is taken. The force route runs when the model
        /// contains CForce.NEd. The summary route runs when no graph type is chosen or there is no
        /// usable deformation. Otherwise a single 2D graph is drawn for AllGraphInformation or
        /// OnlyResultPlaneInformation, and any other graph type draws nothing.
        /// </summary>
        public static void PresentResultStressStrain(
                IReinforcedSection reinfSection,
                IReinforcedSectModel reinfSectModel,
                IReinforcedSectModel iniReinfSectModel, 
                IResOneCombiBase resultBase, 
                Scene2D scene,
                SetupPresenter setupPresent,
                double lcsRotation,
                TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {
            // Null and any other result type end in the same exception, so a caller cannot tell
            // the two cases apart from it.
            if (resultBase == null || !(resultBase is IResULSCheckResponseOneCombi))
            {
                throw new ArgumentException("5569");
            }

            // The type test above guarantees that this cast succeeds.
            var resultAllComponents = resultBase as IResULSCheckResponseOneCombi;

            // Sections with no rectangular column component get only the section title and no
            // result graphs. A null model skips this test and reaches the silent return below.
            if (reinfSectModel != null && !reinfSectModel.ComponentsGeomFirst().Any(x => x.CSectCompModelAttribute() == CssCompModelAttribute.ColumnRectangle))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }

            // Reached only with a null model or with a model that has a rectangular column
            // component; a null section also stops here.
            if (reinfSection == null || reinfSectModel == null)
            {
                return;
            }

            // CForce is optional; without it the method falls through to the ordinary summary
            // route below.
            if (resultAllComponents.CForce != null)
            {
                // ContainsForce decides, on the NEd value of CForce, whether the force view with
                // result, initial and total strain planes is drawn. That view returns here, so
                // none of the branches below run for it.
                if (reinfSectModel.ContainsForce(resultAllComponents.CForce.NEd))
                {
                    StressStrainPresenter.PresentForceResults(
                        reinfSection,
                        reinfSectModel,
                        iniReinfSectModel,
                        resultAllComponents,
                        scene,
                        setupPresent,
                        lcsRotation,
                        typeOfPresentaionGraphs);
                    return;
                }
            }

            // Summary route: taken when no graph type is chosen yet, when the deformation is
            // missing, or when all of its data are null and no reinforcement check point carries
            // positive strain. For example, with IsAllDataNull true and one bar whose StrainEps0
            // is 0.002, the condition is false, so a chosen graph type reaches the 2D graph
            // branches below.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.NotDefinedYet ||
                (resultAllComponents == null || (resultAllComponents.Deformation == null || (resultAllComponents.Deformation.IsAllDataNull == true && !StressStrainPresenter.ExistAdditionalStrain(resultAllComponents.ComponentResults)))))
            {
                // The section picture is built first because its bounds are handed to the setup
                // graph.
                var scene2D = StressStrainPresenter.ReinforcedSectionPresent(
                    reinfSection, reinfSectModel, resultAllComponents, setupPresent, lcsRotation);

                // Without a section picture there is nothing to lay the other graphs against, so
                // nothing at all is drawn.
                if (scene2D == null)
                {
                    return;
                }

                // The setup graph is laid out against the rectangle of scene2D, so it is
                // positioned relative to the section picture.
                var sceneSetupPresent = ReinfSectModelVisualizer.PresentSetup(
                                            reinfSection,
                                            reinfSectModel,
                                            resultAllComponents.Deformation, 
                                            resultAllComponents.ForceTotal, 
                                            resultAllComponents.ForceResult, 
                                            resultAllComponents.ForceInitial,
                                            resultAllComponents.ForceTemp,
                                            new Rect2D(scene2D.Rect),
                                            setupPresent, 
                                            lcsRotation);

                var sceneResults = resultAllComponents == null ? null :
                                        ReinfSectModelVisualizer.PresentResult(
                                            reinfSection, 
                                            reinfSectModel, 
                                            resultAllComponents.Deformation, 
                                            resultAllComponents.TotalDeformation,
                                            setupPresent, 
                                            lcsRotation, 
                                            null);

                // This repeats the inner part of the outer test. It separates a missing or empty
                // deformation, which shows only the section, the setup graph and a text note, from
                // NotDefinedYet with real data, which goes on to the strain and stress graphs.
                if (resultAllComponents == null || (resultAllComponents.Deformation == null || (resultAllComponents.Deformation.IsAllDataNull == true && !StressStrainPresenter.ExistAdditionalStrain(resultAllComponents.ComponentResults))))
                {
                    ReinfSectModelVisualizer.TextInformForGraphs(resultAllComponents?.Deformation, scene2D, sceneSetupPresent, scene);
                    return;
                }

                // The strain graph is built from the component results and the deformation.
                var dEc = resultAllComponents == null ? null :
                    ReinfSectModelVisualizer.PresentStrain(
                        reinfSection,
                        reinfSectModel,
                        resultAllComponents.ComponentResults,
                        resultAllComponents.Deformation, 
                        setupPresent, 
                        lcsRotation);

                var dEcActual = resultAllComponents == null ? null :
                    ReinfSectModelVisualizer.PresentStress(
                        reinfSection,
                        reinfSectModel,
                        resultAllComponents.ComponentResults,
                        resultAllComponents.Deformation, 
                        setupPresent, 
                        lcsRotation, 
                        true,
                        double.NaN,
                        double.NaN);

                // Combines all parts into the target scene. The four null slots are filled only on
                // the force route, where further strain graphs exist.
                ReinfSectModelVisualizer.TextInformForGraphs(
                    resultAllComponents.Deformation,
                    setupPresent,
                    scene, 
                    scene2D, 
                    sceneSetupPresent, 
                    sceneResults,
                    dEc,
                    dEcActual,
                    null,
                    null,
                    null,
                    null,
                    string.Empty,
                    string.Empty);

                return;
            }
            // Reached only with a usable deformation and a chosen graph type.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.AllGraphInformation)
            {
                // One combined 2D stress graph is built and inserted with factor 1.0 and angle 0.0
                // at the origin of the target scene; a null graph leaves the scene unchanged.
                var dessEndAllInform = ReinfSectModelVisualizer.PresentStress2D(
                    reinfSection,
                    reinfSectModel,
                    resultAllComponents.ComponentResults,
                    resultAllComponents.Deformation,
                    setupPresent, 
                    lcsRotation,
                    true,
                    true);

                if (dessEndAllInform != null)
                {                   
                    var sceneItemInform = Utility2.InsertSceneSectionItem(
                        scene,
                        dessEndAllInform,
                        1.0,
                        0.0,
                        new Point(),
                        string.Empty,
                        null,
                        string.Empty);
                }
            }
            else if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.OnlyResultPlaneInformation)
            {
                // Only the force-strain view of the result is drawn for this graph type.
                var presenInform = ReinfSectModelVisualizer.PresentForceStrain(
                    reinfSection, reinfSectModel, resultAllComponents, setupPresent, lcsRotation);
                if (presenInform != null)
                {                   
                    var sceneItemInform = Utility2.InsertSceneSectionItem(
                        scene,
                        presenInform,
                        1.0,
                        0.0,
                        new Point(),
                        string.Empty,
                        null,
                        string.Empty);
                }
            }
        }
     

        /// <summary>
        /// Returns true when at least one reinforcement component result has a check point whose
        /// StrainEps0 is greater than zero under Utility.IsGreater with tolerance 1e-6. A null
        /// list, a list without reinforcement results, or results without check points give false.
        /// </summary>
        public static bool ExistAdditionalStrain(IList<IResultComponentBase> componentResults)
        {            
            return componentResults != null && 
                    componentResults.Count(x =>
                    x is ResultReinforcementComponent && (x as ResultReinforcementComponent).CheckPoint != null &&
                        Utility.IsGreater((x as ResultReinforcementComponent).CheckPoint.StrainEps0, 0, 1e-06)) > 0;
        }

        /// <summary>
        /// Draws the area of each component whose check points show no positive strain into its own
        /// sub-scene, then inserts that sub-scene into scene. The sub-scene is rotated back by the
        /// plane angle unless actual3DView is set. Returns false without drawing when PressConcrete
        /// is NotPresent or when the component results or the plane are null. Otherwise it returns
        /// true, even if no region passed the strain test. A non-zero dAcc becomes an angle
        /// caption.
        /// </summary>
        public static bool PresentPressConcreteArea(
            ICrossSection crossSection,
            IList<IResultComponentBase> componentResults,
            PlaneDeformation planeDef,
            double dAcc,
            Scene2D scene,
            SetupPresenter setupPresent,
            double lcsRotation, bool actual3DView = false)
        {
            if (setupPresent.PressConcrete == PressConcrete.NotPresent)
            {
                return false;
            }

            if (componentResults == null || planeDef == null)
            {
                return false;
            }

            // AngleRotationX goes through MathTools.ToRadian, so rT is in radians and is the plane
            // angle used for every rotation below.
            var rT = MathTools.ToRadian(planeDef.AngleRotationX);

            var transform = new Matrix();
            // Matrix.Rotate takes degrees, so rT is converted back and negated to undo the plane
            // rotation. For example, AngleRotationX 30 gives rT of about 0.5236 and a turn of
            // -30°.
            transform.Rotate(-rT * 180.0 / System.Math.PI);

            // These are the bounds of the whole section in the turned frame; -1 goes in the slot
            // where the per-component call below passes a component index.
            var rect = CrSecExtGeom2D.BoundsRect(crossSection, rT, -1);

            var dess = Scene2DTools.New();

            var pen = new Scene2D.Pen(Colors.Black, 0.0);
            // Hatch spacing is 5% of the smaller side of the bounds, so it scales with the
            // section: a 0.4 by 0.6 box gives 0.02.
            var backHatch = 0.05 * System.Math.Min(rect.Width, rect.Height);
            // The 45° hatch angle is offset by -rT in degrees. The sub-scene is inserted rotated
            // by +rT, so the stripes end at 45° in the final picture.
            var hatch = new Scene2D.HatchingBrush(
                -rT * 180.0 / System.Math.PI + 45.0,
                backHatch,
                Scene2D.Brushes.DarkGreen,
                pen);

            foreach (var crSecWow in crossSection.Components.Items)
            {
                var crSecWowT = crSecWow;

                // Results are matched to shape components by ComponentKind. The first polygon
                // result of that kind is used, and components without one draw nothing.
                var compResult = componentResults.FirstOrDefault(x => x is ResultPolygonComponent && ((ResultPolygonComponent)x).ComponentKind == crSecWowT.ComponentKind) as ResultPolygonComponent;
                if (compResult != null)
                {
                    Point tE;
                    // These are the bounds of this component alone in the same turned frame; they
                    // limit the sign-change search to its top and bottom edges.
                    var rectT = CrSecExtGeom2D.BoundsRect(
                        crossSection, 
                        rT, 
                        crossSection.Components.Items.IndexOf(crSecWowT));

                    // flagTu is true when the strain line between the component's top and bottom
                    // crosses zero; tE then holds that crossing in the turned frame.
                    var flagTu = IntersRotatedPolygon(compResult, transform, rectT, out tE);

                    // The shape is turned by the same matrix, so a horizontal cut at tE.Y lines up
                    // with the zero-strain height.
                    var roregion = crSecWowT.Shape.RotatedTransform(ref transform);

                    if (flagTu)
                    {
                        Region2DSplitter split2DTen = new Region2DSplitter();
                        // Cuts the turned shape along the horizontal line through tE.Y, starting
                        // beyond the right edge and pointing left. Pieces on both sides are passed
                        // on, and PresentComponent keeps only those whose check points show no
                        // positive strain.
                        split2DTen.Split(roregion, new Point(rect.Right * 2, tE.Y), new Vector(-1, 0));

                        if (split2DTen.ListNoMatched != null)
                        {
                            foreach (var ten in split2DTen.ListNoMatched)
                            {
                                // A rotation of 0.0 builds an identity matrix for the strain test,
                                // and an angle of 0.0 inserts the piece without a further turn.
                                PresentComponent(
                                    compResult, 
                                    setupPresent, 
                                    lcsRotation, 
                                    rT,
                                    0.0, 
                                    hatch, 
                                    ten, 
                                    actual3DView,
                                    ref dess);
                            }
                        }
                        if (split2DTen.ListMatched != null)
                        {
                            foreach (var math in split2DTen.ListMatched)
                            {
                                PresentComponent(
                                    compResult, 
                                    setupPresent, 
                                    lcsRotation, 
                                    rT, 
                                    0.0, 
                                    hatch, 
                                    math, 
                                    actual3DView,
                                    ref dess);
                            }
                        }
                    }                    
                    else if (IntersRotatedPolygonNotNullHeightAndWidth(compResult, crSecWowT.Shape, new Matrix()))
                    {
                        // With no sign change, the whole shape is tested and drawn if none of its
                        // check points is positive. ShapeO and ShapeOHollow shapes are inserted
                        // unturned. Other shapes get -rT, which cancels the +rT applied to the
                        // whole sub-scene.
                        var rT2 = (crSecWowT.Shape is ShapeO || crSecWowT.Shape is ShapeOHollow) ? 0 : -rT;
                        PresentComponent(
                            compResult,
                            setupPresent, 
                            lcsRotation, 
                            0,
                            rT2, 
                            hatch,
                            crSecWowT.Shape, 
                            actual3DView,
                            ref dess);
                    }
                }
            }

            var textCapt = string.Empty;
            // A caption is written only for a dAcc that is non-zero beyond 1e-9. It fills
            // ReinfSectResultsPresent.Angle with the converted value and a degree-sign unit text.
            if (!Utility.IsZero(dAcc, 1e-09))
            {
                var treeUnitConverter = new PLLConverter();
                textCapt = string.Format(
                    ReinfSectResultsPresent.Angle,
                    string.Empty,
                    (string)treeUnitConverter.Convert(dAcc, typeof(double), null, null),
                    (string)treeUnitConverter.Convert(1.0, typeof(string), "\u00b0", null));
            }

            // The sub-scene is turned by rT in degrees, back to the section's orientation; with
            // actual3DView it is inserted with angle 0.
            var sceneItem = Utility2.InsertSceneSectionItem(
                scene,
                dess, 
                1.0, 
                actual3DView ? 0.0 : rT * 180 / System.Math.PI, 
                new Point(0, 0),
                textCapt,
                null,
                string.Empty);

            return true;
        }
        
        /// <summary>
        /// Force route for results whose CForce.NEd the model contains. It builds the section
        /// picture, then draws either the full set of summary graphs or one 2D graph chosen by the
        /// graph type. The summary set has the setup graph, the result graph and six strain graphs
        /// taken from the model, the initial model and their totals. Returns early when the section
        /// picture is null.
        /// </summary>
        private static void PresentForceResults(
                IReinforcedSection reinfSection,
                IReinforcedSectModel reinfSectModel,
                IReinforcedSectModel iniReinfSectModel,
                IResULSCheckResponseOneCombi resultAllComponents, 
                Scene2D scene, 
                SetupPresenter setupPresent, 
                double lcsRotation,
                TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {
            var dressBrief = StressStrainPresenter.ReinforcedSectionPresent(
                reinfSection, reinfSectModel, resultAllComponents, setupPresent, lcsRotation); 
            if (dressBrief == null)
            {
                return;
            }

            // The summary graphs are drawn for NotDefinedYet or a missing Deformation.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.NotDefinedYet 
                || resultAllComponents == null || resultAllComponents.Deformation == null)
            {
                // The total plane supplies the angle used by every strain graph below, so they
                // share one orientation; a null plane gives an angle of 0.
                PlaneDeformationType planeDefT = PlaneDeformationType.TotalPlane;

                var deformation = reinfSectModel.PlaneDef(
                    planeDefT, resultAllComponents.Deformation, resultAllComponents.ComponentResults);

                // The angle is converted to radians once and passed as the last angle argument to
                // each strain graph.
                double angleRotationX = deformation == null ? 0.0 : MathTools.ToRadian(deformation.AngleRotationX);

                var dessEndSetup = ReinfSectModelVisualizer.PresentSetup(
                    reinfSection,
                    reinfSectModel,
                    deformation,
                    resultAllComponents.ForceTotal, 
                    resultAllComponents.ForceResult, 
                    resultAllComponents.ForceInitial,
                    resultAllComponents.ForceTemp,
                    new Rect2D(dressBrief.Rect), 
                    setupPresent, 
                    lcsRotation);

                var dessEndStrain = resultAllComponents == null ? null :
                    ReinfSectModelVisualizer.PresentResult(
                        reinfSection, 
                        reinfSectModel, 
                        deformation, 
                        resultAllComponents.TotalDeformation, 
                        setupPresent, 
                        lcsRotation,
                        null);

                // Without Deformation, only the section, the setup graph and the text note are
                // drawn.
                if (resultAllComponents == null || resultAllComponents.Deformation == null)
                {
                    ReinfSectModelVisualizer.TextInformForGraphs(
                        resultAllComponents?.Deformation, dressBrief, dessEndSetup, scene);
                    return;
                }

                // The six strain graphs differ in plane type and in the models passed.
                // PresentStrain gets reinfSectModel for the result and initial planes and
                // iniReinfSectModel for the total plane. PresentTotalStrain gets both models,
                // except in the total-plane call, which passes null as the initial model.
                var dEc = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentStrain(
                    reinfSection,
                    reinfSectModel,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.ResultPlane,
                    lcsRotation, 
                    angleRotationX);

                var dEcActual = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentStrain(
                    reinfSection,
                    reinfSectModel,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.InitialsPlane,
                    lcsRotation, 
                    angleRotationX);

                var dEcTemp = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentStrain(
                    reinfSection,
                    iniReinfSectModel,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.TotalPlane,
                    lcsRotation, 
                    angleRotationX);

                var dEcTempActual = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentTotalStrain(
                    reinfSection,
                    reinfSectModel,
                    iniReinfSectModel,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.ResultPlane,
                    lcsRotation, 
                    angleRotationX,
                    true);

                var dEcInitial = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentTotalStrain(
                    reinfSection,
                    reinfSectModel,
                    iniReinfSectModel,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.InitialsPlane,
                    lcsRotation, 
                    angleRotationX,
                    true);

                var dEcTotalActual = resultAllComponents == null ? null : ReinfSectModelVisualizer.PresentTotalStrain(
                    reinfSection,
                    reinfSectModel,
                    null,
                    resultAllComponents.ComponentResults, 
                    resultAllComponents.Deformation, 
                    setupPresent, 
                    PlaneDeformationType.TotalPlane,
                    lcsRotation, 
                    angleRotationX,
                    true);

                // The order here differs from the order of the variables above: dEcTempActual
                // comes before dEcActual, and dEcTotalActual is last.
                ReinfSectModelVisualizer.TextInformForGraphs(
                    deformation, 
                    setupPresent,
                    scene, 
                    dressBrief, 
                    dessEndSetup, 
                    dessEndStrain, 
                    dEc, 
                    dEcTempActual,
                    dEcActual,
                    dEcTemp, 
                    dEcInitial, 
                    dEcTotalActual,
                    string.Empty,
                    string.Empty);
                return;
            }

            // Both models go into the combined force-strain 2D graph, which is inserted only when
            // it is not null.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.AllGraphInformation)
            {
                var dessEndAllInform = ReinfSectModelVisualizer.PresentForceStrain2D(
                    reinfSection,
                    reinfSectModel,
                    iniReinfSectModel,
                    resultAllComponents.ComponentResults,
                    resultAllComponents.Deformation,
                    setupPresent,
                    lcsRotation,
                    true,
                    true);

                if (dessEndAllInform != null)
                {
                    CI.SceneDrw2D.ISceneItem sceneItemInform = Utility2.InsertSceneSectionItem(
                                                                        scene,
                                                                        dessEndAllInform,
                                                                        1.0,
                                                                        0.0,
                                                                        new Point(),
                                                                        string.Empty,
                                                                        null,
                                                                        string.Empty);
                }
            }
            else if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.OnlyResultPlaneInformation)
            {
                // Only the force-strain view of the result is drawn, in the same way as on the
                // summary route of the entry method.
                var dessEndAllInform = ReinfSectModelVisualizer.PresentForceStrain(
                                                                    reinfSection,
                                                                    reinfSectModel,
                                                                    resultAllComponents,
                                                                    setupPresent,
                                                                    lcsRotation);

                if (dessEndAllInform != null)
                {
                    CI.SceneDrw2D.ISceneItem sceneItemInform =
                                                Utility2.InsertSceneSectionItem(
                                                        scene, dessEndAllInform,
                                                        1.0,
                                                        0.0,
                                                        new Point(),
                                                        string.Empty,
                                                        null,
                                                        string.Empty);
                }
            }
        }

        /// <summary>
        /// Builds a new sub-scene and returns it without inserting it anywhere; the caller places
        /// it and uses its Rect to lay out further graphs. Layers are added in this order: section
        /// model, pressed area with bar markers, concrete and reinforcement stress, displacement,
        /// selected internal forces, critical strain points.
        /// </summary>
        private static Scene2D ReinforcedSectionPresent(
            IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel, 
            IResULSCheckResponseOneCombi resultAllComponents,
            SetupPresenter setupPresent, 
            double lcsRotation)
        {
            var dess = Scene2DTools.New();

            // presComplex is used only by the two bar-marker calls after the pressed area;
            // ShadowSetup gives it the LCS rotation.
            var presComplex = new CrossSectionPresenterSetup(setupPresent.CombinedPressScale);
            presComplex.ShadowSetup(lcsRotation);

            ReinfSectModelVisualizer.PresentReinfSectionModel(
                reinfSectModel, 
                reinfSection, 
                dess, 
                setupPresent,
                lcsRotation, 
                false, 
                false, 
                true, 
                false, 
                null, 
                null, 
                resultAllComponents.CheckResult,
                null);

            // The total strain plane orients the pressed-concrete area drawn next.
            var plainDeformation = reinfSectModel.PlaneDef(
                PlaneDeformationType.TotalPlane, 
                resultAllComponents.Deformation, 
                resultAllComponents.ComponentResults);

            if (resultAllComponents != null)
            {
                if (resultAllComponents.Deformation != null)
                {
                    // Bar group markers and bar centre points are drawn only when the pressed area
                    // call returns true, that is, when PressConcrete is not NotPresent and both
                    // the component results and the plane exist.
                    if (StressStrainPresenter.PresentPressConcreteArea(
                            ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection),
                            resultAllComponents.ComponentResults,
                            plainDeformation,
                            resultAllComponents.NeutralAxisAngle,
                            dess, 
                            setupPresent, 
                            lcsRotation,
                            false))
                    {
                        ReinfSectionModelPresenter.DrawGroupBarMarkers(reinfSectModel, reinfSection, dess, presComplex);
                        ReinfSectionModelPresenter.DrawBarCentersAsPoints(reinfSectModel, reinfSection, dess, presComplex);
                    }
                }
            }

            if (resultAllComponents != null)
            {
                // Concrete stress, reinforcement stress and displacement all get the same two 0.0
                // values, the 1 and the true colour scale; only displacement passes false in the
                // boolean slot.
                ReinfSectModelVisualizer.PresentConcreteStress(
                    reinfSectModel, 
                    resultAllComponents.Deformation, 
                    dess,
                    setupPresent, 
                    lcsRotation, 
                    0.0,
                    0.0,
                    1,
                    resultAllComponents.ComponentResults,
                    true,
                    setupPresent.ColorScaleTrue);

                ReinfSectModelVisualizer.PresentReinforcementStress(
                    reinfSectModel, 
                    resultAllComponents.Deformation, 
                    dess,
                    setupPresent, 
                    lcsRotation, 
                    0.0,
                    0.0,
                    1,
                    resultAllComponents.ComponentResults,
                    true,
                    setupPresent.ColorScaleTrue);
                
                ReinfSectModelVisualizer.PresentDisplacement(
                    reinfSection, 
                    reinfSectModel, 
                    resultAllComponents.Deformation, 
                    dess,
                    setupPresent, 
                    lcsRotation, 
                    0.0,
                    0.0,
                    1,
                    resultAllComponents.ComponentResults, 
                    false,
                    setupPresent.ColorScaleTrue);
            }

            if (resultAllComponents != null)
            {
                // Each internal force is drawn only when its setup flag is on. The caption is used
                // as the format text of its label; ForceInitial gets an empty caption, so its
                // label is empty.
                if (setupPresent.PresentForceTotal)
                {
                    StressStrainPresenter.PresentInternalForce(
                        resultAllComponents.ForceTotal,
                        "εе  - curvature, y-axis",
                        dess,
                        lcsRotation);
                }
                if (setupPresent.PresentForceResult)
                {
                    StressStrainPresenter.PresentInternalForce(
                        resultAllComponents.ForceResult, 
                        "ε0 -  curvature, y-axis",
                        dess,  
                        lcsRotation);
                }
                if (setupPresent.PresentForceInitial)
                {
                    StressStrainPresenter.PresentInternalForce(
                        resultAllComponents.ForceInitial, 
                        string.Empty,
                        dess,  
                        lcsRotation);
                }
                if (setupPresent.PresentForceTemp)
                {
                    StressStrainPresenter.PresentInternalForce(
                        resultAllComponents.ForceTemp,
                        "ετ - curvature, y-axis",
                        dess,
                        lcsRotation);
                }
            }

            // The critical points of CForce for concrete, reinforcement and tendon each draw a
            // strain marker with that point's e0 and Sigma. A null at any level skips only that
            // one marker.
            if (reinfSectModel != null)
            {
                if (resultAllComponents.CForce != null)
                {
                    if (resultAllComponents.CForce.Concrete != null)
                    {
                        if (resultAllComponents.CForce.Concrete.CriticalPoint != null)
                        {
                            var concretePoint = resultAllComponents.CForce.Concrete.CriticalPoint;
                            ReinfSectModelVisualizer.PresentConcreteStrainPoint(
                                reinfSectModel,
                                resultAllComponents.Deformation,
                                dess,
                                setupPresent,
                                lcsRotation,
                                concretePoint.e0,
                                concretePoint.Sigma,
                                resultAllComponents.ComponentResults,
                                false);
                        }
                    }
                    if (resultAllComponents.CForce.Reinforcement != null)
                    {
                        if (resultAllComponents.CForce.Reinforcement.CheckPoint != null)
                        {
                            var reinforcementPoint = resultAllComponents.CForce.Reinforcement.CheckPoint;
                            ReinfSectModelVisualizer.PresentReinforcementStrainPoint(
                                reinfSectModel,
                                resultAllComponents.Deformation,
                                dess,
                                setupPresent,
                                lcsRotation,
                                reinforcementPoint.e0,
                                reinforcementPoint.Sigma,
                                resultAllComponents.ComponentResults,
                                false);
                        }
                    }
                    if (resultAllComponents.CForce.Tendon != null)
                    {
                        if (resultAllComponents.CForce.Tendon.CheckPoint != null)
                        {
                            var tendonPoint = resultAllComponents.CForce.Tendon.CheckPoint;
                            ReinfSectModelVisualizer.PresentTendonStrainPoint(
                                reinfSectModel,
                                resultAllComponents.Deformation,
                                dess,
                                setupPresent,
                                lcsRotation,
                                tendonPoint.e0,
                                tendonPoint.Sigma,
                                resultAllComponents.ComponentResults,
                                false);
                        }
                    }
                }
            }

            return dess;
        }

        /// <summary>
        /// Adds one ellipse marker at (Mx, My), passed through MathTools.MulOnScale with
        /// lcsRotation, as its own labelled sub-scene. Nothing is drawn when force is null, when Mx
        /// or My is NaN, or when N is zero within 1e-9.
        /// </summary>
        private static void PresentInternalForce(
            InternalForce force,
            string caption,
            Scene2D scene,
            double lcsRotation)
        {
            if (force == null)
            {
                return;
            }

            var dess = Scene2DTools.New();
            var markSize = -0.0025;
            if (!double.IsNaN(force.Mx))
            {
                if (!double.IsNaN(force.My))
                {
                    if (!Utility.IsZero(force.N, 1e-09))
                    {
                        var forceConverter = new ForceConverter();
                        // caption is the format string: index 1 takes the converted N and index 2
                        // the unit text with a degree sign. A caption without placeholders is
                        // printed unchanged.
                        var text = string.Format(
                            caption,
                            string.Empty,
                            (string)forceConverter.Convert(force.N, typeof(double), string.Empty, null),
                            (string)forceConverter.Convert(1.0, typeof(string), "\u00b0", null));

                        dess.AddMarkShape(
                            MathTools.MulOnScale(new Point(force.Mx, force.My), lcsRotation),
                            CI.SceneDrw2D.Scene2D.MarkShape.Ellipse,
                            markSize,
                            Scene2D.Brushes.DarkGreen,
                            null);

                        CI.SceneDrw2D.ISceneItem sceneItem =
                            Utility2.InsertSceneSectionItem(scene, dess, 1.0, 0.0, new Point(), text, null, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one region into dess only when its deciding check points show no positive strain.
        /// In 3D view it hands over to Present3DPressArea and returns. Otherwise it draws the
        /// region rotated by lcsRotation, as an outline or a hatched fill, and inserts it with
        /// angle converted from radians to degrees. dess is passed by ref but is only added to.
        /// </summary>
        private static void PresentComponent(
            ResultPolygonComponent compResult,
            SetupPresenter setupPresent,
            double lcsRotation,
            double rotation,
            double angle,
            Scene2D.HatchingBrush hatch,
            IRegion2D region,
            bool actual3DView,
            ref Scene2D dess)
        {
            var pen = new Scene2D.Pen(Colors.Black, 0.0);

            var transform = new Matrix();
            // rotation, in radians, becomes the degree turn applied to the check points before the
            // strain test; 0 leaves them in place.
            transform.Rotate(-rotation * 180.0 / System.Math.PI);

            if (IntersRotatedPolygonNotNullHeightAndWidth(compResult, region, transform))
            {
                if (actual3DView)
                {
                    ReinfSectModelVisualizer.Present3DPressArea(setupPresent, lcsRotation, rotation, hatch, region, dess);
                    return;
                }

                var dessComponent = Scene2DTools.New();
                // Contour draws only the outline with the black zero-width pen; any other mode
                // also fills with the hatch brush.
                if (setupPresent.PressConcrete == PressConcrete.Contour)
                {
                    var rotatedRegion = region.Rotate(lcsRotation);
                    var sceneItemContour = dessComponent.AddGeometry(Scene2DTools.ToGeometry(rotatedRegion, false), pen, null);
                }
                else
                {
                    var rotatedRegion = region.Rotate(lcsRotation);
                    var sceneItemHatch = dessComponent.AddGeometry(Scene2DTools.ToGeometry(rotatedRegion, false), pen, hatch, null);
                }

                Utility2.InsertSceneSectionItem(
                    dess,
                    dessComponent,
                    1.0,
                    angle * 180.0 / System.Math.PI,
                    new Point(),
                    string.Empty,
                    null,
                    string.Empty);
            }
        }

        /// <summary>
        /// Decides whether a region counts as pressed. The first pass takes check points that,
        /// after transform, lie within 1e-4 of a segment end point of the outline; if any exist,
        /// only they decide. Otherwise points inside the outline decide. A deciding point with
        /// strain above zero (1e-6) returns false at once. Otherwise the result is whether the last
        /// deciding point had strain below zero (1e-10), and false when no point decides. For
        /// example, on-edge strains -0.001 then 0.0 give false.
        /// </summary>
        private static bool IntersRotatedPolygonNotNullHeightAndWidth(ResultPolygonComponent compResult, IRegion2D tshap, Matrix transform)
        {
            var flagT = false;
            var flagOnEdge = false;

            foreach (var cpT in compResult.ListCheckPoints)
            {
                var pointI = transform.Transform(cpT.Position.ToPoint());
                foreach (var segment in tshap.Outline.Segments.Where(x => GeomTools2D.AreNear(x.EndPoint, pointI.ToPoint2D(), 0.0001)))
                {
                    flagOnEdge = true;
                    flagT = Utility.IsLess(cpT.e0, 0, 1e-10);
                    if (Utility.IsGreater(cpT.e0, 0, 1e-06))
                    {
                        return false;
                    }
                }
            }
            if (!flagOnEdge)
            {
                // The inside test is built once for the outline and reused for every check point.
                var p2InRegion2D = new PointInsideRegion2D(tshap.Outline);
                
                foreach (var cpT in compResult.ListCheckPoints)
                {
                    var point = transform.Transform(cpT.Position.ToPoint());
                    // The point is handed over by ref, with 1e-4 as the tolerance of the inside
                    // test.
                    if (p2InRegion2D.SetPointRaw(ref point, 0.0001))
                    {
                        flagT = Utility.IsLess(cpT.e0, 0, 1e-10);
                        if (Utility.IsGreater(cpT.e0, 0, 1e-06))
                        {
                            return false;
                        }
                    }
                }
            }
            return flagT;
        }

        /// <summary>
        /// Finds the height where the strain across a component changes sign. It works in a plane
        /// whose x is strain times 10000 and whose y is the turned height. It takes the strains at
        /// the top and bottom of rectT, joins the two points and intersects that line with the
        /// vertical x = 0 through rectT.Top. tE is the crossing, and the result is true only for a
        /// reported crossing.
        /// </summary>
        private static bool IntersRotatedPolygon(
            ResultPolygonComponent compResult,
            Matrix transform,
            Rect2D rectT,
            out Point tE)
        {
            // X stays 0 for an edge that has no check point on it.
            var pointMin = new Point(0, rectT.Top);
            var pointMax = new Point(0, rectT.Bottom);

            foreach (var resultCheckPointH in compResult.ListCheckPoints)
            {
                var d = transform.Transform(resultCheckPointH.Position.ToPoint());
                if (Utility.IsEqual(d.Y, rectT.Top, 1e-06))
                {
                    // For example, e0 = -0.0035 on the top edge gives pointMin.X = -35.
                    pointMin.X = resultCheckPointH.e0 * 10000;
                }
                if (Utility.IsEqual(d.Y, rectT.Bottom, 1e-06))
                {
                    pointMax.X = resultCheckPointH.e0 * 10000;
                }
            }

            // Fallback when both edge strains are zero within 1e-10. The Y values are reset to 0,
            // and the loop picks the smallest Y above Top for pointMin and the largest Y below
            // Bottom for pointMax. Only points below 0 can move pointMin and only points above 0
            // can move pointMax.
            if (Utility.IsEqual(pointMin.X, 0, 1e-10))
            {
                if (Utility.IsEqual(pointMax.X, 0, 1e-10))
                {
                    pointMin.Y = 0;
                    pointMax.Y = 0;
                    foreach (var resultCheckPointH in compResult.ListCheckPoints)
                    {
                        var d = transform.Transform(resultCheckPointH.Position.ToPoint());
                        if (Utility.IsLess(d.Y, pointMin.Y, 1e-06) && Utility.IsGreater(d.Y, rectT.Top, 1e-06))
                        {
                            pointMin.X = resultCheckPointH.e0 * 10000;
                            pointMin.Y = d.Y;
                        }
                        if (Utility.IsGreater(d.Y, pointMax.Y, 1e-06) && Utility.IsLess(d.Y, rectT.Bottom, 1e-06))
                        {
                            pointMax.X = resultCheckPointH.e0 * 10000;
                            pointMax.Y = d.Y;
                        }
                    }
                }
            }

            // Example: with Top -0.3, Bottom 0.3, zero edge strains and inner points at y = -0.2
            // (e0 -0.001) and y = 0.2 (e0 0.001), the points (-10, -0.2) and (10, 0.2) give tE =
            // (0, 0).
            var intersection = GeomTools2D.IntersectLines(
                new Point(0.0, rectT.Top), 
                new Vector(0.0, 1.0), 
                pointMax, 
                Point.Subtract(pointMin, pointMax), 
                out tE, 
                1E-12);

            // A result of NotIntersected or Equal gives false, and the caller then tests the whole
            // shape instead of splitting it.
            return intersection != IntersectionInfo.NotIntersected && intersection != IntersectionInfo.Equal;
        }

        /// <summary>
        /// Returns black when false colours are off, otherwise the given text colour.
        /// </summary>
        private static System.Windows.Media.Color ColorFrameScale2(SetupPresenter setupPresent, System.Windows.Media.Color textColor)
        {
            if (!setupPresent.PresentFalseColor)
            {
                return ColorTools.Black();
            }
            return textColor;
        }

        /// <summary>
        /// Adds resultLine only when it is not null; result is passed by ref but is never
        /// reassigned.
        /// </summary>
        private static void MarkShapeResult(Scene2D resultLine, ref IList<Scene2D> result)
        {
            if (resultLine != null)
            {
                result.Add(resultLine);
            }
        }
    }
}
