/*
 * Builds 2D scene content for the results of a GFRP reinforced cross-section check: an M–κ diagram
 * and pictures of the section with strain, stress and ultimate-curve overlays. GraphPresenter
 * copies the two curves of a combination's graph into paired points. It then rebuilds each curve
 * as a straight line from the origin to its farthest point, sampled at a power-of-ten step from
 * CalculateHelperValue scaled by gridScale. PresentResult needs an IResOneCombiExtended result and
 * chooses between a set of comparison pictures, a single actual-state picture or one combined
 * section scene, depending on the presentation type, the deformation plane and whether the result
 * was computed on the shown section model. CreateRCSSceneForPresInSameSizeLikeMNKappa supplies the
 * plain section picture whose bounds size the result pictures.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CI.BasicTypes;
using CI.Common;
using GALVENO.CrossSection;
using GALVENO.CrossSection.Materials;
using GALVENO.CrossSection.Sections;
using GALVENO.CrossSection.Sections.Rebars;
using GALVENO.GeomItemPresentation;
using GALVENO.GeomItemPresentation.RCS;
using CI.GiCL2D;
using CI.Math;
using CI.Mathematics;
using CI.Presentation2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.ConcreteStressDiagrams;
using GALVENO.Services.Concrete.ReinforcedSection.RCSPlasticAnalysisTypes.RebarPlasticAnalysisTypes.UltimateDef;
using GALVENO.Services.Concrete.ReinforcedSection.ReinforcementPresentationDXF;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Services.Types;
using GALVENO.Services.Types.Enums.Services.Types;
using GALVENO.Services.Types.USLSCalcParams;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.ReinforcedSectionPresenter;
using Point = System.Windows.Point;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared between calls and each call
    /// draws only into the scene it is given.
    /// </summary>
    public static class MNKappaPresenterGFRP
    {
        /// <summary>
        /// Draws the M–κ diagram of one combination into scene. A null combination or scene draws
        /// nothing, and a combination without a graph draws a message instead. fromDoc suppresses
        /// the title, and type only changes the title text. The points of the graph returned by
        /// GetGraph are cleared and replaced, so anything else holding that graph object sees the
        /// rebuilt straight curves afterwards.
        /// </summary>
        public static void GraphPresenter(MNKappaType type, MNKappaDiagramOneCombiGFRP resOneCombi, Scene2D scene, double gridScale, bool fromDoc)
        {
            Graph mKappaGraph;
            if (resOneCombi == null || scene == null)
            {
                return;
            }

            // A null graph means there is no diagram for the requested calculation type, which the
            // message below reports.
            mKappaGraph = resOneCombi.GetGraph();
            if (mKappaGraph == null)
            {
                // The message uses the display font size shared through PresentersHelper.
                var textHeight = PresentersHelper.FonttSizesObj.DisplayFontSize;

                Scene2D noGraphScene = new Scene2D();
                noGraphScene.AddText("No diagram MN-Kappa for actual requested type of calculation.",
                    textHeight);

                Scene2D textNoGraph = new Scene2D();
                var noGraphText = textNoGraph.AddText("No diagram MN-Kappa for actual requested type of calculation.",
                                                      textHeight);

                List<Scene2D> scenes = new List<Scene2D>();
                scenes.Add(textNoGraph);
                scenes.Add(noGraphScene);

                // Both text scenes are stacked vertically at the origin with a spacing argument of
                // -0.003, and the method returns without building a graph setup.
                scene.AddScenes(scenes, 0, default(Point), -0.003, Scene2D.BlockInsertStack.Orientation.Vertical);
                return;
            }

            var setupGraph = new GraphSetup();

            // Documents get no title. Otherwise the plain title is replaced only for the two
            // MNKappaType values tested below, and every other type keeps it.
            if (!fromDoc)
            {
                setupGraph.Title = "MN Kappa";
                if (type == MNKappaType.MN_Kappa_OnActualInit)
                {
                    setupGraph.Title = "MN Kappa - original section";
                }
                else if (type == MNKappaType.MN_Kappa_OnActualWitoutPlayToe)
                {
                    setupGraph.Title = "MN Kappa - no contribution of empty part of rebar within concrefe toe";
                }
            }

            setupGraph.XAxisTitle = "κ [1000/m]";
            // The unit captions append whatever the axis converter returns for the value 1 with
            // the format "E0", so they follow the converter's own number formatting.
            var defValPow = (string)setupGraph.XAxisConverter.Convert(1D, typeof(double), "E" + 0, null);
            setupGraph.XAxisUnitsTitle = String.Concat("(κ × ", defValPow, ")");
            setupGraph.YAxisTitle = "M [kNm]";
            var defValPow2 = (string)setupGraph.YAxisConverter.Convert(1D, typeof(double), "E" + 0, null);
            setupGraph.YAxisUnitsTitle = String.Concat("(M × ", defValPow2, ")");
            setupGraph.IsPresentPoints = true;
            var foreColor = Colors.Black;
            // A single black curve setting is added, and the setup's general colour is set to the
            // same black.
            IList<CurveSetting> curveSettings = setupGraph.CurveSettings;
            CurveSetting cs = new CurveSetting(0, 0, string.Empty);
            cs.ForeColor = foreColor;
            curveSettings.Add(cs);
            setupGraph.ForeColor = foreColor;

            // Points are paired by index as (CurveU point, CurveW point), and the extra points on
            // the longer curve are left out. System.Windows.Point is a struct, so the pairs hold
            // copies and are not affected when the curves are cleared below.
            var pointsCount = System.Math.Min(mKappaGraph.CurveU.Points.Count, mKappaGraph.CurveW.Points.Count);
            for (var k = 0; k < pointsCount; k++)
            {
                setupGraph.PointPairs.Add(Tuple.Create(mKappaGraph.CurveU.Points[k], mKappaGraph.CurveW.Points[k]));
            }

            // The farthest point of each curve by X is kept before clearing because it becomes the
            // end of the rebuilt curve. maxYPoint holds the step derived from CurveW's X value,
            // not from a Y value.
            var point1 = mKappaGraph.CurveU.Points.MaxBy(x => x.X);
            var maxXPoint = CalculateHelperValue(point1.X);
            var point2 = mKappaGraph.CurveW.Points.MaxBy(x => x.X);
            var maxYPoint = CalculateHelperValue(point2.X);
            // From here each curve is rebuilt from scratch from its saved farthest point.
            mKappaGraph.CurveU.Points.Clear();
            mKappaGraph.CurveW.Points.Clear();
            // With no step, as when the farthest X is 5, the curve becomes just the origin
            // followed by the farthest point.
            if (!maxXPoint.HasValue)
            {
                mKappaGraph.CurveU.Points.Add(default(Point));
            }
            else
            {
                double? stepVal = maxXPoint;
                double? gridDoubleVal;
                if (!stepVal.HasValue)
                {
                    gridDoubleVal = default(double?);
                }
                else
                {
                    // The step is multiplied by gridScale, so a scale of 2 doubles the spacing of
                    // the intermediate points.
                    gridDoubleVal =
                        (stepVal.GetValueOrDefault()) * gridScale;
                }
                maxXPoint = gridDoubleVal;
                var stepCoeff = 0d;
                // Walks from 0 in grid steps while below the farthest X (tolerance 1e-6), adding
                // points on the line from the origin to point1. Example: point1 = (25, 50) gives
                // step 10, so with gridScale 1 the loop adds (0,0), (10,20) and (20,40), and
                // (25,50) is appended afterwards.
                while (stepCoeff.DoubleLess(point1.X, 0.000001))
                {
                    var yStepPoint = stepCoeff / point1.X * point1.Y;
                    mKappaGraph.CurveU.Points.Add(new Point(stepCoeff, yStepPoint));
                    stepCoeff = stepCoeff + maxXPoint.Value;
                }
            }

            // The farthest point is added after both branches, so the curve always ends exactly at
            // it, even when its X is not a multiple of the step.
            mKappaGraph.CurveU.Points.Add(point1);
            if (!maxYPoint.HasValue)
            {
                mKappaGraph.CurveW.Points.Add(default(Point));
            }
            else
            {
                double? stepVal = maxYPoint;
                double? gridDoubleVal2;
                if (!stepVal.HasValue)
                {
                    gridDoubleVal2 = default(double?);
                }
                else
                {
                    gridDoubleVal2 =
                        (stepVal.GetValueOrDefault()) * gridScale;
                }
                maxYPoint = gridDoubleVal2;
                var coeff2 = 0D;

                // Same walk as for CurveU, using CurveW's farthest point and its own step.
                while (coeff2.DoubleLess(point2.X, 0.000001))
                {
                    var yStepPoint2 = coeff2 / point2.X * point2.Y;
                    mKappaGraph.CurveW.Points.Add(new Point(coeff2, yStepPoint2));
                    coeff2 = coeff2 + maxYPoint.Value;
                }
            }

            mKappaGraph.CurveW.Points.Add(point2);
            // The zero origin is hidden only when the smallest X of both rebuilt curves passes
            // DoubleEqualsNaNOrNull within 1e-6; if CurveU fails that test, CurveW is not checked.
            var mKappaCurve1 = mKappaGraph.CurveU.Points.MinBy(x => x.X);

            if (mKappaCurve1.X.DoubleEqualsNaNOrNull(0.000001))
            {
                mKappaCurve1 = mKappaGraph.CurveW.Points.MinBy(x => x.X);
                if (mKappaCurve1.X.DoubleEqualsNaNOrNull(0.000001))
                {
                    setupGraph.IsZeroOriginVisible = false;
                }
            }
            // Point markers use size 5, and the rebuilt graph and its setup are handed to the
            // scene together.
            setupGraph.PointSize = 5;
            scene.AddGraph(mKappaGraph, setupGraph);
        }

        /// <summary>
        /// Draws the section pictures for one GFRP result and throws ArgumentException unless
        /// resultBase is IResOneCombiExtended. With WithoutDiagramMN_Kappa or no deformation plane,
        /// it draws pictures sized like the plain section scene. Otherwise it appends one combined
        /// reinforced-section scene built from the plane. setupPresent and lcsRotation are passed
        /// unchanged to every builder.
        /// </summary>
        public static void PresentResult(IReinforcedSection reinfSection, 
                                         IReinforcedSectModel reinfSectModel, 
                                         IReinforcedSectModel iniReinfSectModel,
                                         IResultCheckBase resultBase,
                                         Scene2D scene, 
                                         SetupPresenter setupPresent, 
                                         double lcsRotation,
                                         TypeOfPresentaionGraphs typeOfPresentaionGraphs)
        {

            if ((resultBase is IResOneCombiExtended) == false)
            {
                throw new ArgumentException("Result base isn't GFRP result.");
            }
            IResOneCombiExtended outDataUSLS = resultBase as IResOneCombiExtended;
            PlaneDeformation planeDeformationResult      = null;
            if (outDataUSLS != null)
            {
                planeDeformationResult = outDataUSLS.PlaneDeformationResult;
            }
            // This branch covers both an explicit request for no M–κ diagram and a result that
            // carries no deformation plane.
            if (typeOfPresentaionGraphs == TypeOfPresentaionGraphs.WithoutDiagramMN_Kappa 
                || outDataUSLS == null 
                || planeDeformationResult == null)
            {
                // The plain section picture built here is presented alongside the result and also
                // gives the bounds for the reinforced-section scene, so both appear at the same
                // size.
                var rect = CreateRCSSceneForPresInSameSizeLikeMNKappa(reinfSection,
                                                                      reinfSectModel,
                                                                      planeDeformationResult,
                                                                      setupPresent,
                                                                      lcsRotation);
                if (rect == null)
                {
                    return;
                }

                var planeDeformationType = PlaneDeformationType.TotalPlane;
                // The rebar ultimate curve components may be null, and every builder below
                // receives that null as it is.
                var rebarUltimateCurveBase = outDataUSLS.RebarUltimateCurve != null ? outDataUSLS.RebarUltimateCurve.Components : null;
                // The ultimate curve is computed for the total plane. Its absolute maximum width,
                // or 0 when there is no curve, goes to each ultimate-curve and stretch builder
                // below so they all work with the same width value.
                var uCurve =  PlasticAnalysisHelper.GetUltimateCurve(reinfSectModel,
                                                                                                  planeDeformationType,
                                                                                                  planeDeformationResult,
                                                                                                  rebarUltimateCurveBase);
                var uCurveMaxWidth = uCurve == null ? 0D : System.Math.Abs(uCurve.MaxWidth);

                // The reinforced-section scene is fitted to a new Rect2D made from the plain
                // scene's rectangle.
                var reinfScene = RCSDrawing.CreateReinforcedSectModelScene(reinfSection, reinfSectModel,
                                                                            uCurve, null, null, null, null,
                                                                            new Rect2D(rect.Rect), setupPresent, lcsRotation);

                // Without a plane, or when the plane reports a constrained node, only the two
                // section pictures are presented, with the plane passed on when it exists.
                if (outDataUSLS == null ||
                    planeDeformationResult == null || 
                       planeDeformationResult.IsConstrainedNode())
                {
                    Scene2DForResultPlusSameSize.PresentScene(outDataUSLS != null ? planeDeformationResult : null, rect, reinfScene, scene);
                    return;
                }

                // When the result was computed on the shown section model, six comparison pictures
                // are built: ultimate curves over concrete stress and concrete stretch contours,
                // each for the result plane, the initial plane and the total plane.
                if (CheckHelper.ResultBaseIsOriginal(reinfSectModel, outDataUSLS.ReinforcedSectModel))
                {
                    var uPlaneScene = outDataUSLS == null
                                              ? null
                                              : UltimatecurveOnConcreteStress.Create(reinfSection,
                                                                                    reinfSectModel,
                                                                                    rebarUltimateCurveBase,
                                                                                    planeDeformationResult,
                                                                                    setupPresent,
                                                                                    PlaneDeformationType.ResultPlane,
                                                                                    lcsRotation,
                                                                                    uCurveMaxWidth);

                    var uPlaneInitsScene = outDataUSLS == null
                                                                    ? null
                                                                    : UltimatecurveOnConcreteStress.Create(reinfSection,
                                                                                                        reinfSectModel,
                                                                                                        rebarUltimateCurveBase,
                                                                                                        planeDeformationResult,
                                                                                                        setupPresent,
                                                                                                        PlaneDeformationType.InitialsPlane,
                                                                                                        lcsRotation,
                                                                                                        uCurveMaxWidth);
                    // Unlike the two other ultimate-curve pictures, the total-plane one is drawn
                    // on the initial section model.
                    var uPlaneForActualOrIni = outDataUSLS == null
                                            ? null
                                            : UltimatecurveOnConcreteStress.Create(reinfSection,
                                                                                  iniReinfSectModel,
                                                                                  rebarUltimateCurveBase,
                                                                                  planeDeformationResult,
                                                                                  setupPresent,
                                                                                  PlaneDeformationType.TotalPlane,
                                                                                  lcsRotation,
                                                                                  uCurveMaxWidth);

                    // The result-plane stretch picture receives both the current and the initial
                    // model, while the other two stretch pictures receive one model and null in
                    // place of the second.
                    var stressUlsanso = outDataUSLS == null 
                                                  ? null 
                                                  : PresentersHelper.ConcreteStretchScenes.Create(reinfSection,
                                                                                                 reinfSectModel,
                                                                                                 iniReinfSectModel,
                                                                                                 rebarUltimateCurveBase,
                                                                                                 planeDeformationResult,
                                                                                                 setupPresent,
                                                                                                PlaneDeformationType.ResultPlane,
                                                                                                 lcsRotation,
                                                                                                 uCurveMaxWidth,
                                                                                                 false);

                    var iniPlaneContourDrawScene = outDataUSLS == null 
                                                         ? null 
                                                         : PresentersHelper.ConcreteStretchScenes.Create(reinfSection,
                                                                                                        iniReinfSectModel,
                                                                                                        null,
                                                                                                        rebarUltimateCurveBase,
                                                                                                        planeDeformationResult,
                                                                                                        setupPresent,
                                                                                                       PlaneDeformationType.InitialsPlane,
                                                                                                        lcsRotation,
                                                                                                        uCurveMaxWidth,
                                                                                                        false);

                    var contourScene = outDataUSLS == null 
                                              ? null 
                                              : PresentersHelper.ConcreteStretchScenes.Create(reinfSection,
                                                                                             reinfSectModel,
                                                                                             null,
                                                                                             rebarUltimateCurveBase,
                                                                                             planeDeformationResult,
                                                                                             setupPresent,
                                                                                                 PlaneDeformationType.TotalPlane,
                                                                                                 lcsRotation,
                                                                                                 uCurveMaxWidth,
                                                                                                 false);

                    var yPos = 0D;
                    // The colouring head is built from the ultimate curve at vertical position 0,
                    // and only when the total-plane contour picture exists; otherwise null is
                    // passed on.
                    var planeLocationOffset = outDataUSLS == null || contourScene == null
                                                  ? null
                                                  : ActualStressPicturePresenter.ApplyColoringHeadActualStr(reinfSection,
                                                                                                           reinfSectModel,
                                                                                                           uCurve,
                                                                                                           yPos,
                                                                                                           setupPresent,
                                                                                                           lcsRotation,
                                                                                                           null);

                    // All pictures go to the scene in one call, with empty strings for the title
                    // and tooltip.
                    var presentRes = Scene2DForResultPlusSameSize.PresentScene(uCurve,
                                                                               setupPresent,
                                                                               scene,
                                                                               rect,
                                                                               reinfScene,
                                                                               planeLocationOffset,
                                                                               uPlaneScene,
                                                                               stressUlsanso,
                                                                               uPlaneInitsScene,
                                                                               uPlaneForActualOrIni,
                                                                               iniPlaneContourDrawScene,
                                                                               contourScene,
                                                                               "",
                                                                               "");
                    return;
                }

                // For a result computed on a different section model, one actual-state picture is
                // drawn instead. It is built from the zero-strain plane location offset, the
                // service-point picture with both numeric arguments NaN, and a colouring head
                // built from the plane rather than from the ultimate curve.
                var planeOffsetScene = outDataUSLS == null
                                           ? null
                                           : ZeroStrainPlaneContourFunctions.CreateZeroStrainIsReachedLocOffsetUU(reinfSection,
                                                                                                                 reinfSectModel,
                                                                                                                 rebarUltimateCurveBase,
                                                                                                                 planeDeformationResult,
                                                                                                                 setupPresent,
                                                                                                                 lcsRotation);
                var pictureOfActualSectState = outDataUSLS == null
                                                   ? null
                                                   : ActualStressPicturePresenter.ApplyPictureOfServicePointOnGeometry(reinfSection,
                                                                                                               reinfSectModel,
                                                                                                               rebarUltimateCurveBase,
                                                                                                               planeDeformationResult,
                                                                                                               setupPresent,
                                                                                                               lcsRotation,
                                                                                                               false,
                                                                                                               double.NaN,
                                                                                                               double.NaN);
                var pictureColoringHead = outDataUSLS == null
                                              ? null
                                              : ActualStressPicturePresenter.ApplyColoringHeadActualStr(reinfSection,
                                                                                                  reinfSectModel,
                                                                                                   planeDeformationResult,
                                                                                                   0D,
                                                                                                   setupPresent,
                                                                                                   lcsRotation,
                                                                                                   null);
                // A reduced-section request overrides the section or initial stress title because
                // it is applied second.
                var strInitialstress = setupPresent.IsPresentSectionResult ? StringConstants.SectionStress : StringConstants.InitialStress;
                strInitialstress = setupPresent.IsPresentReducedSectionWithoutStressResult ? StringConstants.ReducedSection : strInitialstress;
                var strTooltipInitialstress = StringConstants.SectionStressTTip;
                // Tooltip priority follows the else-if order: eps, then kappa, then strains. The
                // section stress tooltip is used when none of these is set.
                if (setupPresent.IsUAmongEpsResult)
                {
                    strTooltipInitialstress = StringConstants.ActualStrainTTipEps;
                }
                else if (setupPresent.IsUAmongKappResult)
                {
                    strTooltipInitialstress = StringConstants.ActualStrainTTipKapp;
                }
                else if (setupPresent.IsUAmongStrainsResult)
                {
                    strTooltipInitialstress = StringConstants.ActualStrainTTip;
                }

                // The four comparison-picture slots are passed as null, and this call ends the
                // first branch.
                var presentResOne = Scene2DForResultPlusSameSize.PresentScene(planeDeformationResult,
                                                                              setupPresent,
                                                                              scene,
                                                                              rect,
                                                                              reinfScene,
                                                                              pictureColoringHead,
                                                                              planeOffsetScene,
                                                                              pictureOfActualSectState,
                                                                              null,
                                                                              null,
                                                                              null,
                                                                              null,
                                                                              strInitialstress,
                                                                              strTooltipInitialstress);
                return;

            }


            // Reached only when a diagram is requested and a plane exists. The section is drawn as
            // one scene from the plane and the rebar ultimate curve components, and the initial
            // model is included only when the result was computed on the shown model.
            Scene2D reinfSceneOther = null;
            var rebarUltimateCurveBaseOther = outDataUSLS.RebarUltimateCurve != null ? outDataUSLS.RebarUltimateCurve.Components : null;
            if (CheckHelper.ResultBaseIsOriginal(reinfSectModel, outDataUSLS.ReinforcedSectModel))
            {
                reinfSceneOther = RCSDrawing.CreateReinforcedSectModelScene(reinfSection,
                                                                         reinfSectModel,
                                                                         iniReinfSectModel,
                                                                         rebarUltimateCurveBaseOther,
                                                                         planeDeformationResult,
                                                                         setupPresent,
                                                                         lcsRotation,
                                                                         true,
                                                                         false);
            }
            else
            {
                reinfSceneOther = RCSDrawing.CreateReinforcedSectModelScene(reinfSection,
                                                                         reinfSectModel,
                                                                         rebarUltimateCurveBaseOther,
                                                                         planeDeformationResult,
                                                                         setupPresent,
                                                                         lcsRotation,
                                                                         true,
                                                                         false);
            }
            // A null scene is skipped; otherwise it is appended to the target scene with a default
            // Point argument.
            if (reinfSceneOther != null)
            {
                scene.AddScene(reinfSceneOther, 1D, 0D, default(Point), "", null, "");
            }
        }

        /// <summary>
        /// Always returns a new scene, which RCSSectionWithIniAxesPresenter.Create fills with the
        /// section and its initial axes. The boolean flags and null arguments select what that
        /// presenter draws.
        /// </summary>
        private static Scene2D CreateRCSSceneForPresInSameSizeLikeMNKappa(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, PlaneDeformation planeDeformationResult, SetupPresenter setupPresent, double lcsRotation)
        {
            Scene2D reinfScene = new Scene2D();
            RCSSectionWithIniAxesPresenter.Create(reinfSectModel, reinfSection, reinfScene, setupPresent, lcsRotation, false, false, true, false, null, null, null, null);
            return reinfScene;
        }

        /// <summary>
        /// Returns a power-of-ten grid step for an axis that ends at helperValParam, or null when
        /// the value lies between 1 and 10 within the tolerances. Above 10 the step is the smallest
        /// power of ten at least a tenth of the value: 25 gives 10 and 250 gives 100. Below 1 it is
        /// the largest power of ten not above the value, starting from 0.1: 0.25 gives 0.1 and 0.05
        /// gives 0.01.
        /// </summary>
        private static double? CalculateHelperValue(double helperValParam)
        {
            double? stepVal = default(double?);
            if (helperValParam.DoubleGreater(10D, 0.001))
            {
                stepVal = 1;
                // Grows the step tenfold while ten steps would still fall short of the value.
                while ((stepVal.Value * 10D).DoubleLess(helperValParam, 1e-10))
                {
                    stepVal = stepVal * 10;
                }
            }
            else if (helperValParam.DoubleLess(1D, 1e-10))
            {
                stepVal = .1;
                // Shrinks the step tenfold while it is still larger than the value.
                while (stepVal.Value.DoubleGreater(helperValParam, 1e-10))
                {
                    stepVal = stepVal / 10;
                }
            }
            // If the value is less than 1.1 steps, the step is divided by ten so the line still
            // gets several grid points. For 10.5 the step is first 10, and 10.5 / 10 × 10 = 10.5 <
            // 11, so the result is 1.
            if (stepVal.HasValue && (helperValParam / stepVal.Value * 10D).DoubleLess(11D, 1e-10))
            {
                stepVal = stepVal.Value / 10D;
            }

            return stepVal;
        }
    }
}
