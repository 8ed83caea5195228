/*
 * Draws an ultimate-limit-state shear check result for a reinforced section into a plan scene, and
 * provides helpers that read shear values from a result. DrawShearResult accepts only SIA
 * one-combination shear results. It builds a new scene with the section outline, then adds a shear
 * diagram, web hatching and stirrup arcs depending on which data the result holds. That scene sits
 * in a two-row grid above a label scene, and the grid is added to the plan scene. Every drawing
 * layer takes the offset from GetShearPointDistance. TryGetStirrupAnchorages pulls effective
 * values and anchorage lists from EC2 or SIA results.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.GiCL2D;
    using GALVENO.Results.Checks;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.ServicePoint.Calculations;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.UI.Presentation2D.Annotations;
    using GALVENO.UI.Presentation2D.CrossSection;
    using GALVENO.UI.Presentation2D.ReinfSectAnnotations.Results;
    using GALVENO.UI.Presentation2D.Utils;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;

    public static partial class ShearPresenter
    {
        private static void DrawShearResult(
            IReinforcedSection rsResSections,
            IReinforcedSectModel rsSectModel,
            IResultCheckBase res,
            Scene2D planScene,
            SetupPresenter setup,
            double orientation)
        {
            // Any other result type, null included, throws here, so resULSCombi is never null in
            // the rest of the method.
            if (!(res is IResULSShearOneCombiSIA))
            {
                throw new ArgumentException("!(res is IResULSShearOneCombiSIA)");
            }

            IReinforcedSection concreteSection = rsResSections;
            IResULSShearOneCombiSIA resULSCombi = null;

            if (res is IResULSShearOneCombiSIA)
            {
                resULSCombi = res as IResULSShearOneCombiSIA;
            }

            var scene = new Scene2D();
            var presenterSetup = new CrossSectionPresenterSetup(setup.Solid);
            presenterSetup.Orientation = orientation;

            // Draw GenCrossSectionOutLine
            ReinfSectAnnotationsCrossSectionPresenter.AddCrossSection(rsSectModel, concreteSection, scene, setup, orientation, showLoad: false, showConcOutlPointsIndexes: false, showCurvAll: true, showWlaModel: true, null, null, ReinfSectionResults.GetYsupRelDirection(resULSCombi), null);

            // The offset is 0 when the result has no ShearData; the drawing layers below still
            // receive it.
            double ySup = GetShearPointDistance(resULSCombi);

            // Without ShearData the diagram and the web hatching are both skipped, and only the
            // outline, the optional arcs and the labels are drawn.
            if (resULSCombi.ShearData != null)
            {
                DrawShearDiagram(concreteSection, orientation, ySup, scene, concreteSection.CrossSection, resULSCombi.ShearData.Eff, resULSCombi.ShearData.Teff, resULSCombi.ShearLineStart.ToPoint(), resULSCombi.ShearLineEnd.ToPoint());
            }

            double vInternalShearHSi = resULSCombi.VInternalShearHSi;

            // Hatching needs both the section's reinforcement data attribute and shear data; if
            // either is missing, the result's own internal shear value goes to the arcs.
            IReinfSectionData reinfSectionData = ((IMemberAttributes)concreteSection).GetAttribute<IReinfSectionData>();
            if (reinfSectionData != null && resULSCombi.ShearData != null)
            {
                IPolyLine2D webLine = null;
                double webLength = 0;
                double webShear = 0;
                if (ReinfSectionResults.GetWLAReinfSectionRecords(reinfSectionData, concreteSection.CrossSection, resULSCombi.ShearData.Eff, resULSCombi.ShearData.Teff, resULSCombi.ShearLineStart.ToPoint(), resULSCombi.ShearLineEnd.ToPoint(), null, null, ref webLine, ref webLength, ref webShear))
                {
                    DrawShearHatching(orientation, ySup, scene, webLine, resULSCombi.ShearLineStart.ToPoint(), resULSCombi.ShearLineEnd.ToPoint(), true);
                    // When web records are found, the computed web shear replaces the result's
                    // internal shear for the stirrup arcs only; the label scene still shows
                    // resULSCombi.VInternalShearHSi.
                    vInternalShearHSi = webShear;
                }
            }

            // Arcs are drawn only when the internal shear fields for both the Fz and Fy directions
            // were calculated.
            if (resULSCombi.DetInternalShearDirectFieldFz == DeterminationType.Calculated &&
                resULSCombi.DetInternalShearDirectFieldFy == DeterminationType.Calculated)
            {
                DrawShearStirrupArcs(concreteSection, rsSectModel, orientation, ySup, scene, resULSCombi.ShearLineStart.ToPoint(), resULSCombi.ShearLineEnd.ToPoint(), vInternalShearHSi, resULSCombi.ShearStress, true, presenterSetup);
            }

            // The section's bounding width, taken at the current orientation, sets the width of
            // the label scene.
            Rect2D sectionBounds = concreteSection.CrossSection.GetBoundingRect(orientation, -1);
            Scene2D labelScene = CreateParameterLabelScene(sectionBounds.Width, resULSCombi.VRd, resULSCombi.VInternalShearHSi, resULSCombi.ShearStress);

            // Two rows and one column: the section drawing is in the first row and the labels are
            // in the second.
            Scene2D[,] scenes = new Scene2D[2, 1];
            scenes[0, 0] = scene;
            scenes[1, 0] = labelScene;

            double scaleBoundaries = ScaleDrawDefinition.ResultantMomentZScale;
            ISceneItem extTableReferenceSceneItem = planScene.AddScenes(scenes, 0d, default(Point), scaleBoundaries, null);
        }

        private static double GetShearPointDistance(IResOneCombiBase res)
        {
            if (res != null)
            {
                if (res.ShearData != null)
                {
                    IdaComVector2D shearVector = res.ShearData.ToVector();
                    // The distance from the origin is the vector's length, √(X²+Y²); a vector of
                    // (3, 4) gives 5.
                    return (default(Point) - new Point(shearVector.X, shearVector.Y)).Length;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns true for EC2 or SIA shear results, with eff and teff set to 0 when ShearData is
        /// null. For any other type it returns false with 0, 0 and a null list. EC2 is tested
        /// first.
        /// </summary>
        private static bool TryGetStirrupAnchorages(IResOneCombiBase res, out double eff, out double teff, out IList<ResultStirrupAnchorage> stirrupAnchList)
        {
            eff = 0;
            teff = 0;
            stirrupAnchList = null;

            if (res is IResULSShearOneCombiEC2)
            {
                IResULSShearOneCombiEC2 resEc2 = res as IResULSShearOneCombiEC2;
                eff = resEc2.ShearData?.Eff ?? 0;
                teff = resEc2.ShearData?.Teff ?? 0;
                stirrupAnchList = resEc2.StirrupAnchorages;
                return true;
            }

            if (res is IResULSShearOneCombiSIA)
            {
                IResULSShearOneCombiSIA resSia = res as IResULSShearOneCombiSIA;
                eff = resSia.ShearData?.Eff ?? 0;
                teff = resSia.ShearData?.Teff ?? 0;
                stirrupAnchList = resSia.StirrupAnchorages;
                return true;
            }

            return false;
        }
    }
}
