/*
 * Draws graph segments with one of two brushes depending on which side of the zero line they fall
 * on. Both render methods first get the two brushes from ComputeBrushes. RenderSegments passes a
 * whole waypoint list to DrawSegmentedArea, and RenderSplitSegment draws one segment through
 * DrawColumnSegment, cutting it where it crosses Y = 0. HasPointNearZero scans the waypoints of
 * every function plot in a graph.
 */
using System.Windows;
using CI.SceneDrw2D;
using CI.Geometry2D;
using CI.BasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Instances;

namespace GALVENO.Graph2D
{
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        private void RenderSegments(IList<Point> waypts,
                                    bool closed,
                                    Scene2D scene,
                                    SingleDataGraph2D10000 graph,
                                    Scene2D.Brush defaultBrush)
        {
            Scene2D.Brush intersectBounds = null;
            Scene2D.Brush noIntersectBounds = null;
            // Both brushes start null and are filled in by ComputeBrushes before they are used.
            ComputeBrushes(graph, defaultBrush, ref intersectBounds, ref noIntersectBounds);

            // The closed flag only decides which brush DrawSegmentedArea receives in which
            // argument position; the two calls are otherwise identical.
            if (closed)
            {
                DrawSegmentedArea(waypts,
                                  scene,
                                  graph,
                                  intersectBounds,
                                  noIntersectBounds);
                return;
            }

            DrawSegmentedArea(waypts,
                              scene,
                              graph,
                              noIntersectBounds,
                              intersectBounds);
        }

        private void RenderSplitSegment(Point pt1,
                                        Point pt2,
                                        Scene2D scene,
                                        SingleDataGraph2D10000 graph,
                                        Scene2D.Brush defaultBrush)
        {
            Scene2D.Brush intersectBounds = null;
            Scene2D.Brush noIntersectBounds = null;
            ComputeBrushes(graph, defaultBrush, ref intersectBounds, ref noIntersectBounds);

            // A segment lying on Y = 0 at both ends is caught here and gets intersectBounds; a
            // segment with one end at zero never reaches the crossing branches, so the divisors
            // below are never zero.
            if (pt1.Y <= 0 && pt2.Y <= 0)
            {
                DrawColumnSegment(pt1, pt2, scene, intersectBounds);
                return;
            }
            if (pt1.Y >= 0 && pt2.Y >= 0)
            {
                DrawColumnSegment(pt1, pt2, scene, noIntersectBounds);
                return;
            }

            if (pt1.Y < 0 && pt2.Y > 0)
            {
                double dxp = pt2.X - pt1.X;
                Point ptm = new Point(0, 0);
                // ptm.Y stays 0, so ptm is the crossing point. For example, (0,-1) to (4,3): dxp =
                // 4 and X = 0 + 4 - 3*4/4 = 1.
                ptm.X = pt1.X + dxp - (pt2.Y * dxp) / (pt2.Y - pt1.Y);
                DrawColumnSegment(pt1, ptm, scene, intersectBounds);
                DrawColumnSegment(ptm, pt2, scene, noIntersectBounds);
            }
            if (pt1.Y > 0 && pt2.Y < 0)
            {
                double dxp = pt2.X - pt1.X;
                Point ptm = new Point(0, 0);
                // For example, (0,2) to (3,-1): dxp = 3 and X = 0 + 2*3/3 = 2.
                ptm.X = pt1.X + (pt1.Y * dxp) / (pt1.Y - pt2.Y);
                DrawColumnSegment(pt1, ptm, scene, noIntersectBounds);
                DrawColumnSegment(ptm, pt2, scene, intersectBounds);
            }
        }

        private bool HasPointNearZero(SingleDataGraph2D10000 graph)
        {
            bool closed = false;

            foreach (KeyValuePair<int, FunctionGraph2D> funcGraph in graph.MultipleFunctionPlots())
            {
                for (int i = 0; i < funcGraph.Value.WayPoints().Count(); i++)
                {
                    // Returns true at the first waypoint whose value, evaluated over the axis
                    // range, DoublesEqual does not treat as 0 within 1e-10. If every value counts
                    // as 0, or there are no waypoints, the result is false.
                    if (!DoublesEqual(funcGraph.Value.WayPoints().ElementAt(i).Evaluate(graph.Axis.Minimum, graph.Axis.Maximum).Value, 0d, 1e-10))
                    {
                        return true;
                    }
                }
            }

            return closed;
        }
    }
}
