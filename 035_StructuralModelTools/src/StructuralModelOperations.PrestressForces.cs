/*
 * Rebuilds each load case's point and line loads by redistributing prestress impulses onto the
 * structural segments they touch. For each load case, the impulse tuples are flattened, the
 * segments reached by their points and curves are gathered, and point loads at coinciding
 * positions are merged after sorting. Each gathered segment that has recorded relative positions
 * is processed span by span through TransformToElement, which fills the new load lists. The case's
 * existing loads are cleared before the new lists are added, so results replace prior loads rather
 * than extend them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Changes the load cases in loadImpulsesMap in place; a segment with no entry in
        /// elementRelativePositions, or with fewer than two positions, produces no loads.
        /// </summary>
        public static void TransformPrestressForces(
            IStructuralModel structuralModel,
            IDictionary<ILoadCase, IList<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>> loadImpulsesMap,
            IDictionary<ISegment3D, IList<BindedPointPosition>> elementRelativePositions
            )
        {
            // Fetched once so that free points can be matched against every line and arc segment
            // of the model.
            var pls = structuralModel.GetContainer<ILineSegment3D>();
            var arcs = structuralModel.GetContainer<IArcSegment3D>();
            foreach (var item in loadImpulsesMap)
            {
                var lcase = item.Key;
                var segmentHash = new HashSet<ISegment3D>();
                var pLList = new List<ILoadOnLine>();
                var pIPList = new List<ILoadInPoint>();
                foreach (var impulses in item.Value)
                {
                    // Point loads that IsAlmostZero reports at tolerance 1e-06 are dropped before
                    // merging; line loads are kept as given.
                    pIPList.AddRange(impulses.Item1.Where(it => !it.IsAlmostZero(1e-06)));
                    pLList.AddRange(impulses.Item2);
                }

                var pointsData = new List<ILoadInPoint>();

                foreach (var impulses in item.Value)
                {
                    var lip = impulses.Item1;
                    var lol = impulses.Item2;

                    // Segment collection reads all points, including near-zero loads filtered out
                    // above, so such points can still add a segment.
                    foreach (var pt in lip.Select(lp => lp.Point).Distinct())
                    {
                        double end;
                        int i;

                        // A point tied to a polyline yields the single segment at its parameter T;
                        // any other point adds every line or arc segment containing it, which can
                        // be several at a shared node.
                        if (pt is IPointOnLine)
                        {
                            var pol = (pt as IPointOnLine).Polyline;
                            var intersect = (pt as IPointOnLine).T;
                            var s = pol.PointAt(intersect, out end, out i);
                            segmentHash.Add(s);
                        }
                        else
                        {
                            // find segments, which contain point
                            foreach (var s in pls.Where(it => it.Contains(pt)))
                            {
                                segmentHash.Add(s);
                            }
                            foreach (var s in arcs.Where(it => it.Contains(pt)))
                            {
                                segmentHash.Add(s);
                            }
                        }
                    }

                    // A line load adds every segment of its curve.
                    foreach (var l in lol.Select(ll => ll.Curve).Distinct())
                    {
                        foreach (var seg in l.GetCurves())
                        {
                            segmentHash.Add(seg);
                        }
                    }

                }

                var comparer = new LoadPointComparer();

                // merge pLists
                var sortedPoints = pIPList.OrderBy(it => it, new PointComparer(0.001)).ToList();
                // Sorting with PointComparer(0.001) places loads at the same position next to each
                // other, so one pass can merge runs: sorted A, A', B gives A merged with A', then
                // B as a separate entry.
                var count = sortedPoints.Count;
                // Holds the group being accumulated; it is null only before the first load, so an
                // empty list adds nothing to pointsData.
                ILoadInPoint merged = null;
                for (int idx = 0; idx < count; idx++)
                {
                    if (merged == null)
                    {
                        merged = CloneLoadInPoint(sortedPoints[idx]);
                    }
                    else
                    {
                        var next = sortedPoints[idx];
                        if (comparer.Equals(merged, next))
                        {
                            MergeLoadInPoint(merged, next);
                        }
                        else
                        {
                            pointsData.Add(merged);
                            merged = CloneLoadInPoint(next);
                        }
                    }
                }

                // Flushes the last group, which the loop never adds itself.
                if (merged != null)
                {
                    pointsData.Add(merged);
                }

                var listLoL = new List<ILoadOnLine>();
                var listLiP = new List<ILoadInPoint>();

                foreach (var seg in segmentHash)
                {
                    // On a missing key TryGetValue leaves brpp null, so the segment is skipped.
                    var hasRelPositions = elementRelativePositions.TryGetValue(seg, out var brpp);
                    if (brpp != null)
                    {
                        var lcount = brpp.Count();
                        // Each consecutive pair of positions forms one span; positions 0, 0.4 and
                        // 1 give spans 0–0.4 and 0.4–1.
                        for (int i = 0; i < lcount - 1; i++)
                        {
                            var pos1 = brpp[i].Position;
                            var pos2 = brpp[i + 1].Position;

                            TransformToElement(structuralModel, seg, pos1, pos2, pointsData, pLList, listLoL, listLiP);
                        }
                    }
                }

                // Clearing happens only after all new loads are built, and only the point and line
                // lists are refilled.
                lcase.LoadsInPoint.Clear();
                lcase.LoadsOnLine.Clear();
                lcase.LoadsOnSurface.Clear();
                if (lcase.GeneralLoads != null)
                {
                    lcase.GeneralLoads.Clear();
                }

                foreach (var lol in listLoL)
                {
                    lcase.LoadsOnLine.Add(lol);
                }

                foreach (var lip in listLiP)
                {
                    lcase.LoadsInPoint.Add(lip);
                }
            }
        }

        /// <summary>
        /// Splits the beg–end span of a segment until CalculateInfluenceLinesForSegment accepts
        /// each piece, appending results to listLoL and listLiP.
        /// </summary>
        private static void TransformToElement(
            IStructuralModel structuralModel,
            ISegment3D segment,
            double beg,
            double end,
            IList<ILoadInPoint> lip,
            IList<ILoadOnLine> lol,
            IList<ILoadOnLine> listLoL,
            IList<ILoadInPoint> listLiP)
        {
            // find polyline for this segment
            var index = structuralModel.GetContainer<IPolyLine3D>().FirstOrDefault(pl => pl.Segments.Contains(segment)).IndexOf(segment);

            // Scaled by the relative span length, e.g. a segment size of 10 with positions 0.2 and
            // 0.5 gives 3; it is computed once and passed unchanged to every sub-span.
            var size = segment.Size();
            size *= Math.Abs(end - beg);

            var parin = new List<double>();
            parin.Add(beg);
            parin.Add(end);

            // arvec is the same list as parin, so inserted midpoints grow the list that the loop
            // bound reads.
            var arvec = parin;
            for (int i = 0; i < arvec.Count - 1; i++)
            {
                var dif = arvec[i + 1] - arvec[i];
                var res = CalculateInfluenceLinesForSegment(structuralModel, segment, arvec[i], arvec[i + 1], lip, lol, listLoL, listLiP, size);
                if (!res)
                {
                    // On failure, a point halfway along the span is inserted and the first half is
                    // retried, e.g. 0–1 becomes 0–0.5 followed by 0.5–1.
                    arvec.Insert(i + 1, arvec[i] + dif / 2);
                    // Stepping back makes the next iteration retry from the same start with the
                    // shorter span.
                    i--;
                }
            }
        }
    }
}
