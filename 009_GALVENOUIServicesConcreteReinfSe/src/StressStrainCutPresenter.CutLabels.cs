/*
 * Draws labelled strain and stress diagrams for a cut through a concrete section into a 2D scene.
 * Each method walks the section's curve segment points and rotates each point first by the section
 * angle and then by minus the inclination angle. It then draws a horizontal line from the vertical
 * axis to the scaled value at the rotated point's Y, and puts a formatted label at the line's end.
 * After labelling, the strain and stress methods hand over to either a cut-line drawing or a
 * resultant drawing, depending on whether the curvature direction matches the inclination. Setup
 * flags control text orientation, label alignment and the stress sign used for alignment.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using GALVENO.Concrete.Results;
    using CI.Common;
    using CI.Geometry2D;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using GALVENO.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Labels the strain at each section point that passes the range check, then draws either
        /// the strain cut line or the stress resultants. A null deformation means nothing at all is
        /// drawn, including the follow-up drawing.
        /// </summary>
        private static void DrawStrainCutLabels(ModelPolygonComponent concreteModelComponent,
            PlaneDeformation concreteDeformation, double inclinationAngle, double scaleFactorStrain,
            Color drawingColor, SetupPresenter setup, double sectionAngle, Scene2D scene2d)
        {
        if (concreteDeformation == null)
        {
          return;
        }

            #region Matrix transormation
            Matrix matrix1 = new Matrix();
            // RotateAt takes degrees, so the radian angle is converted; for example an inclination
            // of π/2 becomes a rotation of -90° about the origin.
            matrix1.RotateAt(-inclinationAngle * 180.0 / Math.PI, 0.0, 0.0);
            Scene2D.Pen pen = MyUtils.CreatePen(drawingColor, 0);
            Scene2D.FontPattern fpattern1 = MyUtils.CreateFont(string.Empty, drawingColor, Scene2D.FontStyle.Normal);
            UnitConverters.StrainConverter strainConverter =
            EnumDescConverter.StrainConverter;

            // ytop is true only when coordinates are not reversed and the absolute inclination
            // equals π/2 within 1e-10; in that case every label is turned 180°.
            bool ytop = !setup.IsCoordinateReversed && FunctionMethods.CompareTwo(Math.Abs(inclinationAngle), Math.PI / 2, 1e-10);
            double textAngle = ytop ? 180 : 0;

            // matrix2 is applied to the raw point first (section angle) and matrix1 second, so the
            // order of the two Transform calls matters.
            Matrix matrix2 = new Matrix();
            matrix2.RotateAt(sectionAngle * 180.0 / Math.PI, 0.0, 0.0);

            #endregion

            double deformationAtBottom = 0;
            double deformationAtTop = 0;
            // The bottom and top extremes of deformation over the rotated section give the bounds
            // that CompareRange tests each point against below; the stress method passes true for
            // the last argument where this one passes false.
            ModelPolygonComponentMethods.ExtremeDeformationsInCoordinateRotated(
            concreteModelComponent, concreteDeformation,
                out deformationAtBottom, out deformationAtTop, false);
            using (var curvesegments =
            ModelPolygonComponentMethods.GetAllCurveSegmentsPoints(concreteModelComponent).GetEnumerator())
            {
                while (curvesegments.MoveNext())
                {
                    Point point = curvesegments.Current;

                    double lineDeformation =
                        ModelPolygonComponentMethods.PointDeformationAt(
                           concreteModelComponent, concreteDeformation, new CI.Geometry2D.PointD(point));

                    // Only points whose deformation CompareRange accepts against the extremes get
                    // a line and label; the compression sign convention from setup is passed
                    // through to that test.
                    if (FunctionMethods.CompareRange(deformationAtBottom, deformationAtTop, lineDeformation, setup.IsCompressionPositive))
                    {
                        Point pointMtrx = matrix2.Transform(point);

                        var concStrain = scaleFactorStrain * lineDeformation;
                        Scene2D.TextAlign textAlign;
                        Point newPoint = matrix1.Transform(pointMtrx);
                        // The line keeps the rotated point's Y, so it runs horizontally from X = 0
                        // to the scaled strain.
                        Point endPoint = new Point(concStrain, newPoint.Y);
                        scene2d.AddLine(new Point(0, newPoint.Y), endPoint, pen, null);

                        // Positive deformation is aligned Since and zero or negative is aligned
                        // Until; when ytop turns the text by 180°, the two alignments are swapped
                        // so the label stays on the same side of the line end.
                        textAlign = FunctionMethods.IsGreater(lineDeformation, 0, 1e-10) ? Scene2D.TextAlign.Since : Scene2D.TextAlign.Until;
                        if (ytop)
                        {
                            textAlign = FunctionMethods.IsGreater(
                                lineDeformation, 0, 1e-10) ? Scene2D.TextAlign.Until : Scene2D.TextAlign.Since;
                        }

                        // The label shows the unscaled deformation formatted by the strain
                        // converter, while only the line uses the scaled value.
                        MyUtils.AddText(scene2d, (string)strainConverter.Convert(lineDeformation, typeof(double), null, null),
                            SceneTextSettings.Default.Clone(), endPoint, textAngle, textAlign, fpattern1, null);
                    }
                }
            }

            // If the curvature's direction angle equals the inclination within 0.001, the cut line
            // is drawn and the method returns; otherwise the resultants are drawn, so exactly one
            // of the two follow-ups runs.
            if (FunctionMethods.CompareTwo(MathMethods.DirectionAngle(concreteDeformation.Curvature), inclinationAngle, 0.001))
            {
              DrawStrainCutLine(concreteModelComponent, concreteDeformation, inclinationAngle, setup, sectionAngle, scaleFactorStrain, drawingColor, scene2d);
              return;
            }
            DrawStressResultants(concreteModelComponent, concreteDeformation, inclinationAngle, scaleFactorStrain, drawingColor, scene2d, sectionAngle);
        }

        /// <summary>
        /// Labels concrete stresses taken from the results at each section point within the
        /// deformation range, then draws either the stress-strain cut or the resultants from
        /// results.
        /// </summary>
        private static void DrawStressCutLabels(IReinforcedSectModel reinfSectModel,
            IReinforcedSectModel linkedReinfSectModel,
            ModelPolygonComponent concreteCompModel,
            PlaneDeformation planeDeformation,
            IList<IResultComponentBase> results,
            PlaneDeformationType planeDeformationType,
            double inclinationAngle,
            double scaleFactorStrain,
            Color drawingColor,
            bool firstMessageDraw,
            SetupPresenter setup,
            double sectionAngle,
            Scene2D scene2d)
        {
            // The deformation is resolved from the results for the requested deformation type; if
            // none is found, nothing is drawn.
            var concreteDeformation = ResultsPresenter.ConcreteDeformationsPresenter.ResultDeformationFor(planeDeformationType, planeDeformation, concreteCompModel, results);
            if (concreteDeformation == null)
            {
                return;
            }

            #region Matrix transormation
            Matrix matrix1 = new Matrix();
            matrix1.RotateAt(-inclinationAngle * 180.0 / Math.PI, 0.0, 0.0);
            // draw stresses and their values
            UnitConverters.StressConverter stressConverter =
                EnumDescConverter.StressConverter;
            // The sign flips only the label alignment test; the drawn line length and the label
            // text use the stress as returned.
            double sign = setup.IsStressSignReversed ? -1 : 1;

            bool ytop = !setup.IsCoordinateReversed && FunctionMethods.CompareTwo(Math.Abs(inclinationAngle), Math.PI / 2, 1e-10);
            double textAngle = ytop ? 180 : 0;

            Matrix matrix2 = new Matrix();
            matrix2.RotateAt(sectionAngle * 180.0 / Math.PI, 0.0, 0.0);

            #endregion

            double deformationAtBottom = 0;
            double deformationAtTop = 0;
            ModelPolygonComponentMethods.ExtremeDeformationsInCoordinateRotated(
                concreteCompModel, concreteDeformation, out deformationAtBottom, out deformationAtTop, true);
            using (var curvesegments =
                ModelPolygonComponentMethods.GetAllCurveSegmentsPoints(concreteCompModel).GetEnumerator())
            {
                while (curvesegments.MoveNext())
                {
                    Point point = curvesegments.Current;

                    double lineDeformation =
                        ModelPolygonComponentMethods.PointDeformationAt(
                            concreteCompModel, concreteDeformation, new CI.Geometry2D.PointD(point));

                    if (FunctionMethods.CompareRange(deformationAtBottom, deformationAtTop, lineDeformation, setup.IsCompressionPositive))
                    {
                        var concStress = 0.0;
                        var concStressFromResult = 0.0;
                        // Of the two out values, the stress from results sets the line and label,
                        // while concStress is only compared with the maximum negative stress.
                        var resultCompFound =
                            ConcreteSections.ConcreteResultsPresenter.TryFindStressInResults(reinfSectModel, linkedReinfSectModel, results, concreteCompModel, planeDeformation, planeDeformationType,
                                point, out concStress, out concStressFromResult);
                        // Stresses within 0.001 of zero are skipped, so points without a
                        // meaningful result get no line or label.
                        if (!FunctionMethods.IsZero(concStressFromResult, 0.001))
                        {
                            Color concreteDrawingColor = drawingColor;
                            Scene2D.TextAlign concreteStressTextAlign;
                            // Only on the first message draw is the point carrying the component's
                            // maximum negative stress highlighted; both its line and its label
                            // then use the positive axis colour.
                            if (firstMessageDraw)
                            {
                                // The initial values of 1 are replaced by the out parameters of
                                // the call.
                                double maxNegStress = 1, maxPosStress = 1;
                                StressStrainPresenter.FindMaxMinConcreteStress(concreteCompModel,
                                    out maxNegStress, out maxPosStress);
                                if (FunctionMethods.IsEqual(concStress, maxNegStress, 1e-10))
                                {
                                    concreteDrawingColor = PickColor(setup, ConstDef.DefaultSet.PositiveAxisColor);
                                }
                            }
                            Point pointMtd2 = matrix2.Transform(point);
                            // Stresses are scaled with the same factor that the strain diagram
                            // uses.
                            var concStressRes = scaleFactorStrain * concStressFromResult;
                            Point pointMtrx = matrix1.Transform(pointMtd2);
                            Point endPoint = new Point(concStressRes, pointMtrx.Y);
                            scene2d.AddLine(new Point(0, pointMtrx.Y), endPoint,
                                MyUtils.CreatePen(concreteDrawingColor, 0), null);
                            concreteStressTextAlign = FunctionMethods.IsGreater(concStressFromResult * sign, 0, 1e-10) ? Scene2D.TextAlign.Since : Scene2D.TextAlign.Until;
                            if (ytop)
                            {
                                concreteStressTextAlign = FunctionMethods.IsGreater(concStressFromResult * sign, 0, 1e-10) ? Scene2D.TextAlign.Until : Scene2D.TextAlign.Since;
                            }

                            MyUtils.AddText(scene2d, (string)stressConverter.Convert(concStressFromResult, typeof(double), null, null),
                                SceneTextSettings.Default.Clone(), endPoint, textAngle, concreteStressTextAlign,
                                MyUtils.CreateFont(string.Empty, concreteDrawingColor, Scene2D.FontStyle.Normal), null);
                        }
                    }
                }
            }

            // The branch rule is the same as in the strain method: matching curvature direction
            // draws the cut and returns, otherwise the resultants from results are drawn.
            if (FunctionMethods.CompareTwo(MathMethods.DirectionAngle(concreteDeformation.Curvature), inclinationAngle, 0.001))
            {
                DrawStressStrainCut(reinfSectModel, linkedReinfSectModel, concreteCompModel,
                planeDeformation, results, planeDeformationType, inclinationAngle, setup, sectionAngle,
                scaleFactorStrain, scene2d, drawingColor, firstMessageDraw);
                return;
            }
            DrawStressResultantsFromResults(reinfSectModel, linkedReinfSectModel, concreteCompModel,
                planeDeformation, results, planeDeformationType, inclinationAngle, scaleFactorStrain,
                drawingColor, scene2d, sectionAngle);
        }

        /// <summary>
        /// Labels only the stress at the compression peak or at the ultimate compression strain;
        /// the NaN defaults make the method draw nothing unless both limit stresses are supplied.
        /// </summary>
        private static void DrawStressLimitLabels(IReinforcedSectModel reinfSectModel,
            IReinforcedSectModel linkedReinfSectModel,
            ModelPolygonComponent concreteCompModel,
            PlaneDeformation planeDeformation,
            IList<IResultComponentBase> results,
            PlaneDeformationType planeDeformationType,
            double inclinationAngle,
            double scaleFactorStrain,
            Color drawingColor,
            SetupPresenter setup,
            double sectionAngle,
            Scene2D scene2d,
            double stressAtCompressionPeak = double.NaN,
            double stressAtUltimateCompressionStrain = double.NaN)
        {
            if (double.IsNaN(stressAtCompressionPeak) || double.IsNaN(stressAtUltimateCompressionStrain))
            {
                return;
            }

            // A deformation for this type must exist in the results, even though the loop below
            // reads the stresses straight from the results.
            PlaneDeformation concreteDeformation = 
                ResultsPresenter.ConcreteDeformationsPresenter.ResultDeformationFor(planeDeformationType, planeDeformation, concreteCompModel, results);
            if (concreteDeformation == null)
            {
                return;
            }

            bool ytop = !setup.IsCoordinateReversed && FunctionMethods.CompareTwo(Math.Abs(inclinationAngle), Math.PI / 2, 1e-10);
            double textAngle = ytop ? 180 : 0;
            UnitConverters.StressConverter stressConverter =
                EnumDescConverter.StressConverter;
            Matrix matrix1 = new Matrix();
            matrix1.RotateAt(-inclinationAngle * 180.0 / Math.PI, 0.0, 0.0);
            Matrix matrix2 = new Matrix();
            matrix2.RotateAt(sectionAngle * 180.0 / Math.PI, 0.0, 0.0);
            double sign = setup.IsStressSignReversed ? -1 : 1;
            // Unlike the other two methods, points are not filtered by a deformation range here;
            // every point is checked against the two limit stresses.
            using (var curvesegments =
                ModelPolygonComponentMethods.GetAllCurveSegmentsPoints(concreteCompModel).GetEnumerator())
            {
                while (curvesegments.MoveNext())
                {
                    Point point = curvesegments.Current;

                    double lineDeformation =
                        ModelPolygonComponentMethods.PointDeformationAt(
                            concreteCompModel, concreteDeformation, new CI.Geometry2D.PointD(point));
                    var concreteStressFromResult = 0.0;
                    // Only the stress out value is used below to decide and label the match.
                    ConcreteSections.ConcreteResultsPresenter.TryFindStressInResults(reinfSectModel, linkedReinfSectModel, results, concreteCompModel, planeDeformation, planeDeformationType,
                        point, out lineDeformation, out concreteStressFromResult);

                    if (!FunctionMethods.IsZero(concreteStressFromResult, 0.001))
                    {
                        // A point matches when its stress equals either limit stress within 0.001.
                        if (FunctionMethods.CompareTwo(concreteStressFromResult, stressAtCompressionPeak, 0.001)
                            || FunctionMethods.CompareTwo(concreteStressFromResult, stressAtUltimateCompressionStrain, 0.001))
                        {
                            Point pointMtd2 = matrix2.Transform(point);
                            var concStressRes = scaleFactorStrain * concreteStressFromResult;
                            Scene2D.TextAlign concreteStressTextAlign;
                            Point pointMtrx = matrix1.Transform(pointMtd2);
                            Point endPoint = new Point(concStressRes, pointMtrx.Y);
                            concreteStressTextAlign = FunctionMethods.IsGreater(concreteStressFromResult * sign, 0, 1e-10) ? Scene2D.TextAlign.Since : Scene2D.TextAlign.Until;
                            if (ytop)
                            {
                                concreteStressTextAlign = FunctionMethods.IsGreater(concreteStressFromResult * sign, 0, 1e-10) ? Scene2D.TextAlign.Until : Scene2D.TextAlign.Since;
                            }

                            MyUtils.AddText(scene2d, (string)stressConverter.Convert(concreteStressFromResult, typeof(double), null, null),
                                SceneTextSettings.Default.Clone(), endPoint, textAngle, concreteStressTextAlign,
                                MyUtils.CreateFont(string.Empty, drawingColor, Scene2D.FontStyle.Normal), null);
                            // Returning after the first match draws at most one label per call, at
                            // the first matching point in enumeration order; no line is drawn,
                            // only the text at the scaled end point.
                            return;
                        }
                    }
                }
            }
        }
    }
}
