/*
 * Draws the concrete stress diagram of a reinforced section as filled 3D-projected polygons
 * standing on the section's horizontal edges, plus stress labels and outline point sets. It
 * reduces the plane deformation to a strain state, then walks consecutive polygon vertex pairs and
 * samples `PlaneResultUtility.GetDiagramOnBoundary` along each qualifying edge to get diagram
 * heights. Every point is rotated by the section rotation and then passed through
 * `ProjectIsometric`. Points that fall on zero stress or on the `polyW` boundary are collected
 * across all edges and drawn at the end by `DrawSortedPoints`.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionModel.Design.Services;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.Geometry2D;
using CI.Math;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        /// <summary>
        /// With `isTailoredDisplay` set, each edge can be split into a main zone drawn with the
        /// `textColor` pen and a blue zone drawn with the blue pen and font.
        /// </summary>
        private static void DrawSectionStressZones(IReinforcedSectModel concreteModel,
            IReinforcedSectModel model,
            ISectCompModel polygon,
            IList<IResultComponentBase> results,
            PlaneDeformation planeDeformation,
            PlaneDeformationType converTo,
            double scale,
            Color textColor,
            double transparency,
            SetupPresenter setupPresenter,
            double rotation,
            Scene2D scene,
            bool isTailoredDisplay)
        {
            var strainCenter = PlaneDeformation.GetAsStrain(converTo, planeDeformation, polygon, results);

            // A null strain state means there is nothing to draw, so the scene is left untouched.
            if (strainCenter == null) return;

            var rotmatrix = new Matrix();
            // `Matrix.Rotate` expects degrees and `rotation` is in radians, so for example π/2
            // becomes 90°.
            rotmatrix.Rotate(rotation * 180 / System.Math.PI);

            var pen1 = new Scene2D.Pen(textColor, 0);

            var font1 = new Scene2D.FontPattern(string.Empty, textColor, Scene2D.FontStyle.Regular, null);
            var brush1 = new Scene2D.Brush(-20, transparency, Colors.Lime, pen1);

            var pen2 = new Scene2D.Pen(Colors.Blue, 0);

            var font2 = new Scene2D.FontPattern(string.Empty, Colors.Blue, Scene2D.FontStyle.Regular, null);
            var brush2 = new Scene2D.Brush(-20, transparency, Colors.Lime, pen2);

            // The centroid and graphics width are computed once for the strain state and reused on
            // every edge: `x`/`y` for the label test and `polyW` as the threshold for the blue
            // zone.
            double x;
            double y; 
            polygon.GetCentroid(strainCenter, out x, out y, true);
            double polyW;
            double polyH;
            polygon.GetGraphicsDimensions(out polyW, out polyH);

            // These lists collect points across all edges: P1 holds baseline points where
            // main-zone stress is zero, and P2/P3 hold the baseline and top points where the blue
            // zone meets `polyW`.
            var P1 = new List<Point>();
            var P2 = new List<Point>();
            var P3 = new List<Point>();

            // Target spacing between diagram samples along an edge.
            const double diaDistance = 0.025;
            // The sign flip makes compressive (negative) stress plot upward and tensile stress
            // downward after projection.
            const double len = -1;
            var phi = PresenterSettings.Instance.TextHeight;
            int i = 1;
            // Visits the vertex pairs (0,1), (1,2), … (n-2,n-1), so the pair (last, first) is not
            // visited in this loop.
            while (i < (polygon as ModelPolygonComponent).Points.Count)
            {
                Point p1 = (polygon as ModelPolygonComponent).Points[i - 1];
                Point p2 = (polygon as ModelPolygonComponent).Points[i];

                // Only edges that `IsHorizontalLine` accepts get a diagram; all other edges are
                // skipped.
                if (IsHorizontalLine(polygon, p1, p2))
                {
                    var ss1 = polygon.GetStrainAt(strainCenter, p1.ToPoint2D());
                    var ss2 = polygon.GetStrainAt(strainCenter, p2.ToPoint2D());

                    double results2;
                    double results3;

                    // The stress label is placed at p1 only when `MathUtility.IntervalContain`
                    // accepts the centroid, the strain at p1 and the EC2 setting.
                    if (MathUtility.IntervalContain(x, y, ss1, setupPresenter.GraphicsEC2))
                    {
                        double resultsStress = 0;
                        var isOnBoundary = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, p1, out results3, out resultsStress);

                        if (!MathUtility.IsZero(resultsStress, 1e-9))
                        {
                            var p = rotmatrix.Transform(p1);
                            // The label is pushed half a text height beyond the diagram top, away
                            // from the baseline. Negative stress gets a centre-aligned label and
                            // any other stress a left-aligned one.
                            var strTextPosition = (MathUtility.IsLess(resultsStress, 0, 1e-10)) ?
                                ProjectIsometric(len * scale * resultsStress + (phi / 2), p.X, p.Y) :
                                ProjectIsometric(len * scale * resultsStress - (phi / 2), p.X, p.Y);
                            Scene2D.TextAlign talign = MathUtility.IsLess(resultsStress, 0, 1e-10) ? Scene2D.TextAlign.Center : Scene2D.TextAlign.Left;

                            // The blue font is chosen under the same `ss1`/`polyW` test that the
                            // tailored split uses below.
                            var d = scene.Create2DTextAndTransformDrawing((string)ResultValueConverter.Instance.Convert(resultsStress, typeof(double), null, null), phi, strTextPosition, -20, talign, MathUtility.IsZero(ss1, polyW, 1e-10) ? font2 : font1, null);
                        }
                    }

                    // Stresses at both edge ends decide whether the edge has any diagram at all.
                    // An edge with zero stress at both ends draws nothing.
                    results2 = 0;
                    bool isDiagram = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, p1, out results3, out results2);

                    var results4 = 0.0;
                    isDiagram = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, p2, out results3, out results4);

                    if (!MathUtility.IsZero(MathUtility.Abs(results2), 1e-10) || !MathUtility.IsZero(MathUtility.Abs(results4), 1e-10))
                    {
                        // When an end has positive strain but zero stress, the edge is cut at the
                        // linear zero crossing of strain. Example: ss1=2, ss2=-1, p1=(0,0),
                        // p2=(3,0) gives the fraction 2/3 and the point (2,0), which replaces p1.
                        if ((MathUtility.IsGreater(ss1, 0, 1e-10) && MathUtility.IsZero(results2, 1e-9)) || (MathUtility.IsGreater(ss2, 0, 1e-10) && MathUtility.IsZero(results4, 1e-9)))
                        {
                            var wxx = ((p2.X - p1.X) / (MathUtility.Abs(ss1) + MathUtility.Abs(ss2))) * MathUtility.Abs(ss1) + p1.X;
                            var wyy = ((p2.Y - p1.Y) / (MathUtility.Abs(ss1) + MathUtility.Abs(ss2))) * MathUtility.Abs(ss1) + p1.Y;

                            if (MathUtility.IsGreater(ss1, 0, 1e-10))
                            {
                                p1 = new Point(wxx, wyy);
                            }
                            else
                            {
                                p2 = new Point(wxx, wyy);
                            }
                        }

                        // p3/p4 bound the blue zone. They stay at the default point unless the
                        // tailored split sets them, so their zero distance skips the blue polygon.
                        var p3 = default(Point);
                        var p4 = p3;
                        if (isTailoredDisplay)
                        {
                            if (MathUtility.IsZero(ss1, polyW, 1e-10) || MathUtility.IsZero(ss2, polyW, 1e-10))
                            {
                                // If both ends pass the `polyW` test, the whole edge moves to the
                                // blue zone. p1 and p2 are collapsed to the same point so that the
                                // main polygon is skipped.
                                if (MathUtility.IsZero(ss1, polyW, 1e-10) && MathUtility.IsZero(ss2, polyW, 1e-10))
                                {
                                    p3 = p1;
                                    p4 = p2;
                                    p1 = p2 = default(Point);
                                }
                                else if (!MathUtility.IsZero(MathUtility.Abs(ss1) + MathUtility.Abs(ss2), 1e-9))
                                {
                                    // This point lies where the strain, interpolated linearly,
                                    // reaches `polyW`, weighted by each end's distance from
                                    // `polyW`.
                                    var xx = ((p2.X - p1.X) / (MathUtility.Abs(ss1 - polyW) + MathUtility.Abs(ss2 - polyW))) * MathUtility.Abs(ss1 - polyW) + p1.X;
                                    var yy = ((p2.Y - p1.Y) / (MathUtility.Abs(ss1 - polyW) + MathUtility.Abs(ss2 - polyW))) * MathUtility.Abs(ss1 - polyW) + p1.Y;

                                    // The end that equals `polyW` keeps the blue zone up to the
                                    // split point, and the main zone takes the rest of the edge.
                                    if (MathUtility.AreEqual(ss1, polyW, 1e-10))
                                    {
                                        p3 = p1;
                                        p4 = new Point(xx, yy);
                                        p1 = new Point(xx, yy);
                                    }
                                    else
                                    {
                                        p3 = new Point(xx, yy);
                                        p4 = p2;
                                        p2 = new Point(xx, yy);
                                    }
                                }
                            }
                        }

                        // Main-zone polygon: baseline at p1, sampled stress tops, baseline at p2,
                        // closed into one filled shape.
                        if (!MathUtility.IsZero(PlaneResultUtility.GetDistance(p1, p2), 1e-10))
                        {
                            // At least 3 intervals, otherwise one per 0.025 of length plus one.
                            // For example, length 0.1 gives 5 intervals and length 0.03 gives 3.
                            // The loop samples ba+1 points, ends included.
                            var ba = MathUtility.Max(3, (int)(PlaneResultUtility.GetDistance(p1, p2) / diaDistance) + 1);

                            var points = new List<Point>();

                            var p = rotmatrix.Transform(p1);

                            points.Add(ProjectIsometric(0, p.X, p.Y));

                            for (var y2 = 0; y2 <= ba; y2++)
                            {
                                var v = new Point(p1.X + (p2.X - p1.X) / ba * y2, p1.Y + (p2.Y - p1.Y) / ba * y2);
                                double res2 = 0, res3 = 0;
                                isDiagram = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, v, out res2, out res3);

                                p = rotmatrix.Transform(v);

                                // Stress below 0.001 in magnitude adds no top point. Its baseline
                                // point goes to P1 instead, for the final outline.
                                if (!MathUtility.IsZero(res3, 0.001))
                                    points.Add(ProjectIsometric(len * scale * res3, p.X, p.Y));
                                else
                                    P1.Add(ProjectIsometric(0, p.X, p.Y));
                            }

                            // The closing baseline point brings the outline back down to the edge
                            // before the polygon is built.
                            p = rotmatrix.Transform(p2);
                            points.Add(ProjectIsometric(0, p.X, p.Y));

                            var item = scene.Create2DPolygonDrawing(GeomUtility.CreatePolygon(points, true, null), pen1, brush1, null);
                        }

                        if (!MathUtility.IsZero(PlaneResultUtility.GetDistance(p3, p4), 1e-10))
                        {
                            // Unlike the main zone, the blue zone has no minimum of 3 intervals,
                            // so a length under 0.025 gives a single interval.
                            var ba = (int)(PlaneResultUtility.GetDistance(p3, p4) / diaDistance) + 1;

                            var points = new List<Point>();

                            var p = rotmatrix.Transform(p3);

                            double res2 = 0, res3 = 0;
                            var isDiagram2 = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, p3, out res2, out res3);

                            // The leading baseline point is added only when the stress at p3 is
                            // non-zero, so a blue zone starting at zero stress begins directly on
                            // its first sample.
                            if (!MathUtility.IsZero(res3, 0.001))
                                points.Add(ProjectIsometric(0, p.X, p.Y));

                            for (var y2 = 0; y2 <= ba; y2++)
                            {
                                var v = new Point(p3.X + (p4.X - p3.X) / ba * y2, p3.Y + (p4.Y - p3.Y) / ba * y2);

                                double res4 = 0, res5 = 0;

                                isDiagram2 = PlaneResultUtility.GetDiagramOnBoundary(concreteModel, model, results, polygon, planeDeformation, converTo, v, out res4, out res5);

                                p = rotmatrix.Transform(v);

                                points.Add(ProjectIsometric(len * scale * res5, p.X, p.Y));

                                // Samples whose first output from `GetDiagramOnBoundary` equals
                                // `polyW` record both the baseline and the diagram top, for the
                                // blue outlines drawn after the loop.
                                if (MathUtility.AreEqual(res4, polyW, 1e-10))
                                {
                                    P2.Add(ProjectIsometric(0, p.X, p.Y));
                                    P3.Add(ProjectIsometric(len * scale * res5, p.X, p.Y));
                                }
                            }

                            p = rotmatrix.Transform(p4);
                            points.Add(ProjectIsometric(0, p.X, p.Y));

                            var item = scene.Create2DPolygonDrawing(GeomUtility.CreatePolygon(points, true, null), pen2, brush2, null);
                        }
                    }
                }

                ++i;
            }

            // The outline points are drawn after all edges are processed, so each set is drawn
            // from all edges together: P1 with the main pen, P2 and P3 with the blue pen.
            DrawSortedPoints(P1, pen1, scene);
            DrawSortedPoints(P2, pen2, scene);
            DrawSortedPoints(P3, pen2, scene);
        }
    }
}
