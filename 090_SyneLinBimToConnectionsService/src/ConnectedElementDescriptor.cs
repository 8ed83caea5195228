using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// A 1D element that meets a connection point: the node, the element before and after it, the
    /// element's axes there, its far end and its offset from the connection point.
    /// </summary>
    public class ConnectedElementDescriptor
    {
        public IPoint3D Node { get; set; }

        /// <summary>The node's id; -1 where the node is a cut through the element and no model node.</summary>
        public int NodeId { get; set; }

        public IMember1D Member1D { get; set; }

        public IElement1D ElementBeforeNode { get; set; }

        public IElement1D ElementAfterNode { get; set; }

        public int DesignMemberId { get; set; }

        public string DesignMemberName { get; set; }

        public IMatrix44 LCS { get; set; }

        public Media3D.Vector3D DirVect { get; set; }

        public double RotationRx { get; set; }

        public bool IsSteel { get; set; }

        public Media3D.Point3D OuterPoint { get; set; }

        public bool IsInside { get; set; }

        public bool IsBearingMember { get; set; }

        public bool IsReverseOrientation { get; set; }

        public bool IsDefinedByLcs { get; set; }

        public Media3D.Vector3D Eccentricity { get; set; }
    }
}
