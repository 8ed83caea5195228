/*
 * Draws result highlights for a reinforced beam cross-section onto Scene2D scenes. The
 * multi-component methods filter the section model by result group (tendons, concrete or
 * reinforcement) and pass each matching component to shared drawing helpers. These helpers are
 * DrawStrainLabel, PresentComponentResults and PresentBarsResultCenter. The single-component
 * overloads instead build and return a small scene holding one triangle mark with a tooltip.
 * DepictTendons writes the static BarColor before presenting each tendon component, and
 * PresentReinfSectionModelAlongBeam draws the hatch, then bars, then stirrups.
 */
using CI.Common;
using GALVENO.Concrete.Results;
using CI.Math;
using CI.SceneDrw2D;
using CI.SceneDrw2D.PropertyAccessors;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Class of reinforced cross-sections (of beams) results presentation methods.
    /// </summary>
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Presents every tendon component of the model under the total plane deformation, choosing
        /// a lighter colour for tendon groups that have no bars.
        /// </summary>
        public static void DepictTendons
            (IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef, Scene2D scene
            , SetupPresenter setupPresent, double lcsRotation
            , double extrStrain, double extrStress, int numExtremeFibres
            , IList<IResultComponentBase> componentResults, bool onlyDepict, bool stressStrainRotated)
        {
            //Update foreground planDeformation in the Reinf.Sect. components. This is necessary when plane deformation has been changed in the strain results.
            reinfSectModel.UpdatePlaneDef(PlaneDeformationType.TotalPlane, planeDef, componentResults);

            // Only components whose result group is a tendon group are drawn, and they are handled
            // one at a time in model order.
            foreach (ISectCompModel component in reinfSectModel.Where(c => c.ResultGroup is ITendonsResultGroup))
            {
                // Each tendon gets the plane deformation evaluated at its own centroid, so its
                // strain and stress come from its position rather than from the section-wide
                // plane.
                PlaneDeformation compPlaneDef = Results.Helpers.StrainResultsHelpers.StrainPlaneAtComponentCentroid(PlaneDeformationType.TotalPlane, planeDef, component, componentResults);
                // The matching bar group is found by object identity, not by equality. If no group
                // is the same instance, reinfGroup is null and the normal tendon colour is used.
                IReinfBarsGroupBase reinfGroup = reinfSection.ReinfBarsGroups.FirstOrDefault(rbg => ReferenceEquals(rbg, component.Section));
                // The light colour is chosen only when NumberOfBars has a value below 1, for
                // example 0. A null count or a count of 1 or more gives the normal colour.
                Color tendonColor = reinfGroup != null && reinfGroup.NumberOfBars != null && reinfGroup.NumberOfBars < 1
                    ? ColorGroups.Tendons.ColorLight : ColorGroups.Tendons.Color;
                // BarColor is assigned anew for every component before its presentation call, so
                // each tendon is presented with the colour chosen for its own group.
                BarColor = tendonColor;

                PresentComponentResults
                    (component, compPlaneDef, scene, setupPresent, lcsRotation
                    , extrStrain, extrStress, numExtremeFibres, componentResults, onlyDepict, stressStrainRotated
                    , setupPresent.OutLine, setupPresent.ForceVectors);
            }
        }

        /// <summary>
        /// Puts strain labels on every concrete component at its stored check points and at each
        /// vertex of its outline.
        /// </summary>
        public static void HighLightMaxPressureConcretePoint
            (IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef, Scene2D scene
            , SetupPresenter setupPresent, double lcsRotation, double extrStrain, double extrStress
            , IList<IResultComponentBase> componentResults, bool tagObject = false)
        {
            // With missing results, model or plane there is nothing to evaluate, so the method
            // draws nothing.
            if (componentResults == null || reinfSectModel == null || planeDef == null)
                return;
            // Nothing is drawn when the extreme stress is zero within 1E-10 or when point marking
            // is switched off in the setup.
            if (extrStress.Equals(0.0, 1E-10) || setupPresent.ShapeMarkPoints == MarkShapePoints.None)
                return;

            var conPolComponents = reinfSectModel.Where(c => c.ResultGroup is IConcreteResultGroup);
            foreach (ISectCompModel component in conPolComponents)
            {
                if (component != null)
                {
                    // Strain is taken from the plane at this concrete component's centroid, as
                    // with tendons.
                    PlaneDeformation compPlaneDef = Results.Helpers.StrainResultsHelpers.StrainPlaneAtComponentCentroid(PlaneDeformationType.TotalPlane, planeDef, component, componentResults);
                    //If an stress-strain diagram result is avaliable, present it.
                    IList<IResultCheckPoint> cbResults = componentResults
                        ?.FirstOrDefault(cr => (cr.CheckItemRef as IModelComponentBase)?.Id == component.Id)
                        ?.ResultCheckPoints;
                    // Check-point labels appear only when a result's CheckItemRef has the same Id
                    // as the component. Each check point is labelled, and it is passed as the tag
                    // only when tagObject is set.
                    if (cbResults != null)
                    {
                        foreach (IResultCheckPoint cbResult in cbResults)
                        {
                            DrawStrainLabel(component, compPlaneDef, scene, setupPresent, lcsRotation
                            , extrStrain, extrStress, cbResult.Position.ToPoint()
                            , tagObject ? cbResult : null);
                        }
                    }
                    var polygon = component as ModelPolygonComponent;
                    // Every outline vertex is labelled in addition to the check points, so a
                    // vertex that is also a check point can be labelled twice.
                    foreach (var ptCentroid in polygon.Outline.Points)
                    {
                        object resultTag = null;
                        if (tagObject && componentResults != null)
                        {
                            // The per-vertex result is looked up only when tagging is requested,
                            // which avoids a search for each vertex when tags are not wanted.
                            resultTag = component.ComponentResultAt(ptCentroid, componentResults);
                        }
                        DrawStrainLabel(component, compPlaneDef, scene, setupPresent, lcsRotation
                            , extrStrain, extrStress, ptCentroid, tagObject? resultTag : null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a standalone scene holding one magenta triangle mark for a single concrete point.
        /// When there is nothing to mark it returns null instead of an empty scene, so callers must
        /// check the result.
        /// </summary>
        public static Scene2D HighLightMaxPressureConcretePoint
            (ICssComponent component, Point point, SetupPresenter setupPresent
            , double lcsRotation, double extrStress, string toolTipText, object tag)
        {
            if (component==null || extrStress.Equals(0.0, 1E-05) || setupPresent.ShapeMarkPoints == MarkShapePoints.None)
                return null;
            var cbGroup = new Scene2D();
            // Any marking setting other than Triangle gives a solid triangle, since None has
            // already returned.
            var markShape = setupPresent.ShapeMarkPoints == MarkShapePoints.Triangle ? Scene2D.MarkShape.Triangle : Scene2D.MarkShape.SolidTriangle;
            var scIntensityGroup = new Scene2D();
            // The mark size is 3% of the setup size; for example, a Size of 10 gives a mark of
            // 0.3.
            var resultMarkSize = 0.03 * setupPresent.Size;
            // The component supplies the mark position from the point and the mark size, and the
            // position is then rotated by the local coordinate system angle, as the marks are in
            // the other methods.
            var markPos = component.MarkPosition(point.ToPoint3D(), resultMarkSize).Rotate(lcsRotation);
            scIntensityGroup.AddTriMark(markPos, markShape, resultMarkSize, Colors.Magenta, tag);
            var groupItem = cbGroup.AddScenesGroup(scIntensityGroup, 1, 0, new Point(), toolTipText);
            return cbGroup;
        }

        /// <summary>
        /// Marks the result centre of every reinforcement bar component. The section-wide plane is
        /// passed on as it stands, not a per-component plane.
        /// </summary>
        public static void HighLightMaxTensReinfBar
            (IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef, Scene2D scene
            , SetupPresenter setupPresent, double lcsRotation, double extrStrain, double extrStress
            , IList<IResultComponentBase> componentResults, bool tagObject = false)
        {
            if (componentResults == null || reinfSectModel == null || planeDef == null)
                return;
            // Gated by the bar marking setting, ShapeMarkBars, instead of the point setting used
            // for concrete.
            if (extrStress.Equals(0.0, 1E-10) || setupPresent.ShapeMarkBars == MarkShapePoints.None)
                return;

            var barComponnets = reinfSectModel.Where(c => c.ResultGroup is IReinforcementResultGroup);
            foreach (ISectCompModel component in barComponnets)
            {
                if (component != null)
                {
                    PresentBarsResultCenter(component, planeDef, scene, setupPresent, lcsRotation
                            , extrStrain, extrStress, componentResults, tagObject);
                }
            }
        }

        /// <summary>
        /// Does the same as the bar version for tendon components, and is gated by
        /// ShapeMarkTendons.
        /// </summary>
        public static void HighLightMaxTensTendon
            (IReinforcedSectModel reinfSectModel, PlaneDeformation planeDef, Scene2D scene
            , SetupPresenter setupPresent, double lcsRotation, double extrStrain, double extrStress
            , IList<IResultComponentBase> componentResults, bool tagObject = false)
        {
            if (componentResults == null || reinfSectModel == null || planeDef == null)
                return;
            if (extrStress.Equals(0.0, 1E-10) || setupPresent.ShapeMarkTendons == MarkShapePoints.None)
                return;

            var barComponnets = reinfSectModel.Where(c => c.ResultGroup is ITendonsResultGroup);
            foreach (ISectCompModel component in barComponnets)
            {
                if (component != null)
                {
                    PresentBarsResultCenter(component, planeDef, scene, setupPresent, lcsRotation
                            , extrStrain, extrStress
                            , componentResults, tagObject);
                }
            }
        }

        /// <summary>
        /// Builds a standalone scene with one red mark at a bar's eccentricity. The shape comes
        /// from the markBar argument rather than from the setup, and the method returns null when
        /// marking is off or the stress is zero.
        /// </summary>
        public static Scene2D HighLightMaxTensReinfBar
            (ISectCompModel component, SetupPresenter setupPresent, double lcsRotation, double extrStress
            , string toolTipText, object tag, MarkShapePoints markBar)
        {
            if (extrStress.Equals(0.0, 1E-10) || markBar == MarkShapePoints.None)
                return null;
            var cbGroup = new Scene2D();
            var markShape = markBar == MarkShapePoints.Triangle ? Scene2D.MarkShape.Triangle : Scene2D.MarkShape.SolidTriangle;
            var scIntensityGroup = new Scene2D();
            // The mark is never smaller than the bar's largest dimension. For a dimension of 0.02,
            // a Size of 0.5 gives 0.02, while a Size of 3 gives 0.06.
            var resultMarkSize = System.Math.Max(MaxDimension(component), MaxDimension(component) * setupPresent.Size);
            // The mark is placed at the component's eccentricity and rotated into the displayed
            // orientation.
            var markPos = AtEccentricity(component).Rotate(lcsRotation);
            scIntensityGroup.AddTriMark(markPos, markShape, resultMarkSize, Colors.Red, tag);
            var groupItem = cbGroup.AddScenesGroup(scIntensityGroup, 1, 0, new Point(), toolTipText);
            return cbGroup;
        }

        /// <summary>
        /// Present the reinforced section model (pure and fiber co-ponents) with a prismatic 3D effect. To present stirrups only...
        /// the Spatial scene (that points 3D points should have the Z coordinate) should be passed.
        /// </summary>
        /// <param name="reinfSectModel"></param>
        /// <param name="reinfSection"></param>
        /// <param name="scene"></param>
        /// <param name="setupPresent"></param>
        /// <param name="theta">Defines the degree of 3D effect, from 0 to PI/2.</param>
        public static void PresentReinfSectionModelAlongBeam
            (IReinforcedSectModel reinfSectModel, IReinforcedSection reinfSection, Scene2D scene
            , SetupPresenter setupPresent, double theta, bool bars = true, bool stirrups = false)
        {
            // A factor of 1 is passed unchanged to the hatch and bar helpers.
            const double factor = 1;
            // The concrete hatch is always drawn first, and the bars and stirrups are added to the
            // scene after it.
            DrawCrossSectionHatch(reinfSection.CrossSection, scene, setupPresent, factor, theta);
            if (bars)
            {
                // The bars receive the same theta as the hatch, so their 3D effect matches the
                // concrete.
                DrawSectionBars(reinfSectModel, reinfSection, scene, setupPresent, factor, theta);
            }
            if (stirrups)
            {
                // The stirrups are drawn without theta. As the summary states, they need a spatial
                // scene whose points carry Z coordinates.
                DrawStirrups(reinfSectModel, reinfSection, scene, setupPresent, factor);
            }
        }
    }
}
