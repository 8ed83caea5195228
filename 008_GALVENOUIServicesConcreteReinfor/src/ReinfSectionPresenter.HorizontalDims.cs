/*
 * Builds the point arrays for the horizontal dimension lines and the stationing marks of a
 * reinforced section drawing, using the bar points held by each ReinfBarsProperty. CreateHorizDim
 * first feeds polygon vertices into each bar property through FindInsertPosition, which fills that
 * property's OrderPoints, and then reads those points back. CreateHorizDimPositions and
 * CreateHorizStationing only read OrderPoints, so they show whatever an earlier call has stored
 * there. All results are moved onto one fixed level, dimZ or posY, and null means there is nothing
 * to draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.AxisGeometries2D;
using CI.Geometry2D;
using CI.Math;
using GALVENO.PolyRounding;
using GALVENO.Rebar;
using GALVENO.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter
    {
        /// <summary>
        /// Returns one row per bar property that ends up with at least two order points, sorted by
        /// ascending X, or null when the list is null or empty or no property qualifies.
        /// </summary>
        private static Point[][] CreateHorizDim(IEnumerable<ReinfBarsProperty> orderList, IList<IPolygon2D> polygons, double dimZ)
        {
            if (orderList != null && orderList.Any())
            {
                foreach (var reinBars in orderList)
                {
                    foreach (var pol in polygons)
                    {
                        // Each polygon must really be a List<Point>, because the cast result is
                        // passed straight to the List constructor.
                        var bounds = new List<Point>(pol as List<Point>);
                        // The dot product with (1, 0) is just the X value, so vertices go to
                        // FindInsertPosition from right to left, and only those that IsHaveBars
                        // accepts.
                        foreach (var point in bounds.OrderByDescending(p => Vector.Multiply(new Vector(p.X, p.Y), new Vector(1.0, 0)))
                            .Where(point => reinBars.IsHaveBars(point)))
                        {
                            reinBars.FindInsertPosition(point);
                        }
                    }
                }

                // This query is lazy and runs again at Any, Count and the foreach. A property with
                // a single point is skipped because a dimension needs two ends.
                var withBarsList = orderList.Where(d => d.OrderPoints.Count > 1);
                if (!withBarsList.Any()) return null;
                var result = new Point[withBarsList.Count()][];
                int i = 0;
                foreach (var item in withBarsList)
                {
                    result[i] = new Point[item.OrderPoints.Count];
                    int j = 0;
                    foreach (var point in item.OrderPoints.OrderBy(p=> p.X))
                    {
                        result[i][j++] = new Point(point.X, dimZ);
                    }

                    i++;
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Puts every distinct bar X, the overall polygon X bounds and X = 0 into one row at level
        /// dimZ, sorted by descending X.
        /// </summary>
        private static Point[][] CreateHorizDimPositions(IEnumerable<ReinfBarsProperty> orderList, IList<IPolygon2D> polygons, double dimZ)
        {
            if (orderList != null && orderList.Any())
            {
                var points = new List<Point>();
                foreach (var reinBars in orderList)
                {
                    foreach (var point in reinBars.OrderPoints)
                    {
                        var newPoint = new Point(point.X, dimZ);
                        // ConditionEquals drops a bar point that another property has already
                        // added at the same place.
                        if (!points.Any(p => p.ConditionEquals(newPoint)))
                        {
                            points.Add(newPoint);
                        }
                    }
                }
                if(polygons != null && polygons.Count > 0)
                {
                    // NaN marks that no polygon has been read yet, so the first polygon sets both
                    // bounds directly.
                    var minX = double.NaN;
                    var maxX = double.NaN;
                    foreach (var polygon in polygons)
                    {
                        minX = double.IsNaN(minX) ? ((polygon as List<Point>).Min(p => p.X)) : System.Math.Min(minX, (polygon as List<Point>).Min(p => p.X));
                        maxX = double.IsNaN(maxX) ? ((polygon as List<Point>).Max(p => p.X)) : System.Math.Max(maxX, (polygon as List<Point>).Max(p => p.X));
                    }
                    // The bounds are checked against dimZ, where the bar points are stored too. A
                    // bar sitting at the same X suppresses the bound.
                    if (!points.Any(p => p.ConditionEquals(new Point(minX, dimZ)))) points.Add(new Point(minX, dimZ));
                    if (!points.Any(p => p.ConditionEquals(new Point(maxX, dimZ)))) points.Add(new Point(maxX, dimZ));
                }

                // The origin is always present. For bars at X 0.2 and 0.5 in a section from -0.3
                // to 0.3, the row is 0.5, 0.3, 0.2, 0, -0.3.
                if (!points.Any(p => p.X.IsAlmostEqualTo(0.0, 1E-06))) points.Add(new Point(0.0, dimZ));
                var resultPoints = points.OrderByDescending(d => d.X);
                var result = new Point[1][];
                result[0] = new Point[resultPoints.Count()];
                int i = 0;
                foreach (var point in resultPoints)
                {
                    result[0][i++] = new Point(point.X, dimZ);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns the distinct bar X positions at level posY, with points that lie closer than the
        /// tolerance to the last kept point thinned out, or null when nothing useful is left.
        /// </summary>
        private static Point[] CreateHorizStationing(IEnumerable<ReinfBarsProperty> orderList, double posY, double width)
        {
            if (orderList != null && orderList.Any())
            {
                var points = new List<Point>();
                foreach (var reinfBars in orderList)
                {
                    GetBarsPoints(reinfBars.OrderPoints, points, posY);
                }

                if (points.Count >= 0)
                {
                    // The tolerance is one hundredth of the width, with a floor of 0.01. A width
                    // of 3 gives 0.03, and a width of 0.5 gives 0.01.
                    var precision = System.Math.Max(0.01, width/100);
                    var result = new List<Point>();
                    // With no points, FirstOrDefault yields the default Point at (0, 0), and the
                    // single-point check further down then returns null.
                    var first = points.OrderBy(p => p.X).FirstOrDefault();
                    result.Add(first);
                    var find = points.Remove(first);
                    // last holds the second-smallest X and first4 the largest X, because the
                    // smallest point has already been removed.
                    var first3 = points.OrderBy(p => p.X).FirstOrDefault();
                    var last = first3.X;
                    var last3 = points.OrderBy(p => p.X).LastOrDefault();
                    var first4 = last3.X;
                    // Each pass takes the leftmost remaining point. With tolerance 0.03 and X 0,
                    // 0.02, 0.04, 0.3, this keeps 0, 0.02 (second smallest) and 0.3, and drops
                    // 0.04, which is only 0.02 from the last kept point.
                    while (points.Count > 0)
                    {
                        var item = points.OrderBy(p => p.X).FirstOrDefault();
                        // A point is kept when its distance from the last kept point is at least
                        // that tolerance, or when it has the second-smallest or the largest X. The
                        // end marks always survive.
                        if (first.DistanceTo(item) > precision || (first.DistanceTo(item) - precision).IsAlmostEqualTo(0.0)
                            || last.IsAlmostEqualTo(item.X, 1E-10)
                            || first4.IsAlmostEqualTo(item.X, 1E-10))
                        {
                            first = item;
                            result.Add(item);
                        }
                        points.Remove(item);
                    }

                    if (result.Count > 0)
                    {
                        if (result.Count == 1)
                        {
                            var last2 = result[0];
                            // A lone mark at the origin carries no information, so it is treated
                            // as no stationing at all.
                            if (last2.X.IsAlmostEqualTo(0.0, 1E-09)) return null;
                        }

                        var spointArray = new Point[result.Count];
                        result.CopyTo(spointArray);
                        return spointArray;
                    }
                }
            }

            return null;


            static void GetBarsPoints(List<Point> points, List<Point> result, double posY)
            {
                foreach (var point in points)
                {
                    var newPoint = new Point(point.X, posY);
                    // Points are moved to posY before matching, and new points are added at
                    // posY. Duplicates are therefore compared at the same level.
                    if (!result.Any(p => newPoint.ConditionEquals(p)))
                        result.Add(new Point(point.X, posY));
                }
            }
        }
    }
}
