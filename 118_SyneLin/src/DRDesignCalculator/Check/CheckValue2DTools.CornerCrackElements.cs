/*
 * Maps corner cracks onto the 1D reinforcement elements they cross, and onto neighbouring elements
 * of the same bar that lie within a spread length. For each bar, the elements are walked in order
 * while the mapped start point of the current segment is tracked. Each checked element is
 * intersected with each crack line. A hit near the crack start seeds a backward and a forward walk
 * along that bar. The spread comes from the bar diameter, the concrete grade of the wall holding
 * the segment and the element's THET value. Each recorded element keeps one crack's fourth item
 * and the smallest distance to a crack start found over all cracks and bars.
 */
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using AnalysisModel.UserDataObjects;
using CI.DataModel;
using CI.Geometry3D;
using CI.Math;
using AnalysisModelMesher;
using SyneLin.DRDesign.need;
using SyneLin.DRDesignCalculator.Check.StandardToDesign;
using SyneLin.DRDesignCalculator.Execution;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.SectionDesign;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using CI.Geometry2D.Algorithms;
using CI.TriangleProxyDll;
using AnalysisModel.Geometry;
using CI.Shared;

namespace SyneLin.DRDesignCalculator.Check
{
    public static partial class CheckValue2DTools
    {
        /// <summary>
        /// Returns a map from element to (crack Item4, distance from crack start). A null or empty
        /// cornerCrack, or a bar whose elements cannot be found, adds nothing. Of each crack tuple,
        /// Item2 is the start point, Item3 the direction and Item4 is copied into the result; Item1
        /// is not read. mappedNodes must hold every start and end PointIndex of the bar elements,
        /// and mapData1D every checked element, or the lookups throw.
        /// </summary>
        public static IDictionary<IFemElement1D, Tuple<double, double>> GetCrackCornerElements1D(IList<Tuple<NodeKey, Point, Vector, double>> cornerCrack,
            IEnumerable<IReinforcement2D> reinforcements, double lambda, IDictionary<int, Point> mappedNodes, IDRDResult result,
            IDictionary<IFemElement1D, int> mapData1D, IDictionary<DataType, List<DataElement1D>> dataAll1D, CheckValue1D2 value, HashSet<int> checkedFem1D, double concreteCover)
        {
            var mappedCornerCrack = new Dictionary<IFemElement1D, Tuple<double, double>>();

            if (cornerCrack != null)
            {
                if (cornerCrack.Count > 0)
                {
                    foreach (var item in reinforcements)
                    {
                        IList<IFemElement1D> elements;
                        // Only the first element's own start point is read; each later segment
                        // starts at the previous element's end point, so the elements are taken as
                        // ordered and joined end to start.
                        if (TryGetElements(((DRDResult)result).Fem1DMPRoot, item, out elements))
                        {
                            var startPointItem = mappedNodes[((FemElement1DByPoints)elements.First()).StartPoint.PointIndex];
                            for (int i = 0; i < elements.Count; i++)
                            {
                                var fem1DItem = elements[i];
                                var endPoint = mappedNodes[((FemElement1DByPoints)fem1DItem).EndPoint.PointIndex];
                                var vectorX = endPoint - startPointItem;

                                // Elements missing from checkedFem1D (by PointIndex) are not
                                // intersected, but the tracked start still moves to their end so
                                // the next segment starts in the right place.
                                if (!checkedFem1D.Contains(fem1DItem.PointIndex))
                                {
                                    startPointItem = endPoint;
                                    continue;
                                }

                                foreach (var corner in cornerCrack)
                                {
                                    var cornerStartPoint = corner.Item2;
                                    var cornerVector = corner.Item3;

                                    Point crossPoint;
                                    // The segment runs from the tracked start along the full
                                    // element vector. Only the OneIntersection outcome, at
                                    // tolerance 0.001, counts; any other result skips this crack
                                    // for this element.
                                    if (Geometry2DTools.TryLinesIntersectOrMeet(startPointItem, vectorX, cornerStartPoint, cornerVector,
                                            out crossPoint, 0.001) == IntersectionInfo.OneIntersection)
                                    {
                                        // Collects this element's entry from every data type,
                                        // using its index from mapData1D, so that THET can be read
                                        // for it below.
                                        var dataAll = new Dictionary<DataType, DataElement1D>();
                                        var fem1DMap = mapData1D[fem1DItem];
                                        foreach (var key in dataAll1D.Keys)
                                        {
                                            dataAll.Add(key, dataAll1D[key][fem1DMap]);
                                        }

                                        Wall2D wall = null;
                                        // The first wall whose geometry includes the segment
                                        // start, with tolerance 1e-12, supplies the concrete
                                        // grade.
                                        foreach (var itemWall in ((DRDResult) result).Analysis.FEMRoot.GetRoot().DRDesign2DRoot.Walls.OfType<Wall2D>())
                                        {
                                            if (Geometry2DTools.PointInclude(itemWall.Geometry, ref startPointItem, true, 1e-12))
                                            {
                                                wall = itemWall;
                                                break;
                                            }
                                        }

                                        var diameter = DrdToLsaMapping.GetValue(item, ElementParameterName.DIAMETER);
                                        var fYk = DrdToLsaMapping.GetValue(wall.ConcreteGrade as IMatConcreteCheck,
                                            ConcreteParameterName.ConcreteFyk);

                                        // eT is this element's THET value, read from its gathered
                                        // data with the passed check value.
                                        var eT = DrdToLsaMapping.GetValue(MaterialParameterName.THET, dataAll, value);
                                        var concreteElementHeight = concreteCover;
                                        // Spread length. With lambda 1, diameter 0.016, fYk 500
                                        // and eT 0.5, it is 1*0.016*500*0.5/(4*500*0.5) = 0.004.
                                        var sigmaSR1 = lambda * diameter * fYk * (1 - eT) / (4 * fYk * eT);
                                        // The allowed distance from the crack start is half the
                                        // spread, capped at twice the concrete cover. For example,
                                        // a spread of 0.004 and a cover of 0.03 give min(0.002,
                                        // 0.06) = 0.002.
                                        var normToTop = MathTools.Min(sigmaSR1 / 2, 2 * concreteElementHeight);
                                        var widthOnCrackElement = (crossPoint - cornerStartPoint).Length;
                                        // Only crossings no farther than normToTop plus 0.001 from
                                        // the crack start, measured along the crack line, are
                                        // mapped. A farther crossing also skips both neighbour
                                        // walks.
                                        if (widthOnCrackElement - normToTop < 0.001)
                                        {
                                            // When several cracks or bars reach the same element,
                                            // the entry with the smaller distance replaces the
                                            // earlier one together with its Item4. Equal distances
                                            // keep the first.
                                            if (!mappedCornerCrack.TryGetValue(fem1DItem, out Tuple<double, double> excitingWidth))
                                            {
                                                mappedCornerCrack[fem1DItem] = Tuple.Create(corner.Item4,
                                                        (crossPoint - cornerStartPoint).Length);
                                            }
                                            else
                                            {
                                                double excitingWidthItem = excitingWidth.Item2;
                                                if (excitingWidthItem > (crossPoint - cornerStartPoint).Length)
                                                {
                                                    mappedCornerCrack[fem1DItem] =
                                                        Tuple.Create(corner.Item4,
                                                            (crossPoint - cornerStartPoint).Length);
                                                }
                                            }

                                            // Backward walk. length starts as the bar distance
                                            // from the crossing to the start of element i. It
                                            // grows by each element passed, so it always measures
                                            // to the near end of element j.
                                            var length = (crossPoint - startPointItem).Length;

                                            int j = i - 1;
                                            while (j >= 0)
                                            {
                                                var fem11DIndex = elements[j];
                                                // Unchecked elements are never recorded, but their
                                                // length still adds to the distance.
                                                if (!checkedFem1D.Contains(fem11DIndex.PointIndex))
                                                {
                                                    length += fem11DIndex.Length;
                                                    j--;
                                                    continue;
                                                }

                                                var startP11DIndex = mappedNodes[((FemElement1DByPoints) fem11DIndex).StartPoint.PointIndex];
                                                var endP11DIndex = mappedNodes[((FemElement1DByPoints) fem11DIndex).EndPoint.PointIndex];
                                                // value2 is the half spread left beyond element j's
                                                // near end; zero or less ends the walk.
                                                var value2 = sigmaSR1 / 2 - length;
                                                if (value2 <= 0)
                                                {
                                                    break;
                                                }

                                                // The walk continues only while the remaining half
                                                // spread reaches half this element's length, to
                                                // 1e-10. Otherwise it stops at this element.
                                                if (value2 < fem11DIndex.Length / 2 && !MathTools.AreEqual(value2, fem11DIndex.Length / 2, 1e-10))
                                                {
                                                    break;
                                                }

                                                // Neighbours store the straight-line distance from
                                                // their midpoint to the crack start, not the
                                                // distance along the bar. For example, a half spread
                                                // of 0.2, a crossing 0.05 past element i's start and
                                                // an element i-1 of length 0.2 give value2 0.15 ≥
                                                // 0.1, so i-1 is recorded. length then becomes 0.25,
                                                // and the next element ends the walk with value2
                                                // -0.05.
                                                var length2 = (startP11DIndex + (endP11DIndex - startP11DIndex) / 2 - cornerStartPoint).Length;

                                                if (!mappedCornerCrack.TryGetValue(fem11DIndex, out Tuple<double, double> excitingWidth2))
                                                {
                                                    mappedCornerCrack.Add(fem11DIndex, Tuple.Create(corner.Item4, length2));
                                                }
                                                else
                                                {
                                                    if (excitingWidth2.Item2 > length2)
                                                    {
                                                        mappedCornerCrack[fem11DIndex] = Tuple.Create(corner.Item4, length2);
                                                    }
                                                }

                                                length += fem11DIndex.Length;
                                                j--;
                                            }

                                            // Forward walk. It mirrors the backward one, starting
                                            // from the bar distance between the crossing and the
                                            // end of element i, and applies the same half-length
                                            // rule to each element after i.
                                            length = (crossPoint - endPoint).Length;
                                            int index1 = i + 1;
                                            while (index1 < elements.Count)
                                            {
                                                var fem11DIndex = elements[index1];
                                                if (!checkedFem1D.Contains(fem11DIndex.PointIndex))
                                                {
                                                    length += fem11DIndex.Length;
                                                    index1++;
                                                    continue;
                                                }

                                                var startP11DIndex = mappedNodes[((FemElement1DByPoints)fem11DIndex).StartPoint.PointIndex];
                                                var endP11DIndex = mappedNodes[((FemElement1DByPoints)fem11DIndex).EndPoint.PointIndex];
                                                var value2 = sigmaSR1 / 2 - length;
                                                if (value2 <= 0)
                                                {
                                                    break;
                                                }

                                                if (value2 < fem11DIndex.Length / 2 && !MathTools.AreEqual(value2, fem11DIndex.Length / 2, 1e-10))
                                                {
                                                    break;
                                                }

                                                var length2 = (startP11DIndex + (endP11DIndex - startP11DIndex) / 2 - cornerStartPoint).Length;

                                                if (!mappedCornerCrack.TryGetValue(fem11DIndex, out Tuple<double, double> excitingWidth2))
                                                {
                                                    mappedCornerCrack.Add(fem11DIndex, Tuple.Create(corner.Item4, length2));
                                                }
                                                else
                                                {
                                                    if (excitingWidth2.Item2 > length2)
                                                    {
                                                        mappedCornerCrack[fem11DIndex] = Tuple.Create(corner.Item4, length2);
                                                    }
                                                }

                                                length += fem11DIndex.Length;
                                                index1++;
                                            }
                                        }

                                    }
                                }
                                // Moves the segment start to this element's end, ready for the
                                // next element of the bar.
                                startPointItem = endPoint;
                            }
                        }
                    }
                }
            }

            // Elements that no crack crossed near its start and no walk reached are absent from
            // the result.
            return mappedCornerCrack;
        }
    }
}
