/*
 * Estimates a clearance distance for a 2D region with openings. Vertices of the openings and of
 * the outline are measured against nearby edges and vertices, and the shortest distance found is
 * quartered and capped. FindClearanceDistance drives the search through UpdateMinDistanceToEdges
 * and UpdateMinDistanceToVertices. Edge hits come from TryComputeRayHit and count only when
 * IsRayClear finds a probe past the edge outside the region. When paths are given,
 * CollectVisiblePoints rebuilds the outline with each path reduced to its two ends. SplitEachPath
 * and SplitByLength cut point paths into about twelve consecutive chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        #region ComputePoits

        /// <summary>
        /// Requires segmentIndex &gt;= 1. On an empty list it first adds the start of segment
        /// segmentIndex-1, which is the polyline start when that is segment 0. It then adds that
        /// segment's end unless it is already present, and always appends segment.EndPoint.
        /// </summary>
        private void AppendBoundaryPoints(List<IdaComPoint2D> points, ISegment2D segment, IPolyLine2D polyline, int segmentIndex)
        {
            if (points.Count == 0)
            {
                if (segmentIndex == 1)
                {
                    points.Add(polyline.StartPoint);
                }
                else
                {
                    points.Add(polyline.Segments[segmentIndex - 2].EndPoint);
                }
            }

            var previousEnd = polyline.Segments[segmentIndex - 1].EndPoint;
            if (!points.Contains(previousEnd))
            {
                points.Add(previousEnd);
            }

            points.Add(segment.EndPoint);
        }

        private List<List<IdaComPoint2D>> SplitEachPath(List<List<IdaComPoint2D>> paths)
        {
            var result = new List<List<IdaComPoint2D>>();
            foreach (var path in paths)
            {
                var parts = SplitByLength(path);
                result.AddRange(parts);
            }
            return result;
        }

        private List<List<IdaComPoint2D>> SplitByLength(List<IdaComPoint2D> path)
        {
            // Chunk size is Count divided by round(Count/12). For example, 30 points give 30/12 =
            // 2.5, which Convert.ToInt32 rounds half to even to 2, so step = 15 and the parts hold
            // 16 and 14 points. With 1 to 6 points the rounding gives 0, step becomes infinity,
            // and the whole path stays one part.
            var step = path.Count / 12.0;
            step = Convert.ToInt32(step);
            step = path.Count / step;
            var stepSize = step;
            var parts = new List<List<IdaComPoint2D>>();
            var current = new List<IdaComPoint2D>();
            for (int i = 0; i < path.Count; i++)
            {
                // The point at a boundary index closes the current part, and the next part starts
                // at the following point, so neighbouring parts share no point.
                if (i >= step)
                {
                    current.Add(path[i]);
                    parts.Add(current);
                    current = new List<IdaComPoint2D>();
                    step += stepSize;
                }
                else
                {
                    current.Add(path[i]);
                }
            }
            // The points collected after the last boundary become the final part.
            if (parts.Contains(current) == false)
            {
                parts.Add(current);
            }
            return parts;
        }

        /// <summary>
        /// First measures from every opening vertex to the outline and to every other opening,
        /// using perpendicular rays for edges and straight distance for vertices. Then it measures
        /// from each vertex of the contour to the contour's own edges. All these checks lower one
        /// running minimum.
        /// </summary>
        private double FindClearanceDistance(IRegion2D region, double maxDistance, List<List<IdaComPoint2D>> paths)
        {
            var minDistance = double.MaxValue;
            var insideTest = new PointInsideRegion2D(region);
            foreach (var opening in region.Openings)
            {
                for (var index = 0; index < opening.Segments.Count; index++)
                {
                    var vertex = opening.Segments[index].EndPoint;
                    minDistance = UpdateMinDistanceToEdges(region.Outline, vertex, minDistance, insideTest);
                    minDistance = UpdateMinDistanceToVertices(region.Outline, vertex.ToCI(), minDistance);
                    foreach (var otherOpening in region.Openings)
                    {
                        if (otherOpening != opening)
                        {
                            minDistance = UpdateMinDistanceToEdges(otherOpening, vertex, minDistance, insideTest);
                            minDistance = UpdateMinDistanceToVertices(otherOpening, vertex.ToCI(), minDistance);
                        }
                    }
                }
            }

            // With paths, the outline is rebuilt from CollectVisiblePoints with duplicates
            // removed. The inside test is replaced by one on that contour alone, so openings no
            // longer decide which edge hits are accepted.
            IPolyLine2D contour = null;
            if (paths.Count > 0)
            {
                contour = new PolyLine2D(new Polygon2D(CollectVisiblePoints(region.Outline, paths).Distinct().ToList()));
                insideTest = new PointInsideRegion2D(new Region2D(contour));
            }
            else
            {
                contour = region.Outline;
            }
            for (var index = 0; index < contour.Segments.Count; index++)
            {
                var vertex = contour.Segments[index].EndPoint;
                minDistance = UpdateMinDistanceToEdges(contour, vertex, minDistance, insideTest);
            }
            // For example, with maxDistance 0.1 a minimum of 0.3 returns 0.075, while a minimum of
            // 0.6 (0.4 < 0.6) returns 0.1. A region where no distance was found keeps
            // double.MaxValue and also returns maxDistance.
            if (maxDistance * 4 < minDistance)
            {
                return maxDistance;
            }
            return minDistance / 4;
        }

        /// <summary>
        /// Walks the outline from its start point. When a path begins at the current vertex, only
        /// the path's first and last points are emitted. The walk then jumps to the segment ending
        /// at the path's last point, so the outline vertices the path covers are left out.
        /// </summary>
        private List<Point> CollectVisiblePoints(IPolyLine2D polyline, List<List<IdaComPoint2D>> paths)
        {
            List<Point> result = new List<Point>();
            var point = polyline.StartPoint;
            List<IdaComPoint2D> pointList = null;
            for (var index = 0; index < polyline.Segments.Count; index++)
            {
                pointList = paths.Find(list => list.FirstOrDefault().Equals(point));
                if (pointList != null)
                {
                    result.Add(pointList.FirstOrDefault().ToCI());
                    result.Add(pointList.LastOrDefault().ToCI());
                    // The loop's ++ then continues with the segment after the one ending at the
                    // path's end.
                    index = polyline.Segments.IndexOf(polyline.Segments.FirstOrDefault(segment => segment.EndPoint.Equals(pointList.LastOrDefault())));
                    point = pointList.LastOrDefault();
                }
                else
                {
                    result.Add(point.ToCI());
                    point = polyline.Segments[index].EndPoint;
                }
            }
            return result;
        }

        /// <summary>
        /// Edge i runs from the end of segment i-1 (or StartPoint for i = 0) to the end of segment
        /// i. Edges that have the point as an endpoint are skipped, because the point's
        /// perpendicular distance to them is zero.
        /// </summary>
        private double UpdateMinDistanceToEdges(IPolyLine2D polyline, IdaComPoint2D point, double minDistance, PointInsideRegion2D insideTest)
        {
            var result = minDistance;
            for (int index = 0; index < polyline.Segments.Count; ++index)
            {
                IdaComPoint2D start;
                IdaComPoint2D end;
                if (index == 0)
                {
                    start = polyline.StartPoint;
                    end = polyline.Segments[index].EndPoint;
                }
                else
                {
                    start = polyline.Segments[index - 1].EndPoint;
                    end = polyline.Segments[index].EndPoint;
                }
                if (point.Equals(start) == false && point.Equals(end) == false)
                {
                    double distance;
                    if (TryComputeRayHit(start.ToCI(), end.ToCI(), point.ToCI(), insideTest, out distance))
                    {
                        result = Math.Min(distance, result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only segment end points are measured, so the start point counts only when it also ends a
        /// segment.
        /// </summary>
        private double UpdateMinDistanceToVertices(IPolyLine2D polyline, Point point, double minDistance)
        {
            var result = minDistance;
            for (int index = 0; index < polyline.Segments.Count; ++index)
            {
                result = Math.Min(result, (point - polyline.Segments[index].EndPoint.ToCI()).Length);
            }
            return result;
        }

        /// <summary>
        /// The normal is the edge direction turned a quarter left and made unit length, and the
        /// foot is the point moved by distance along it. A hit counts only when that foot lies on
        /// the segment within 1e-5 and IsRayClear accepts it. Otherwise the opposite side is tried,
        /// since the point may lie on either side of the edge. distance keeps its value even when
        /// false is returned.
        /// </summary>
        private bool TryComputeRayHit(Point start, Point end, Point point, PointInsideRegion2D insideTest, out double distance)
        {
            var direction = new Vector(end.X - start.X, end.Y - start.Y);
            var normal = new Vector(-direction.Y, direction.X);
            normal.Normalize();
            distance = GeometryHelper2D.GetDistanceOfLineFromPoint(start, direction, point);
            var offset = distance * normal;
            var foot = offset + point;
            if (GeometryHelper2D.IsPointOnLineSegment(start, end, foot, 1e-5))
            {
                if (IsRayClear(offset, foot, insideTest))
                {
                    return true;
                }
            }
            // Vector is a struct, so Normalize inside IsRayClear left offset unchanged, and
            // negating here mirrors the full offset.
            offset.Negate();
            foot = offset + point;
            return GeometryHelper2D.IsPointOnLineSegment(start, end, foot, 1e-5) && IsRayClear(offset, foot, insideTest);
        }

        /// <summary>
        /// Steps 0.001 past the foot along the ray to a probe. It then tests a point 0.001 sideways
        /// from the probe and a point 0.002 beyond the foot. The hit counts when either lies
        /// outside the tested region, that is, when the ray leaves the region across that edge.
        /// </summary>
        private bool IsRayClear(Vector direction, Point hitPoint, PointInsideRegion2D insideTest)
        {
            direction.Normalize();
            direction = direction / 1000d;
            var probe = direction + hitPoint;
            var side = new Vector(-direction.Y, direction.X);
            side.Normalize();
            side = side / 1000d;
            var sidePoint = side + probe;
            side.Negate();
            var aheadPoint = direction + probe;
            if (!insideTest.IsPointInside(ref sidePoint, 1e-12) || !insideTest.IsPointInside(ref aheadPoint, 1e-12))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
