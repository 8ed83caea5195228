/*
 * Draws the crack-width result of one load combination on a reinforced concrete section into 2D
 * scenes. PresentCrackWidthResult checks the result type and whether a concrete component exists,
 * then picks one of three views: slab layers over time, the out-of-limit strain plane view, or the
 * standard view. The standard view builds strain-rectum, deformation, load and text scenes and
 * passes them to ReinfSectionModelPresenter.PresentGraphInfo. Tension zones are drawn by cutting a
 * component region at the zone height from its lowest or highest point; the zone extents are
 * collected as strain-limit segments that the caller passes on to the crack-width text. Other
 * helpers collect stress extremes and a shared tension range over several combinations, overriding
 * SetupPresenter flags for the duration and restoring them afterwards.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using App.Metadata;
    using GALVENO.Analysis;
    using CI.Common;
    using CI.Common.UnitConverters;
    using GALVENO.Concrete.Results;
    using CI.Geometry2D;
    using CI.GiCL2D;
    using CI.Math;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;

    public static partial class CrackWidthPresenter
    {
        #region Public methods

        /// <summary>
        /// The checks run in a fixed order: result type, presence of concrete, the IniTimeVar view,
        /// strain-plane limits, then Initial against the other views. reinfSectionOrig is used only
        /// by the IniTimeVar view, and iniReinfSectModel only by the out-of-limit view.
        /// </summary>
        public static void PresentCrackWidthResult(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IReinforcedSectModel iniReinfSectModel, 
            IResOneCombiBase resultBase, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs typeOfPresentaionGraphs, IReinforcedSection reinfSectionOrig = null)
        {
            // Every later step reads IniStrainPlane, ResultTotal, CheckType or CrackAngle, which
            // come from IResOneCombiExtended, so other result kinds are rejected before anything
            // is drawn.
            if (!(resultBase is IResOneCombiExtended))
                throw new NotSupportedException(Resources.ExcCrackWidthNotSupported);
            // A section without a concrete component has nothing that can crack, so only the
            // section title is drawn and the method ends with no graphs.
            if (!reinfSectModel.SectCompModels.Any(m => m.CompModelAttribute == CssCompModelAttribute.Concrete))
            {
                ReinfSectionModelPresenter.DrawSectionTitle(scene);
                return;
            }
            IResOneCombiExtended crackWidthResult = null;
            if (resultBase is IResOneCombiExtended)
                crackWidthResult = resultBase as IResOneCombiExtended;

            // The time-variation view works on the original section passed as reinfSectionOrig and
            // needs no strain plane, so it runs before any strain-plane handling.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.IniTimeVar)
            {
                PresentIniShystVsTimeCrackWidthResult(reinfSectionOrig, crackWidthResult, scene, setupPresent);
                return;
            }

            PlaneDeformation iniDefPlane = null;
            if (crackWidthResult != null)
                iniDefPlane = crackWidthResult.IniStrainPlane;

            // When the model reports that the result's strain plane needs the limit check, drawing
            // switches to the out-of-limit presenter, which shows the result, initial and total
            // planes separately. The standard path below is skipped.
            if (reinfSectModel != null && reinfSectModel.IsCheckStrainPlaneLimits(crackWidthResult.ResultTotal))
            {
                PresentCrackWidthResultOutLimitStrainPlane(reinfSection, reinfSectModel, iniReinfSectModel, crackWidthResult, scene, setupPresent, lcsRotation, typeOfPresentaionGraphs);
                return;
            }

            // strainLimit1 is filled while the tension zones are drawn, and is then passed to
            // GetTextCrackWidth so the text can refer to the same zone extents.
            List<Point[]> strainLimit1 = null;
            Scene2D redStrainRectum, totalDeform, sceneInitLoad, sceneTotalLoad, textCrackWidth;
            string graphText, graphProperties;

            // The Initial view, or a missing result or initial plane, gives the full composed
            // graph. Every other view type draws only the redistributed strain rectum, in the else
            // branch.
            if (typeOfPresentaionGraphs == 
                TypeOfPresentaionGraphs.Initial || crackWidthResult == null || iniDefPlane == null)
            {
                // Zones and bar crack-width texts are both requested here, which is the only way
                // strainLimit1 gets filled.
                redStrainRectum = GetRedistributedStrainRectum(reinfSection, reinfSectModel, crackWidthResult, iniDefPlane, setupPresent, lcsRotation, true, true, ref strainLimit1);
                if (redStrainRectum == null) return;

                // The deformation scene is fitted into the boundary of the strain-rectum scene, so
                // both graphs share the same extent.
                totalDeform = ReinfSectionModelPresenter.GetModelDeformationScene(reinfSection, reinfSectModel,
                    iniDefPlane, null, null, null, null, new Rect2D(redStrainRectum.Boundary), setupPresent, lcsRotation);

                // With no result or a zero initial plane there are no loads or cracks to show, so
                // only the rectum and deformation scenes go into the container.
                if (crackWidthResult == null || iniDefPlane == null || iniDefPlane.IsZero())
                {
                    ReinfSectionModelPresenter.RepairLimitsContainer(crackWidthResult == null ? null : iniDefPlane, redStrainRectum, totalDeform, scene);
                    return;
                }

                // This is the first of two load scenes built from the same result and plane. They
                // differ only in the trailing false and two NaN arguments that the second call
                // passes.
                sceneInitLoad = crackWidthResult == null? null: ReinfSectionModelPresenter.GetModelLoadScene(reinfSection, reinfSectModel, crackWidthResult.ResultTotal,
                    iniDefPlane, setupPresent, lcsRotation);

                sceneTotalLoad = crackWidthResult == null? null :ReinfSectionModelPresenter.GetModelLoadScene(reinfSection, reinfSectModel, crackWidthResult.ResultTotal,
                    iniDefPlane, setupPresent, lcsRotation, false, double.NaN, double.NaN);

                // Crack-width text is built only when at least one load scene exists. Its zone
                // value comes from GetZoneProperties: HcEff for EC2 results and 0.0 for SIA
                // results.
                textCrackWidth = crackWidthResult == null || (sceneInitLoad == null && sceneTotalLoad == null)? 
                    null : ReinfSectionModelPresenter.GetTextCrackWidth(reinfSection, reinfSectModel, iniDefPlane,
                    GetZoneProperties(crackWidthResult), setupPresent, lcsRotation, strainLimit1);

                // The graph title depends on the check type of the result.
                graphText = ReinfSectionModelPresenter.GetGraphTitle(crackWidthResult.CheckType);
                // The column header follows the ShowStrains setting: a strain header when it is
                // on, otherwise the partialization coefficient header.
                graphProperties = setupPresent.ShowStrains ? Resources.TableHeaderStrain : Resources.TableHeaderPartializationCoefficient;

                // The four null arguments fill the slots for the initial- and total-plane scenes
                // that only the out-of-limit view uses.
                ReinfSectionModelPresenter.PresentGraphInfo(iniDefPlane, setupPresent, scene, redStrainRectum, totalDeform, textCrackWidth, sceneInitLoad,
                    sceneTotalLoad, null, null, null, null, graphText, graphProperties);
            }
            else
            {
                // This overload of GetRedistributedStrainRectum takes the result components rather
                // than the extended result. It is called with zones enabled and bar texts
                // disabled.
                Scene2D modelDeform = ReinfSectionModelPresenter.GetRedistributedStrainRectum(reinfSection, reinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, lcsRotation, true, false);

                if (modelDeform != null)
                {
                    // The scene is inserted at scale 1.0 with no rotation at the default origin,
                    // with empty title strings.
                    scene.Insert(modelDeform, 1.0, 0.0, default(Point), string.Empty, null, string.Empty);
                }
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// This works like the standard Initial view, but the deformation and crack-width text use
        /// the limited total plane from GetLimitStrainPlane instead of the initial plane. It adds
        /// separate deformation and load scenes for the result, initial and total planes.
        /// </summary>
        private static void PresentCrackWidthResultOutLimitStrainPlane(IReinforcedSection reinfSec, IReinforcedSectModel reinfSectModel, 
            IReinforcedSectModel iniReinfSectModel, IResOneCombiExtended crackWidthResult, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs typeOfPr)
        {
            PlaneDeformation iniDefPlane = null;
            if (crackWidthResult != null)
                iniDefPlane = crackWidthResult.IniStrainPlane;

            if (typeOfPr == TypeOfPresentaionGraphs.Initial || crackWidthResult == null)
            {
                List<Point[]> strainLimit = null;
                // strainLimit is filled through the zone drawing, as in the standard view, and
                // later reaches GetTextCrackWidth.
                Scene2D redStrainRectum = GetRedistributedStrainRectum(reinfSec, reinfSectModel, crackWidthResult, iniDefPlane, setupPresent, lcsRotation, true, true, ref strainLimit);
                if (redStrainRectum == null)
                    return;

                PlaneDeformationType type = PlaneDeformationType.TotalPlane;
                // The limited total plane is computed once and reused for the deformation scene,
                // the text and PresentGraphInfo.
                PlaneDeformation totalPlane = reinfSectModel.GetLimitStrainPlane(type, iniDefPlane, crackWidthResult.ResultTotal);
                // If the total plane is null the shared angle falls back to 0. Otherwise the
                // normalized neutral-axis angle is passed to all six out-of-limit scene builders
                // so they share one orientation.
                double totalPlaneAngle = totalPlane == null ? 0 : GeomOperation.NormalizeAngle(totalPlane.NeutralAxisAngle);

                Scene2D totalDeform = ReinfSectionModelPresenter.GetModelDeformationScene(reinfSec, reinfSectModel, totalPlane, null, null,
                    null, null, new Rect2D(redStrainRectum.Boundary), setupPresent, lcsRotation);

                Scene2D resultPlane = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneDeform(reinfSec, reinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.ResultPlane, lcsRotation, totalPlaneAngle);
                // The initial-plane deformation uses iniReinfSectModel, while the result and total
                // deformations use reinfSectModel.
                Scene2D iniPlane = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneDeform(reinfSec, iniReinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.InitialsPlane, lcsRotation, totalPlaneAngle);
                Scene2D totalPlaneScene = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneDeform(reinfSec, reinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.TotalPlane, lcsRotation, totalPlaneAngle);
                // Only the result-plane loads get iniReinfSectModel as the extra model argument.
                // The initial and total loads below pass null there.
                Scene2D resultLoads = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneLoads(reinfSec, reinfSectModel, iniReinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.ResultPlane, lcsRotation, totalPlaneAngle, true);
                Scene2D iniLoads = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneLoads(reinfSec, iniReinfSectModel, null, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.InitialsPlane, lcsRotation, totalPlaneAngle, true);
                Scene2D totalLoads = crackWidthResult == null ? null : ReinfSectionModelPresenter.GetOutLimitStrainPlaneSceneLoads(reinfSec, reinfSectModel, null, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, PlaneDeformationType.TotalPlane, lcsRotation, totalPlaneAngle, true);

                // The text is built only when the total-plane deformation scene or the total loads
                // scene exists.
                Scene2D textCrackWidth = crackWidthResult == null || (totalPlaneScene == null && totalLoads == null) ? null : ReinfSectionModelPresenter.GetTextCrackWidth(reinfSec, reinfSectModel, totalPlane, GetZoneProperties(crackWidthResult), setupPresent, lcsRotation, strainLimit);
                string graphText = ReinfSectionModelPresenter.GetGraphTitle(crackWidthResult.CheckType);

                // The limited total plane, not the initial plane, is handed over as the plane of
                // the graph, and the properties header is left empty.
                ReinfSectionModelPresenter.PresentGraphInfo(totalPlane, setupPresent, scene, redStrainRectum, totalDeform, textCrackWidth, resultPlane, resultLoads, iniPlane, totalPlaneScene, iniLoads, totalLoads, graphText, string.Empty);
                return;
            }

            // Only the Final view draws here, as one combined scene. Any other view type reaching
            // this point draws nothing.
            if (typeOfPr == TypeOfPresentaionGraphs.Final)
            {
                Scene2D modelDef = ReinfSectionModelPresenter.GetOutLimitStrainPlaneScene(reinfSec, reinfSectModel, iniReinfSectModel, crackWidthResult.ResultTotal, iniDefPlane, setupPresent, lcsRotation, true, true);
                if (modelDef != null)
                {
                    scene.Insert(modelDef, 1.0, 0.0, default(Point), string.Empty, null, string.Empty);
                }
            }
        }

        /// <summary>
        /// Overlays the load scenes of every crack-width combination into one scene. Stress
        /// extremes are computed first, so each overlaid scene is drawn against the same value,
        /// Math.Min(stressBottom, stressTop); if no extremes were found that value is NaN. The
        /// shared tension range is returned through upperLimit and lowerLimit.
        /// </summary>
        private static Scene2D GetCombinationsLoadScene(List<IResOneCombiBase> results, IReinforcedSection reinfSection,
            IDictionary<ReinfSectModelType, Tuple<IReinforcedSectModel, IReinforcedSectModel>> reinfSectModels, SetupPresenter setupPresent,
            double lcsRotation, out double upperLimit, out double lowerLimit)
        {
            double stressBottom, stressTop;
            bool isLimitValid;
            GetStressExtremes(results, reinfSection, reinfSectModels, lcsRotation, out stressBottom, out stressTop, out upperLimit, out lowerLimit, out isLimitValid);

            // The user's presenter settings are saved here because the overlay changes them below;
            // they are written back after the loop.
            HatchType hatchType = setupPresent.HatchType;
            bool drawCheckPoints = setupPresent.DrawCheckPoints;
            bool drawStrainValues = setupPresent.DrawStrainValues;
            bool drawStressValues = setupPresent.DrawStressValues;
            StrainDepictType strainDepictType = setupPresent.StrainDepictType;
            bool minimalizeScale = setupPresent.MinimalizeScaleSetting;

            // Every overlaid scene is drawn with these fixed settings whatever the user's setup:
            // no hatch, check points shown, no strain or stress labels, standard depiction and
            // minimized scale.
            setupPresent.HatchType = HatchType.None;
            setupPresent.DrawCheckPoints = true;
            setupPresent.DrawStrainValues = false;
            setupPresent.DrawStressValues = false;
            setupPresent.StrainDepictType = StrainDepictType.Standard;
            setupPresent.MinimalizeScaleSetting = true;

            Scene2D ret = new Scene2D();
            Tuple<IReinforcedSectModel, IReinforcedSectModel> models;
            // Only crack-width model types are used. Results that are not
            // ResStateOfCrossSectionOneCombi, or whose initial plane is zero, are skipped, the
            // same filter GetStressExtremes applies.
            foreach (IResOneCombiBase result in results.Where(r => ReinfSectionModelPresenter.IsCrackWidthModelType(r.ReinfSectModelType)))
            {
                ResStateOfCrossSectionOneCombi state = result as ResStateOfCrossSectionOneCombi;
                if (state == null || state.IniStrainPlane.IsZero())
                    continue;

                if (reinfSectModels.TryGetValue(result.ReinfSectModelType, out models))
                {
                    // Item1 of each tuple is the model used for drawing; Item2 is not read here.
                    IReinforcedSectModel model = models.Item1;
                    Scene2D loadScene = ReinfSectionModelPresenter.GetModelLoadScene(reinfSection, model, state.ResultTotal, state.IniStrainPlane,
                        setupPresent, lcsRotation, false, System.Math.Min(stressBottom, stressTop), 0.0);
                    if (loadScene != null)
                    {
                        ret.Insert(loadScene, 1.0, 0.0, default(Point), string.Empty, null, string.Empty);
                    }
                }
            }

            // The saved settings are restored so that later drawing with the same SetupPresenter
            // sees the user's values.
            setupPresent.HatchType = hatchType;
            setupPresent.DrawCheckPoints = drawCheckPoints;
            setupPresent.DrawStrainValues = drawStrainValues;
            setupPresent.DrawStressValues = drawStressValues;
            setupPresent.StrainDepictType = strainDepictType;
            setupPresent.MinimalizeScaleSetting = minimalizeScale;

            // When the tension ranges of the combinations do not overlap, both limits are reported
            // as NaN, even though GetStressExtremes may have left numbers in them.
            if (!isLimitValid)
            {
                upperLimit = double.NaN;
                lowerLimit = double.NaN;
            }

            return ret;
        }

        /// <summary>
        /// Returns false when no result has a non-zero initial plane, and true at once for
        /// ReinfSection2D. Otherwise only results whose model has exactly one polygon component are
        /// compared. The first neutral-axis angle is the reference, and each later angle must match
        /// it within 0.001 or differ from it by π. For example, 0.5 and 0.5 + π count as the same
        /// direction. If every result is skipped, the result is true.
        /// </summary>
        private static bool HasSameStrainPlaneDirection(IReinforcedSection reinfSection,
            IDictionary<ReinfSectModelType, Tuple<IReinforcedSectModel, IReinforcedSectModel>> reinfSectModels, List<IResOneCombiBase> results)
        {
            if (!results.Any(r => r is ResStateOfCrossSectionOneCombi && !(r as ResStateOfCrossSectionOneCombi).IniStrainPlane.IsZero()))
                return false;

            if (reinfSection is ReinfSection2D)
                return true;

            double angle = double.NaN;
            Tuple<IReinforcedSectModel, IReinforcedSectModel> models;
            foreach (IResOneCombiBase result in results.Where(r => ReinfSectionModelPresenter.IsCrackWidthModelType(r.ReinfSectModelType)))
            {
                if (!reinfSectModels.TryGetValue(result.ReinfSectModelType, out models))
                    continue;

                if (models.Item1.SectCompModels.Count(m => m is ModelPolygonComponent) != 1)
                    continue;

                ResStateOfCrossSectionOneCombi state = result as ResStateOfCrossSectionOneCombi;
                if (state == null || state.IniStrainPlane.IsZero())
                    continue;

                double stateAngle = state.IniStrainPlane.NeutralAxisAngle;
                if (double.IsNaN(angle))
                {
                    angle = stateAngle;
                }
                else if (!angle.IsEqual(stateAngle, 0.001)
                    && !(angle + System.Math.PI).IsEqual(stateAngle, 0.001)
                    && !angle.IsEqual(stateAngle + System.Math.PI, 0.001))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// stressBottom and stressTop keep the smallest value seen over all usable results. The
        /// limits become the intersection of the per-result tension ranges: the smallest upper
        /// bound and the largest lower bound. For example, the ranges (0.2, -0.1) and (0.15, -0.3)
        /// give upper 0.15 and lower -0.1, which is valid because 0.15 &gt; -0.1. Returns true only
        /// when both stresses were found.
        /// </summary>
        private static bool GetStressExtremes(List<IResOneCombiBase> results, IReinforcedSection reinfSection,
            IDictionary<ReinfSectModelType, Tuple<IReinforcedSectModel, IReinforcedSectModel>> reinfSectModels, double lcsRotation,
            out double stressBottom, out double stressTop, out double upperLimit, out double lowerLimit, out bool isLimitValid)
        {
            stressBottom = double.NaN;
            stressTop = double.NaN;
            upperLimit = double.NaN;
            lowerLimit = double.NaN;
            isLimitValid = false;

            Tuple<IReinforcedSectModel, IReinforcedSectModel> models;
            foreach (IResOneCombiBase result in results.Where(r => ReinfSectionModelPresenter.IsCrackWidthModelType(r.ReinfSectModelType)))
            {
                ResStateOfCrossSectionOneCombi state = result as ResStateOfCrossSectionOneCombi;
                if (state == null || state.IniStrainPlane.IsZero() || !reinfSectModels.TryGetValue(result.ReinfSectModelType, out models))
                    continue;

                IReinforcedSectModel model = models.Item1;
                double bottom = double.NaN;
                double top = double.NaN;
                Tuple<double, double> range = null;
                // The zone stresses come from the Item1 model of the result's model type.
                if (GetZoneStresses(reinfSection, model, state, lcsRotation, out bottom, out top, out range))
                {
                    stressBottom = double.IsNaN(stressBottom) ? bottom : System.Math.Min(stressBottom, bottom);
                    stressTop = double.IsNaN(stressTop) ? top : System.Math.Min(stressTop, top);
                    if (range != null)
                    {
                        // The first range sets the limits and recomputes validity, so a failure in
                        // an earlier result is forgotten at this point.
                        if (double.IsNaN(upperLimit) || double.IsNaN(lowerLimit))
                        {
                            upperLimit = System.Math.Max(range.Item1, range.Item2);
                            lowerLimit = System.Math.Min(range.Item1, range.Item2);
                            isLimitValid = upperLimit.IsGreater(lowerLimit, 1e-06);
                        }
                        else
                        {
                            upperLimit = System.Math.Min(upperLimit, System.Math.Max(range.Item1, range.Item2));
                            lowerLimit = System.Math.Max(lowerLimit, System.Math.Min(range.Item1, range.Item2));
                            // Once validity is lost after the first range, it stays false for
                            // every later result.
                            isLimitValid = isLimitValid ? upperLimit.IsGreater(lowerLimit, 1e-06) : isLimitValid;
                        }
                    }
                }
                else
                {
                    // If a zone-stress lookup fails after the first range, the limits can no
                    // longer be trusted as a common range, so they are marked invalid.
                    isLimitValid = false;
                }
            }

            if (!double.IsNaN(stressBottom))
                return !double.IsNaN(stressTop);

            return false;
        }

        /// <summary>
        /// Finds the smallest strain on the bottom and top edges of the section bounds and turns it
        /// into a stress clamped to at most zero. Strain is assumed to vary linearly between the
        /// two edges, and the height where it crosses zero bounds the negative-strain range.
        /// Returns true only when both edge stresses were found; tensionRange may be null even
        /// then.
        /// </summary>
        private static bool GetZoneStresses(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, ResStateOfCrossSectionOneCombi state,
            double lcsRotation, out double stressBottom, out double stressTop, out Tuple<double, double> tensionRange)
        {
            Point intersection = default(Point);
            Tuple<double, Point> bottom = Tuple.Create(double.NaN, default(Point));
            Tuple<double, Point> top = Tuple.Create(double.NaN, default(Point));
            tensionRange = null;
            stressBottom = double.NaN;
            stressTop = double.NaN;

            // With no model the section's own cross-section is used. A null cross-section ends the
            // method with false and all outputs left as NaN or null.
            ICrossSection crossSection = reinfSectModel != null ? ReinfSectionModelPresenter.GetCrossSection(reinfSectModel, reinfSection) : reinfSection.CrossSection;
            if (crossSection == null)
                return false;

            // The bounds are taken in the frame of the initial plane's neutral axis, while each
            // component's vertices are rotated below by the angle of that component's own total
            // plane.
            double angle = GeomOperation.NormalizeAngle(state.IniStrainPlane.NeutralAxisAngle);
            Rect2D bounds = ReinfSectionModelPresenter.GetRotatedBounds(crossSection, angle, -1);

            foreach (ISectCompModel component in reinfSectModel.SectCompModels.Where(m => m is ModelPolygonComponent))
            {
                if (component == null)
                    continue;

                PlaneDeformation totalPlane = ReinfSectionModelPresenter.GetComponentStrainPlane(PlaneDeformationType.TotalPlane, state.IniStrainPlane, component, state.ResultTotal);
                angle = GeomOperation.NormalizeAngle(totalPlane.NeutralAxisAngle);
                Matrix rotation = new Matrix();
                // Matrix.Rotate takes degrees, so the radian angle is converted. The negative sign
                // turns the neutral axis onto the x axis, which makes Y the height across it.
                rotation.Rotate(-angle * 180.0 / System.Math.PI);

                foreach (Point vertex in (component as ModelPolygonComponent).Polygon)
                {
                    Point rotated = rotation.Transform(vertex);
                    // The strain is evaluated at the unrotated vertex; the rotated point is used
                    // only to test whether the vertex lies on the top or bottom edge.
                    double strain = ReinfSectionModelPresenter.GetStrainInPoint(component, totalPlane, (IdaComPoint2D)vertex);
                    // A vertex within 1e-6 of the bottom edge is used for the bottom only, because
                    // the continue skips the top test. This matters only when the bounds have zero
                    // height.
                    if (rotated.Y.IsEqual(bounds.Bottom, 1e-06))
                    {
                        // The smaller strain wins on each edge, compared with a 1e-10 tolerance.
                        // Each time the minimum changes, the stress is refreshed from that strain.
                        if (double.IsNaN(bottom.Item1) || strain.IsLesser(bottom.Item1, 1e-10))
                        {
                            bottom = Tuple.Create(strain, vertex);
                            stressBottom = System.Math.Min(0.0, ReinfSectionModelPresenter.GetStress(component, strain));
                            continue;
                        }
                    }

                    if (rotated.Y.IsEqual(bounds.Top, 1e-06))
                    {
                        if (double.IsNaN(top.Item1) || strain.IsLesser(top.Item1, 1e-10))
                        {
                            top = Tuple.Create(strain, vertex);
                            stressTop = System.Math.Min(0.0, ReinfSectionModelPresenter.GetStress(component, strain));
                        }
                    }
                }
            }

            // The two lines are drawn in a plot of strain (x) against height (y): the zero-strain
            // line at x = 0, and the line joining (top strain, Top) and (bottom strain, Bottom).
            // Their crossing gives the height where strain is zero. For example, top 0.001 at 0.3
            // and bottom -0.002 at -0.3 cross at y = 0.1.
            Direction edgeDirection = new Direction(new Point(0.0, bounds.Top), new Point(0.0, bounds.Bottom));
            Direction strainDirection = new Direction(new Point(top.Item1, bounds.Top), new Point(bottom.Item1, bounds.Bottom));
            IntersectionInfo intersectionInfo = GeomOperation.IntersectLines(new Point(0.0, bounds.Top), (Vector)edgeDirection,
                new Point(top.Item1, bounds.Top), (Vector)strainDirection, out intersection, 1e-12);

            bool isRangeFound = false;
            // The crossing counts only when it lies between Bottom and Top within 1e-10.
            if (intersectionInfo != IntersectionInfo.NoIntersection && intersectionInfo != IntersectionInfo.Parallel
                && intersection.Y.IsGreaterOrEqual(bounds.Bottom, 1e-10) && intersection.Y.IsLesserOrEqual(bounds.Top, 1e-10))
            {
                // The range covers the side with the lower strain. In the example, bottom -0.002 <
                // top 0.001, so the range is (0.1, Bottom = -0.3).
                if (bottom.Item1.IsLesser(top.Item1, 1e-06))
                    tensionRange = Tuple.Create(intersection.Y, bounds.Bottom);
                else
                    tensionRange = Tuple.Create(bounds.Top, intersection.Y);

                isRangeFound = true;
            }

            // With no crossing inside the bounds and both edge strains negative, the whole height
            // from Top to Bottom forms the range.
            if (!isRangeFound && bottom.Item1.IsLesser(0.0, 1e-06) && top.Item1.IsLesser(0.0, 1e-06))
            {
                tensionRange = Tuple.Create(bounds.Top, bounds.Bottom);
            }

            if (!double.IsNaN(stressBottom))
                return !double.IsNaN(stressTop);

            return false;
        }

        /// <summary>
        /// Builds a vertical double arrow at x = 0 from lowerLimit to upperLimit. Its label is
        /// rotated 270° and anchored 0.03 to the right of the lower point, scaled by the
        /// crack-width text scale setting.
        /// </summary>
        private static Scene2D GetLimitsArrowScene(SetupPresenter setupPresent, double upperLimit, double lowerLimit)
        {
            Point[] points = new Point[] { new Point(0.0, lowerLimit), new Point(0.0, upperLimit) };
            Point[][] pointsText = new Point[1][];
            pointsText[0] = points;

            Scene2D ret = new Scene2D();
            double angleText = 270.0;
            Point insert = new Point(pointsText[0][0].X + 0.03, pointsText[0][0].Y);
            ReinfSectionModelPresenter.DrawDoubleArrowText(pointsText, insert, angleText, ret, setupPresent.Texts.ScaleTextsInCrackWidthResult, null, 0.0, null, false);

            return ret;
        }

        /// <summary>
        /// Draws the strain plane using the crack angle of the result, then the regular,
        /// fast-viewing and bond load signs. After that it optionally draws tension zones and bar
        /// crack widths, both based on the limited total and initial planes. strainLimit is passed
        /// by reference only into the zone drawing, so with drawZones false it stays as the caller
        /// left it.
        /// </summary>
        private static Scene2D GetRedistributedStrainRectum(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, 
            IResOneCombiExtended crackWidthResult, PlaneDeformation iniDefPlane, SetupPresenter setupPresent, double lcsRotation,
            bool drawZones, bool drawBarTexts, ref List<Point[]> strainLimit)
        {
            Scene2D ret = new Scene2D();

            reinfSectModel.DrawStrainPlane(reinfSection, ret, setupPresent, lcsRotation, false, false, true, false, null, null, crackWidthResult.CrackAngle, null);
            reinfSectModel.DrawLoadSignFromStrainPlane(iniDefPlane, ret, setupPresent, lcsRotation, 0.0, 0.0, 1, crackWidthResult.ResultTotal, true, setupPresent.MinimalizeScaleSetting);
            reinfSectModel.DrawLoadSignFromStrainPlaneFastViewing(iniDefPlane, ret, setupPresent, lcsRotation, 0.0, 0.0, 1, crackWidthResult.ResultTotal, true, setupPresent.MinimalizeScaleSetting);
            ReinfSectionModelPresenter.DrawBondLoadSigns(reinfSection, reinfSectModel, iniDefPlane, ret, setupPresent, lcsRotation, 0.0, 0.0, 1, crackWidthResult.ResultTotal, true, setupPresent.MinimalizeScaleSetting);

            if (drawZones || drawBarTexts)
            {
                // Both limited planes are computed only when zones or bar texts are requested,
                // since nothing else in this method uses them.
                PlaneDeformationType type = PlaneDeformationType.TotalPlane;
                PlaneDeformation totalPlane = reinfSectModel.GetLimitStrainPlane(type, iniDefPlane, crackWidthResult.ResultTotal);
                PlaneDeformation iniTotalPlane = reinfSectModel.GetLimitStrainPlane(PlaneDeformationType.InitialsPlane, iniDefPlane, crackWidthResult.ResultTotal);

                if (drawZones)
                {
                    DrawTensionZone(crackWidthResult, iniDefPlane, iniTotalPlane, totalPlane, reinfSection.CrossSection, ret, lcsRotation, ref strainLimit);
                }

                if (drawBarTexts)
                {
                    DrawBarCrackWidth(reinfSection.CrossSection, reinfSectModel, iniDefPlane, iniTotalPlane, totalPlane, crackWidthResult, lcsRotation, ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Computes the component's total plane and asks for the crack width and spacing at the bar
        /// position; when none is available nothing is drawn. The bar is drawn as a white circle of
        /// the bar diameter with the reinforcement colour as outline. It is inserted rotated by
        /// lcsRotation converted to degrees, with a title made of a resource string, the bar name
        /// and the formatted width and spacing.
        /// </summary>
        private static void DrawBarCrackWidth(IResOneCombiExtended crackWidthResult, PlaneDeformation iniDefPlane, double lcsRotation, Scene2D scene,
            ISectCompModel compModel, IReinfBarBase bar, string barName)
        {
            PlaneDeformation totalPlane = ReinfSectionModelPresenter.GetComponentStrainPlane(PlaneDeformationType.TotalPlane, iniDefPlane, compModel, crackWidthResult.ResultTotal);
            double crackWidth;
            double crackSpacing;
            if (!ReinfSectionModelPresenter.GetBarCrackWidth(compModel, totalPlane, bar.Position, PlaneDeformationType.TotalPlane, crackWidthResult.ResultTotal, out crackSpacing, out crackWidth))
                return;

            string text = ReinfSectionModelPresenter.FormatCrackWidth(crackWidth, crackSpacing);
            Scene2D barScene = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(ColorSettings.Default.ReinforcementColor, 0.0);
            Scene2D.Brush brush = new Scene2D.Brush(Colors.White);
            barScene.AddCircle(new Point[] { (Point)bar.Position }, bar.Diameter / 2.0, pen, brush, null);
            scene.Insert(barScene, 1.0, lcsRotation * 180.0 / System.Math.PI, default(Point), string.Concat(StringResolver.ReadString(1180), barName, text), null, string.Empty);
        }

        /// <summary>
        /// Only a Bottom request can be changed; any other zone type, a missing result or no
        /// concrete component gives back the input. The concrete check points are rotated by
        /// -angle, and the values at the highest and lowest points decide. If the highest value is
        /// not greater than the lowest within 1e-10 the result is Bottom, otherwise Top. For
        /// example, highest 0.5 and lowest -0.2 give Top.
        /// </summary>
        private static ZoneType GetZoneType(IResOneCombiExtended crackWidthResult, ZoneType zoneType, double angle)
        {
            if (zoneType != ZoneType.Bottom || crackWidthResult == null || crackWidthResult.ResultTotal == null)
                return zoneType;

            IResultComponentBase concrete = crackWidthResult.ResultTotal.FirstOrDefault(c => c.CompModelAttribute == CssCompModelAttribute.Concrete);
            if (concrete == null)
                return zoneType;

            Matrix rotation = new Matrix();
            rotation.Rotate(-angle * 180.0 / System.Math.PI);

            IResultCheckPoint highest = concrete.CheckPoints.MaxBy(p => rotation.Transform((Point)p.SectionPoint).Y);
            IResultCheckPoint lowest = concrete.CheckPoints.MinBy(p => rotation.Transform((Point)p.SectionPoint).Y);
            if (highest != null && lowest != null)
            {
                if (!highest.Value.IsGreater(lowest.Value, 1e-10))
                    return ZoneType.Bottom;

                return ZoneType.Top;
            }

            // Reached only when MaxBy or MinBy yields null. The lowest check point then decides: a
            // value above zero gives Top, and a value at or below zero gives Bottom.
            IResultCheckPoint first = concrete.CheckPoints.OrderBy(p => rotation.Transform((Point)p.SectionPoint).Y).FirstOrDefault();
            if (first == null)
                return zoneType;

            if (!first.Value.IsLesserOrEqual(0.0, 1e-10))
                return ZoneType.Top;

            return ZoneType.Bottom;
        }

        /// <summary>
        /// Each tension region is mapped back through the inverse matrix and drawn as a grey
        /// polygon hatched at 45° plus the rotation. The zone scene is inserted with the effective
        /// tension area title; when the stress is above 1e-6, the converted stress and its unit
        /// text are added to the title. Always returns true, including when no regions were found.
        /// </summary>
        private static bool DrawTensionZone(ICrossSection crossSection, Scene2D scene, double zoneHeight, ZoneType zoneType, double stress,
            double angle, double direction, double lcsRotation, int? zoneKind, ref List<Point[]> strainLimit)
        {
            Matrix inverse;
            double rotation;
            IList<IRegion2D> regions = GetTensionZoneRegions(crossSection, zoneHeight, zoneType, stress, angle, direction, lcsRotation, zoneKind, ref strainLimit, out inverse, out rotation);

            double hatchSpacing = -0.003;
            Scene2D.Pen pen = new Scene2D.Pen(Colors.Gray, 0.0);
            Scene2D.HatchingBrush hatch = new Scene2D.HatchingBrush(-rotation * 180.0 / System.Math.PI + 45.0, hatchSpacing, Colors.LightGray, pen);
            Scene2D zoneScene = new Scene2D();

            if (regions != null)
            {
                foreach (IRegion2D region in regions)
                {
                    IRegion2D transformed = GeomOperation.Transform(region, ref inverse);
                    zoneScene.AddPolygon(ReinfSectionModelPresenter.GetRegionPoints(transformed, false), pen, hatch, null);
                }
            }

            string title = Resources.TitleEffectiveTensionArea;
            if (stress.IsGreater(0.0, 1e-06))
            {
                PLLConverter converter = new PLLConverter();
                title = string.Concat(title, StringResolver.ReadString(609),
                    (string)converter.Convert(stress, typeof(double), null, null),
                    (string)converter.Convert(1.0, typeof(string), StringResolver.ReadString(69), null));
            }

            // The inserted scene is turned 180° only when lcsRotation equals π within 1e-6; any
            // other rotation inserts it unrotated.
            int textRotation = lcsRotation.IsEqual(System.Math.PI, 1e-06) ? 180 : 0;
            scene.Insert(zoneScene, 1.0, textRotation, default(Point), title, null, string.Empty);
            return true;
        }

        /// <summary>
        /// Picks the lowest and/or highest outline point in a frame rotated by -angle. It moves
        /// zoneHeight along the normal of the split direction and cuts the component region there,
        /// keeping the piece that contains the extreme point. strainLimit is replaced by a new list
        /// of height segments at x = 0 in the rotated frame; for example, a rotated lowest Y of
        /// -0.3 with zoneHeight 0.1 gives (0, -0.3) to (0, -0.2).
        /// </summary>
        private static IList<IRegion2D> GetTensionZoneRegions(ICrossSection crossSection, double zoneHeight, ZoneType zoneType, double stress,
            double angle, double direction, double lcsRotation, int? zoneKind, ref List<Point[]> strainLimit, out Matrix inverse, out double rotation)
        {
            // rotation is fixed at 0.0, so transform and inverse are identity matrices and the
            // hatch in DrawTensionZone stays at 45°.
            rotation = 0.0;
            Matrix transform = new Matrix();
            transform.Rotate(-rotation * 180.0 / System.Math.PI);
            inverse = new Matrix();
            inverse.Rotate(rotation * 180.0 / System.Math.PI);

            IPolyLine2D outline = GetComponentOutline(crossSection, transform, zoneKind);
            if (outline == null)
                return null;

            IList<IRegion2D> regions = null;
            IRegion2D region = GetComponentRegion(crossSection, transform, zoneKind);
            // The outline is turned into points only to find the extreme vertices. The cut itself
            // is made on the region from GetComponentRegion.
            IPolygon2D polygon = Discretize(outline);

            Matrix directionRotation = new Matrix();
            directionRotation.Rotate(direction * 180.0 / System.Math.PI);
            Vector axis = new Vector(1.0, 0.0);
            // The split line runs along the x axis turned by direction, and the offset is taken
            // along its perpendicular.
            Vector splitDirection = directionRotation.Transform(axis);
            Vector normal = GeomOperation.Perpendicular(splitDirection);

            Matrix sectionRotation = new Matrix();
            sectionRotation.Rotate(-angle * 180.0 / System.Math.PI);

            strainLimit = new List<Point[]>();

            if (zoneType == ZoneType.Both || zoneType == ZoneType.Bottom)
            {
                Point lowest = polygon.OrderBy(p => sectionRotation.Transform(p).Y).FirstOrDefault();
                Point offset = new Point(lowest.X + normal.X * zoneHeight, lowest.Y + normal.Y * zoneHeight);
                // If moving along the normal lowers Y, measured in unrotated coordinates, the sign
                // is flipped so the cut line moves up into the section from the lowest point.
                if (offset.Y.IsLesser(lowest.Y, 1e-10))
                {
                    offset = new Point(lowest.X - normal.X * zoneHeight, lowest.Y - normal.Y * zoneHeight);
                }

                regions = SplitRegion(region, offset, splitDirection, lowest);
                Point rotatedLowest = sectionRotation.Transform(lowest);
                Point[] limit = new Point[] { new Point(0.0, rotatedLowest.Y), new Point(0.0, rotatedLowest.Y + zoneHeight) };
                strainLimit.Add(limit);
            }

            if (zoneType == ZoneType.Both || zoneType == ZoneType.Top)
            {
                Point highest = polygon.OrderBy(p => sectionRotation.Transform(p).Y).LastOrDefault();
                Point offset = new Point(highest.X - normal.X * zoneHeight, highest.Y - normal.Y * zoneHeight);
                // This is the mirror of the bottom case: the offset is flipped when it would rise
                // above the highest point.
                if (offset.Y.IsGreater(highest.Y, 1e-10))
                {
                    offset = new Point(highest.X + normal.X * zoneHeight, highest.Y + normal.Y * zoneHeight);
                }

                // When both zones are drawn, this top split is added to the bottom regions
                // returned by the method.
                IRegion2D[] topRegions = SplitRegion(region, offset, splitDirection, highest);
                regions = regions == null ? topRegions : (topRegions == null ? regions : regions.Concat(topRegions).ToList());
                Point rotatedHighest = sectionRotation.Transform(highest);
                Point[] limit = new Point[] { new Point(0.0, rotatedHighest.Y), new Point(0.0, rotatedHighest.Y - zoneHeight) };
                // Count is 1 only when the bottom segment was added above. The two segments are
                // then merged into one four-point array ordered bottom, bottom + h, top - h, top.
                // Otherwise the top segment is appended on its own.
                if (strainLimit == null || strainLimit.Count != 1)
                {
                    strainLimit.Add(limit);
                }
                else
                {
                    Point[] first = strainLimit[0];
                    if (first != null && first.Length == 2)
                    {
                        limit = new Point[] { first[0], first[1], new Point(0.0, rotatedHighest.Y - zoneHeight), new Point(0.0, rotatedHighest.Y) };
                        strainLimit.Clear();
                        strainLimit.Add(limit);
                    }
                    else
                    {
                        strainLimit.Add(limit);
                    }
                }
            }

            return regions;
        }

        /// <summary>
        /// Uses component index 0 unless some component has the requested ZoneKind, in which case
        /// the first such component is used. It returns null unless that component yields exactly
        /// one polygon. Otherwise the polygon is converted to a polyline and the transform is
        /// applied.
        /// </summary>
        private static IPolyLine2D GetComponentOutline(ICrossSection crossSection, Matrix transform, int? zoneKind)
        {
            int index = 0;
            if (zoneKind.HasValue)
            {
                if (crossSection.CrossSectionComponent.Components.Any(c => c.ZoneKind == zoneKind.Value))
                {
                    ICssComponent component = crossSection.CrossSectionComponent.Components.FirstOrDefault(c => c.ZoneKind == zoneKind.Value);
                    if (component != null)
                    {
                        index = crossSection.CrossSectionComponent.Components.IndexOf(component);
                    }
                }
            }

            IList<IPolygon2D> polygons = ReinfSectionModelPresenter.GetComponentPolygons(crossSection, index);
            if (polygons == null || polygons.Count != 1)
                return null;

            IPolygon2D polygon = polygons[0];
            if (polygon == null)
                return null;

            IPolyLine2D outline = null;
            GeomOperation.ConvertTo(new Polygon2D(polygon), out outline);
            if (outline == null)
                return null;

            return GeomOperation.Transform(outline, ref transform);
        }

        /// <summary>
        /// Selects the component the same way as GetComponentOutline: the first one with the
        /// requested ZoneKind, otherwise the first component. The outline and the region therefore
        /// normally describe the same component. It returns null when there is no cross-section or
        /// it has no components.
        /// </summary>
        private static IRegion2D GetComponentRegion(ICrossSection crossSection, Matrix transform, int? zoneKind)
        {
            if (crossSection == null || crossSection.CrossSectionComponent.Components.Count < 1)
                return null;

            ICssComponent component;
            if (!zoneKind.HasValue || !crossSection.CrossSectionComponent.Components.Any(c => c.ZoneKind == zoneKind.Value))
            {
                component = crossSection.CrossSectionComponent.Components.FirstOrDefault();
            }
            else
            {
                component = crossSection.CrossSectionComponent.Components.FirstOrDefault(c => c.ZoneKind == zoneKind.Value);
            }

            if (component == null)
                return GeomOperation.Transform(crossSection.CrossSectionComponent.Components.FirstOrDefault().Geometry, ref transform);

            return GeomOperation.Transform(component.Geometry, ref transform);
        }

        /// <summary>
        /// The direction is normalized before splitting. The left side is returned when any of its
        /// regions touches origin, otherwise the right side under the same test, and null when
        /// neither does. This keeps the piece that holds the extreme point used to place the cut.
        /// </summary>
        private static IRegion2D[] SplitRegion(IRegion2D region, Point point, Vector direction, Point origin)
        {
            Region2DSplitter splitter = new Region2DSplitter();
            direction.Normalize();
            splitter.Split(region, point, direction);

            if (splitter.LeftRegions != null && splitter.LeftRegions.Any(r => IsPointOnOutline(r.Outline, origin)))
                return splitter.LeftRegions;

            if (splitter.RightRegions != null)
            {
                if (splitter.RightRegions.Count(r => IsPointOnOutline(r.Outline, origin)) > 0)
                    return splitter.RightRegions;
            }

            return null;
        }

        /// <summary>
        /// Three tests are tried in turn: any discretized vertex within 1e-5 of the point, any
        /// circular-arc segment end point within 1e-5, and finally a boundary test on the polygon
        /// built from the discretized points.
        /// </summary>
        private static bool IsPointOnOutline(IPolyLine2D outline, Point point)
        {
            IPolygon2D polygon = Discretize(outline);
            if (polygon.Any(p => GeomOperation.Distance(p, point).IsLesser(1e-05, 1e-10)))
                return true;

            if (outline.Segments.Any(s => s is CircularArcSegment2D))
            {
                foreach (ISegment2D segment in outline.Segments.Where(s => s is CircularArcSegment2D))
                {
                    if (GeomOperation.Distance((segment as CircularArcSegment2D).Point, point).IsLesser(1e-05, 1e-10))
                        return true;
                }
            }

            return new Region2D(new Polygon2D(polygon as List<Point>)).IsOnBoundary(point);
        }

        /// <summary>
        /// Builds a polygon from a polyline with one part, segment length set to double.MaxValue
        /// and an angle setting of 5.0. The result is used both for picking extreme points and for
        /// the outline contact tests.
        /// </summary>
        private static IPolygon2D Discretize(IPolyLine2D outline)
        {
            IPolygon2D polygon = new Polygon2D();
            PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
            discretizator.NumberOfParts = 1;
            discretizator.LengthOfSegment = double.MaxValue;
            discretizator.Angle = 5.0;
            discretizator.Discretize(outline, ref polygon, null);
            return polygon;
        }

        private static void PresentIniShystVsTimeCrackWidthResult(IReinforcedSection reinfSection, 
            IResOneCombiExtended crackWidthResult, Scene2D scene, SetupPresenter setupPresent)
        {
            // Only slabs have top and bottom reinforcement layers to show, so any other section
            // draws nothing.
            if (!reinfSection.IsSlab)
                return;

            Scene2D sceneTop = ReinfSectionModelPresenter.GetSlabLayerScene(reinfSection, SlabReinfLayer.Top, string.Empty, null, null);
            Scene2D sceneBottom = ReinfSectionModelPresenter.GetSlabLayerScene(reinfSection, SlabReinfLayer.Bottom, string.Empty, null, null);
            DrawCrackWidthSymbol(crackWidthResult, sceneTop, setupPresent, true);
            DrawCrackWidthSymbol(crackWidthResult, sceneBottom, setupPresent, false);

            // The 2x2 grid holds the top and bottom layer scenes in column 0 and their matching
            // text scenes in column 1.
            Scene2D[,] group = new Scene2D[2, 2];
            group[0, 0] = sceneTop;
            group[1, 0] = sceneBottom;

            double SCALE = Scene2D.SCALE;

            Scene2D sceneTextTop = new Scene2D();
            double textHight = Settings.Default.RealSizeTextReinfSec;
            ReinfSectionModelPresenter.DrawTextInLCS(sceneTextTop, IDString.TextElongationOut, textHight, default(Point), 0.0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom, null, null);
            group[0, 1] = sceneTextTop;
            Scene2D sceneTextBottom = new Scene2D();
            ReinfSectionModelPresenter.DrawTextInLCS(sceneTextBottom, IDString.TextCompressOut, textHight, default(Point), 0.0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom, null, null);
            group[1, 1] = sceneTextBottom;

            // The grid is inserted without rotation at the default origin, using the global
            // Scene2D.SCALE.
            scene.Insert(group, 0.0, default(Point), SCALE, null);
        }

        /// <summary>
        /// Works only for EC2 results that have a crack width and result components. It uses the
        /// first check point of the first polygon component on the requested side, with Y above
        /// zero for the top layer and below zero for the bottom layer, and a positive value. If no
        /// such point exists nothing is drawn. The symbol turns red when the width reaches the
        /// limit, otherwise black.
        /// </summary>
        private static void DrawCrackWidthSymbol(IResOneCombiExtended crackWidthResult, Scene2D scene, SetupPresenter setupPresent, bool isTopLayer)
        {
            IResSLSCrackWidthOneCombiEC2 resultEc2 = null;
            if (crackWidthResult is IResSLSCrackWidthOneCombiEC2)
                resultEc2 = crackWidthResult as IResSLSCrackWidthOneCombiEC2;
            else
                return;

            if (resultEc2 == null || !resultEc2.CrackWidth.HasValue || resultEc2.ResultTotal == null)
                return;

            IResultCheckPoint checkPoint = null;
            IResultComponentBase polygonComponent = resultEc2.ResultTotal.FirstOrDefault(c => c is ResultPolygonComponent);
            if (polygonComponent != null)
            {
                if (isTopLayer)
                {
                    checkPoint = (polygonComponent as ResultPolygonComponent).CheckPoints.FirstOrDefault(p => p.SectionPoint.Y.IsGreater(0.0, 1e-10) && p.Value.IsGreater(0.0, 1e-10));
                }
                else
                {
                    checkPoint = (polygonComponent as ResultPolygonComponent).CheckPoints.FirstOrDefault(p => p.SectionPoint.Y.IsLesser(0.0, 1e-10) && p.Value.IsGreater(0.0, 1e-10));
                }
            }

            if (checkPoint == null)
                return;

            double penWidth = -0.0008;
            double crackWidth = resultEc2.CrackWidth.Value;
            Color color = crackWidth.IsGreaterOrEqual(resultEc2.CrackWidthLimit.Value, 1e-10) ? Colors.Red : Colors.Black;
            Scene2D.Pen pen = new Scene2D.Pen(color, penWidth);
            CrackWidthConverter widthConverter = new CrackWidthConverter();
            AngleConverter angleConverter = new AngleConverter();

            // The symbol is a unit-length horizontal line with arrowheads at both ends. Each head
            // reaches back length/6 and out ±length/18; for example, the left head ends at (-0.5 +
            // 0.1667, ±0.0556).
            double length = 1.0;
            double arrowRatio = 6.0;
            double arrowHeight = arrowRatio * 3.0;
            Scene2D symbol = new Scene2D();
            symbol.AddLine(new Point(-length / 2.0, 0.0), new Point(length / 2.0, 0.0), pen, null);
            symbol.AddLine(new Point(-length / 2.0, 0.0), new Point(-length / 2.0 + length / arrowRatio, length / arrowHeight), pen, null);
            symbol.AddLine(new Point(-length / 2.0, 0.0), new Point(-length / 2.0 + length / arrowRatio, -length / arrowHeight), pen, null);
            symbol.AddLine(new Point(length / 2.0, 0.0), new Point(length / 2.0 - length / arrowRatio, length / arrowHeight), pen, null);
            symbol.AddLine(new Point(length / 2.0, 0.0), new Point(length / 2.0 - length / arrowRatio, -length / arrowHeight), pen, null);

            double textHeight = Settings.Default.RealSizeTextReinfSec * 1.2;
            string widthText = string.Concat(StringResolver.ReadString(1195),
                (string)widthConverter.Convert(resultEc2.CrackWidth, typeof(double), null, null),
                (string)widthConverter.Convert(1.0, typeof(string), StringResolver.ReadString(69), null));

            string angleText = string.Empty;
            if (resultEc2.CrackAngle.HasValue)
            {
                // The angle line is added only for crack widths above 1e-7, so near-zero cracks
                // show no direction.
                if (resultEc2.CrackWidth.Value.IsGreater(1e-07, 1e-10))
                {
                    // The crack direction is the crack angle turned by a quarter turn: plus π/2
                    // above π/2 and minus π/2 otherwise. For example, π/3 gives -π/6.
                    double crackDirection = !resultEc2.CrackAngle.Value.IsLesserOrEqual(System.Math.PI / 2.0, 1e-10)
                        ? resultEc2.CrackAngle.Value + System.Math.PI / 2.0
                        : resultEc2.CrackAngle.Value - System.Math.PI / 2.0;
                    angleText = string.Concat(new string[]
                    {
                        angleText,
                        Environment.NewLine,
                        StringResolver.ReadString(617),
                        (string)angleConverter.Convert(crackDirection, typeof(double), null, null),
                        (string)angleConverter.Convert(1.0, typeof(string), StringResolver.ReadString(69), null)
                    });
                }
            }

            double widthScale = 1000.0;
            // The symbol scale is 1000 × crack width × ScaleCrackWidth, capped at 1.5. For
            // example, a width of 0.0003 with ScaleCrackWidth 2 gives 0.6. The symbol is inserted
            // at (0.5, 0.5), rotated by the crack angle plus 90° in degrees.
            double symbolScale = System.Math.Min(widthScale * resultEc2.CrackWidth.Value * setupPresent.ScaleCrackWidth, 1.5);
            double crackAngle = resultEc2.CrackAngle.HasValue ? resultEc2.CrackAngle.Value : 0.0;
            scene.Insert(symbol, symbolScale, (crackAngle + System.Math.PI / 2.0) / System.Math.PI * 180.0, new Point(0.5, 0.5), string.Empty, null, string.Empty);

            // The label angle is folded by steps of π into [-π/2, π/2], so its cosine is never
            // negative and the label sits at or to the right of the symbol centre. For example, a
            // crack angle of π gives 3π/2, which folds to π/2.
            double textAngle = crackAngle + System.Math.PI / 2.0;
            while (System.Math.Abs(textAngle).IsGreater(System.Math.PI / 2.0, 1e-10))
            {
                textAngle += textAngle > 0.0 ? -System.Math.PI : System.Math.PI;
            }

            // The label anchor lies half the scaled symbol length plus one text height from the
            // centre (0.5, 0.5) along the folded angle. The width text is bottom-aligned and the
            // angle text top-aligned at this same point, so the two stack one above the other.
            double textX = (length / 2.0 * symbolScale + textHeight) * System.Math.Cos(textAngle) + 0.5;
            double textY = (length / 2.0 * symbolScale + textHeight) * System.Math.Sin(textAngle) + 0.5;
            ReinfSectionModelPresenter.DrawTextInLCS(scene, widthText, textHeight, new Point(textX, textY), 0.0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom,
                new Scene2D.TextStyle(string.Empty, color, Scene2D.FontStyle.Normal, null), null);
            if (!angleText.Equals(string.Empty))
            {
                ReinfSectionModelPresenter.DrawTextInLCS(scene, angleText, textHeight, new Point(textX, textY), 0.0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Top,
                    new Scene2D.TextStyle(string.Empty, color, Scene2D.FontStyle.Normal, null), null);
            }
        }

        /// <summary>
        /// Returns the zone value passed to GetTextCrackWidth: HcEff for EC2 results and 0.0 for
        /// SIA results. Any other result type throws NotSupportedException.
        /// </summary>
        private static double GetZoneProperties(IResOneCombiExtended crackWidthResult)
        {
            if (crackWidthResult is IResSLSCrackWidthOneCombiEC2)
                return (crackWidthResult as IResSLSCrackWidthOneCombiEC2).HcEff;

            if (crackWidthResult is IResSLSCrackWidthOneCombiSIA)
                return 0.0;

            throw new NotSupportedException(Resources.ExcCrackWidthNotSupported);
        }

        #endregion Private methods
    }
}
