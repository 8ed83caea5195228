/*
 * Maps division points, given as fractions of a member's length, onto that member's individual
 * elements, producing sorted relative positions (0 to 1) for each element segment. The per-element
 * position lists can then be refined by two correction methods: one works on each segment on its
 * own, and the other uses gap sizes measured across all segments. Both correction methods insert
 * evenly spaced extra points into large gaps when the smallest and largest spacing are in an exact
 * 1:2 ratio. An obsolete helper also computes internal forces at given relative positions for
 * point loads that belong to tendon members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        ///  Dictionary with result for each element in one category and list of R-E bounded points for this element  
        /// </summary>
        /// <param name="structuralModel">structural model</param>
        /// <param name="elemTendonPoss"> precalculate R-E tendon possition in elements. TendonID and value of R-E possition</param>        
        /// <param name="division">member division</param>
        public static IDictionary<ISegment3D, IList<BindedPointPosition>> ElementRelativePositionsToDivision(IStructuralModel structuralModel,
            IDictionary<IElement1D, IList<double>> elemTendonPoss, IDictionary<IMember1D, IList<double>> division)
        {
            // Keyed by each element's geometry segment; Dictionary.Add throws if the same segment
            // is reached twice through different members.
            IDictionary<ISegment3D, IList<BindedPointPosition>> elementsRelativeDividing = new Dictionary<ISegment3D, IList<BindedPointPosition>>();
            foreach (KeyValuePair<IMember1D, IList<double>> pair in division)
            {
                IMember1D member = pair.Key;
                IList<double> pairValue = pair.Value;
                // delIndex holds indices of division values not yet placed on an element; removing
                // an index once placed means a value lying exactly on a shared element boundary is
                // given only to the earlier element.
                IList<int> delIndex = new List<int>();
                for (int i = 0; i < pairValue.Count; i++)
                {
                    delIndex.Add(i);
                }
                // Approximate element lengths in member order; their sum converts each relative
                // member position into a distance from the member start.
                List<double> points = new List<double>();
                foreach (var element in member.GetElements())
                {
                    points.Add(element.Geometry.GetLentghApproximation());
                }
                double length = points.Sum();
                for (int j = 0; j < member.GetElements().Count; j++)
                {
                    IElement1D element = member.GetElements()[j];
                    IList<BindedPointPosition> relativePoints = new List<BindedPointPosition>();
                    for (int p = 0; p < pairValue.Count; p++)
                    {
                        if (delIndex.Contains(p))
                        {
                            // Example: elements of length 2 and 3 give length 5, so value 0.6
                            // gives 3.0; it fails 3.0 <= 2 for i=0, then fits i=1, giving (3.0 -
                            // 2) / 3 ≈ 0.333 on the second element.
                            double sumCurLength = pairValue[p] * length;
                            double sumLength = 0;
                            for (int i = 0; i < points.Count; i++)
                            {
                                if (sumCurLength >= sumLength)
                                {
                                    if (sumCurLength <= sumLength + points[i])
                                    {
                                        // The value falls in a different element, so it stays in
                                        // delIndex for that element's own pass. Values below 0 or
                                        // beyond the total length match no element and are never
                                        // placed.
                                        if (i != j)
                                            break;
                                        BindedPointPosition relPoint = new BindedPointPosition((sumCurLength - sumLength) / points[i]);
                                        relativePoints.Add(relPoint);
                                        // Removes by value, which equals the index because
                                        // delIndex was filled with 0..Count-1.
                                        delIndex.Remove(p);
                                        break;
                                    }
                                }
                                sumLength += points[i];
                            }
                        }
                    }
                    var relativeSortedPoints = relativePoints.OrderBy(it => it.CoordinateX()).ToList();
                    var startPoint = relativeSortedPoints.FirstOrDefault();
                    // Guarantees the element start is present, bound to the geometry's start
                    // point, when no placed point already sits at 0 within 1e-9.
                    if (startPoint == null || !MathOperation.DoubleEquals(startPoint.CoordinateX(), 0, 1e-9))
                    {
                        relativeSortedPoints.Insert(0, new BindedPointPosition(0, element.Geometry.StartPoint));
                    }
                    var endPoint = relativeSortedPoints.LastOrDefault();
                    // Same for the end at 1, using the tighter tolerance 1e-10; an element with no
                    // placed points ends up with exactly the two end points.
                    if (endPoint == null || !MathOperation.DoubleEquals(endPoint.CoordinateX(), 1, 1e-10))
                    {
                        relativeSortedPoints.Add(new BindedPointPosition(1, element.Geometry.EndPoint));
                    }
                    elementsRelativeDividing.Add(element.Geometry, relativeSortedPoints);
                }
            }
            // The newly built dictionary and the precalculated tendon positions are passed on with
            // an empty tendon list before the dictionary is returned.
            ElementRelativePositionsForElemTendons(new List<IPrestressingTendon>(), structuralModel, elementsRelativeDividing, elemTendonPoss);
            return elementsRelativeDividing;
        }

        public static void ElementRelativePositionsCorrection(IDictionary<ISegment3D,
            IList<BindedPointPosition>> elementRelativePositions, IStructuralModel structuralModel)
        {
            // Iterates a snapshot because entries are reassigned inside the loop.
            foreach (var pair in elementRelativePositions.ToList())
            {
                double lastPosition = 0;
                // Despite the names, sMax ends as the smallest nonzero gap and sMin as the
                // largest. Gaps start from 0, so the span before the first point counts, while the
                // span after the last point counts only if 1 itself is in the list.
                double sMin = double.MinValue;
                double sMax = double.MaxValue;
                var bindedPointPositions = pair.Value.OrderBy(pp => pp.CoordinateX());
                foreach (var bindedPointPosition in bindedPointPositions)
                {
                    if (!MathOperation.DoubleEquals(bindedPointPosition.CoordinateX() - lastPosition, 0, 1e-10))
                    {
                        sMax = Math.Min(sMax, bindedPointPosition.CoordinateX() - lastPosition);
                        sMin = Math.Max(sMin, bindedPointPosition.CoordinateX() - lastPosition);
                    }
                    lastPosition = bindedPointPosition.CoordinateX();
                }

                bool change = false;
                // Correction runs only when smallest/largest is 0.5 within 1e-10. With no nonzero
                // gaps the ratio is MaxValue/MinValue, which is negative, so nothing changes.
                if (MathOperation.DoubleEquals(sMax / sMin, 0.5, 1e-10))
                {
                    change = true;
                    // The threshold becomes twice the smallest gap; only gaps at least this wide
                    // are considered for subdivision.
                    sMin = 2 * sMax;
                }

                if (change)
                {
                    List<BindedPointPosition> newBindedPointPositions = pair.Value.OrderBy(p => p.CoordinateX()).ToList();
                    lastPosition = 0;
                    for (int i = 0; i < newBindedPointPositions.Count; i++)
                    {
                        var currBindedPointPosition = newBindedPointPositions[i];
                        double maxCoord = currBindedPointPosition.CoordinateX() - lastPosition;
                        if (MathOperation.DoubleGreaterOrEqual(maxCoord, sMin, 1e-10))
                        {
                            // A qualifying gap is split into round(gap / sMin) equal parts, so i1
                            // - 1 new points are inserted.
                            double i1 = Math.Round(maxCoord / sMin);
                            for (int x = 1; x < (int)i1; x++)
                            {
                                double newPoint = lastPosition + maxCoord / i1 * x;
                                // New points go in before the current one, and i++ keeps the index
                                // on the current point, so the list stays sorted in ascending
                                // order.
                                newBindedPointPositions.Insert(i, new BindedPointPosition(newPoint));
                                i++;
                            }
                        }
                        lastPosition = currBindedPointPosition.CoordinateX();
                    }
                    // The entry is replaced with the new sorted list; the original list object is
                    // left unmodified.
                    elementRelativePositions[pair.Key] = newBindedPointPositions;
                }
            }
        }

        /// <summary>
        /// Variant of the correction above that compares gap sizes across every segment together,
        /// rather than per segment, before subdividing.
        /// </summary>
        public static void ElementRelativePositionsCorrectionVar2(IDictionary<ISegment3D, IList<BindedPointPosition>> elementRelativePositions, IStructuralModel structuralModel)
        {
            double sMin;
            // sMax collects the largest gap over all segments, and sMax2 the smallest nonzero gap
            // over all segments.
            double sMax = double.MinValue;
            double sMax2 = double.MaxValue;
            Dictionary<ISegment3D, double> dictToChange = new Dictionary<ISegment3D, double>();

            foreach (var pair in elementRelativePositions)
            {
                double lastPosition = 0;
                sMin = double.MinValue;
                double sMaxCur = double.MaxValue;
                foreach (var bindedPointPosition in pair.Value.OrderBy(pp => pp.CoordinateX()))
                {
                    if (!MathOperation.DoubleEquals(bindedPointPosition.CoordinateX() - lastPosition, 0, 1e-10))
                    {
                        sMaxCur = Math.Min(sMaxCur, bindedPointPosition.CoordinateX() - lastPosition);
                        sMin = Math.Max(sMin, bindedPointPosition.CoordinateX() - lastPosition);
                    }
                    lastPosition = bindedPointPosition.CoordinateX();
                }
                // Stores this segment's largest gap so that only segments reaching the global
                // threshold are rebuilt later.
                dictToChange.Add(pair.Key, sMin);
                sMax2 = Math.Min(sMaxCur, sMax2);
                sMax = Math.Max(sMin, sMax);
            }

            bool change = false;
            // Same 1:2 trigger as in the per-segment method, but evaluated on the global extremes;
            // the threshold becomes twice the global smallest gap.
            if (MathOperation.DoubleEquals(sMax2 / sMax, 0.5, 1e-10))
            {
                change = true;
                sMax = 2 * sMax2;
            }

            if (change)
            {
                // Iterates the separate dictToChange, so reassigning entries in
                // elementRelativePositions inside the loop is allowed.
                foreach (var pair in dictToChange)
                {
                    if (MathOperation.DoubleGreaterOrEqual(pair.Value, sMax, 1e-10))
                    {
                        var sortedBindedPointPositions = elementRelativePositions[pair.Key].OrderBy(p => p.CoordinateX()).ToList();
                        double lastPosition = 0;
                        for (int i = 0; i < sortedBindedPointPositions.Count; i++)
                        {
                            var currBindedPointPosition = sortedBindedPointPositions[i];
                            var maxCoord = currBindedPointPosition.CoordinateX() - lastPosition;
                            if (MathOperation.DoubleGreaterOrEqual(maxCoord, sMax, 1e-10))
                            {
                                // Part count is rounded and clamped to at least 1, so a gap that
                                // rounds to zero parts inserts nothing.
                                var n = Math.Max((int)Math.Round(maxCoord / sMax), 1);
                                for (int y = 1; y < n; y++)
                                {
                                    double newPoint = lastPosition + maxCoord / n * y;
                                    // Inserting at i and then advancing i keeps the current point
                                    // after its new predecessors, preserving ascending order.
                                    sortedBindedPointPositions.Insert(i, new BindedPointPosition(newPoint));
                                    i++;
                                }
                            }
                            lastPosition = currBindedPointPosition.CoordinateX();
                        }
                        elementRelativePositions[pair.Key] = sortedBindedPointPositions;
                    }
                }
            }
        }

        /// <summary>
        /// Marked obsolete; point loads are grouped by member id and narrowed to members referenced
        /// by bonded or pretensioned tendon containers before forces are computed.
        /// </summary>
        [Obsolete]
        public static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForcesWhole(IList<IMember1D> members,
           IList<ILoadInPoint> loadsInPoint, IDictionary<IMember1D, IList<double>> relativePositions, IStructuralModel structuralModel)
        {
            //subject to conc load in structure

            IDictionary<int, IList<ILoadInPoint>> concLoadsInPoints = loadsInPoint.ToDictionaryByMemberId();

            IContainer<IBondedTendon> bondedTendonContainer = structuralModel.DataModel.GetContainer<IBondedTendon>();
            IContainer<IPretensionedTendon> pretensionedTendonContainer = structuralModel.DataModel.GetContainer<IPretensionedTendon>();
            // Member ids are gathered separately from the bonded and pretensioned tendon
            // containers, then combined with the grouped loads in the next step.
            IList<int> tendonMemberIdsB = bondedTendonContainer.Items.Keys.GetIds(members);
            IList<int> tendonMemberIdsP = pretensionedTendonContainer.Items.Keys.GetIds(members);

            IList<ILoadInPoint> concLoadsForTendons = tendonMemberIdsB.GetForIdContainer(tendonMemberIdsP, concLoadsInPoints);

            // Forces are evaluated at the caller's relative positions for each member, using only
            // the tendon-related point loads.
            var internalForcesInRelativePoints = StructuralModelOperations.InternalForces(members, concLoadsForTendons, relativePositions,
               true);
            // Post-processing with the same relative positions runs only when at least one result
            // exists.
            if (internalForcesInRelativePoints.Count > 0)
                internalForcesInRelativePoints.ChangeNegativeToNonZero(relativePositions);
            return internalForcesInRelativePoints;
        }
    }
}
