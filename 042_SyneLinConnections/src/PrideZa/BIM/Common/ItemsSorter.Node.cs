using System.Collections.Generic;
using System.Diagnostics;
using CI.Common;
using CI.Geometry3D;
using PrideZa.BIM;
using PrideZa.BIM.geometryParts;
using StructuralModelTools;
using Common.StructuralElements;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.BIM.Common
{
    public partial class ItemsSorter
    {
        /// <summary>
        /// Represents a node of a surrounding
        /// </summary>
        [DebuggerDisplay("{Id}: {Location}")]
        internal sealed class SortNode
        {
            /// <summary>
            /// Default tolerance for IsAtLocation; callers that need a looser match pass their own.
            /// </summary>
            private const double eps = 1e-10;

            /// <summary>
            /// Id after ordering 
            /// </summary>
            private readonly int id;

            /// <summary>
            /// Location
            /// </summary>
            private readonly IPoint3D location;

            /// <summary>
            /// The surroundings of the joint
            /// </summary>
            private readonly BoundingBox3D surroundings;

            /// <summary>
            /// The original surroundings of the joint, i.e. "surroundings" could get larger during the connection processing
            /// </summary>
            private readonly BoundingBox3D originalSurroundings;

            /// <summary>
            /// The member which created this node
            /// </summary>
            private readonly Member master;

            /// <summary>
            /// Location of the joint in master member's local coordinate system
            /// </summary>
            private readonly IPoint3D locationInLCS;

            /// <summary>
            /// Connected nodes
            /// </summary>
            private readonly List<NodeConnection> connected = new List<NodeConnection>();

            /// <summary>
            /// Creates the node
            /// </summary>
            /// <param name="id">ID after sorting</param>
            /// <param name="location">Node location</param>
            /// <param name="surroundings">Node surroundings as a bounding box</param>
            /// <param name="master">The member which created this node</param>
            public SortNode(int id, IPoint3D location, BoundingBox3D surroundings, Member master)
            {
                this.id = id;
                this.location = location;
                this.surroundings = surroundings;
                // Surroundings grows in place as nodes and plates are added, so an unchanged copy
                // is kept here for AddConnectedNodes.
                this.originalSurroundings = new BoundingBox3D(surroundings);
                this.master = master;
                // Computed once since the master's coordinate system and the location are both
                // fixed for the life of the node.
                locationInLCS = master.CoordinateSystem.TransformToLocal(location);
            }

            /// <summary>
            /// Id after ordering
            /// </summary>
            internal int Id => id;

            /// <summary>
            /// IPoint3D
            /// </summary>
            public IPoint3D Location => location;

            /// <summary>
            /// The box containing the joint
            /// </summary>
            public BoundingBox3D Surroundings => surroundings;

            /// <summary>
            /// The box containing the joint before the connection processing
            /// </summary>
            public BoundingBox3D OriginalSurroundings => originalSurroundings;

            /// <summary>
            /// The member which created this node
            /// </summary>
            public Member Master => master;

            /// <summary>
            /// All others nodes which were connected to this node
            /// </summary>
            public List<NodeConnection> ConnectedMembers => connected;

            /// <summary>
            /// Position of this node 
            /// </summary>
            public double PositionFactor => ReferenceEquals(Location, Master.BeginPoint) ? 0.0 : 1.0;

            /// <summary>
            /// Location of the joint in master member's local coordinate system
            /// </summary>
            internal IPoint3D LocationInLCS => locationInLCS;

            /// <summary>
            /// Checks wheather the node is at a location
            /// </summary>
            /// <param name="point">Location</param>
            /// <param name="tolerance">Tolerance</param>
            public bool IsAtLocation(IPoint3D point, double tolerance = eps)
            {
                return IsAtLocation(point.ToPoint3D(), tolerance);
            }

            /// <summary>
            /// Checks wheather the node is at a location
            /// </summary>
            /// <param name="point">Location</param>
            /// <param name="tolerance">Tolerance</param>
            public bool IsAtLocation(Point3D point, double tolerance = eps)
            {
                // The point is moved into the master member's local system and offset by this
                // node's own local position, so Surroundings is always tested as a box centred on
                // the node and aligned with the master's axes.
                Point3D nodeOffset = (Point3D)Master.CoordinateSystem.TransformToLocal(point).Subtract(LocationInLCS);
                return Surroundings.Contains(nodeOffset, tolerance);
            }

            /// <summary>
            /// Add connected node
            /// </summary>
            /// <param name="node">A node</param>
            public void AddConnectedNodes(SortNode node)
            {
                // The other node's box corners are shifted by its local position, taken to global
                // space through its own master, then into this master's local space, so both boxes
                // meet in one frame before Surroundings grows.
                Vector3D offsetInSecondaryMemberLCS = (Vector3D)node.LocationInLCS.ToPoint3D();
                Point3D memberNodeMasterLocation = LocationInLCS.ToPoint3D();
                // OriginalSurroundings is used rather than Surroundings so a neighbour's already
                // grown box does not cascade into this one.
                IList<Point3D> points = BoundingBoxExtensions.GetCorners(node.OriginalSurroundings);
                for (int iNode = points.Count - 1; iNode >= 0; iNode--)
                {
                    Point3D transformedPoint = points[iNode] + offsetInSecondaryMemberLCS;
                    transformedPoint = node.Master.CoordinateSystem.TransformToGlobal(transformedPoint);
                    Point3D memberNodeLocation = Master.CoordinateSystem.TransformToLocal(transformedPoint) - (Vector3D)memberNodeMasterLocation;
                    Surroundings.Add(ref memberNodeLocation);
                }
            }

            /// <summary>
            /// Add connected node
            /// </summary>
            /// <param name="points">Points for connection</param>
            public void AddConnectedNodes(IList<Point3D> points)
            {
                Point3D memberNodeMasterLocation = LocationInLCS.ToPoint3D();
                for (int i = points.Count - 1; i >= 0; i--)
                {
                    // Plate corners are given in global coordinates: into the master's local
                    // system, then taken from the node's local position, as IsAtLocation reads them.
                    Point3D memberNodeLocation = Master.CoordinateSystem.TransformToLocal(points[i]) - (Vector3D)memberNodeMasterLocation;
                    Surroundings.Add(ref memberNodeLocation);
                }
            }
        }

        /// <summary>
        /// Represents a node or a member connected to a node
        /// </summary>
        internal sealed class NodeConnection
        {
            private readonly Member member;

            private readonly SortNode node;

            /// <summary>
            /// For a node connection this is 0.0 when the node sits at its member's begin point and
            /// 1.0 otherwise, as given by PositionFactor.
            /// </summary>
            private readonly double relativePosition;

            /// <summary>
            /// Creates a connection to a member
            /// </summary>
            /// <param name="member">Member connected to node</param>
            /// <param name="relativePosition">Relative position of the node on the member</param>
            public NodeConnection(Member member, double relativePosition)
            {
                this.member = member;
                this.relativePosition = relativePosition;
            }

            /// <summary>
            /// Creates a connection to a node
            /// </summary>
            /// <param name="node">Node connected to node</param>
            /// <param name="relativePosition">Relative position of the node on its member</param>
            public NodeConnection(SortNode node, double relativePosition)
            {
                this.node = node;
                this.relativePosition = relativePosition;
            }

            /// <summary>
            /// Null when the connection was made to a member crossing the node rather than to
            /// another member end.
            /// </summary>
            public SortNode Node => node;

            public Member ConnectedMember
            {
                get
                {
                    // A member connection returns its own member; a node connection falls back to
                    // the master of that node, so callers always get the member either way.
                    if (member != null || this.Node == null)
                    {
                        return member;
                    }
                    return this.Node.Master;
                }
            }

            public double RelativePosition => relativePosition;

            public bool IsPrimary
            {
                get
                {
                    // A connection is primary only at either end of its member, 0.0 or 1.0; any
                    // position strictly between marks a member crossed mid-span.
                    if (RelativePosition != 0.0)
                    {
                        return RelativePosition == 1.0;
                    }
                    return true;
                }
            }
        }
    }
}
