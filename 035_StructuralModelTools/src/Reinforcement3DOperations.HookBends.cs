/*
 * Builds straight hook segments at the ends of reinforcement polylines. AndHookBendEnd checks the
 * polyline, turns its last end point into a rebar point and returns a new polyline holding the
 * original line segments followed by the hook segments made at that point. CreateHookBend makes
 * one hook segment at a rebar point from the direction toward the neighbouring point, the hook's
 * direction, radius, orientation angle and length. It orders that segment by which bar end it
 * serves.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Returns the input unchanged when it is null, has no segments or there is no hook to add.
        /// </summary>
        internal static IPolyLine3D AndHookBendEnd(IPolyLine3D geometry, IRebarHookBend endHook, bool addBend, double arcStepAngleBendDeg)
        {
            if (geometry == null || geometry.Count < 1)
            {
                return geometry;
            }

            if (endHook == null)
            {
                return geometry;
            }

            // Swaps in a RebarPoint3D so bend data can be stored on the last vertex; this edits
            // the caller's polyline, not only the returned one.
            if (!(geometry[geometry.Count - 1].EndPoint is IRebarPoint3D))
            {
                geometry[geometry.Count - 1].EndPoint = new RebarPoint3D(geometry[geometry.Count - 1].EndPoint);
            }

            IRebarPoint3D startRebarPoint3D = geometry[geometry.Count - 1].EndPoint as IRebarPoint3D;
            // The last segment's start point gives the direction back along the bar from the hook
            // vertex.
            IPoint3D secondPoint = geometry[geometry.Count - 1].StartPoint;
            var bendSegments = CreateHookBend(startRebarPoint3D, secondPoint, endHook, 2, addBend, arcStepAngleBendDeg);

            IPolyLine3D line = new PolyLine3D();
            // Only straight segments are accepted here and among the hook segments; any other
            // segment type throws.
            for (int i = 0; i < geometry.Count; i++)
            {
                if (!(geometry[i] is ILineSegment3D segment))
                {
                    throw new Exception("Not correct polyline cursor");
                }

                line.Add(geometry[i]);
            }

            // With no hook segments the result holds just the original segments in a new polyline.
            if (bendSegments != null)
            {
                for (int i = 0; i < bendSegments.Count; i++)
                {
                    if (!(bendSegments[i] is ILineSegment3D bendSegment))
                    {
                        throw new Exception("Not correct polyline cursor");
                    }

                    line.Add(bendSegments[i]);
                }
            }

            return line;
        }

        /// <summary>
        /// isStartEnd is 1 for the bar start and 2 for the bar end; any other value throws.
        /// </summary>
        internal static ILineSegment3D CreateHookBend(IRebarPoint3D fisrtPoint, IPoint3D secondPoint, IRebarHookBend hook, byte isStartEnd)
        {
            if ((fisrtPoint == null) || (secondPoint == null))
            {
                return null;
            }

            if (hook == null)
            {
                return null;
            }

            IRebarPoint3D point = fisrtPoint;
            var pPoint = secondPoint;
            // Writes to the caller's point itself, so that vertex takes the hook's bend diameter
            // factor.
            point.BendDiameterFactor = hook.BendDiameterFactor;
            // Points from the hook vertex toward the neighbour, and is reversed when the hook is
            // marked NegativeDirection.
            Vector3D targetVector = (pPoint - point).Normalize();
            Vector3D sourceVector = hook.Direction.Normalize();
            if (hook.NegativeDirection)
            {
                targetVector.X = -targetVector.X;
                targetVector.Y = -targetVector.Y;
                targetVector.Z = -targetVector.Z;
            }

            // When this tolerance check holds against the hook direction, the X, Y and Z axes are
            // tried in turn as the second vector; only if it holds for all three does it throw.
            if (targetVector.EO(sourceVector, 1e-10))
            {
                sourceVector = new Vector3D(1, 0, 0);
                if (targetVector.EO(sourceVector, 1e-10))
                {
                    sourceVector = new Vector3D(0, 1, 0);
                    if (targetVector.EO(sourceVector, 1e-10))
                    {
                        sourceVector = new Vector3D(0, 0, 1);
                        if (targetVector.EO(sourceVector, 1e-10))
                        {
                            throw new Exception("HooK vector wasnot found");
                        }
                    }
                }
            }

            var matrix = MatrixOperations.CreateCoordinateSystemTransformation(point, targetVector, sourceVector);
            var orientationPoint = new Point3D(point);
            Vector3D offsetVector = targetVector.Normalize();
            // A copy of the vertex is moved BendRadius along the target direction, then turned by
            // StartOrientationAngle about the new system's Z axis through the vertex.
            orientationPoint.OffsetSystem(offsetVector, hook.BendRadius);
            var movingPoint = new RebarPoint3D(MatrixOperations.Transform(orientationPoint, point, matrix.AxisZ, hook.StartOrientationAngle));
            // The free hook end gets a zero factor, so no bend is made there.
            movingPoint.BendDiameterFactor = 0;
            var end = MatrixOperations.Transform(movingPoint, point, targetVector, hook.HookLength);
            movingPoint.X = end.X;
            movingPoint.Y = end.Y;
            movingPoint.Z = end.Z;
            ILineSegment3D lineSegment = null;
            // For a start hook the segment runs from the free end into the vertex, so it comes
            // before the bar; for an end hook it leaves the vertex.
            if (1 == isStartEnd)
            {
                lineSegment = new LineSegment3D(movingPoint, point);
            }
            else if (2 == isStartEnd)
            {
                lineSegment = new LineSegment3D(point, movingPoint);
            }
            else
            {
                throw new Exception("Wrong reinforcement side");
            }

            return lineSegment;
        }
    }
}
