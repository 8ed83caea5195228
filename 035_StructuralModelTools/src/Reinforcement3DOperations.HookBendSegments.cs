/*
 * Builds the segments of a rebar hook at one end of a bar, plus small helpers for sorting members
 * and for positions along rebar paths. CreateHookBendSegments works out direction vectors from the
 * bar's start-to-end direction and the hook's direction. It then returns either one straight
 * segment from the hook tip, or a chain of short line chords that approximate the bend plus an
 * optional straight leg, ordered so the chain meets the bar at the correct end. It also moves the
 * passed-in start point in place. SortRebarParentElementDesignMember collects the IMember1D items
 * of a design member and hands them to CheckMember sorting, while the interpolation helpers and
 * GetRelativePositionAlongPath map positions along a path.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    /// <summary>
    /// Operations with Reinforcement 3D.- operations
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Create hook.
        /// </summary>
        /// <param name="fisrtPoint">Start point of rebar.</param>
        /// <param name="secondPoint">End point of rebar.</param>
        /// <param name="hook">Specification of the hook.</param>
        /// <param name="isStartEnd">1 if the hook is on the Start point, 2 End point.</param>
        /// <param name="addBend">
        /// True - Add bend arc segment for each hook. False- Add only one straight segment for the hook.
        /// </param>
        /// <param name="arcStepAngleBendDeg">Angle between the arc control points for the bend of the hook.</param>
        /// <returns>Segments.</returns>
        internal static List<ISegment3D> CreateHookBendSegments(IRebarPoint3D fisrtPoint, IPoint3D secondPoint, IRebarHookBend hook, byte isStartEnd, bool addBend, double arcStepAngleBendDeg)
        {
            // A missing point returns null rather than throwing, so callers must check the list
            // for null before using it.
            if (fisrtPoint == null || secondPoint == null)
            {
                return null;
            }

            if (hook == null)
            {
                return null;
            }

            List<ISegment3D> segments = new List<ISegment3D>();
            IRebarPoint3D startPoint = fisrtPoint;
            IPoint3D endPoint = secondPoint;

            double diameter = hook.DiameterMandrel;

            // A mandrel diameter within 1E-9 of zero returns null; every bend offset below is one
            // diameter long, so a zero value would collapse the arc.
            if (CI.Common.DoubleOperations.IsZero(diameter, 1E-9))
            {
                return null;
            }

            CheckMember.Reserve(startPoint, 0);

            // main direction
            Vector3D v1 = CI.Geometry3D.VectorOperations3D.CreateVector(startPoint, endPoint);
            // l keeps the value Normalize returns for v1; it is used only in the
            // FlatSectionRotation check at the end, where a negative shift whose magnitude reaches
            // l is refused.
            double l = VectorOperations3D.Normalize(ref v1);
            v1 = VectorOperations3D.GetPerpendicular(ref v1);
            Vector3D v2 = VectorOperations3D.GetPerpendicular(ref v1);

            // main direction in opposite direction
            Vector3D lastV1 = CI.Geometry3D.VectorOperations3D.CreateVector(endPoint, startPoint);

            // hook normal and hook direction switch
            // consider isNormalInHookBendInvers
            Vector3D hookNormal = new Vector3D();
            // hookNormal is a new vector filled component by component from v1, so the sign flip
            // below changes only hookNormal and leaves v1 as it was for hookNomal2.
            VectorOperations3D.SetVector(ref hookNormal, VectorOperations3D.VectorX(ref v1), VectorOperations3D.VectorY(ref v1), VectorOperations3D.VectorZ(ref v1));
            hookNormal = VectorOperations3D.GetPerpendicular(ref hookNormal);
            Vector3D hookDirection = hook.HookDirection;
            Vector3D hookDir = VectorOperations3D.GetPerpendicular(ref hookDirection);

            // When IsNormalInHookBendInvers is set, each component of hookNormal is negated,
            // putting the hook on the opposite side; for example (0,0,1) becomes (0,0,-1).
            if (hook.IsNormalInHookBendInvers)
            {
                VectorOperations3D.SetVectorX(ref hookNormal, -VectorOperations3D.VectorX(ref hookNormal));
                VectorOperations3D.SetVectorY(ref hookNormal, -VectorOperations3D.VectorY(ref hookNormal));
                VectorOperations3D.SetVectorZ(ref hookNormal, -VectorOperations3D.VectorZ(ref hookNormal));
            }

            // If the hook direction is parallel to the normal within 1E-10, the cross product
            // below would be degenerate, so global X, then Y, then Z are tried in turn; if Z is
            // parallel as well, the method throws.
            if (VectorOperations3D.IsParallel(hookNormal, hookDir, 1E-10))
            {
                VectorOperations3D.SetVector(ref hookDir, 1, 0, 0);
                if (VectorOperations3D.IsParallel(hookNormal, hookDir, 1E-10))
                {
                    VectorOperations3D.SetVector(ref hookDir, 0, 1, 0);
                    if (VectorOperations3D.IsParallel(hookNormal, hookDir, 1E-10))
                    {
                        VectorOperations3D.SetVector(ref hookDir, 0, 0, 1);
                        if (VectorOperations3D.IsParallel(hookNormal, hookDir, 1E-10))
                        {
                            throw new Exception();
                        }
                    }
                }
            }

            // The bend axis comes from the cross product of hookNormal and hookDir. It is the
            // rotation axis passed to GetPerpendicularPoint and to the arc helpers below.
            Vector3D temp = VectorOperations3D.Cross(hookNormal, hookDir);
            Vector3D bendAxis = VectorOperations3D.GetPerpendicular(ref temp);

            temp = VectorOperations3D.Cross(bendAxis, v1);
            Vector3D hookNomal2 = VectorOperations3D.GetPerpendicular(ref temp);

            // p01 is a fresh point at the start, moved along v2 by MinLengthEnd. Rotating it about
            // bendAxis through BendAngle gives p04, the hook tip, and the vector from p04 back to
            // startPoint gives hookLegDir.
            Point3D p01 = VectorOperations3D.CreatePoint(startPoint);

            VectorOperations3D.Move(p01, v2, hook.MinLengthEnd);

            IPoint3D p04 = VectorOperations3D.GetPerpendicularPoint(p01, startPoint, bendAxis, hook.BendAngle);
            temp = VectorOperations3D.CreateVector(p04, startPoint);
            Vector3D hookLegDir = VectorOperations3D.GetPerpendicular(ref temp);

            // Without a bend, the hook is a single line from the tip. For isStartEnd 1 it runs
            // from the tip to the start, so it ends where the bar begins; for 2 it runs from the
            // start to the tip; any other value throws.
            if (!addBend)
            {
                // The tip is rotated about hookNormal through RotationAngle around startPoint, the
                // same rotation later applied to every bend point, so both modes turn the hook
                // identically.
                IRebarPoint3D hookEnd = CheckMember.Reserve(VectorOperations3D.GetPerpendicularPoint(p04, startPoint, hookNormal, hook.RotationAngle));
                ILineSegment3D hookSegment = null;
                if (1 == isStartEnd)
                {
                    hookSegment = new LineSegment3D(hookEnd, startPoint);
                }
                else if (2 == isStartEnd)
                {
                    hookSegment = new LineSegment3D(startPoint, hookEnd);
                }
                else
                {
                    throw new Exception();
                }

                segments.Add(hookSegment);
                return segments;
            }

            // For the bent hook, p02 is startPoint shifted by the mandrel diameter along the
            // helper result of the reversed main direction. At the end of the method it becomes
            // the bar's new start point.
            Point3D p02 = VectorOperations3D.CreatePoint(startPoint);
            Vector3D backDir = VectorOperations3D.GetPerpendicular(ref lastV1);
            VectorOperations3D.Move(p02, backDir, diameter);

            // co lies one diameter from p02 along hookNomal2. p03 lies one diameter from co along
            // a direction built from p02, startPoint and p04, so both arc ends sit a diameter away
            // from co.
            Point3D co = VectorOperations3D.CreatePoint(p02);
            VectorOperations3D.GetPerpendicular(ref hookNomal2);
            VectorOperations3D.Move(co, hookNomal2, diameter);

            temp = VectorOperations3D.CreateVector(VectorOperations3D.CreatePoint(p02, startPoint, p04), p02);
            Vector3D arcDir = VectorOperations3D.GetPerpendicular(ref temp);
            Point3D p03 = VectorOperations3D.CreatePoint(co);
            Vector3D arcDir2 = VectorOperations3D.GetPerpendicular(ref arcDir);

            VectorOperations3D.Move(p03, arcDir2, diameter);

            double arcAngle = 0;

            // arcAngle is the value the helper returns for the arc from p02 to p03 about bendAxis
            // with radius diameter. Below, it is subtracted from MinLengthEnd to size the straight
            // leg.
            arcAngle = VectorOperations3D.AngleBetweenCenterAndRotationVector(co, p02, p03, bendAxis, diameter);

            List<IRebarPoint3D> resultBendRebarPoints = null;
            List<double> resultBendRebarLocations = null;

            // The arc is split into points with arcStepAngleBendDeg between neighbours. n points
            // give n-1 chords, so a result with a single point yields no arc segments.
            VectorOperations3D.SegmentPointAlongArcWithRotation(co, p02, p03, bendAxis, diameter, arcStepAngleBendDeg, out resultBendRebarPoints, out resultBendRebarLocations);

            List<ISegment3D> arcSegments = new List<ISegment3D>();

            // For a start hook the points are walked from last to first, so the chords flow toward
            // the bar; for an end hook they run first to last. For example, points A,B,C give C→B,
            // B→A at the start and A→B, B→C at the end.
            if (1 == isStartEnd)
            {
                for (int i = resultBendRebarPoints.Count - 1; i > 0; i--)
                {
                    // Each chord end is rotated about hookNormal through RotationAngle around
                    // startPoint, then passed through CheckMember.Reserve, so neighbouring chords
                    // share the same computed position.
                    IRebarPoint3D p31 = CheckMember.Reserve(VectorOperations3D.GetPerpendicularPoint(resultBendRebarPoints[i], startPoint, hookNormal, hook.RotationAngle));
                    IRebarPoint3D p32 = CheckMember.Reserve(VectorOperations3D.GetPerpendicularPoint(resultBendRebarPoints[i - 1], startPoint, hookNormal, hook.RotationAngle));

                    LineSegment3D seg = new LineSegment3D(p31, p32);
                    arcSegments.Add(seg);
                }
            }
            else if (2 == isStartEnd)
            {
                for (int i = 0; i < resultBendRebarPoints.Count - 1; i++)
                {
                    IRebarPoint3D p31 = CheckMember.Reserve(VectorOperations3D.GetPerpendicularPoint(resultBendRebarPoints[i], startPoint, hookNormal, hook.RotationAngle));
                    IRebarPoint3D p32 = CheckMember.Reserve(VectorOperations3D.GetPerpendicularPoint(resultBendRebarPoints[i + 1], startPoint, hookNormal, hook.RotationAngle));
                    LineSegment3D seg = new LineSegment3D(p31, p32);
                    arcSegments.Add(seg);
                }
            }
            else
            {
                throw new Exception();
            }

            ILineSegment3D orthoSegment = null;
            // A straight leg is added only when MinLengthEnd minus arcAngle is positive. For
            // example, MinLengthEnd 0.1 and arcAngle 0.04 give a leg of 0.06 that starts at p03
            // and runs along the helper result of hookLegDir.
            double lengthStraightSegment = hook.MinLengthEnd - arcAngle;
            if (lengthStraightSegment > 0)
            {
                Point3D cPointLS = VectorOperations3D.CreatePoint(p03);
                Vector3D pdV2 = VectorOperations3D.GetPerpendicular(ref hookLegDir);
                VectorOperations3D.Move(cPointLS, pdV2, lengthStraightSegment);
                IPoint3D p31 = VectorOperations3D.GetPerpendicularPoint(p03, startPoint, hookNormal, hook.RotationAngle);
                IPoint3D p32 = VectorOperations3D.GetPerpendicularPoint(cPointLS, startPoint, hookNormal, hook.RotationAngle);
                IRebarPoint3D rp31 = CheckMember.Reserve(p31);
                IRebarPoint3D rp32 = CheckMember.Reserve(p32);
                // The leg follows the same direction rule as the chords: toward the arc for a
                // start hook, away from it for an end hook.
                if (1 == isStartEnd)
                {
                    orthoSegment = new LineSegment3D(rp32, rp31);
                }
                else if (2 == isStartEnd)
                {
                    orthoSegment = new LineSegment3D(rp31, rp32);
                }
                else
                {
                    throw new Exception();
                }
            }

            // This order keeps the chain continuous. Start hooks list the leg and then the arc,
            // ending at the bar; end hooks list the arc and then the leg.
            if (1 == isStartEnd)
            {
                if (null != orthoSegment)
                {
                    segments.Add(orthoSegment);
                }

                segments.AddRange(arcSegments);
            }
            else if (2 == isStartEnd)
            {
                segments.AddRange(arcSegments);
                if (null != orthoSegment)
                {
                    segments.Add(orthoSegment);
                }
            }
            else
            {
                throw new Exception();
            }

            // The caller's start point object is overwritten with p02's coordinates, so after the
            // call the bar begins where the bend starts rather than at the original point.
            startPoint.X = p02.X;
            startPoint.Y = p02.Y;
            startPoint.Z = p02.Z;

            // Over first rebar point
            if (false == CI.Common.DoubleOperations.IsZero(hook.FlatSectionRotation, 1e-9))
            {
                bool radianIsValid = true;
                if (hook.FlatSectionRotation < 0)
                {
                    if (Math.Abs(hook.FlatSectionRotation) >= l)
                    {
                        radianIsValid = false;
                    }
                }

                if (radianIsValid)
                {
                    // Line segments move both ends and arc segments also move their arc point; any
                    // other segment type throws NotSupportedException.
                    for (int i = 0; i < segments.Count; i++)
                    {
                        if (segments[i] is LineSegment3D)
                        {
                            LineSegment3D orSegment = segments[i] as LineSegment3D;
                            VectorOperations3D.Move(orSegment.EndPoint, v2, hook.FlatSectionRotation);
                            VectorOperations3D.Move(orSegment.StartPoint, v2, hook.FlatSectionRotation);
                        }
                        else if (segments[i] is ArcSegment3D)
                        {
                            ArcSegment3D orSegment = segments[i] as ArcSegment3D;
                            VectorOperations3D.Move(orSegment.EndPoint, v2, hook.FlatSectionRotation);
                            VectorOperations3D.Move(orSegment.StartPoint, v2, hook.FlatSectionRotation);
                            VectorOperations3D.Move(orSegment.ArcPoint, v2, hook.FlatSectionRotation);
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }

                    VectorOperations3D.Move(startPoint, v2, hook.FlatSectionRotation);
                }
            }

            return segments;
        }

        /// <summary>
        /// Sort all members in the RebarParentElementDesignMember.
        /// The sorted members are output to the parameter <see cref="sortedMembers"/>.
        /// Sorting: uses <see cref="CheckMember.SortMembersConnectivityWithNeutralAxis(IList{IMember1D}, bool, bool, IList{IRigidLink})"/>.
        /// <br/>Cannot sort if at least one points on the proper design member has ReserveDTO it's null or CantorIndex is equal 0.
        /// </summary>
        /// <param name="rebarParentElementDesignMember">The rebar parent element design member.</param>
        /// <param name="consistentOrientation">Specifies whether the orientation can be reversed during the sorting of members.</param>
        /// <param name="sameMaterialTypeOnly">Specifies witch is more prior: consistentOrientation or sameMaterialTypeOnly </param>
        /// <param name="sortedMembers">The sorted members.</param>
        /// <param name="rigidLinks">The rigid links</param>
        /// <returns><see cref="CheckMember.SortMembersConnectivityWithNeutralAxis(IList{IMember1D}, bool, bool, IList{IRigidLink})"/></returns>
        /// <seealso cref="CheckMember.SortMembersConnectivityWithNeutralAxis(IList{IMember1D}, bool, bool, IList{IRigidLink})"/>
        /// <exception cref="CheckMember.MultipleChoiceException">Sorting is not worked for cases that have multiple choice.</exception>
        public static int SortRebarParentElementDesignMember(IRebarParentElementDesignMember rebarParentElementDesignMember, bool consistentOrientation, bool sameMaterialTypeOnly, out IList<IMember1D> sortedMembers, IEnumerable<IRigidLink> rigidLinks)
        {
            // sortedMembers is set first so that it is null on the -4 return when no design member
            // is present.
            sortedMembers = null;
            CI.Common.CheckMember.IDesignMember designMember = rebarParentElementDesignMember.DesignMember;
            if (designMember == null)
            {
                return -4;
            }

            // Items of Memeber1Ds that are not IMember1D are dropped. Each item is fetched with
            // ElementAt by index, and the capacity given to the list is only a starting size.
            List<IMember1D> members = new List<IMember1D>(designMember.Memeber1Ds.Count());
            for (int i = 0; i < designMember.Memeber1Ds.Count(); i++)
            {
                IMember1D member = designMember.Memeber1Ds.ElementAt(i) as IMember1D;
                if (member != null)
                {
                    members.Add(member);
                }
            }

            // Both the result code and sortedMembers come from
            // CheckMember.SortMembersConnectivityWithNeutralAxis, which fills sortedMembers by
            // ref.
            return CheckMember.SortMembersConnectivityWithNeutralAxis(members, consistentOrientation, sameMaterialTypeOnly, ref sortedMembers, rigidLinks);
        }

        /// <summary>
        /// Linear interpolation of double.
        /// </summary>
        /// <param name="value1">Value #1.</param>
        /// <param name="value2">Value #2.</param>
        /// <param name="location1">Relative position #1.</param>
        /// <param name="location2">relative position #2.</param>
        /// <param name="location">Interpolation at relative position.</param>
        /// <returns>Interpolated value.</returns>
        internal static double LinearInterpolation(double value1, double value2, double location1, double location2, double location)
        {
            // When the two locations coincide within 1E-9, value1 is returned to avoid dividing by
            // zero. Otherwise, values 10 and 20 at locations 0 and 1 give 12.5 at location 0.25,
            // and locations outside the range extrapolate.
            double deltaLocation = location2 - location1;
            if (CI.Common.DoubleOperations.IsZero(deltaLocation, 1E-09))
            {
                return value1;
            }

            return value1 + ((value2 - value1) * (location - location1) / deltaLocation);
        }

        /// <summary>
        /// Linear interpolation of IPoint3D.
        /// </summary>
        /// <param name="value1">Value #1.</param>
        /// <param name="value2">Value #2.</param>
        /// <param name="location1">Relative position #1.</param>
        /// <param name="location2">relative position #2.</param>
        /// <param name="location">Interpolation at relative position.</param>
        /// <returns>Interpolated value.</returns>
        internal static IPoint3D LinearInterpolationPoint3D(IPoint3D value1, IPoint3D value2, double location1, double location2, double location)
        {
            double deltaLocation = location2 - location1;
            if (CI.Common.DoubleOperations.IsZero(deltaLocation, 1E-09))
            {
                // Coincident locations return CheckMember.Reserve of value1 instead of an
                // interpolated point.
                return CheckMember.Reserve(value1);
            }
            // For example, locations 2 and 6 with location 3 give a ratio of 0.25, so the new
            // RebarPoint3D lies a quarter of the way from value1 to value2 on each axis.
            double ratio = (location - location1) / deltaLocation;

            RebarPoint3D point3D = new RebarPoint3D();

            point3D.X = (value1.X + ((value2.X - value1.X) * ratio));
            point3D.Y = (value1.Y + ((value2.Y - value1.Y) * ratio));
            point3D.Z = (value1.Z + ((value2.Z - value1.Z) * ratio));

            return point3D;
        }

        /// <summary>
        /// Linear interpolation of IRebarPoint3D.
        /// </summary>
        /// <param name="value1">Value #1.</param>
        /// <param name="value2">Value #2.</param>
        /// <param name="location1">Relative position #1.</param>
        /// <param name="location2">relative position #2.</param>
        /// <param name="location">Interpolation at relative position.</param>
        /// <returns>Interpolated value.</returns>
        internal static IRebarPoint3D LinearInterpolationPoint3D(IRebarPoint3D value1, IRebarPoint3D value2, double location1, double location2, double location)
        {
            double deltaLocation = location2 - location1;
            if (CI.Common.DoubleOperations.IsZero(deltaLocation, 1E-09))
            {
                return CheckMember.Reserve(value1);
            }

            double ratio = (location - location1) / deltaLocation;

            RebarPoint3D point3D = new RebarPoint3D();

            point3D.X = (value1.X + ((value2.X - value1.X) * ratio));
            point3D.Y = (value1.Y + ((value2.Y - value1.Y) * ratio));
            point3D.Z = (value1.Z + ((value2.Z - value1.Z) * ratio));
            // Unlike the IPoint3D overload, this one sets CantorIndex on the new point explicitly.
            point3D.CantorIndex = 0;

            return point3D;
        }

        /// <summary>
        /// Gets the relative position along path for given rebar parent element.
        /// </summary>
        /// <param name="rebarParentElement">The rebar parent element.</param>
        /// <param name="itemIndex">Index of the path item.</param>
        /// <param name="relativePositionOnItem">The location on the path items.</param>
        /// <param name="relativePositionAlongPath">The relative position along path.</param>
        /// <returns></returns>
        public static bool GetRelativePositionAlongPath(IRebarParentElementBase rebarParentElement, int itemIndex, double relativePositionOnItem, out double relativePositionAlongPath)
        {
            // A point parent has no path to walk, so the position on the item is returned
            // unchanged. Polyline, member and design member parents delegate to CheckMember with
            // the matching cast, and any other parent type throws NotSupportedException.
            if (rebarParentElement is IRebarParentElementPoint3D)
            {
                relativePositionAlongPath = relativePositionOnItem;
                return true;
            }
            else if (rebarParentElement is IRebarParentElementPolyline3D)
            {
                return CheckMember.GetPolyLine3DRelativePositionAlongPath(rebarParentElement.ParentElement as IPolyLine3D, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementMember1D)
            {
                return CheckMember.GetMember1DRelativePositionAlongPath(rebarParentElement.ParentElement as IMember1D, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }
            else if (rebarParentElement is IRebarParentElementDesignMember)
            {
                return CheckMember.GetRebarParentElementDesignMemberRelativePositionAlongPath(rebarParentElement as IRebarParentElementDesignMember, itemIndex, relativePositionOnItem, out relativePositionAlongPath);
            }

            throw new NotSupportedException();
        }
    }
}
