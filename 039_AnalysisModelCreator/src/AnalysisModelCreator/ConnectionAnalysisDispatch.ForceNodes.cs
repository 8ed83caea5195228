/*
 * Trims and builds each node's list of eccentric forces and matches 3D segments against candidate
 * sets. AddForceNode records a force only when its eccentricity exceeds 1e-05. RegisterAdjacency
 * stores a node's counter node ids in the shared adjacency map, keeping the first registration.
 * RemoveForceNodesAt reads that map, so it only drops forces toward counter nodes registered
 * earlier. The segment helpers return the first candidate that shares both endpoints or touches a
 * segment within 0.001, and a point filter keeps points whose flattened, transformed position is
 * not outside a region.
 */
using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch :StructuralAnalysisDispatch
    {
        /// <summary>
        /// Keeps a force only when CounterNodeExits returns true for it. The others are collected
        /// first and removed afterwards, because removing from the list while the foreach runs over
        /// it would break the enumeration.
        /// </summary>
        private void PruneForceNodes(int nodeId, IList<ForceInNode> forcesInNode)
        {
            IList<ForceInNode> forcesToRemove = new List<ForceInNode>();
            foreach (ForceInNode force in forcesInNode)
            {
                if (CounterNodeExits(nodeId, force.CounterNodeID))
                    continue;
                
                forcesToRemove.Add(force);
            }

            foreach (ForceInNode forceToRemove in forcesToRemove)
            {
                bool removed = forcesInNode.Remove(forceToRemove);
            }

        }

        private void AddForceNode(double eccentricity, int counterNodeId,
            IList<ForceInNode> forcesInNode)
        {
            // Strict comparison: 1e-05 is not added, 2e-05 is, and zero or negative eccentricities
            // never create an entry.
            if (eccentricity > 1e-05)
            {
                ForceInNode nodeEccentricity = new ForceInNode();
                nodeEccentricity.ForceEccentricity = eccentricity;
                nodeEccentricity.CounterNodeID = counterNodeId;
                forcesInNode.Add(nodeEccentricity);
            }
        }

        /// <summary>
        /// Drops the forces whose counter node has a registered adjacency list containing nodeId.
        /// For example, if adjacency[7] is {3}, then for node 3 a force with CounterNodeID 7 is
        /// removed. Counter nodes with no entry yet keep their forces.
        /// </summary>
        private void RemoveForceNodesAt(int nodeId, IList<ForceInNode> forcesInNode)
        {
            IList<ForceInNode> forcesToRemove = new List<ForceInNode>();
            foreach (ForceInNode force in forcesInNode)
            {
                if (!adjacency.TryGetValue(force.CounterNodeID, out IList<int> neighbourCountersNodes))
                    continue;

                if (!neighbourCountersNodes.Contains(nodeId))
                    continue;

                forcesToRemove.Add(force);
            }

            foreach (ForceInNode forceToRemove in forcesToRemove)
            {
                forcesInNode.Remove(forceToRemove);
            }
        }

        /// <summary>
        /// If nodeId is already registered, the call returns early and the stored list is not
        /// replaced. The list captures counter ids at call time and does not follow later changes
        /// to forcesInNode.
        /// </summary>
        private void RegisterAdjacency(int nodeId, IList<ForceInNode> forcesInNode)
        {
            if (adjacency.ContainsKey(nodeId))
                return;

            IList<int> counterNodeIds = new List<int>(forcesInNode.Count);
            foreach (ForceInNode force in forcesInNode)
            {
                counterNodeIds.Add(force.CounterNodeID);
            }

            adjacency.Add(nodeId, counterNodeIds);
        }

        private ISegment3D FindIntersectingSegment(ISegment3D originalSegment, ISegment3D overlapingSegment, ICollection<ISegment3D> suspectSegments)
        {
            // Returns the first qualifying candidate in collection order. If no candidate
            // qualifies, it returns originalSegment itself, so the result is never null.
            foreach (ISegment3D suspectSegment in suspectSegments)
            {
                //account only with end with some distance
                if (GeomOperation.GetLength(suspectSegment) <= 0.001)
                    continue;
                
                // Skips the segment that was already matched as overlapping, so it cannot be
                // reported again as intersecting.
                if (overlapingSegment.Equals(suspectSegment))
                    continue;

                if (AreSegmentsTouching(originalSegment, suspectSegment, 0.001))
                {
                    return suspectSegment;
                }
            }

            return originalSegment;
        }

        private bool AreSegmentsTouching(ISegment3D original, ISegment3D containing, double tolerance)
        {
            double t = 0.0;
            double tt = 0.0;
            // The first two checks test full containment, with both endpoints of one segment lying
            // on the other, in either direction.
            if (original.ClosestPointTo(containing.Start, out t, tolerance, tolerance) && original.ClosestPointTo(containing.End, out tt, tolerance, tolerance))
            {
                return true;
            }

            if (containing.ClosestPointTo(original.Start, out t, tolerance, tolerance) && containing.ClosestPointTo(original.End, out tt, tolerance, tolerance))
            {
                return (true);
            }

            // The remaining four checks test partial overlap, where one endpoint of each segment
            // lies on the other. Each check is rejected when the two paired endpoints coincide,
            // because then the segments only meet end to end at one point and do not overlap along
            // a length.
            if (original.ClosestPointTo(containing.Start, out t, tolerance, tolerance) && containing.ClosestPointTo(original.End, out tt, tolerance, tolerance))
            {
                if (!Point3D.AreSame(containing.Start, original.End, tolerance))
                {
                    return true;
                }
            }

            if (containing.ClosestPointTo(original.Start, out t, tolerance, tolerance) && original.ClosestPointTo(containing.End, out tt, tolerance, tolerance))
            {
                if (!Point3D.AreSame(original.Start, containing.End, tolerance))
                {
                    return true;
                }
            }

            if (original.ClosestPointTo(containing.End, out t, tolerance, tolerance) && containing.ClosestPointTo(original.End, out tt, tolerance, tolerance))
            {
                if (!Point3D.AreSame(original.End, containing.End, tolerance))
                {
                    return true;
                }
            }

            if (containing.ClosestPointTo(original.Start, out t, tolerance, tolerance) && original.ClosestPointTo(containing.Start, out tt, tolerance, tolerance))
            {
                if (!Point3D.AreSame(containing.Start, original.Start, tolerance))
                {
                    return true;
                }
            }

            return false;
        }

        private ISegment3D FindOverlappingSegment(ISegment3D originalSegment, ICollection<ISegment3D> suspectSegments)
        {
            foreach (ISegment3D suspectSegment in suspectSegments)
            {
                if (AreSegmentEndpointsClose(originalSegment, suspectSegment, 0.001))
                {
                    return suspectSegment;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the same segment regardless of direction. Start must match Start and End must
        /// match End, or the pair must match crosswise, within the tolerance.
        /// </summary>
        private bool AreSegmentEndpointsClose(ISegment3D originalSegment, ISegment3D suspectSegment, double tolerance)
        {
            if (Point3D.AreSame(originalSegment.Start, suspectSegment.Start, tolerance))
            {
                if (Point3D.AreSame(originalSegment.End, suspectSegment.End, tolerance))
                {
                    return true;
                }
            }

            if (Point3D.AreSame(originalSegment.Start, suspectSegment.End, tolerance))
            {
                if (Point3D.AreSame(originalSegment.End, suspectSegment.Start, tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the input points, unchanged, whose projection is inside or on the region. Each
        /// point's Z is set to 0 before it is mapped through localCoordinateSystem, then it is
        /// tested with a tolerance of 0.0001. Only results of Outside are dropped, and an empty
        /// input yields an empty list.
        /// </summary>
        private IList<IPoint3D> GetPointsOutsideRegion(Matrix44 localCoordinateSystem, IRegion3D currentMemberRegion, IList<IPoint3D> points)
        {
            IList<IPoint3D> gluedPointsFiltered = new List<IPoint3D>();
            foreach (IPoint3D gluedPoint in points)
            {
                IPoint3D pointOnPlane = new Point3D(gluedPoint.X, gluedPoint.Y, 0.0);
                IPoint3D tmpPoint = localCoordinateSystem.Transform(pointOnPlane);
                IntersectionResults test = currentMemberRegion.IsPointInRegion(tmpPoint, 0.0001);
                if (test == IntersectionResults.Outside)
                    continue;

                gluedPointsFiltered.Add(gluedPoint);
            }

            return gluedPointsFiltered;
        }
    }
}
