// Stand-in for Tekla Structures' Geometry3d.GeometricPlane (host API, not served): a point and a normal.
namespace Tekla.Structures.Geometry3d
{
    public class GeometricPlane
    {
        public GeometricPlane() : this(new Point(), new Vector(0, 0, 1)) { }
        public GeometricPlane(Point origin, Vector normal) { Origin = origin; Normal = normal; }
        public GeometricPlane(Point origin, Vector axisX, Vector axisY) : this(origin, Vector.Cross(axisX, axisY)) { }
        public GeometricPlane(CoordinateSystem cs) : this(cs.Origin, cs.AxisX, cs.AxisY) { }
        public Point Origin { get; set; }
        public Vector Normal { get; set; }
        public Vector GetNormal() => Normal.GetNormal();
    }
}
