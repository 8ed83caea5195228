/*
 * Helpers that reshape 2D polygons and index nonlinear result elements by rebar group.
 * MergePolygonChain turns a run of clockwise polygons, each followed by its counter-clockwise
 * polygons, into single polygons by splicing each counter-clockwise one in at its closest vertex
 * pair. SplitPolygonAtIntersections takes the polygon returned by
 * FindPointsOfIntersectionWithStrangeEdge, cuts it along one intersection and recurses on both
 * halves. RemoveDuplicateVertices trims a polygon in place to the loop between the first repeated
 * vertex pair it finds. The two Map methods build dictionaries from rebar group id to (member key,
 * element id) pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Drawing;
using CI.Geometry2D.Experimental;
using CI.Geometry3D;
using SyneLin.DRDesign;
using CI.Geometry2D;
using System;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using AnalysisModel;
using SyneLin.DRDesignCalculator.Result.NonLinear;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck2DPresenter
    {

        /// <summary>
        /// A clockwise polygon closes the current output polygon and starts a new one; a
        /// counter-clockwise polygon is merged into the current one, so the sequence must begin
        /// with a clockwise polygon.
        /// </summary>
        private static IEnumerable<IPolygon2D> MergePolygonChain(IEnumerable<IPolygon2D> ps)
		{
            List<IPolygon2D> result = new List<IPolygon2D>();
            IPolygon2D poly = null;
            foreach (var p1 in ps)
            {
                if (p1.IsClockwise)
                {
                    if (poly != null)
                    {
                        result.Add(poly);
                    }
                    poly = p1;
                    continue;
                }

                // Brute-force search over all vertex pairs for the closest pair, which becomes the
                // bridge between the two rings.
                int index1 = -1;
                int index2 = -1;
                double minDist = double.MaxValue;
                for (int i = 0; i < poly.Count; i++)
                {
                    for (int j = 0; j < p1.Count; j++)
                    {
                        var v = poly[i] - p1[j];
                        var distance = v.Length;
                        if (distance < minDist)
                        {
                            index1 = i;
                            index2 = j;
                            minDist = distance;
                        }
                    }
                }

                // The result walks poly up to index1, crosses to p1[index2], goes once around p1
                // back to p1[index2], then returns to poly[index1]. For example, with a 4-vertex
                // poly, a 3-vertex p1, index1 = 2 and index2 = 1, the order is poly0 poly1 poly2
                // p1[1] p1[2] p1[0] p1[1] poly2 poly3, which is 4 + 3 + 2 vertices.
                var newpoly = new Polygon2D();
                for (int i = 0; i <= index1; i++)
                {
                    newpoly.Add(poly[i]);
                }
                for (int i = index2; i < p1.Count; i++)
                {
                    newpoly.Add(p1[i]);
                }
                for (int i = 0; i <= index2; i++)
                {
                    newpoly.Add(p1[i]);
                }
                for (int i = index1; i < poly.Count; i++)
                {
                    newpoly.Add(poly[i]);
                }
                poly = newpoly;
            }
            // Emits the last polygon, which no later clockwise polygon has flushed; an empty input
            // gives an empty list.
            if (poly != null)
            {
                result.Add(poly);
            }
            return result;
        }

        /// <summary>
        /// The recursion stops when no intersection is reported or no cutting edge is hit. In those
        /// cases strangePoly is returned when it is set, otherwise the input.
        /// </summary>
        private static IList<IPolygon2D> SplitPolygonAtIntersections(IPolygon2D poly)
        {
            List<IPolygon2D> result = new List<IPolygon2D>();

            var pointsOfIntersection = FindPointsOfIntersectionWithStrangeEdge(poly, out IPolygon2D strangePoly, true);
            if (pointsOfIntersection == null || pointsOfIntersection.Count == 0)
            {
                if (strangePoly != null)
                {
                    result.Add(strangePoly);
                }
                else
                {
                    result.Add(poly);
                }
                return result;
            }

            // Only the first intersection is handled per call; any others are found again by the
            // recursive calls on the two halves.
            var intersectionPoint = pointsOfIntersection.FirstOrDefault();
            if (intersectionPoint == null)
            {
                if (strangePoly != null)
                {
                    result.Add(strangePoly);
                }
                else
                {
                    result.Add(poly);
                }
                return result;
            }
            var point1 = new Point();
            var point2 = new Point();
            var minLength = double.MaxValue;
            var minLength2 = double.MaxValue;
            var index = -1;
            var index2 = -1;
            // From the intersection point, each of the two reversed, scaled directions (Item3 and
            // Item4) is tested against every edge, including the closing edge from the last vertex
            // to vertex 0. For each direction the nearest hit is kept.
            for (int i = 1; i <= strangePoly.Count; i++)
            {
                var p1 = strangePoly[i - 1];
                var p2 = strangePoly[i == strangePoly.Count ? 0 : i];
                var pd = p2 - p1;

                // Edges that start or end at vertex Item1 are skipped, so the cut cannot land on
                // the edges meeting at the intersection vertex itself.
                if (intersectionPoint.Item1 != (i - 1)
                    && intersectionPoint.Item1 != (i == strangePoly.Count ? 0 : i)
                    && Geometry2DUtil.IsPointOnLineInSpace(intersectionPoint.Item2, intersectionPoint.Item3 * -100, p1, pd, out var pointOnLine, 1e-3) == IntersectionInfo.Intersection)
                {
                    var v = pointOnLine - intersectionPoint.Item2;
                    var distance = v.Length;
                    if (distance < minLength)
                    {
                        point1 = pointOnLine;
                        index = i - 1;
                        minLength = distance;
                    }
                }
                if (intersectionPoint.Item1 != (i - 1)
                    && intersectionPoint.Item1 != (i == strangePoly.Count ? 0 : i)
                    && Geometry2DUtil.IsPointOnLineInSpace(intersectionPoint.Item2, intersectionPoint.Item4 * -100, p1, pd, out var pointOnLine2, 1e-3) == IntersectionInfo.Intersection)
                {
                    var v = pointOnLine2 - intersectionPoint.Item2;
                    var distance = v.Length;
                    if (distance < minLength2)
                    {
                        point2 = pointOnLine2;
                        index2 = i - 1;
                        minLength2 = distance;
                    }
                }
            }
            var i2 = index;
            var jax = intersectionPoint.Item1;
            var j = point1;
            // The closer of the two hits wins; on a tie the Item3 direction is used.
            if (minLength > minLength2)
            {
                i2 = index2;
                j = point2;
            }
            // A negative index means neither direction hit any edge, so the polygon is returned
            // uncut.
            if (i2 < 0)
            {
                if (strangePoly != null)
                {
                    result.Add(strangePoly);
                }
                else
                {
                    result.Add(poly);
                }
                return result;
            }
            Vector vector = strangePoly[i2 < strangePoly.Count - 1 ? i2 + 1 : 0] - strangePoly[i2];
            Vector rightAngleVectorNorm = j - strangePoly[i2];
            // The ratio locates the hit along edge i2: about 1 means it is the edge's end vertex,
            // about 0 its start vertex, and anything else an interior point. For example, a hit 4
            // units along a 10-unit edge gives 0.4, so the point is inserted as a new vertex.
            var derivation = rightAngleVectorNorm.Length / vector.Length;
            if (GeomUtil.IsAlmostEqualTo(derivation, 1, 1e-10))
            {
                i2 = i2 < strangePoly.Count - 1 ? i2 + 1 : 0;
            }
            else if (!GeomUtil.IsAlmostEqualTo(derivation, 0, 1e-10))
            {
                if (i2 == strangePoly.Count - 1)
                {
                    // For the closing edge, appending keeps the new point between the last vertex
                    // and vertex 0.
                    strangePoly.Add(j);
                }
                else
                {
                    strangePoly.Insert(i2 + 1, j);
                }
                // The insertion shifts later vertices by one, so jax is shifted if it lies after
                // the new vertex, and i2 moves onto the new vertex.
                if (jax > i2) jax++;
                i2++;
            }
            // The two cut vertices are ordered so that i2 <= jax before the split loop.
            if (i2 > jax)
            {
                jax = i2;
                i2 = intersectionPoint.Item1;
            }
            var newdPoly = new Polygon2D();
            var partDPolygonrPoly = new Polygon2D();
            // Both cut vertices go into both halves. newdPoly gets indices 0..i2 and jax..end, and
            // partDPolygonrPoly gets i2..jax. For example, with 8 vertices, i2 = 2 and jax = 5,
            // these are 0 1 2 5 6 7 and 2 3 4 5.
            for (int i3 = 0; i3 < strangePoly.Count; i3++)
            {
                if (i2 == i3)
                {
                    newdPoly.Add(strangePoly[i3]);
                    partDPolygonrPoly.Add(strangePoly[i3]);
                    continue;
                }
                else if (i2 > i3)
                {
                    newdPoly.Add(strangePoly[i3]);
                    continue;
                }
                else
                {
                    if (jax > i3)
                    {
                        partDPolygonrPoly.Add(strangePoly[i3]);
                        continue;
                    }
                    else if (jax == i3)
                    {
                        newdPoly.Add(strangePoly[i3]);
                        partDPolygonrPoly.Add(strangePoly[i3]);
                    }
                    else
                    {
                        newdPoly.Add(strangePoly[i3]);
                    }
                }
            }

            // Each half is split again until no usable intersection remains, and the flattened
            // results are returned.
            result.AddRange(SplitPolygonAtIntersections(newdPoly));
            result.AddRange(SplitPolygonAtIntersections(partDPolygonrPoly));
            return result;
        }

        /// <summary>
        /// For each vertex, the search runs from the end backward, so the farthest matching vertex
        /// (within 1e-6) is found first.
        /// </summary>
        private static void RemoveDuplicateVertices(IPolygon2D poly)
        {
            for (int i = 0; i < poly.Count; i++)
            {
                var currentPoint = poly[i];
                for (int p = poly.Count - 1; p > i; p--)
                {
                    var itemP = poly[p];
                    if (currentPoint.IsAlmostEqualTo(itemP, 1e-6))
                    {
                        // Vertices after the match are removed first, then those before i, so that
                        // the removal indices of the second loop are not shifted by the first. For
                        // example, A B C D B E with i = 1 and p = 4 becomes B C D B.
                        for (int p2 = poly.Count - 1; p2 > p; p2--)
                        {
                            poly.RemoveAt(p2);
                        }
                        for (int p2 = i - 1; p2 >= 0; p2--)
                        {
                            poly.RemoveAt(p2);
                        }
                        // After the trim the list is shorter, and the outer loop's increment
                        // continues the scan from index 1.
                        i = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map from rebar group id to the (member key, element id) pairs that use it. The
        /// pairs come from Members2d elements through their numbered group fields and from
        /// Members2dPoly elements through their single RebarGroup. Tuple equality compares values,
        /// so repeated pairs are stored once per group.
        /// </summary>
        private static IDictionary<int, HashSet<Tuple<int, int>>> MapNonLinearElement2DNodes(IDRDResultNonLinear results)
        {
            var result = new Dictionary<int, HashSet<Tuple<int, int>>>();
            if (results.Model.Members2d != null)
            {
                foreach (var m in results.Model.Members2d) // over members
                {
                    foreach (var q in m.Value)
                    {
                        // Indices 0 to 2 read RebarGroup1 to RebarGroup3; every index from 3 on
                        // reads RebarGroup4.
                        for (int i = 0; i < q.RebarGroupCount; i++)
                        {
                            int rebargroup = 0;
                            if (i == 0) { rebargroup = q.RebarGroup1; }
                            else if (i == 1) { rebargroup = q.RebarGroup2; }
                            else if (i == 2) { rebargroup = q.RebarGroup3; }
                            else { rebargroup = q.RebarGroup4; }
                            // Each group's set is created the first time the group is seen and
                            // filled in place afterwards.
                            if (!result.TryGetValue(rebargroup, out var set))
                            {
                                set = new HashSet<Tuple<int, int>>();
                                result[rebargroup] = set;
                            }
                            set.Add(Tuple.Create(m.Key, q.Id));
                        }
                    }
                }
            }
            if (results.Model.Members2dPoly != null)
            {
                foreach (var m in results.Model.Members2dPoly) // over members
                {
                    foreach (var q in m.Value)
                    {
                        if (!result.TryGetValue(q.RebarGroup, out var set))
                        {
                            set = new HashSet<Tuple<int, int>>();
                            result[q.RebarGroup] = set;
                        }

                        set.Add(Tuple.Create(m.Key, q.Id));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like the method above, but reads only Members2dPoly and takes every id in each element's
        /// RebarGroups collection. An element appears under each group it lists.
        /// </summary>
        private static IDictionary<int, HashSet<Tuple<int, int>>> MapNonLinearElementPolyNodes(IDRDResultNonLinear results)
        {
            var result = new Dictionary<int, HashSet<Tuple<int, int>>>();

            if (results.Model.Members2dPoly != null)
            {
                foreach (var m in results.Model.Members2dPoly) // over members
                {
                    foreach (var q in m.Value)
                    {
                        foreach (var rebar in q.RebarGroups)
                        {
                            if (!result.TryGetValue(rebar, out var set))
                            {
                                set = new HashSet<Tuple<int, int>>();
                                result[rebar] = set;
                            }

                            set.Add(Tuple.Create(m.Key, q.Id));
                        }
                    }
                }
            }
            return result;
        }


    }
}
