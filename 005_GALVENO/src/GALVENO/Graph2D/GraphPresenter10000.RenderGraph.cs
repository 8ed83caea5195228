/*
 * Draws one data graph into a 2D scene. Each function's data points are scaled and shifted into
 * drawing coordinates and joined into outline polylines. For filled functions, the points are also
 * grouped into runs that stay on one side of the zero line; these go to RenderSegments, and
 * segments crossing zero go to RenderSplitSegment. Extremum labels are then built and drawn,
 * station label flags may be rewritten, and a horizontal baseline at Y = 0 is drawn across the
 * collected bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using System.Windows.Media;
using CI.SceneDrw2D;
using Scene2D = CI.SceneDrw2D.Scene2D;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.BasicTypes;
using CI.GiCL2D;
using App.Instances;

namespace GALVENO.Graph2D
{
    /// <summary>
    /// Graph displaying class.
    /// </summary>
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        #region Methods
        /// <summary>
        /// Displays single data graph.
        /// </summary>
        /// <param name="scene">Scene which graph is drawn.</param>
        /// <param name="sdg">Graph model.</param>
        private void RenderGraph(Scene2D scene, SingleDataGraph2D10000 sdg)
        {
            // An empty graph, or a first function with no points, draws nothing at all, not even
            // the baseline.
            if (sdg.Data.Count < 1)
                return;

            Rect bounds;
            // type holds the side of zero of the open fill run: true below, false above, null
            // until first decided. It is declared outside the function loop, so its value carries
            // over from one function to the next.
            bool? type = null;
            Point selp = new Point(), delp = new Point();

            KeyValuePair<int, FunctionGraph2D> first = sdg.Data.First();
            if (first.Value.DataPoints.Count() < 1)
                return;

            // bounds starts as function 0's bounds. It is unioned with every function's bounds
            // only inside the HasPointNearZero branch; otherwise the baseline spans the first
            // function alone.
            sdg.GetOrCreateFunction(0).GetBounds(out bounds);

            type = null;

            // Curves and extremum labels are drawn only when this holds; otherwise only the
            // baseline and scale marks appear.
            if (HasPointNearZero(sdg))
            {
                SortedList<Tdouble, IPointGraph2D> zeroes;
                bool selCalculated;

                foreach (KeyValuePair<int, FunctionGraph2D> pair in sdg.Data)
                {
                    // pts collects the current fill run for RenderSegments, and diffPts collects
                    // the outline polyline that is drawn with the function's pen.
                    IList<Point> pts = TypeFactory.CreatePointList();
                    IList<Point> diffPts = TypeFactory.CreatePointList();

                    Rect bounds1;
                    // Walks consecutive pairs (j, j + 1), so a function with a single point runs
                    // no iteration.
                    for (int j = 0; j < pair.Value.DataPoints.Count() - 1; j++)
                    {
                        Point point2 = pair.Value.DataPoints.At(j).Point;
                        // Example: with labelStep 10, LogarithmicBase 2 and Ln * TanFunc10 = 3,
                        // the data point (1.5, 5) becomes (15, (5 - 2) * 3) = (15, 9).
                        point2.X *= labelStep;
                        point2.Y = point2.Y - sdg.Config.LogarithmicBase;
                        point2.Y = point2.Y * (sdg.Config.Ln * sdg.Config.TanFunc10);

                        // Only the first point of a function enters both lists here; every later
                        // point enters as point1 of the previous pair.
                        if (j == 0)
                        {
                            pts.Add(point2);
                            AddPointIfValid(diffPts, point2);
                        }
                        Point point1 = pair.Value.DataPoints.At(j + 1).Point;
                        point1.X *= labelStep;
                        point1.Y = point1.Y - sdg.Config.LogarithmicBase;
                        point1.Y = point1.Y * (sdg.Config.Ln * sdg.Config.TanFunc10);
                        // A break ends both the fill run and the outline, and point1 starts the
                        // next ones. A run whose side was never decided is rendered as below zero.
                        if (pair.Value.DataPoints.At(j + 1).IsBreak)
                        {
                            if (type == null)
                            {
                                type = true;
                            }
                            RenderSegments(pts, (bool)type, scene, sdg, pair.Value.Brush);
                            pts.Clear();
                            pts.Add(point1);
                            scene.AddSceneItem(diffPts, pair.Value.Pen, null);
                            diffPts = TypeFactory.CreatePointList();
                            AddPointIfValid(diffPts, point1);
                        }
                        else
                        {
                            // When the starting point's side differs from the open run's side and
                            // the run has more than one point, that run is flushed first. A
                            // starting point exactly at zero leaves type unchanged.
                            if (point2.Y > 0d)
                            {
                                if (type == null)
                                {
                                    ;
                                }
                                else if ((bool)type)
                                {
                                    if (pts.Count() > 1)
                                    {
                                        RenderSegments(pts, (bool)type, scene, sdg, pair.Value.Brush);
                                        pts.Clear();
                                        pts.Add(point1);
                                    }
                                }
                                type = false;
                            }
                            else if (point2.Y < 0d)
                            {
                                if (type == null)
                                {
                                    ;
                                }
                                else if ((bool)type == false)
                                {
                                    if (pts.Count() > 1)
                                    {
                                        RenderSegments(pts, (bool)type, scene, sdg, pair.Value.Brush);
                                        pts.Clear();
                                        pts.Add(point1);
                                    }
                                }
                                type = true;
                            }

                            // Only filled functions extend pts; unfilled ones keep at most the
                            // restart point.
                            if (pair.Value.IsFilled)
                            {
                                // Also true when either end is exactly zero. Example: point2.Y =
                                // -1 and point1.Y = 2 match the first clause, so the run so far is
                                // rendered, the segment is split, and type becomes false.
                                if (point2.Y <= 0d && point1.Y >= 0d || point2.Y >= 0d && point1.Y <= 0d)
                                {
                                    if (pts.Count() > 1)
                                    {
                                        if (type == null)
                                        {
                                            type = true;
                                        }
                                        RenderSegments(pts, (bool) type, scene, sdg, pair.Value.Brush);
                                    }
                                    RenderSplitSegment(point2, point1, scene, sdg,
                                                           pair.Value.Brush);
                                    pts.Clear();
                                    pts.Add(point1);
                                    // A point1 exactly at zero sets type to true.
                                    if (point1.Y > 0d)
                                    {
                                        type = false;
                                    }
                                    else
                                    {
                                        type = true;
                                    }
                                }
                                else
                                {
                                    pts.Add(point1);
                                }
                            }

                            AddPointIfValid(diffPts, point1);
                        }

                    }
                    // After the last pair, the remaining outline and fill run are flushed.
                    scene.AddSceneItem(diffPts, pair.Value.Pen, null);
                    if (pts.Count() > 1)
                    {
                        if (type == null)
                        {
                            type = true;
                        }
                        RenderSegments(pts, (bool)type, scene, sdg, pair.Value.Brush);
                    }
                    // These are the function's own bounds, not the transformed Y values; only X is
                    // later scaled by labelStep.
                    pair.Value.GetBounds(out bounds1);
                    bounds.Union(bounds1);
                }

                zeroes = TypeFactory.CreateSortedList_2<Tdouble, IPointGraph2D>();
                SortedList<Tdouble, IPointGraph2D> nonZeroes = TypeFactory.CreateSortedList_2<Tdouble, IPointGraph2D>();
                // BuildExtremaLabels fills both lists, which are then drawn with the flag true for
                // zeroes and false for the rest.
                BuildExtremaLabels(scene, sdg, ref zeroes, ref nonZeroes);
                DrawExtremaLabels(scene, sdg, zeroes, true);
                DrawExtremaLabels(scene, sdg, nonZeroes, false);
                selCalculated = true;
                // selCalculated is false for NonHatch and ExtremeHatch, and true for every other
                // hatch type.
                if (graph.Config.DiffType == TypeHatch.NonHatch || graph.Config.DiffType == TypeHatch.ExtremeHatch)
                {
                    selCalculated = false;
                }

                if (graph.Config.DiffTypeForStationing == TypeStationing.ExtremeStationing)
                {
                    // Tuples are immutable, so each entry is replaced by a copy whose first item
                    // is selCalculated. Assigning to an existing key keeps the count and order, so
                    // the indexed loop stays valid.
                    for (int i = 0; i < labelEntries.Count; i++)
                    {
                        Tuple<bool, bool, IModelItem, LabelKind> currentStation = labelEntries.Values[i];
                        Tuple<bool, bool, IModelItem, LabelKind> newStation = Tuple.Create(selCalculated, currentStation.Item2, currentStation.Item3, currentStation.Item4);
                        labelEntries[labelEntries.Keys[i]] = newStation;
                    }
                }
            }

            // The baseline lies at Y = 0 from the left to the right bound, with X scaled by
            // labelStep like the data points.
            selp = new Point(bounds.Left, 0d);
            selp.X *= labelStep;
            delp = new Point(bounds.Right, 0d);
            delp.X *= labelStep;

            DrawLine(scene, selp, delp, OutlinePen);

            // Scale marks are drawn only in the logarithmic view.
            if (graph.Config.LogarithmicView)
            {
                DrawScaleMarks(scene, sdg);
            }
        }

        private void AddPointIfValid(IList<Point> diffPts, Point point1)
        {
            // Points rejected by IsOutOfRange are left out of the outline, so it joins their
            // neighbours directly. Fill runs still contain them.
            if (IsOutOfRange(point1))
                return;
            diffPts.Add(point1);
        }

        /// <summary>
        /// Builds a closed rectangle with corners (f.X, f.Y), (f.X, s.Y), (s.X, s.Y) and (s.X,
        /// f.Y), and adds it with the given brush.
        /// </summary>
        private void DrawClosedPath(Point fpoint, Point spoint, CI.SceneDrw2D.Scene2D scene, Scene2D.Brush pen)
        {
            Path2D newLine = TypeFactory.CreatePath2D();
            Path2D.Polyline polyline = newLine.AddPolyline(new Point(fpoint.X, fpoint.Y), null);
            polyline.AddSegment(new Point(fpoint.X, spoint.Y), null);
            polyline.AddSegment(new Point(spoint.X, spoint.Y), null);
            polyline.AddSegment(new Point(spoint.X, fpoint.Y), null);
            polyline.Close(null);
            ISceneItem itm = scene.AddSceneItem(newLine, pen, null);
        }
        #endregion
    }
}
