using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using CI.Geometry2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>Cut presenter.</summary>
    public static partial class StressStrainCutPresenter
    {
        #region TwoWaySlabCheckDirectionScene

        /// <summary>Two-way slab check direction scene.</summary>
        /// <param name="reinfSection">         The RC cross-section.</param>
        /// <param name="resultsList">          List of results.</param>
        /// <param name="actCheckBase">         The act check base.</param>
        /// <param name="setupPresent">         The setup present.</param>
        /// <param name="scaleArr">             (Optional) the scale arr.</param>
        /// <returns>A Scene2D.</returns>
        public static Scene2D TwoWaySlabCheckDirectionScene(IReinforcedSection reinfSection, IList<IResOneCombiBase> resultsList, IResultCheckBase actCheckBase,
            SetupPresenter setupPresent, double scaleArr = 0.1)
        {
            // Without results or an active check no scene is built and null is returned.
            if ((resultsList == null) || (actCheckBase == null) || (resultsList == null) || (resultsList.Count < 1))
                return null;

            // create new scene
            var scene = new Scene2D();

            // The section outline is optional. When present it is drawn from the top slab layer,
            // unrotated, before the direction arrows.
            if (reinfSection != null)
            {
                // scene profile geometry
                var geometrySceneProfile = ModelPresenter.ProfileGeometryScene(reinfSection, SlabReinfLayer.Top, string.Empty);
                if (geometrySceneProfile != null)
                {
                    // add profile picture into scene
                    scene.AddAsTopLevel(geometrySceneProfile, scaleArr, 0.00, new Point(0.00, 0.00), "");
                }
            }

            double thickness = 0.05; // mm

            // All three pens use the same style and thickness.
            var orthotropicPlatePenX = Pens.OrthotropicPlatePen(Pens.OrthotropicNone(), thickness);
            var orthotropicPlatePenY = Pens.OrthotropicPlatePen(Pens.OrthotropicNone(), thickness);
            var orthotropicPlatePenXY = Pens.OrthotropicPlatePen(Pens.OrthotropicNone(), thickness);

            var dirAngleConv = AngleConverter.Get();

            // Result with the largest check direction angle. It supplies the pen sample for both
            // moment directions below.
            var maxCheckDirAngleRes = resultsList.MaxByOrDefault(res => res.CheckDirAngle);

            // for every component of the results
            foreach (var res in resultsList.Where(res => (res.CheckDirAngle != null)))
            {
                // creat scene from stress strain for component
                var scene1 = CreatePenSample(orthotropicPlatePenX, res);
                // add into global scene
                if (res.CheckDirAngle != null)
                    scene.AddAsTopLevel(scene1, scaleArr, res.CheckDirAngle.Value / Math.PI * 180, new Point(0.00, 0.00), "");
            }

            // An ultimate check angle of 0 marks the x moment direction and pi/2 the y direction.
            // The comparison uses the default float tolerance.
            var resMomX = resultsList.FirstOrDefault(res => FloatValuesComparer.IsEqual(res.UltCheckAngle, 0.00));
            if (resMomX != null)
            {
                // creat scene from stress strain for component
                var scene1 = CreatePenSample(orthotropicPlatePenXY, maxCheckDirAngleRes);
                // add into global scene
                if (resMomX.CheckDirAngle != null)
                    scene.AddAsTopLevel(scene1, scaleArr, resMomX.CheckDirAngle.Value / Math.PI * 180, new Point(0.00, 0.00), "");
            }

            // Rotation is passed in degrees. A check direction angle of pi/2 rad gives 90.
            var resMomY = resultsList.FirstOrDefault(res => FloatValuesComparer.IsEqual(res.UltCheckAngle, Math.PI / 2.00));
            if (resMomY != null)
            {
                // creat scene from stress strain for component
                var scene1 = CreatePenSample(orthotropicPlatePenY, maxCheckDirAngleRes);
                // add into global scene
                if (resMomY.CheckDirAngle != null)
                    scene.AddAsTopLevel(scene1, scaleArr, resMomY.CheckDirAngle.Value / Math.PI * 180, new Point(0.00, 0.00), "");
            }

            return scene;
        }

        #endregion

        #region StrainAndStress

        /// <summary>Gets strain in point.</summary>
        /// <param name="component">    The component results.</param>
        /// <param name="planeDef">     The plane definition.</param>
        /// <param name="point">        The point.</param>
        /// <returns>The strain in point.</returns>
        public static double GetStrainInPoint(ISectCompModel component, PlaneDeformation planeDef, IdaComPoint2D point)
        {
            // A missing plane gives zero strain, and point is then never read.
            if (planeDef == null)
                return 0;

            // The plane is linear in the section coordinates: eps = eps0 + curvY*x + curvZ*y. With
            // eps0 = 0.001, curvY = 0.002, x = 0.5 and curvZ = 0, eps = 0.002. component is not
            // used here.
            double result = planeDef.Strain + planeDef.CurvY * point.X + planeDef.CurvZ * point.Y;

            return result;
        }

        /// <summary>Gets strain in point.</summary>
        /// <param name="component">            The component results.</param>
        /// <param name="planeDef">             The plane definition.</param>
        /// <param name="point">                The point.</param>
        /// <param name="planeDefType">         Type of the plane definition.</param>
        /// <param name="componentResults">     The component results.</param>
        /// <returns>The strain in point.</returns>
        public static double GetStrainInPoint(ISectCompModel component, PlaneDeformation planeDef, IdaComPoint2D point, PlaneDeformationType planeDefType, IList<IResultComponentBase> componentResults)
        {
            // find plane where is zero stress
            double initStrain = component.GetStrainInPoint(planeDef, point);
            // strain due to applied load with out prestress
            double momentEpsilon = GetTendonOrReinforcementValue(component, componentResults);
            // curvature due to bending moment in plane ZX
            double axialEpsilon = GetComponentResultValue(component, componentResults);


            // curvatures due to applied load and prestress
            switch (planeDefType)
            {
                    // The initial plane returns only the tendon or reinforcement term and ignores
                    // the strain from planeDef. The total plane adds all three terms. Every other
                    // plane type adds the plane strain and the component result term.
                    case PlaneDeformationType.InitialsPlane:
                    return momentEpsilon;
                    case PlaneDeformationType.TotalPlane:
                    // strain due to applied load and prestress
                    return initStrain + momentEpsilon  + axialEpsilon;
            }

            // default
            return initStrain + axialEpsilon;
        }

        /// <summary>Gets stress from strain.</summary>
        /// <param name="component">    The component results.</param>
        /// <param name="strain">       The strain.</param>
        /// <returns>The stress from strain.</returns>
        public static double GetStressFromStrain(ISectCompModel component, double strain)
        {
            // A missing component or material gives zero stress instead of calling the material
            // law.
            if ((component == null) || (component.Material == null))
                return 0;

            double result = component.Material.SigmaBi(strain);

            return result;
        }

        /// <summary>Gets a stress strain in point.</summary>
        /// <param name="reinfSectModel">       (Optional) the RC cross-section model.</param>
        /// <param name="componentResults">     (Optional) the component reults.</param>
        /// <param name="component">            The component results.</param>
        /// <param name="planeDef">             The plane definition.</param>
        /// <param name="planeDefType">         Type of the plane definition.</param>
        /// <param name="point">                The point.</param>
        /// <param name="strain">               [out] The strain.</param>
        /// <param name="stress">               [out] The stress.</param>
        /// <returns>true if it succeeds, false if it fails.</returns>
        public static bool GetStressStrainInPoint(IReinforcedSectModel reinfSectModel, IList<IResultComponentBase> componentResults,
            ISectCompModel component, PlaneDeformation planeDef, 
                PlaneDeformationType planeDefType, Point point, out double strain, out double stress)
        {
            // strain in point
            strain = (componentResults == null)
                ? component.GetStrainInPoint(planeDef, point.ToIdaVector2D())
                : component.GetStrainInPoint(planeDef, point.ToIdaVector2D(), planeDefType, componentResults);

            // stress from strain
            stress = component.GetStressFromStrain(strain);

            // post force iteration
            if (reinfSectModel.HaveIterationPrestressForce(componentResults) && (planeDefType == PlaneDeformationType.NonPrestressedPlane))
            {
                // strain in tendon
                var initStrain = (componentResults == null)
                    ? component.GetStrainInPoint(planeDef, point.ToIdaVector2D())
                    : component.GetStrainInPoint(planeDef, point.ToIdaVector2D(), PlaneDeformationType.InitialsPlane, componentResults);
                // Under prestress iteration on the non-prestressed plane, stress becomes the
                // stress at the total plane minus the stress at the initial plane, each run
                // through the material law. The strain output keeps the value computed above.
                var strainTendonForce = (componentResults == null)
                    ? component.GetStrainInPoint(planeDef, point.ToIdaVector2D())
                    : component.GetStrainInPoint(planeDef, point.ToIdaVector2D(), PlaneDeformationType.TotalPlane, componentResults);

                // reinforcement
                var stressTensChanges = component.GetStressFromStrain(initStrain);

                // post tensioning
                var stressTensCompChanges = component.GetStressFromStrain(strainTendonForce);

                // summ
                stress = stressTensCompChanges - stressTensChanges;
            }

            // Always returns true; no input path reports failure.
            return true;
        }

        /// <summary>Gets a stress strain in concrete point.</summary>
        /// <param name="reinfSectModel">       (Optional) the RC cross-section model.</param>
        /// <param name="reinfSectModelIni">  (Optional) the initial RC cross-section model.</param>
        /// <param name="componentResults">     (Optional) the component reults.</param>
        /// <param name="component">            The component results.</param>
        /// <param name="planeDef">             The plane definition.</param>
        /// <param name="planeDefType">         Type of the plane definition.</param>
        /// <param name="point">                The point.</param>
        /// <param name="strain">               [out] The strain.</param>
        /// <param name="stress">               [out] The stress.</param>
        /// <returns>true if it succeeds, false if it fails.</returns>
        public static bool GetStressStrainInConcrPoint(IReinforcedSectModel reinfSectModel, IReinforcedSectModel reinfSectModelIni, 
            IList<IResultComponentBase> componentResults, ISectCompModel component, PlaneDeformation planeDef,
                PlaneDeformationType planeDefType, Point point, out double strain, out double stress)
        {
            // correct plane deformation
            var planeDefResult = GetPlaneDeformation(planeDefType, planeDef, component, componentResults);

            // strain in point
            strain = component.GetStrainInPoint(planeDefResult, point.ToIdaVector2D());

            // post force iteration
            if (reinfSectModel.HaveIterationPrestressForce(componentResults))
            {
                // post tensioning - initial strain in concrete
                if (planeDefType == PlaneDeformationType.NonPrestressedPlane)
                {
                    // strain difference
                    stress = 0;
                    // On this path stress stays 0 unless the initial model is given and holds a
                    // component with the same material instance. The strain output still comes
                    // from the corrected plane.
                    var initPlaneDef = GetPlaneDeformation(PlaneDeformationType.InitialsPlane, planeDef, component, componentResults);
                    var totalPlaneDef = GetPlaneDeformation(PlaneDeformationType.TotalPlane, planeDef, component, componentResults);

                    // post tensioning
                    if (reinfSectModelIni != null)
                    {
                        // find component
                        var compIni = reinfSectModelIni.SectCompModels.FirstOrDefault(c => (c as ISectCompModel)?.Material == component.Material);

                        // only tendon
                        if (compIni != null)
                        {
                            // reinforcement
                            var strainIniChanges = compIni.GetStrainInPoint(initPlaneDef, point.ToIdaVector2D());
                            // The initial stress uses the initial model's component and material
                            // state, while the total stress uses the current component. Both are
                            // taken at the same point.
                            var stressIniChanges = compIni.GetStressFromStrain(strainIniChanges);

                            // reinforcement
                            var strainTotalChanges = component.GetStrainInPoint(totalPlaneDef, point.ToIdaVector2D());
                            var stressTotalChanges = component.GetStressFromStrain(strainTotalChanges);

                            // summ
                            stress = stressTotalChanges - stressIniChanges;
                        }
                    }

                    // Returns before the default stress, so the 0 or the difference set above is
                    // kept.
                    return true;
                }
            }

            // default
            // stress from strain
            stress = component.GetStressFromStrain(strain);

            // Always returns true.
            return true;
        }


        /// <summary>Gets maximum minimum concrete compute strain.</summary>
        /// <param name="component">            The component results.</param>
        /// <param name="planeDef">             The plane definition.</param>
        /// <param name="minStrain">            [out] The minimum strain.</param>
        /// <param name="maxStrain">            [out] The maximum strain.</param>
        /// <param name="checkNonZeroStress">   (Optional) true to check non zero stress.</param>
        public static void GetMaxMinConcrCompStrain(ISectCompModel component, PlaneDeformation planeDef, 
            out double minStrain, out double maxStrain, bool checkNonZeroStress = false)
        {
            minStrain = 0;
            maxStrain = 0;

            // Both limits start at 0, so the range always includes zero. A fully compressed
            // polygon from -0.003 to -0.001 gives max 0. If every point is skipped, both stay 0.
            if (component != null)
                foreach (var point in (component as ModelPolygonComponent)?.GetPolygon())
                {
                    // Only polygon vertices are sampled. Strain is linear over the plane, so its
                    // extremes lie on vertices.
                    var strain = component.GetStrainInPoint(planeDef, point.ToIdaVector2D());

                    // check if is nonzero
                    if (checkNonZeroStress && (Math.Abs(component.GetStressFromStrain(strain)) < 0.00001))
                        continue;
                    minStrain = Math.Min(minStrain, strain);
                    maxStrain = Math.Max(maxStrain, strain);
                }
        }

        /// <summary>Query if 'minValue', maxValue, value, type depict strain are depict value.</summary>
        /// <param name="minValue">     minimum value.</param>
        /// <param name="maxValue">     maximum value.</param>
        /// <param name="value">        The value.</param>
        /// <param name="typeDepictStrain">   type depict strain.</param>
        /// <returns>true if depict value, false if not.</returns>
        public static bool DepictValue(double minValue, double maxValue, double value, StrainDepictType typeDepictStrain)
        {
            // no value is depicted
            if (typeDepictStrain == StrainDepictType.NotDepict)
                return false;

            // Only the min/max mode filters by value.
            if (typeDepictStrain == StrainDepictType.DepictMinMaxStrains)
            {
                // Absolute tolerance of 1e-7 on the strain value. A point is shown only if it
                // matches the minimum or the maximum.
                if (FloatValuesComparer.IsEqual(value, maxValue, 1e-07) || FloatValuesComparer.IsEqual(value, minValue, 1e-07))
                    return true;
                return false;
            }

            // Any other depiction type shows every value.
            return true;
        }

        /// <summary>Concrete stress strain color.</summary>
        /// <param name="planeDefType">Type of the plane definition.</param>
        /// <returns>A Color.</returns>
        public static System.Windows.Media.Color ConcreteStressStrainColor(PlaneDeformationType planeDefType)
        {
            // The initial plane shares one colour for concrete, bars and tendons. Types other than
            // initial, total or non-prestressed get the decomposition colour.
            if (planeDefType == PlaneDeformationType.InitialsPlane)
                return Colors.DefInitStressStrainCompColor();

            if ((planeDefType == PlaneDeformationType.TotalPlane) || (planeDefType == PlaneDeformationType.NonPrestressedPlane))
                return Colors.DefConcreteStressStrainCompColor();

            return Colors.DefDecompColor();
        }

        /// <summary>Reinf bar stress strain color.</summary>
        /// <param name="planeDefType">Type of the plane definition.</param>
        /// <returns>A Color.</returns>
        public static System.Windows.Media.Color ReinfBarStressStrainColor(PlaneDeformationType planeDefType)
        {
            // Same plane type to colour mapping as for concrete; only the total and
            // non-prestressed colour differs.
            if (planeDefType == PlaneDeformationType.InitialsPlane)
                return Colors.DefInitStressStrainCompColor();

            if ((planeDefType == PlaneDeformationType.TotalPlane) || (planeDefType == PlaneDeformationType.NonPrestressedPlane))
                return Colors.DefReinfBarStressStrainCompColor();

            return Colors.DefDecompColor();
        }

        /// <summary>Tendon stress strain color.</summary>
        /// <param name="planeDefType">Type of the plane definition.</param>
        /// <returns>A Color.</returns>
        public static System.Windows.Media.Color TendonStressStrainColor(PlaneDeformationType planeDefType)
        {
            // Same mapping again, with the tendon colour for total and non-prestressed planes.
            if (planeDefType == PlaneDeformationType.InitialsPlane)
                return Colors.DefInitStressStrainCompColor();

            if ((planeDefType == PlaneDeformationType.TotalPlane) || (planeDefType == PlaneDeformationType.NonPrestressedPlane))
                return Colors.DefTendonStressStrainCompColor();

            return Colors.DefDecompColor();
        }

        /// <summary>Searches for the first plastic limit strain.</summary>
        /// <param name="component">    The component results.</param>
        /// <param name="epsc">         [out] The epsc.</param>
        /// <param name="epst">         [out] The epst.</param>
        public static void FindPlasticLimitStrain(ISectCompModel component, out double epsc, out double epst)
        {
            // Start values of 1 and -1 are sentinels outside the skeleton strain range. With an
            // empty skeleton they are returned unchanged, because neither zero test below applies
            // to them.
            epsc = 1;
            epst = -1;

            // strains
            double epsCompPosPlstrain = 1;
            double epsPosPlstrain = -1;


            // for every point
            foreach (var point in component.Material.Ultimate.ModelSkeleton(component.Material))
            {
                // positive
                epsCompPosPlstrain = Math.Min(epsCompPosPlstrain, point.X);

                // After the Min above, the running minimum equals point.X only when this point set
                // a new minimum. So epsc collects the smallest X among points that did not lower
                // the minimum. With X ascending, e.g. -0.0035, -0.002, 0, 0.01, the first point is
                // skipped and epsc ends at -0.002.
                if (!FloatValuesComparer.IsEqual(epsCompPosPlstrain, point.X, 1e-10))
                    epsc = Math.Min(epsc, point.X);

                // in negative
                epst = epsPosPlstrain;
                // This update must follow the assignment above; swapping them would make epst the
                // overall maximum.
                epsPosPlstrain = Math.Max(epsPosPlstrain, point.X);
            }

            // if the limit strain is zero
            if (Math.Abs(epsc) < 1e-9)
                epsc = epsCompPosPlstrain;

            if (Math.Abs(epst) < 1e-9)
                epst = epsPosPlstrain;
        }

        #endregion
    }
}
