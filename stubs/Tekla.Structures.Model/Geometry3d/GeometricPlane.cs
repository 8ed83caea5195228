// Stand-in for Tekla Structures' Geometry3d.GeometricPlane (host API, not served): a plane by a point and
// its normal, as a beam's cut planes are given.
namespace Tekla.Structures.Geometry3d
{
    public class GeometricPlane
    {
        public Point Origin { get; set; } = new Point();
        public Vector Normal { get; set; } = new Vector(0, 0, 1);

        public GeometricPlane() { }
        public GeometricPlane(Point origin, Vector normal) { Origin = origin; Normal = normal; }

        public Vector GetNormal() => Normal.GetNormal();
    }
}
