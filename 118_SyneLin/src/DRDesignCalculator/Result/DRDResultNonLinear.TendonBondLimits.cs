/*
 * Computes, for one tendon at one load increment, a pair of bond values for each of its elements:
 * the first from the left and right bond limits, the second from the begin and end anchor values.
 * Both are walked along the tendon's element order and shifted by each element's length. Results
 * are cached by increment and then by reinforcement ID, so each tendon is computed once per
 * increment. The nested IncrementCache links reinforcement IDs to element IDs, element IDs to
 * polygon indices, and polygon indices to shared 2D polygons.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Math;
    using SyneLin.DRDesign;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media.Media3D;

    public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
    {
        /// <summary>
        /// Gets the bond limits of the tendon elements, including the end limits.
        /// </summary>
        /// <param name="tendon">
        /// The tendon <see cref="ITendon2D"/>
        /// </param>
        /// <param name="increment">
        /// The incrementation step.
        /// </param>
        /// <returns>
        /// The bond limits from the begin and from the end of the tendon by element ID.
        /// </returns>
        public IDictionary<int, Tuple<double, double>> GetDataBondLimit1DIncludeEndLimit(ITendon2D tendon, int increment)
        {
            IDictionary<int, IDictionary<int, Tuple<double, double>>> reinforcementData;
            // The cache has two levels: increment, then reinforcement ID. The inner dictionary for
            // an increment is created empty on first use, so later tendons at the same increment
            // add to it.
            if (!this.bondLimitCache.TryGetValue(increment, out reinforcementData))
            {
                reinforcementData = new Dictionary<int, IDictionary<int, Tuple<double, double>>>();
                this.bondLimitCache.Add(increment, reinforcementData);
            }

            IDictionary<int, Tuple<double, double>> bondLimits;
            if (reinforcementData.TryGetValue(tendon.ReinforcementID, out bondLimits))
            {
                // Hands back the cached dictionary instance itself, so a caller who changes it
                // also changes what later calls return.
                return bondLimits;
            }

            var femElement1Ds = this.GetElements1D(tendon);
            // The Beta2 total shifts the left and right limits into dla and dlb, and also offsets
            // the anchor values into dlc and dld further down.
            var barsSumBeta2 = femElement1Ds.Sum(x => x.CrossSection.Beta2);
            double leftLimit, rightLimit, beginAnchor, endAnchor;
            this.GetDataBondLimit1D(tendon, out leftLimit, out rightLimit, out beginAnchor, out endAnchor);

            // Iteration follows this element order; each step finds the matching element in
            // femElement1Ds by ID. Duplicate IDs here make Dictionary.Add throw.
            var tendonElements = this.Result.ReinforcementElements[tendon.ReinforcementID];
            var dla = leftLimit - barsSumBeta2;
            var dlb = rightLimit - barsSumBeta2;
            Dictionary<int, double> effectiveBondPart = new Dictionary<int, double>();
            if (femElement1Ds.Any())
            {
                // First case: start at dlb and record each element's value before subtracting its
                // length, so values fall along the tendon. Example: leftLimit 10, rightLimit 6,
                // Beta2 total 2 gives dlb 4, which is at most 10; elements of length 3 and 2 get 4
                // and 1.
                if (MathComparer.IsLessOrEqual(dlb, leftLimit, 1d))
                {
                    var reminingLength = dlb;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        // Length is negated, so the += below subtracts it.
                        var length = -element.Length(0);
                        effectiveBondPart.Add(element.FemElement.ID, reminingLength);
                        reminingLength += length;
                    }
                }
                else if (MathComparer.IsLessOrEqual(dla, rightLimit, 1d))
                {
                    // Second case: start at leftLimit and record the value after subtracting the
                    // element's length. The first element therefore already gets leftLimit minus
                    // its own length.
                    var reminingLength = leftLimit;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        double length = -element.Length(0);
                        length = reminingLength + length;
                        effectiveBondPart.Add(element.FemElement.ID, length);
                        reminingLength = length;
                    }
                }
                else
                {
                    // Third case, used when neither test above holds: A falls from leftLimit and B
                    // rises from dlb. Elements take A until B first exceeds A, and B from then on.
                    // Example: limits 10 and 10 with a Beta2 total of -5 give dlb 15; with lengths
                    // 3 and 3, the first element gets 7, B becomes 18, and the second element gets
                    // 18.
                    var remingLengthA = leftLimit;
                    var remingLengthB = dlb;
                    var isEffectiveBond = true;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        double length = -element.Length(0);
                        var lengthA = remingLengthA + length;
                        effectiveBondPart.Add(element.FemElement.ID, isEffectiveBond ? lengthA : remingLengthB);
                        var lengthB = remingLengthB - length;
                        // The switch happens once and is never undone, so later elements keep
                        // reading B even if A would rise again.
                        if (isEffectiveBond && lengthB > lengthA)
                        {
                            isEffectiveBond = false;
                        }

                        remingLengthA = lengthA;
                        remingLengthB = lengthB;
                    }
                }
            }
            else
            {
                // With no elements, every tendon element ID gets leftLimit unchanged.
                for (int i = 0; i < tendonElements.Count; i++)
                {
                    effectiveBondPart.Add(tendonElements[i].ID, leftLimit);
                }
            }

            var dlc = barsSumBeta2 + beginAnchor;
            var dld = barsSumBeta2 + endAnchor;
            Dictionary<int, double> endBondPart = new Dictionary<int, double>();
            if (femElement1Ds.Any())
            {
                // The end side mirrors the left side with the signs reversed. In this case values
                // start at dld and drop by each element's length after being recorded.
                if (MathComparer.IsGreaterOrEqual(dld, beginAnchor, 1d))
                {
                    var reminingLength = dld;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        var length = element.Length(0);
                        endBondPart.Add(element.FemElement.ID, reminingLength);
                        reminingLength -= length;
                    }
                }
                else if (MathComparer.IsGreaterOrEqual(dlc, endAnchor, 1d))
                {
                    // Starts at beginAnchor and records the running total after adding each
                    // element's length.
                    var reminingLength = beginAnchor;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        double length = element.Length(0);
                        length = reminingLength + length;
                        endBondPart.Add(element.FemElement.ID, length);
                        reminingLength = length;
                    }
                }
                else
                {
                    // A rises from beginAnchor and B falls from dld. Elements take A until B drops
                    // below A, and B after that.
                    var remingLengthA = beginAnchor;
                    var remingLengthB = dld;
                    var isEffectiveBond = true;
                    for (int i = 0; i < tendonElements.Count; i++)
                    {
                        var element = femElement1Ds.FirstOrDefault(x => x.FemElement.ID == tendonElements[i].ID);
                        double length = element.Length(0);
                        var lengthA = remingLengthA + length;
                        endBondPart.Add(element.FemElement.ID, isEffectiveBond ? lengthA : remingLengthB);
                        var lengthB = remingLengthB - length;
                        if (isEffectiveBond && lengthB < lengthA)
                        {
                            isEffectiveBond = false;
                        }

                        remingLengthA = lengthA;
                        remingLengthB = lengthB;
                    }
                }
            }
            else
            {
                for (int i = 0; i < tendonElements.Count; i++)
                {
                    // With no elements, every tendon element ID gets beginAnchor.
                    endBondPart.Add(tendonElements[i].ID, beginAnchor);
                }
            }

            var res = new Dictionary<int, Tuple<double, double>>();
            // Both passes add the same IDs, so each end-side key has a matching effective-side
            // entry. The tuple holds the effective value first and the end value second.
            foreach (var endBond in endBondPart)
            {
                res.Add(endBond.Key, Tuple.Create(effectiveBondPart[endBond.Key], endBond.Value));
            }

            // Stored before returning so the next call for this increment and reinforcement takes
            // the early return.
            reinforcementData.Add(tendon.ReinforcementID, res);
            return res;
        }

        /// <summary>
        /// Per-increment lookup linking reinforcements to element IDs, element IDs to polygon
        /// indices, and indices to polygons. Several elements may share one polygon through the
        /// same index.
        /// </summary>
        private class IncrementCache
        {
            private IDictionary<int, HashSet<int>> elementIdsByReinforcement = new Dictionary<int, HashSet<int>>();
            private IDictionary<int, int> polygonIndexByElement = new Dictionary<int, int>();
            private IDictionary<int, IPolygon2D> polygonByIndex = new Dictionary<int, IPolygon2D>();

            /// <summary>
            /// Registers one element under its reinforcement and binds it to a polygon index. The
            /// polygon is built only for the first element that uses that index.
            /// </summary>
            internal void AddPolygon(IReinforcement2D reinforcement, IFemElement1D femElement1D, IList<Point> originPoints, int polygonIndex)
            {
                HashSet<int> femids;
                if (!this.elementIdsByReinforcement.TryGetValue(reinforcement.ReinforcementID, out femids))
                {
                    femids = new HashSet<int>();
                    this.elementIdsByReinforcement.Add(reinforcement.ReinforcementID, femids);
                }

                if (!femids.Contains(femElement1D.ID))
                {
                    femids.Add(femElement1D.ID);
                }

                if (!this.polygonByIndex.ContainsKey(polygonIndex))
                {
                    // Each origin point is copied into a new Point with the same X and Y before
                    // the polygon is built. Points passed later for an already stored index are
                    // ignored.
                    this.polygonByIndex.Add(polygonIndex, CreatePolyon2D(originPoints.Select(p => new Point(p.X, p.Y))));
                }

                // Dictionary.Add throws if this element was already bound to an index, so each
                // element may be added only once.
                this.polygonIndexByElement.Add(femElement1D.ID, polygonIndex);
            }

            internal IPolygon2D GetPolygonForElement(IFemElement1D femElement1D)
            {
                int polygonIndex;
                // Returns null when the element has no index, or when its index has no stored
                // polygon.
                if (this.polygonIndexByElement.TryGetValue(femElement1D.ID, out polygonIndex))
                {
                    IPolygon2D polygon2D;
                    if (this.polygonByIndex.TryGetValue(polygonIndex, out polygon2D))
                    {
                        return polygon2D;
                    }
                }

                return null;
            }

            internal IDictionary<int, IPolygon2D> GetPolygonsForReinforcement(IReinforcement2D reinforcement)
            {
                // Maps each element ID of the reinforcement to its polygon and skips elements
                // lacking either link. An unknown reinforcement gives an empty dictionary.
                var tiangleAreas = new Dictionary<int, IPolygon2D>();
                HashSet<int> femElementIds;
                if (this.elementIdsByReinforcement.TryGetValue(reinforcement.ReinforcementID, out femElementIds))
                {
                    foreach (var femElement in femElementIds)
                    {
                        int polygonIndex;
                        if (this.polygonIndexByElement.TryGetValue(femElement, out polygonIndex))
                        {
                            IPolygon2D polygon2D;
                            if (this.polygonByIndex.TryGetValue(polygonIndex, out polygon2D))
                            {
                                tiangleAreas.Add(femElement, polygon2D);
                            }
                        }
                    }
                }

                return tiangleAreas;
            }

            internal IDictionary<int, int> GetPolygonIndicesForReinforcement(IReinforcement2D reinforcement)
            {
                // Same walk as GetPolygonsForReinforcement, but it returns each element's polygon
                // index instead of the polygon.
                var polygonIndices = new Dictionary<int, int>();
                HashSet<int> femElementIds;
                if (this.elementIdsByReinforcement.TryGetValue(reinforcement.ReinforcementID, out femElementIds))
                {
                    foreach (var femElement in femElementIds)
                    {
                        int polygonIndex;
                        if (this.polygonIndexByElement.TryGetValue(femElement, out polygonIndex))
                        {
                            polygonIndices.Add(femElement, polygonIndex);
                        }
                    }
                }

                return polygonIndices;
            }

            /// <summary>
            /// Gets the polygon by its index.
            /// </summary>
            /// <param name="polygonIndex">
            /// The polygon index.
            /// </param>
            /// <returns>
            /// The polygon <see cref="IPolygon2D"/> or null.
            /// </returns>
            internal IPolygon2D GetPolygonByIndex(int polygonIndex)
            {
                IPolygon2D polygon2D;
                // Unlike the element lookups, this returns a polygon for any stored index, whether
                // or not an element points to it.
                if (this.polygonByIndex.TryGetValue(polygonIndex, out polygon2D))
                {
                    return polygon2D;
                }

                return null;
            }

            internal bool HasReinforcement(IReinforcement2D reinforcement)
            {
                // True once AddPolygon has been called for this reinforcement, even if its polygon
                // lookups later miss.
                return this.elementIdsByReinforcement.ContainsKey(reinforcement.ReinforcementID);
            }
        }

        private partial class LazyValueCache
        {
            /// <summary>
            /// Same three-map shape as IncrementCache: an int to a set of ints, an int to an int,
            /// and an int to a polygon.
            /// </summary>
            private IDictionary<int, HashSet<int>> reinforcementElementIds = new Dictionary<int, HashSet<int>>();
            private IDictionary<int, int> elementPolygonIndex = new Dictionary<int, int>();
            private IDictionary<int, IPolygon2D> indexPolygons = new Dictionary<int, IPolygon2D>();
        }
    }
}
