/*
 * Builds the local coordinate systems of a rebar's parent element at points given as relative
 * distances along its path, and groups them into segments. A new segment starts wherever the
 * parent's path returns two systems for one position. Points past the end of the path (relative
 * distance above 1) reuse the end-of-path system, with its origin pushed forward from the last
 * in-range system. The single-rebar method also groups copies of the shape and parent points
 * alongside the systems, while the stirrup methods group only distances and systems; point-like
 * parents go to separate handlers. The rest locates a relative position on a polyline's segments
 * or a design member's members, and picks the nearest plane intersection.
 */
namespace StructuralModelTools
{
    using System;
    using System.Collections.Generic;
    using CI.Geometry3D;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Structure;

    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Each input index produces one entry in every per-segment list, so the four outputs stay
        /// index-aligned within each segment; a split point is the one exception, since it is
        /// written to both the segment it ends and the one it starts.
        /// </summary>
        public static void GetLCSysRebarSingle(List<IRebarPoint3D> rebarShapePointMerged,
                                               List<IRebarPoint3D> rebarParentElementPointsMerged,
                                               List<double> rebarParentElementPointsRelativeDistances,
                                               IRebarParentElementBase rebarParentElement,
                                               double rebarParentElementLength,
                                               out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
                                               out List<List<double>> rebarParentElementRelativeDistancesAlongPathPerSegments,
                                               out List<List<IRebarPoint3D>> rebarShapePointMergedPerSegments,
                                               out List<List<IRebarPoint3D>> rebarParentElementPointsPerSegments)
        {
            // Point-like parents are handed off whole to GetLCSysRebarSingleSingle, which assigns
            // all four outputs itself, so nothing below runs for them.
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                GetLCSysRebarSingleSingle(rebarShapePointMerged, rebarParentElementPointsMerged, rebarParentElementPointsRelativeDistances, rebarParentElement as IRebarParentElementPoint3D, rebarParentElementLength, out rebarParentElementLCSysPerSegments, out rebarParentElementRelativeDistancesAlongPathPerSegments, out rebarShapePointMergedPerSegments, out rebarParentElementPointsPerSegments);
                return;
            }
            // The outputs are allocated before the guards so that a null parent or empty input
            // returns empty outer lists rather than null.
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarParentElementRelativeDistancesAlongPathPerSegments = new List<List<double>>();
            rebarShapePointMergedPerSegments = new List<List<IRebarPoint3D>>();
            rebarParentElementPointsPerSegments = new List<List<IRebarPoint3D>>();

            if (rebarParentElement == null)
                return;
            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <=0 )
                return;
            if (rebarParentElementPointsRelativeDistances == null || rebarParentElementPointsRelativeDistances.Count <= 0)
                return;

            // The distances, parent points and (when given) shape points are read with the same
            // index i, so unequal counts are rejected up front instead of failing partway through
            // the loop.
            if (rebarParentElementPointsMerged.Count != rebarParentElementPointsRelativeDistances.Count)
                throw new NotSupportedException();

            if (rebarShapePointMerged != null)
            {
                if (rebarParentElementPointsMerged.Count != rebarShapePointMerged.Count)
                    throw new NotSupportedException();
            }
             // The first segment is registered in the outer lists before it is filled, and the
             // loop appends through these local references; replacing a reference later starts the
             // next segment without detaching the finished one.
             List<LCSysAtPath> rebarParentElementLCSysPerSegment = new List<LCSysAtPath>();
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSysPerSegment);

            List<double> rebarParentElementRelativeDistancesAlongPathPerSegment = new List<double>();
            rebarParentElementRelativeDistancesAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPathPerSegment);

            List<IRebarPoint3D> rebarShapePointMergedPerSegment = new List<IRebarPoint3D>();
            rebarShapePointMergedPerSegments.Add(rebarShapePointMergedPerSegment);

            List<IRebarPoint3D> RebarParentElementPointsPerSegment = new List<IRebarPoint3D>();
            rebarParentElementPointsPerSegments.Add(RebarParentElementPointsPerSegment);

            double relativePositionAlongPath = 0;

            // lcSysEnd holds the last system taken at an in-range position; it is the base for
            // extrapolating points that lie beyond the end of the path.
            LCSysAtPath lcSysEnd = null;
            // Set once, at the first distance above 1, to the index just before it; every later
            // overshooting point measures its offset from that same distance.
            int inxOfStartOfEndedSegment = -1;
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {

                // A relative distance above 1 lies beyond the parent's path, so the system is
                // taken at the path end (position 1) rather than at the distance itself.
                if (rebarParentElementPointsRelativeDistances[i] > 1)
                {
                    if (inxOfStartOfEndedSegment < 0)
                    {
                        inxOfStartOfEndedSegment = i - 1;
                    }
                    relativePositionAlongPath = 1;
                    LCSysAtPath lcSys = GetSingleLCSysAtPathOfRebarParentElement(rebarParentElement, relativePositionAlongPath);

                    // The origin is extrapolated as lcSysEnd.Origin + length * (d[i] - d[start]) *
                    // N.X. For example, with length 10, the last in-range distance 0.9 and d[i] =
                    // 1.2, the origin moves 3 along N.X from the origin at 0.9. If no in-range
                    // point came first, lcSysEnd is null and the path-end origin is kept.
                    if (inxOfStartOfEndedSegment >= 0 && lcSysEnd != null)
                    {
                        RebarPoint3D startPoint = lcSys.Origin.Copy() as RebarPoint3D;
                        Vector3D dirVector = rebarParentElementLength * (rebarParentElementPointsRelativeDistances[i] - rebarParentElementPointsRelativeDistances[inxOfStartOfEndedSegment]) * lcSys.N.X;
                        IPoint3D endPoint = lcSysEnd.Origin;
                        startPoint.X = endPoint.X + dirVector.X;
                        startPoint.Y = endPoint.Y + dirVector.Y;
                        startPoint.Z = endPoint.Z + dirVector.Z;
                        lcSys.Origin = startPoint;
                    }

                    rebarParentElementLCSysPerSegment.Add(lcSys);
                    // The recorded distance is the original value above 1, not the position 1 used
                    // for the lookup.
                    relativePositionAlongPath = rebarParentElementPointsRelativeDistances[i];
                    rebarParentElementRelativeDistancesAlongPathPerSegment.Add(relativePositionAlongPath);
                    if (rebarShapePointMerged != null)
                    {
                        rebarShapePointMergedPerSegment.Add(rebarShapePointMerged[i].Copy() as IRebarPoint3D);
                    }
                    // Points are stored as copies, so the per-segment lists do not share instances
                    // with the merged input lists.
                    RebarParentElementPointsPerSegment.Add(rebarParentElementPointsMerged[i].Copy() as IRebarPoint3D);
                }
                else
                {
                    relativePositionAlongPath = rebarParentElementPointsRelativeDistances[i];
                    // In range, the parent can return one system or, at a split position, two; the
                    // first always closes the current segment.
                    List<LCSysAtPath> lcSysAux = GetLCSysAtPathOfRebarParentElement(rebarParentElement, relativePositionAlongPath);

                    rebarParentElementLCSysPerSegment.Add(lcSysAux[0]);
                    rebarParentElementRelativeDistancesAlongPathPerSegment.Add(relativePositionAlongPath);
                    if (rebarShapePointMerged != null)
                    {
                        rebarShapePointMergedPerSegment.Add(rebarShapePointMerged[i].Copy() as IRebarPoint3D);
                    }
                    RebarParentElementPointsPerSegment.Add(rebarParentElementPointsMerged[i].Copy() as IRebarPoint3D);

                    // With a second system, fresh lists are opened for all four outputs and the
                    // same distance and point go in again, so each segment has its own start entry
                    // at the split.
                    if (lcSysAux.Count > 1)
                    {
                        // The module is splitted at this point and a new one should be created
                        rebarParentElementLCSysPerSegment = new List<LCSysAtPath>();
                        rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSysPerSegment);
                        rebarParentElementRelativeDistancesAlongPathPerSegment = new List<double>();
                        rebarParentElementRelativeDistancesAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPathPerSegment);
                        rebarShapePointMergedPerSegment = new List<IRebarPoint3D>();
                        rebarShapePointMergedPerSegments.Add(rebarShapePointMergedPerSegment);
                        RebarParentElementPointsPerSegment = new List<IRebarPoint3D>();
                        rebarParentElementPointsPerSegments.Add(RebarParentElementPointsPerSegment);

                        rebarParentElementLCSysPerSegment.Add(lcSysAux[1]);
                        rebarParentElementRelativeDistancesAlongPathPerSegment.Add(relativePositionAlongPath);

                        if (rebarShapePointMerged != null)
                        {
                            rebarShapePointMergedPerSegment.Add(rebarShapePointMerged[i].Copy() as IRebarPoint3D);
                        }
                        RebarParentElementPointsPerSegment.Add(rebarParentElementPointsMerged[i].Copy() as IRebarPoint3D);
                    }

                    // The last returned system is kept, so an extrapolated point after a split is
                    // measured from the system of the new segment.
                    lcSysEnd = lcSysAux[lcSysAux.Count - 1];
                }
            }
        }

        /// <summary>
        /// Every stirrup position receives the same system instance, the one at the start of the
        /// path, so all positions share one orientation and origin; when the inputs pass the
        /// guards, the result is always exactly one segment.
        /// </summary>
        public static void GetLCSysPoint3DRebarStirrup(List<double> rebarParentElementPointsRelativeDistances,
                                                       IRebarParentElementPoint3D rebarParentElement,
                                                       double rebarParentElementLength,
                                                       out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
                                                       out List<List<double>> rebarStirrupsRelativeLocationAlongPathPerSegments)
        {
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarStirrupsRelativeLocationAlongPathPerSegments = new List<List<double>>();

            if (rebarParentElement == null)
                return;

            if (rebarParentElementPointsRelativeDistances == null || rebarParentElementPointsRelativeDistances.Count <= 0)
                return;

            // Only element [0] is read; a second system at position 0, if returned, is ignored.
            List<LCSysAtPath> lcSysAtPathFirst = GetLCSysAtPathOfRebarParentElement(rebarParentElement, 0);

            List<double> rebarStirrupsRelativeLocationAlongPath = new List<double>();
            List<LCSysAtPath> rebarParentElementLCSysPerSegment = new List<LCSysAtPath>();

            // The segment lists are added to the outer lists after this loop, which is why a null
            // parent or empty distances leaves both outputs empty.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                rebarStirrupsRelativeLocationAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                rebarParentElementLCSysPerSegment.Add(lcSysAtPathFirst[0]);
            }
            rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarStirrupsRelativeLocationAlongPath);
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSysPerSegment);
        }

        /// <summary>
        /// Follows the same segmentation and end-of-path extrapolation as GetLCSysRebarSingle, but
        /// records only distances and systems. It therefore needs no shape points and makes no
        /// count check.
        /// </summary>
        public static void GetLCSysRebarStirrup(List<double> rebarParentElementPointsRelativeDistances,
                                                IRebarParentElementBase rebarParentElement,
                                                double rebarParentElementLength,
                                                out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
                                                out List<List<double>> rebarStirrupsRelativeLocationAlongPathPerSegments)
        {
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                GetLCSysPoint3DRebarStirrup(rebarParentElementPointsRelativeDistances, rebarParentElement as IRebarParentElementPoint3D, rebarParentElementLength, out rebarParentElementLCSysPerSegments, out rebarStirrupsRelativeLocationAlongPathPerSegments);
                return;
            }

            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarStirrupsRelativeLocationAlongPathPerSegments = new List<List<double>>();

            if (rebarParentElement == null)
                return;

            if (rebarParentElementPointsRelativeDistances == null || rebarParentElementPointsRelativeDistances.Count <= 0)
                return;

            List<double> rebarStirrupsRelativeLocationAlongPath = new List<double>();
            rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarStirrupsRelativeLocationAlongPath);

            List<LCSysAtPath> rebarParentElementLCSysPerSegment = new List<LCSysAtPath>();
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSysPerSegment);

            LCSysAtPath lcSysEnd = null;
            int inxOfStartOfEndedSegment = -1;
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {

                if (rebarParentElementPointsRelativeDistances[i] > 1)
                {
                    if (inxOfStartOfEndedSegment < 0)
                    {
                        inxOfStartOfEndedSegment = i - 1;
                    }
                    // The system at the path end is used for any distance above 1; the pushed
                    // origin below is built in the same way as in GetLCSysRebarSingle.
                    LCSysAtPath lcSys = GetSingleLCSysAtPathOfRebarParentElement(rebarParentElement, 1);

                    if (inxOfStartOfEndedSegment >= 0 && lcSysEnd != null)
                    {
                        RebarPoint3D startPoint = lcSys.Origin.Copy() as RebarPoint3D;
                        // Offset = length times the distance past the last in-range point, along
                        // N.X; for example, length 8 with distances 0.95 then 1.1 moves the origin
                        // 1.2 from the origin at 0.95.
                        Vector3D dirVector = rebarParentElementLength * (rebarParentElementPointsRelativeDistances[i] - rebarParentElementPointsRelativeDistances[inxOfStartOfEndedSegment]) * lcSys.N.X;
                        IPoint3D endPoint = lcSysEnd.Origin;
                        startPoint.X = endPoint.X + dirVector.X;
                        startPoint.Y = endPoint.Y + dirVector.Y;
                        startPoint.Z = endPoint.Z + dirVector.Z;
                        lcSys.Origin = startPoint;
                    }

                    rebarStirrupsRelativeLocationAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                    rebarParentElementLCSysPerSegment.Add(lcSys);
                }
                else
                {

                    List<LCSysAtPath> lcSysAux = GetLCSysAtPathOfRebarParentElement(rebarParentElement, rebarParentElementPointsRelativeDistances[i]);
                    rebarStirrupsRelativeLocationAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                    rebarParentElementLCSysPerSegment.Add(lcSysAux[0]);
                    // At a split, the distance is written again as the first entry of the new
                    // segment, paired with the second system.
                    if (lcSysAux.Count > 1)
                    {
                        // The module is splitted at this point and a new one should be created
                        rebarStirrupsRelativeLocationAlongPath = new List<double>();
                        rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarStirrupsRelativeLocationAlongPath);

                        rebarParentElementLCSysPerSegment = new List<LCSysAtPath>();
                        rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSysPerSegment);

                        rebarStirrupsRelativeLocationAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                        rebarParentElementLCSysPerSegment.Add(lcSysAux[1]);
                    }
                    // Keeping the last system makes later overshooting points extend from the
                    // newest segment.
                    lcSysEnd = lcSysAux[lcSysAux.Count - 1];
                }
            }
        }

        /// <summary>
        /// All outputs default to null, 0 and -1, and they stay so when the polyline has zero
        /// length or the position lies past its end, so callers must check inxOfSegmentCurrent
        /// before using segmentCurrent.
        /// </summary>
        public static void GetSegmentAtPosition(IPolyLine3D polyLine,
                                               double relativePositionAlongPolyLine3D,
                                               out ISegment3D segmentCurrent,
                                               out double relativePositionOnSegmentCurrent,
                                               out int inxOfSegmentCurrent,
                                               out ISegment3D segmentNext,
                                               out double relativePositionOnSegmentNext,
                                               out int inxOfSegmentNext)
        {
            segmentCurrent = null;
            relativePositionOnSegmentCurrent = 0;
            inxOfSegmentCurrent = -1;

            segmentNext = null;
            relativePositionOnSegmentNext = 0;
            inxOfSegmentNext = -1;

            // A total length within 1e-9 of zero would make the ratios below divide by zero, so
            // this returns with the defaults.
            double lenTotal = polyLine.LengthTotal();
            if (lenTotal.EQZero(1e-9))
                return;

            // A position at 1 maps straight to the end of the last segment, which avoids rounding
            // in the cumulative sums leaving it just past the final ratio.
            if (relativePositionAlongPolyLine3D.EQ(1, 1e-10))
            {
                if (((relativePositionAlongPolyLine3D - 1) * lenTotal).EQZero(0.0001))
                {
                    relativePositionOnSegmentCurrent = 1;
                    inxOfSegmentCurrent = polyLine.Count - 1;
                    segmentCurrent = polyLine[inxOfSegmentCurrent];
                    return;
                }
            }

            double currentWholeLength = 0;
            double prevtWholeLength = 0;

            // Segments are walked in order, accumulating length; the first whose end ratio is at
            // or past the requested position holds it.
            for (int i = 0; i < polyLine.Count; i++)
            {
                ISegment3D segment = polyLine[i];

                double segmentLength = segment.Length();

                prevtWholeLength = currentWholeLength;
                currentWholeLength = currentWholeLength + segmentLength;

                double relativePositionAlongPath = currentWholeLength / lenTotal;
                if (relativePositionAlongPolyLine3D.LE(relativePositionAlongPath, 1e-10))
                {
                    // The local position is the length into this segment divided by its length.
                    // For example, segments 4 and 6 with position 0.5: segment 0 ends at 0.4, so
                    // segment 1 is chosen and the local value is (5 - 4) / 6, about 0.167.
                    relativePositionOnSegmentCurrent = (relativePositionAlongPolyLine3D * lenTotal - prevtWholeLength) / segmentLength;
                    inxOfSegmentCurrent = i;
                    segmentCurrent = segment;
                    // A next segment is only reported when the position falls on this segment's
                    // end, within 1e-9. Position 0.4 in the example above gives segment 0 at 1 and
                    // segment 1 at 0.
                    if (inxOfSegmentCurrent < polyLine.Count - 1)
                    {
                        segment = polyLine[i + 1];
                        currentWholeLength = currentWholeLength + segment.Length();

                        if ((relativePositionAlongPolyLine3D - relativePositionAlongPath).EQZero(1e-9))
                        {
                            relativePositionOnSegmentNext = 0;
                            inxOfSegmentNext = i + 1;
                            segmentNext = segment;
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Resolves the position on the member's design line, so the relative position is measured
        /// along that line's total length.
        /// </summary>
        public static void GetSegmentAtPosition(IMember1D member1D,
                                                double relativePositionAlongMember1D,
                                                out ISegment3D current,
                                                out double relativePositionOnCurrent,
                                                out int inxOfCurrent,
                                                out ISegment3D next,
                                                out double relativePositionOnNext,
                                                out int inxOfNext)
        {
            IPolyLine3D designLine = member1D.GetDesignLine();
            GetSegmentAtPosition(designLine, relativePositionAlongMember1D, out current, out relativePositionOnCurrent, out inxOfCurrent, out next, out relativePositionOnNext, out inxOfNext);

        }

        /// <summary>
        /// Index lookup is done by GetWholeLengthAndMemberAtPosition; this method only turns the
        /// indices into members, so the next member is null whenever its index is -1 or past the
        /// end.
        /// </summary>
        public static void GetMember1DAtPosition(IRebarParentElementDesignMember rebarParentElementDesignMember,
                                                double relativePositionAlongPath,
                                                out IMember1D current,
                                                out double relativePositionOnCurrent,
                                                out int inxOfCurrent,
                                                out IMember1D next,
                                                out double relativePositionOnNext,
                                                out int inxOfNext)
        {
            rebarParentElementDesignMember.GetWholeLengthAndMemberAtPosition(relativePositionAlongPath,
                                                                            out relativePositionOnCurrent, out inxOfCurrent,
                                                                            out relativePositionOnNext, out inxOfNext);
            // inxOfCurrent is used without a range check, unlike inxOfNext.
            current = rebarParentElementDesignMember[inxOfCurrent];
            if (inxOfNext > -1 && inxOfNext < rebarParentElementDesignMember.Count)
            {
                next = rebarParentElementDesignMember[inxOfNext];
            }
            else
            {
                next = null;
            }
        }

        /// <summary>
        /// Searches for nearest intersection in given plane.
        /// If there are two or more intersections with exactly same distance from given origin, returned result is one with the lowest index.
        /// </summary>
        /// <returns>If result is NULL, there is no intersection at all.</returns>
        internal static PlaneIntersectionResult GetNearestPlaneIntersection(IPolyLine3D polyline, Vector3D planeNormal, IPoint3D PlaneOrigin, double tolerance)
        {
            var results = new List<PlaneIntersectionResult>();
            // The list created above is replaced by the out argument; when no intersection is
            // found the method returns null rather than an empty result.
            if (polyline.GetIntersectionWithPlane(planeNormal, PlaneOrigin, out results, tolerance))
            {
                // A single hit is returned directly; several hits are narrowed by distance to the
                // plane origin through GetNearestToPoint.
                if (results.Count == 1)
                {
                    return results[0];
                }
                else
                {
                    return results.GetNearestToPoint(PlaneOrigin);
                }
            }
            else
            {
                return null;
            }
        }
    }
}
