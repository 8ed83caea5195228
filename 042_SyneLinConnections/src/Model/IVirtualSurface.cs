/*
 * A plane given by a settable point and a read-only normal, tied to an array of plates. Point3D
 * and Vector3D are the WPF types, and GetPlane returns a CI.Geometry3D Plane3D.
 */
using CI.Geometry3D;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Model
{
    public interface IVirtualSurface
    {
        IPlate[] AssociatedPlates { get; }

        Point3D PointOnPlane { get; set; }

        Vector3D NormalVector { get; }

        Plane3D GetPlane();
    }
}
