/*
 * Computes new point positions after one point of a substructure is moved. Every design member
 * that touches the moved point, matched through the id comparer, has all its points shifted by the
 * same offset. For each design member being updated, interior points are placed again along the
 * new line from the fixed end to the moved point, and the members touching them are dragged along.
 * The result is a lazy sequence of cloned and moved points; the geometry itself is left as it was.
 */
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.SMember.ViewModels.Structure
{
    internal static class UpdateGeometryHelper
    {
        internal static readonly IEqualityComparer<IPoint3D> PointComparer = new Point3DIdIEqualityComparer();

        public static IEnumerable<IPoint3D> UpdateDesignMembers(IPoint3D updatedPoint, IPoint3D originalPoint, ISubStructureGeometry geometry)
        {
            // ToArray fixes the set of members containing the point before all design members are
            // scanned again as dependents.
            var dependentDesignMembers = GetDesignMembersContaingPointById(updatedPoint, geometry.DesignMembers).ToArray();
            return UpdateDesignMembers(updatedPoint, originalPoint, dependentDesignMembers, geometry.DesignMembers);
        }

        internal static IEnumerable<IPoint3D> GetAllPoints(IDesignMemberInSubStructure designMember)
        {
            return GetAllPoints(designMember.Member1Ds.OfType<IMember1D>());
        }

        internal static IEnumerable<IPoint3D> GetAllPoints(IEnumerable<IMember1D> members)
        {
            // Distinct keeps the first occurrence of each id in order, and the update below treats
            // the first and last entries as the member ends.
            return members.SelectMany(m => m.Elements.SelectMany(e => GetAllPoints(e.Segment))).Distinct(PointComparer);
        }

        internal static IEnumerable<IDesignMemberInSubStructure> GetDesignMembersContaingPointById(IPoint3D point, IEnumerable<IDesignMemberInSubStructure> designMembers)
        {
            foreach (var item in designMembers)
            {
                if (item.Member1Ds.OfType<IMember1D>().Any(m => m.ContainsPoint(point)))
                    yield return item;
            }
        }

        internal static IEnumerable<IMember1D> GetMembersContaingPointById(IPoint3D point, IEnumerable<IMember1D> members)
        {
            return members.Where(m => m.ContainsPoint(point));
        }

        internal static IEnumerable<IPoint3D> UpdateDesignMembers(IPoint3D updatedPoint, IPoint3D originalPoint, IEnumerable<IDesignMemberInSubStructure> updatedDesignMembers, IEnumerable<IDesignMemberInSubStructure> dependentDesignMembers, bool dependentMembersOnly = false)
        {
            var dependentMembers = GetMembersToUpdate(updatedPoint, dependentDesignMembers);

            // This offset is applied unchanged to every point of each design member that touches
            // the updated point.
            Vector3D move = (Vector3D)(updatedPoint - originalPoint);

            var points = MovePoints(GetAllPoints(dependentMembers), move);
            if (dependentMembersOnly)
            {
                return points;
            }
            foreach (var dm in updatedDesignMembers)
            {
                var memberPoints = GetAllPoints(dm).ToArray();
                var start = memberPoints[0];
                var end = memberPoints.Last();
                IPoint3D s, e;
                // When the moved point is the first entry, start and end are swapped, so start is
                // always the end that stays put and end is the old position of the moving end.
                if (PointComparer.Equals(start, updatedPoint))
                {
                    s = end;
                    e = updatedPoint;
                    (end, start) = (start, end);
                }
                else
                {
                    s = start;
                    e = updatedPoint;
                }

                double length = (end - start).Length;
                var dependentAxis = e - s;
                double dependentAxisLength = dependentAxis.Length;

                // Each interior point goes to start plus the new axis scaled by its old distance
                // from start over the old length. Example: with start (0,0,0), old end (10,0,0),
                // updated point (20,0,0) and interior point (5,0,0), l is 5, pointMove is
                // (20,0,0)*0.5-(5,0,0)=(5,0,0), and the new position is (10,0,0). With two points
                // or fewer there are no interior points.
                foreach (var point in memberPoints.Skip(1).Take(memberPoints.Length - 2))
                {
                    var vector = point - start;
                    var l = vector.Length;
                    var pointMove = (dependentAxis * (l / length)) - vector;
                    // Moves below 1e-9 are skipped, so points already on the new axis, and the
                    // members attached to them, are not returned.
                    if (!pointMove.Magnitude.IsZero(1e-9))
                    {
                        var dependentMembersOfPoint = GetMembersToUpdate(point, dependentDesignMembers);
                        points = points.Concat(MovePoints(GetAllPoints(dependentMembersOfPoint).Concat(new[] { point }), (Vector3D)pointMove));
                    }
                }
            }

            // The updated point is appended when no returned point matched its id, so the full
            // update always includes it.
            if (!points.Contains(updatedPoint, PointComparer))
                points = points.Concat(new[] { updatedPoint });

            return points;
        }


        private static bool ContainsPoint(this IMember1D member, IPoint3D updatedPoint)
        {
            foreach (var element in member.Elements)
            {
                var referencePoints = GetAllPoints(element.Segment);
                // Matching is by the id comparer, not by coordinates.
                if (referencePoints.Any(p => PointComparer.Equals(p, updatedPoint)))
                    return true;
            }
            return false;
        }

        private static IEnumerable<IPoint3D> GetAllPoints(ISegment3D segment)
        {
            // Arcs also contribute their midpoint, so it moves too and counts as an interior
            // point.
            if (segment is IArcSegment3D arc)
                return new[] { segment.Start, arc.MidPoint, segment.End };
            else
                return new[] { segment.Start, segment.End };
        }

        private static IEnumerable<IMember1D> GetMembersToUpdate(IPoint3D updatedPoint, IEnumerable<IDesignMemberInSubStructure> dependentDesignMembers)
        {
            var dependentMembers = new List<IMember1D>();
            Point3DIdIEqualityComparer comparer = new Point3DIdIEqualityComparer();

            foreach (IDesignMemberInSubStructure dependentDesignMember in dependentDesignMembers)
            {
                var members = dependentDesignMember.Member1Ds.OfType<IMember1D>();
                foreach (var m in members)
                {
                    if (m.ContainsPoint(updatedPoint))
                    {
                        // Once any member touches the point, every member of that design member is
                        // taken, so the whole design member moves by one offset.
                        dependentMembers.AddRange(members);
                        break;
                    }
                }
            }

            return dependentMembers;
        }


        private static IEnumerable<IPoint3D> MovePoints(IEnumerable<IPoint3D> pointsToMove, Vector3D move)
        {
            // The sequence is lazy, so each enumeration runs Clone and Move again.
            return pointsToMove.Distinct(PointComparer).Select(p =>
            {
                var p2 = p.Clone();
                p2.Move(ref move);
                return p2;
            });
        }
    }
}
