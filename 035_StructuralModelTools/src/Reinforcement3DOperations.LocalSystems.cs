/*
 * Converts reinforcement stirrup geometry between coordinate frames and collects local coordinate
 * systems (LCSysAtPath) for the element a rebar is attached to. Point transformation writes the
 * result back into the given point, and the polyline methods rebuild a new polyline segment by
 * segment from converted line and arc points. GetLCSysRebarParentElement picks a helper by the
 * kind of parent (point, polyline, member or design member), and each helper returns a list of
 * frames at a relative position, with one entry for each segment or member the position lookup
 * reports. The first and last item methods choose one frame from that list, and
 * GetLCSysPoint3DRebarSingle packs per-point data for a point parent into single-segment output
 * lists.
 */
using CI.BasicTypes;
using CI.Common.CheckMember;
using CI.CrossSection;
using CI.CrossSection.ReinforcedSection;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        #region Static Methods

        /// <summary>
        /// Reinforcement local coordinate system transformation of RebarPoint3D.
        /// </summary>
        public static void TransformRebarStirrupPoint(IPoint3D rebarPoint, IMatrix44 lcs)
        {

            // A null point is a no-op; lcs itself is not checked, so a null matrix with a non-null
            // point fails at the call below.
            if (rebarPoint == null)
                return;

            // GlobalToLocal gives the point's coordinates in the frame lcs; they are copied back
            // into rebarPoint, so the caller's object is changed in place and nothing is returned.
            IPoint3D point = lcs.GlobalToLocal(rebarPoint);
            rebarPoint.X = point.X;
            rebarPoint.Y = point.Y;
            rebarPoint.Z = point.Z;

        }

        /// <summary>
        /// RebarStirrup Geometry translation from relative (shape) local coordinate system to structure local coordinate system 
        /// </summary>
        public static IPolyLine3D TranslateRebarStirrupGeometry(IRebarPolyLine3D rebarStirrupGeometry, Vector3D translation)
        {
            // Both a null input and a geometry whose GetIPolyLine3D yields null return null, so
            // callers must handle null rather than an empty polyline.
            if (rebarStirrupGeometry == null)
                return null;

            IPolyLine3D polyLine = rebarStirrupGeometry.GetIPolyLine3D();
            if (polyLine == null)
                return null;

            // The shift itself is delegated to PolyLine3D.Translate with the given vector.
            return PolyLine3D.Translate(polyLine, translation);
        }

        /// <summary>
        /// RebarStirrup Geometry transformation in relative (shape) local coordinate system from global coordinate system
        /// </summary>
        public static IPolyLine3D TransformRebarStirrupGeometry(IPolyLine3D rebarStirrupGeometry, IMatrix44 lcs)
        {
            if (rebarStirrupGeometry == null)
                return null;

            // The input is only read; the result is collected into a new PolyLine3D built from
            // converted points.
            IPolyLine3D polyLineOrigin = rebarStirrupGeometry;
            IPolyLine3D polyLine = new PolyLine3D();

            for (int i = 0; i < polyLineOrigin.Count; i++)
            {
                ISegment3D segment = null;

                if (polyLineOrigin[i] is ILineSegment3D)
                {
                    ILineSegment3D lineOrigin = (polyLineOrigin[i] as ILineSegment3D);
                    // The transform is applied to the RebarPoint3D returned for each endpoint, and
                    // the segment is then created from those returned points.
                    RebarPoint3D sP3D = RebarPoint3D.GetRebarPoint3D(lineOrigin.StartPoint);
                    TransformRebarStirrupPoint(sP3D, lcs);
                    RebarPoint3D eP3D = RebarPoint3D.GetRebarPoint3D(lineOrigin.EndPoint);
                    TransformRebarStirrupPoint(eP3D, lcs);

                    segment = LineSegment3D.Create(sP3D, eP3D);
                }
                else if (polyLineOrigin[i] is IArcSegment3D)
                {
                    // An arc is rebuilt from its start, mid and end points, so all three must be
                    // transformed for the arc to keep its shape in the new frame.
                    IArcSegment3D arcOrigin = (polyLineOrigin[i] as IArcSegment3D);
                    RebarPoint3D sP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.StartPoint);
                    TransformRebarStirrupPoint(sP3D, lcs);
                    RebarPoint3D mP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.MidPoint);
                    TransformRebarStirrupPoint(mP3D, lcs);
                    RebarPoint3D eP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.EndPoint);
                    TransformRebarStirrupPoint(eP3D, lcs);

                    segment = ArcSegment3D.Create(sP3D, mP3D, eP3D);
                }
                else
                {
                    // Any segment that is neither a line nor an arc aborts the whole conversion;
                    // no partial polyline is returned.
                    throw new NotSupportedException();
                }

                // Every branch that gets here has assigned a segment, so this check only guards
                // the Add.
                if (segment != null)
                    polyLine.Add(segment);
            }

            return polyLine;
        }

        /// <summary>
        /// RebarStirrup Geometry translation from structure local coordinate system to relative (shape) local coordinate system 
        /// </summary>
        public static IPolyLine3D TranslateRebarStirrupGeometry(IPolyLine3D rebarStirrupGeometry, Vector3D translation)
        {
            // Same segment-by-segment rebuild as TransformRebarStirrupGeometry, but each point
            // goes through TranslateRebarStirrupPoint with the vector instead of a matrix
            // transform.
            if (rebarStirrupGeometry == null)
                return null;

            IPolyLine3D polyLineOrigin = rebarStirrupGeometry;
            IPolyLine3D polyLine = new PolyLine3D();

            for (int i = 0; i < polyLineOrigin.Count; i++)
            {
                ISegment3D segment = null;

                if (polyLineOrigin[i] is ILineSegment3D)
                {
                    ILineSegment3D lineOrigin = (polyLineOrigin[i] as ILineSegment3D);
                    RebarPoint3D sP3D = RebarPoint3D.GetRebarPoint3D(lineOrigin.StartPoint);
                    TranslateRebarStirrupPoint(sP3D, translation);
                    RebarPoint3D eP3D = RebarPoint3D.GetRebarPoint3D(lineOrigin.EndPoint);
                    TranslateRebarStirrupPoint(eP3D, translation);

                    segment = LineSegment3D.Create(sP3D, eP3D);
                }
                else if (polyLineOrigin[i] is IArcSegment3D)
                {
                    // Arcs again carry three points, start, mid and end, each passed through the
                    // point translation before the arc is recreated.
                    IArcSegment3D arcOrigin = (polyLineOrigin[i] as IArcSegment3D);
                    RebarPoint3D sP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.StartPoint);
                    TranslateRebarStirrupPoint(sP3D, translation);
                    RebarPoint3D mP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.MidPoint);
                    TranslateRebarStirrupPoint(mP3D, translation);
                    RebarPoint3D eP3D = RebarPoint3D.GetRebarPoint3D(arcOrigin.EndPoint);
                    TranslateRebarStirrupPoint(eP3D, translation);

                    segment = ArcSegment3D.Create(sP3D, mP3D, eP3D);
                }
                else
                {
                    // Unsupported segment types throw here just as in the transform overload.
                    throw new NotSupportedException();
                }

                if (segment != null)
                    polyLine.Add(segment);
            }

            return polyLine;
        }

        /// <summary>
        /// Returns the first frame that GetLCSysRebarParentElement finds at the position, or null
        /// when it returns null or an empty list.
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementFirstItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            List<LCSysAtPath> lcs = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);

            if (lcs == null || lcs.Count <= 0)
                return null;

            return lcs[0];
        }

        /// <summary>
        /// Same lookup as the first-item method, but returns the frame at the end of the list,
        /// which is the second segment or member when two were found.
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementLastItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            List<LCSysAtPath> lcs = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);

            if (lcs == null || lcs.Count <= 0)
                return null;

            return lcs[lcs.Count - 1];
        }

        /// <summary>
        /// For local anchorages 1-start, 2-end
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementLastItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath,
            byte startOrEndPoint)
        {
            List<LCSysAtPath> lcs = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);

            if (lcs == null || lcs.Count <= 0)
                return null;

            // A value of 1 selects the last frame in the list; every other value, including 2,
            // selects the first.
            if (startOrEndPoint == 1)
            {
                return lcs[lcs.Count - 1];
            }
            else
            {
                return lcs[0];
            }
        }

        /// <summary>
        /// Return LCS for RebarParentElement in position
        /// </summary>
        public static List<LCSysAtPath> GetLCSysRebarParentElement(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            // A null parent, or a parent whose underlying element is null, yields null instead of
            // an empty list.
            if (rebarParentElement == null || rebarParentElement.GetIRebarParentElement() == null)
                return null;

            // The type checks run in this order; the design member branch passes the parent
            // itself, while the other branches pass its underlying element cast to the expected
            // geometry type.
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                return GetLCSysPoint3D((rebarParentElement.GetIRebarParentElement() as IPoint3D));
            }
            else if (rebarParentElement is IRebarParentElementPolyline3D)
            {
                return GetLCSysPolyLine3D((rebarParentElement.GetIRebarParentElement() as IPolyLine3D), relativePositionAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementMember1D)
            {
                return GetLCSysMember1D((rebarParentElement.GetIRebarParentElement() as IMember1D), relativePositionAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementDesignMember)
            {
                return GetLCSysRebarParentElementDesignMember((rebarParentElement as IRebarParentElementDesignMember), relativePositionAlongPath);
            }
            else
            {
                // Any other parent kind is rejected with NotSupportedException.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// IPolyLine3D translated YZ origin in the point position
        /// </summary>
        public static List<LCSysAtPath> GetLCSysPoint3D(IPoint3D point3D)
        {
            if (point3D == null)
                return null;

            // The frame's axes match global X, Y and Z, so it only moves the origin to the point;
            // the relative position plays no part for a point parent.
            Matrix44 pointLCS = Matrix44.GetCoordinateSystem(point3D, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));

            List<LCSysAtPath> lcsAt = new List<LCSysAtPath>();
            // The returned list always holds exactly one frame.
            lcsAt.Add(GetLCSysAtPath(pointLCS));

            return lcsAt;
        }

        /// <summary>
        /// IPolyLine3D translated YZ origin in the position along IPolyLine3D
        /// </summary>
        public static List<LCSysAtPath> GetLCSysPolyLine3D(IPolyLine3D polyLine3D, double relativePositionAlongPolyLine3D)
        {
            if (polyLine3D == null)
                return null;

            List<LCSysAtPath> lcsAt = new List<LCSysAtPath>();
            ISegment3D s1 = null;
            double pos1 = 0.0;
            int index1 = -1;
            ISegment3D s2 = null;
            double pos2 = 0.0;
            int index2 = -1;

            // GetElementParameter locates the position on the polyline and reports up to two
            // segments with their local positions; the segment slots left unfilled are treated as
            // absent below.
            PolyLine3D.GetElementParameter(polyLine3D, relativePositionAlongPolyLine3D, out s1, out pos1, out index1, out s2, out pos2, out index2);

            if (s1 != null)
            {
                // The frame on a polyline comes from the Frenet system of the segment at its local
                // position, without any eccentricity.
                IMatrix44 lcs1 = SegmentFrenetCooSys.GetLocalCoordinateSystem(s1, pos1);
                lcsAt.Add(GetLCSysAtPath(lcs1));
            }
            if (s2 != null)
            {
                IMatrix44 lcs1 = SegmentFrenetCooSys.GetLocalCoordinateSystem(s2, pos2);
                lcsAt.Add(GetLCSysAtPath(lcs1));
            }

            return lcsAt;
        }

        /// <summary>
        /// GetLCSwithEccentricities
        /// </summary>
        public static List<LCSysAtPath> DMGetLCSwithEccentricities(IDesignMember dm, double relativePositionAlongPath)
        {
            // Takes only the first frame each member lookup returns, so the result has at most two
            // frames, one for each member reported.
            if (dm == null)
                return null;

            List<LCSysAtPath> lcsAt = new List<LCSysAtPath>();
            IMember1D m1 = null;
            double pos1 = 0.0;
            int index1 = -1;
            IMember1D m2 = null;
            double pos2 = 0.0;
            int index2 = -1;

            // This call passes the position variables by ref;
            // GetLCSysRebarParentElementDesignMember makes the same lookup with out parameters.
            UtilsStructuralModelTools.DMGetInternalForcesPositions(dm, relativePositionAlongPath, ref m1, ref pos1, ref index1, ref m2, ref pos2, ref index2);

            if (m1 != null)
            {
                List<LCSysAtPath> lcs = GetLCSysMember1D(m1, pos1);
                // GetLCSysMember1D returns null only for a null member, which the check above
                // excludes, so Count is safe here.
                if (lcs.Count > 0)
                    lcsAt.Add(lcs[0]);
            }
            if (m2 != null)
            {
                List<LCSysAtPath> lcs = GetLCSysMember1D(m2, pos2);
                if (lcs.Count > 0)
                    lcsAt.Add(lcs[0]);
            }

            return lcsAt;
        }

        /// <summary>
        /// IMember1D translated YZ origin in the position along IMember1D
        /// </summary>
        public static List<LCSysAtPath> GetLCSysMember1D(IMember1D member1D, double relativePositionAlongMember1D)
        {
            // A null member gives null; otherwise the list may be empty or hold one or two frames.
            if (member1D == null)
                return null;

            List<LCSysAtPath> lcsAt = new List<LCSysAtPath>();
            ISegment3D s1 = null;
            double pos1 = 0.0;
            int index1 = -1;
            ISegment3D s2 = null;
            double pos2 = 0.0;
            int index2 = -1;

            // The position is resolved on the member's axis geometry, so the segments found are
            // axis segments used to find the 1D elements.
            PolyLine3D.GetElementParameter(member1D.GetAxisGeometry3D(), relativePositionAlongMember1D, out s1, out pos1, out index1, out s2, out pos2, out index2);

            if (s1 != null)
            {
                // If no element lies on the first segment, the method returns at once and the
                // second segment is not examined, so the list can be shorter than the segments
                // found.
                IElement1D e1 = member1D.GetElement1DOnAxis(s1);
                if (e1 == null)
                    return lcsAt;

                // Unlike the polyline case, the frame comes from the element via Element1DGetLCSys
                // at the segment-local position.
                LCSysAtPath lcs1 = UtilsStructuralModelTools.Element1DGetLCSys(e1, pos1);
                lcsAt.Add(lcs1);
            }
            if (s2 != null)
            {
                IElement1D e2 = member1D.GetElement1DOnAxis(s2);
                // A missing element on the second segment returns only the frames collected so
                // far.
                if (e2 == null)
                    return lcsAt;

                LCSysAtPath lcs2 = UtilsStructuralModelTools.Element1DGetLCSys(e2, pos2);
                lcsAt.Add(lcs2);
            }

            return lcsAt;
        }

        /// <summary>
        /// IElement1D translated YZ origin in the position along IElement1D
        /// </summary>
        public static LCSysAtPath GetLCSysElement1D(IElement1D element1D, double relativePositionAlongElement1D)
        {
            if (element1D == null)
                return null;

            // Builds one frame from the element's own local system combined with its global
            // eccentricity, both evaluated at the same relative position.
            LCSysAtPath lcsAt = new LCSysAtPath();
            IMatrix44 lcs = null;

            lcs = element1D.GetLocalCoordinateSystem(relativePositionAlongElement1D);

            // The eccentricity is taken in global coordinates, and SetLCSys pairs it with the
            // local matrix.
            Vector3D eccentriciy = element1D.GetEccentricityGlobal(relativePositionAlongElement1D);
            lcsAt.SetLCSys(lcs, eccentriciy);

            return lcsAt;
        }

        /// <summary>
        /// LCSysRebarParentElementDesignMember
        /// </summary>
        public static List<LCSysAtPath> GetLCSysRebarParentElementDesignMember(IRebarParentElementDesignMember rebarParentElementDesignMember, double relativePositionAlongDesignMember)
        {
            if (rebarParentElementDesignMember == null)
                return null;

            List<LCSysAtPath> lcsAt = new List<LCSysAtPath>();
            IMember1D m1 = null;
            double pos1 = 0.0;
            int index1 = -1;
            IMember1D m2 = null;
            double pos2 = 0.0;
            int index2 = -1;

            // The design member is mapped to up to two members with positions local to each, as in
            // DMGetLCSwithEccentricities.
            UtilsStructuralModelTools.DMGetInternalForcesPositions(rebarParentElementDesignMember, relativePositionAlongDesignMember, out m1, out pos1, out index1, out m2, out pos2, out index2);

            if (m1 != null)
            {
                // All frames from each member are added, not just the first, so two members that
                // each report two segments give four frames.
                lcsAt.AddRange(GetLCSysMember1D(m1, pos1));
            }
            if (m2 != null)
            {
                lcsAt.AddRange(GetLCSysMember1D(m2, pos2));
            }

            return lcsAt;
        }

        /// <summary>
        /// RebarSinge RebarParentElement LCS at path
        /// </summary>
        public static void GetLCSysPoint3DRebarSingle(List<IRebarPoint3D> rebarShapePointMerged, List<IRebarPoint3D> rebarParentElementPointsMerged, List<double> rebarParentElementPointsRelativeDistances, IRebarParentElementPoint3D rebarParentElement, double rebarParentElementLength,
            out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments, out List<List<double>> rebarParentElementRelativeDistancesAlongPathPerSegments, out List<List<IRebarPoint3D>> rebarShapePointMergedPerSegments, out List<List<IRebarPoint3D>> rebarParentElementPointsPerSegments)
        {

            // Outputs are created before any guard, so every early return leaves the caller with
            // empty, non-null lists.
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarParentElementRelativeDistancesAlongPathPerSegments = new List<List<double>>();
            rebarShapePointMergedPerSegments = new List<List<IRebarPoint3D>>();
            rebarParentElementPointsPerSegments = new List<List<IRebarPoint3D>>();

            if (rebarParentElement == null)
                return;

            // With no parent points or no distances there is nothing to split, and the outputs
            // stay empty.
            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <= 0)
                return;
            if (rebarParentElementPointsRelativeDistances == null || rebarParentElementPointsRelativeDistances.Count <= 0)
                return;

            // Points and distances are paired by index, so their counts must be equal.
            if (rebarParentElementPointsMerged.Count != rebarParentElementPointsRelativeDistances.Count)
                throw new ArgumentException();

            if (rebarShapePointMerged != null)
            {
                // Shape points are optional, but when given they must pair one to one with the
                // parent points.
                if (rebarParentElementPointsMerged.Count != rebarShapePointMerged.Count)
                    throw new ArgumentException();
            }

            //all lcs in coordinates, LCS interpolated to the same position as Origin 
            double distRelativeInLocal = 0;
            // A point parent has one fixed frame, so position 0 is passed only to satisfy the
            // signature.
            List<LCSysAtPath> rpe_lcsAtPath = GetLCSysRebarParentElement(rebarParentElement, distRelativeInLocal);
            // A non-null result from the point lookup always holds one frame, so index 0 below is
            // valid.
            if (rpe_lcsAtPath == null)
                return;

            //seperate to segments
            List<LCSysAtPath> seg_rebarParentElementLCS = new List<LCSysAtPath>();
            List<double> seg_rebarParentElementRelativeDistancesAlongPath = new List<double>();
            List<IRebarPoint3D> seg_rebarShapePointCollection = new List<IRebarPoint3D>();
            List<IRebarPoint3D> seg_rebarPoint3DMerged = new List<IRebarPoint3D>();
            // For example, three points with distances 0, 0.5 and 1 yield one segment holding
            // three copies of the same frame, those three distances and the three points.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                seg_rebarParentElementLCS.Add(rpe_lcsAtPath[0]);
                seg_rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                // When no shape points are given, the shape list for the segment stays empty but
                // is still added to the output.
                if (rebarShapePointMerged != null)
                    seg_rebarShapePointCollection.Add(rebarShapePointMerged[i]);
                seg_rebarPoint3DMerged.Add(rebarParentElementPointsMerged[i]);
            }

            // Exactly one segment is produced for a point parent, so each output holds a single
            // inner list.
            rebarParentElementLCSysPerSegments.Add(seg_rebarParentElementLCS);
            rebarParentElementRelativeDistancesAlongPathPerSegments.Add(seg_rebarParentElementRelativeDistancesAlongPath);
            rebarShapePointMergedPerSegments.Add(seg_rebarShapePointCollection);
            rebarParentElementPointsPerSegments.Add(seg_rebarPoint3DMerged);

            return;
        }

        #endregion

    }
}
