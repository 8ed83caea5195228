/*
 * Turns rebar-related geometry into ordered point lists, each paired with a list of cumulative
 * distances along the path, and cuts single rebars and stirrups with a section plane. Apart from
 * single points, the shape, parent-element, member and design-member converters all end in the
 * polyline converter. It walks the segments, keeps line end points with straight distances, and
 * samples arcs into points with arc-length distances. Design members are chained by shifting each
 * member's distances by the running total and dropping the shared joint point. Both cross-section
 * builders compute rebar geometry, intersect each group with a plane and collect the non-null
 * results, each tagged with its source rebar.
 */
using CI.CrossSection;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Samples an arc given by center, start, end and normal into points no more than
        /// stepAngleDeg apart, each with its arc length from the start. The sweep angle is read in
        /// a local frame built from the start direction and the normal. Example: a 90° arc of
        /// radius 2 with a 10° step gives 9 steps, so the start, 8 inner points and the end, and a
        /// last distance of 2·π/2 ≈ 3.14.
        /// </summary>
        public static void ConvertArcSegment3DToPointList(IPoint3D arcCenterPoint, IPoint3D arcStartPoint, IPoint3D arcEndPoint, Vector3D arcNormal, double arcRadius, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            const double TOLERANCE = 10E-10;
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            // A zero step would divide by zero when the point count is worked out below, so it
            // falls back to one degree.
            if (MathTools.AreEqual(stepAngleDeg, 0.0, TOLERANCE))
                stepAngleDeg = 1.0;
            Vector3D v0 = new Vector3D(arcStartPoint, arcCenterPoint);
            v0 = v0.GetNormalized();
            Vector3D v1 = new Vector3D(arcNormal, v0);
            v1 = v1.GetNormalized();

            Matrix44 m_RotAxis = CalculateRotationMatrix(arcCenterPoint, v0, v1, arcNormal);

            // Both the end point and the center go through the transposed matrix, so their
            // difference gives the end's offset in the local frame's plane.
            IPoint3D pt_prime0 = m_RotAxis.GetTranspose() * arcEndPoint;
            IPoint3D pt_prime_center = m_RotAxis.GetTranspose() * arcCenterPoint;


            double t0 = 0;
            double t1 = pt_prime0.Y - pt_prime_center.Y;
            double x1 = pt_prime0.X - pt_prime_center.X;
            // When the end lands on the center in the local plane no angle can be found, and the
            // method returns with both lists empty.
            if (MathTools.AreEqual(Math.Abs(x1), 0.0, TOLERANCE))
            {
                if (MathTools.AreEqual(Math.Abs(t1), 0.0, TOLERANCE))
                {
                    return;
                }
            }
            // Atan2 returns an angle in (−π, π] measured from the start point, which is angle
            // zero. A negative angle is wrapped by a full turn, so the arc is swept positively
            // around its normal, and distances below use the absolute value of delta.
            double t2 = Math.Atan2(t1, x1);
            if (t2 < 0)
                t2 += 2 * Math.PI;

            // Caps the sweep at one full turn measured from t0.
            if (t2 - t0 > 2 * Math.PI)
            {
                t2 = t0 + 2 * Math.PI;
            }
            double delta = t2 - t0;

            double deltaDegrees = delta * 180 / Math.PI;
            // An arc no wider than one step needs no inner points, so only its two ends are kept;
            // for example, a 5° arc with a 10° step.
            if (Math.Abs(deltaDegrees) <= stepAngleDeg)
            {
                points.Add(arcStartPoint.Clone());
                distancesAlongPath.Add(0);
                points.Add(arcEndPoint.Clone());
                distancesAlongPath.Add(arcRadius * Math.Abs(delta));
                return;
            }
            // Rounding up keeps each step at or below stepAngleDeg; for example, 95° with a 10°
            // step gives 10 steps of 9.5°.
            int numberPoints = (int)Math.Ceiling(Math.Abs(deltaDegrees) / stepAngleDeg);
            double dt = delta / numberPoints;
            points.Add(arcStartPoint.Clone());
            distancesAlongPath.Add(0);
            IPoint3D localPoint = new Point3D(arcRadius, 0f, 0f);
            double distanceFromStart = 0;
            // Only numberPoints − 1 inner points are made here, because the end point is added
            // after the loop from arcEndPoint itself.
            for (int i = 0; i < numberPoints - 1; i++)
            {
                m_RotAxis.SetRotation(dt, arcNormal);
                IPoint3D newStartPoint = m_RotAxis.PreMultiply(localPoint);
                points.Add(newStartPoint.Clone());
                // distanceFromStart accumulates angle in radians, so multiplying it by the radius
                // gives arc length.
                distanceFromStart += dt;
                distancesAlongPath.Add(arcRadius * Math.Abs(distanceFromStart));
            }
            points.Add(arcEndPoint.Clone());
            distancesAlongPath.Add(arcRadius * Math.Abs(delta));
        }

        /// <summary>
        /// A null shape leaves both outputs null rather than empty; otherwise the shape's axis
        /// polyline is sampled.
        /// </summary>
        public static void ConvertRebarShapeToPointList(IRebarShape rebarShape, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = null;
            distancesAlongPath = null;
            if (rebarShape == null)
                return;

            ConvertPolyLine3DoPointList(rebarShape.GetAxis(), stepAngleDeg, out points, out distancesAlongPath);
        }

        /// <summary>
        /// Picks a converter by the parent-element interface the object implements, testing point,
        /// polyline, member and design member in that order, so the first match wins. Any other
        /// kind throws NotSupportedException, and a null element leaves both outputs null.
        /// </summary>
        public static void ConvertRebarParentElementToPointList(IRebarParentElementBase rebarParentElement, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> pointsDistancesAlongPath)
        {
            points = null;
            pointsDistancesAlongPath = null;
            if (rebarParentElement == null)
                return;
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                ConvertPoint3DToPointList(rebarParentElement.Element as IPoint3D, out points, out pointsDistancesAlongPath);
                return;
            }
            else if (rebarParentElement is IRebarParentElementPolyline3D)
            {
                ConvertPolyLine3DoPointList(rebarParentElement.Element as IPolyLine3D, stepAngleDeg, out points, out pointsDistancesAlongPath);
                return;
            }
            else if (rebarParentElement is IRebarParentElementMember1D)
            {
                ConvertMember1DToPointList(rebarParentElement.Element as IMember1D, stepAngleDeg, out points, out pointsDistancesAlongPath);
                return;
            }
            else if (rebarParentElement is IRebarParentElementDesignMember)
            {
                ConvertRebarParentElementDesignMemberToPointList(rebarParentElement as IRebarParentElementDesignMember, stepAngleDeg, out points, out pointsDistancesAlongPath);
                return;
            }
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// A point has no length, so the result is that one point at distance 0.
        /// </summary>
        public static void ConvertPoint3DToPointList(IPoint3D point3D, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            points.Add(point3D.Clone());
            distancesAlongPath.Add(0);
        }

        /// <summary>
        /// Walks the segments in order, starting from position 0 at distance 0. A line adds its end
        /// point and the straight distance from the previous point. An arc adds its sampled points,
        /// offsetting their arc lengths by the distance reached so far. Example: a line from
        /// (0,0,0) to (3,4,0), then a quarter arc of radius 2, ends at distance 5 + π ≈ 8.14.
        /// </summary>
        public static void ConvertPolyLine3DoPointList(IPolyLine3D polyLine3D, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            // A null or segment-less polyline gives empty lists, not null.
            if (polyLine3D == null || polyLine3D.GetSegmentCount() <= 0)
                return;
            double actDistanceAlongPath = 0;
            IPoint3D lastPoint = polyLine3D.GetPosition(0).Clone();
            points.Add(lastPoint.Clone());
            distancesAlongPath.Add(0);
            using (IEnumerator<ISegment3D> enumerator = polyLine3D.Segments.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ISegment3D el = enumerator.Current;
                    if (el.GetSegmentType() == SegmentType.Line)
                    {
                        points.Add(el.GetEndPoint().Clone());
                        actDistanceAlongPath += lastPoint.DistanceFrom(el.GetEndPoint());
                        distancesAlongPath.Add(actDistanceAlongPath);
                        lastPoint = el.GetEndPoint();
                    }
                    else if (el.GetSegmentType() == SegmentType.Arc)
                    {
                        IArcSegment3D arc = el as IArcSegment3D ?? throw new Exception("Incorrect segment - should be IArcSegment3D");
                        List<IRebarPoint3D> arcPoints = null;
                        List<double> arcDist;
                        ConvertArcSegment3DToPointList(arc, stepAngleDeg, out arcPoints, out arcDist);
                        // Index 0 of the arc list is the arc's start, which was already added as
                        // the last point, so copying starts at 1.
                        for (int i = 1; i < arcPoints.Count; i++)
                        {
                            points.Add(arcPoints[i].Clone());
                            distancesAlongPath.Add(actDistanceAlongPath + arcDist[i]);
                        }
                        // The arc's last distance is its full arc length, which moves the running
                        // total to the arc's end.
                        actDistanceAlongPath += arcDist[arcDist.Count - 1];
                        lastPoint = points[points.Count - 1];
                    }
                    else
                    {
                        el.GetSegmentType();
                        // Any segment type other than line or arc throws NotSupportedException.
                        throw new NotSupportedException();
                    }
                }
            }
            return;
        }


        /// <summary>
        /// A null member leaves both outputs null; otherwise the member's axis geometry is sampled
        /// as a polyline.
        /// </summary>
        public static void ConvertMember1DToPointList(IMember1D member1D, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = null;
            distancesAlongPath = null;
            if (member1D == null)
                return;
            ConvertPolyLine3DoPointList(member1D.GetAxisGeometry(), stepAngleDeg, out points, out distancesAlongPath);
        }

        /// <summary>
        /// Chains the members' axes into one path. Each member's distances are shifted by the last
        /// distance reached so far. For every member after index 0, the first point is dropped as
        /// the joint with the previous member. Null members are skipped and leave the running total
        /// unchanged. Example: members with distances [0, 2, 5] and [0, 3] give [0, 2, 5, 8].
        /// </summary>
        public static void ConvertRebarParentElementDesignMemberToPointList(IRebarParentElementDesignMember rebarParentElementDesignMember, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
        {
            points = new List<IRebarPoint3D>();
            distancesAlongPath = new List<double>();
            if (rebarParentElementDesignMember == null)
                return;
            double addedDistanceAlongPath = 0;
            for (int j = 0; j < rebarParentElementDesignMember.Count(); j++)
            {
                IMember1D member = rebarParentElementDesignMember[j];
                if (member != null)
                {
                    List<IRebarPoint3D> memberPoints;
                    List<double> memberDistAlongPath;
                    ConvertMember1DToPointList(member, stepAngleDeg, out memberPoints, out memberDistAlongPath);
                    // The shift is done in place on the member's own list before that list is
                    // copied into the result.
                    for (int i = 0; i < memberDistAlongPath.Count; i++)
                    {
                        List<double> dist = memberDistAlongPath;
                        dist[i] = dist[i] + addedDistanceAlongPath;
                    }
                    // Whether the first point is dropped depends only on j, not on whether
                    // anything has been added yet, so it also happens when member 0 was null.
                    if (j > 0)
                    {
                        points.AddRange(memberPoints.GetRange(1, memberPoints.Count - 1));
                        distancesAlongPath.AddRange(memberDistAlongPath.GetRange(1, memberDistAlongPath.Count - 1));
                    }
                    else
                    {
                        points.AddRange(memberPoints);
                        distancesAlongPath.AddRange(memberDistAlongPath);
                    }
                    // The shifted last distance is already cumulative, so it is assigned rather
                    // than added.
                    addedDistanceAlongPath = memberDistAlongPath[memberDistAlongPath.Count - 1];
                }
            }
        }

        #region create cross section

        /// <param name="reinforcementSourceMode"> Type of reinforcement source </param>
        /// <param name="relativeLocationSection">relative position of cross sections on beam - to distinguish when no geometry is relative 0-1</param>
        public static void CreateCrossSection(List<IRebarSingle> rebarSingle, List<IRebarStirrups> rebarStirrups,
            ReinforcementSourceType reinforcementSourceMode, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern,
            double relativeLocationSection,
            out List<IRebarSingleInSection> rebarSinglesInSection, out List<IRebarStirrupInSection> rebarStirrupsInSection)
        {
            rebarSinglesInSection = new List<IRebarSingleInSection>();
            rebarStirrupsInSection = new List<IRebarStirrupInSection>();
            // If either input list is null, both outputs stay empty.
            if (rebarSingle == null || rebarStirrups == null)
                return;

            for (int i = 0; i < rebarSingle.Count; i++)
            {
                List<List<IRebarSingleGeometry>> singlesGeometry = null;
                List<List<PolyLine3DRelativePositions>> singlesPath = null;

                GetRebarSingleGeometry(rebarSingle[i], reinforcementSourceMode, stepAngleDeg, existingPartsPattern, out singlesGeometry, out singlesPath);

                // The section frame is built from this rebar's own path at the relative location,
                // so each single rebar is cut by its own plane; a null entry passes a null path.
                LCSysAtPath elementSectionPos = CreateAxisCoordinateSystemAtPath(rebarSingle[i] is IRebarSingle ? (rebarSingle[i] as IRebarSingle).Path : null, relativeLocationSection);
                // Each geometry group can give one section entry; groups that the plane misses
                // return null and are skipped.
                for (int j = 0; j < singlesGeometry.Count; j++)
                {
                    IRebarSingleInSection rebarSingleInSection = GetRebarSingleInCrossSection(singlesGeometry[j], elementSectionPos);
                    if (rebarSingleInSection != null)
                    {
                        // Only this overload records the relative location on the result.
                        rebarSingleInSection.Position = relativeLocationSection;

                        rebarSingleInSection.RebarSingle = rebarSingle[i];
                        rebarSinglesInSection.Add(rebarSingleInSection);
                    }
                }
            }
            for (int i = 0; i < rebarStirrups.Count; i++)
            {
                List<IRebarStirrupGeometry> stirrupsGeometry = null;
                double diameter = 0;
                // The diameter is passed by reference, but its value is not read afterwards in
                // this method.
                GetRebarStirrupGeometry(rebarStirrups[i], false, ref diameter, stepAngleDeg, existingPartsPattern, out stirrupsGeometry);

                IRebarStirrupInSection rebarStirrupInSection = CreateRebarStirrupSection(rebarStirrups[i], relativeLocationSection, stirrupsGeometry);
                if (rebarStirrupInSection != null)
                {
                    rebarStirrupInSection.RebarStirrups = rebarStirrups[i];
                    rebarStirrupsInSection.Add(rebarStirrupInSection);
                }
            }
        }

        /// <param name="reinforcementSourceMode"> Type of reinforcement source </param>
        /// <param name="sectionCSys">Coordinate system for creating section</param>
        public static void CreateCrossSection(List<IRebarSingle> rebarSingle, List<IRebarStirrups> rebarStirrups, ReinforcementSourceType reinforcementSourceMode,
            double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern, LCSysAtPath sectionCSys,
            out List<IRebarSingleInSection> rebarSinglesInSection, out List<IRebarStirrupInSection> rebarStirrupsInSection)
        {
            rebarSinglesInSection = new List<IRebarSingleInSection>();
            rebarStirrupsInSection = new List<IRebarStirrupInSection>();
            if (rebarSingle == null || rebarStirrups == null)
                return;

            // The point and normal are taken from sectionCSys once, so every single rebar and
            // stirrup is cut by the same plane.
            IPoint3D sectionPoint = sectionCSys.GetPointOnSection2D();
            Vector3D normal = sectionCSys.GetNormalVectorOnSection2D();

            for (int i = 0; i < rebarSingle.Count; i++)
            {
                List<List<IRebarSingleGeometry>> singlesGeometry = null;
                List<List<PolyLine3DRelativePositions>> singlesPath = null;
                GetRebarSingleGeometry(rebarSingle[i], reinforcementSourceMode, stepAngleDeg, existingPartsPattern, out singlesGeometry, out singlesPath);
                for (int j = 0; j < singlesGeometry.Count; j++)
                {
                    IRebarSingleInSection rebarSingleInSection = GetRebarSingleInCrossSection(singlesGeometry[j], normal, sectionPoint);
                    if (rebarSingleInSection != null)
                    {
                        rebarSingleInSection.RebarSingle = rebarSingle[i];
                        rebarSinglesInSection.Add(rebarSingleInSection);
                    }
                }
            }
            for (int i = 0; i < rebarStirrups.Count; i++)
            {
                List<IRebarStirrupGeometry> stirrupsGeometry = null;
                double diameter = 0;
                GetRebarStirrupGeometry(rebarStirrups[i], false, ref diameter, stepAngleDeg, existingPartsPattern, out stirrupsGeometry);
                IRebarStirrupInSection rebarStirrupInSection = CreateRebarStirrupSection(rebarStirrups[i], sectionPoint, normal, stirrupsGeometry);
                if (rebarStirrupInSection != null)
                {
                    rebarStirrupInSection.RebarStirrups = rebarStirrups[i];
                    rebarStirrupsInSection.Add(rebarStirrupInSection);
                }
            }
        }


        /// <summary>
        /// Reduces the coordinate system to its section point and normal, then delegates to the
        /// overload that takes them.
        /// </summary>
        private static IRebarSingleInSection GetRebarSingleInCrossSection(List<IRebarSingleGeometry> rebarSinglesGeometry, LCSysAtPath sectionCSys)
        {
            IPoint3D point3D = sectionCSys.GetPointOnSection2D();
            Vector3D normal3D = sectionCSys.GetNormalVectorOnSection2D();

            return GetRebarSingleInCrossSection(rebarSinglesGeometry, normal3D, point3D);
        }

        #endregion
    }
}
