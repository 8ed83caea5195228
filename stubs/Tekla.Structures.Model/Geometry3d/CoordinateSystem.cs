// Stand-in for Tekla Structures' Geometry3d.CoordinateSystem (host API, not served): origin and two axes.
namespace Tekla.Structures.Geometry3d
{
    public class CoordinateSystem
    {
        public CoordinateSystem() : this(new Point(), new Vector(1, 0, 0), new Vector(0, 1, 0)) { }
        public CoordinateSystem(Point origin, Vector axisX, Vector axisY) { Origin = origin; AxisX = axisX; AxisY = axisY; }
        public Point Origin { get; set; }
        public Vector AxisX { get; set; }
        public Vector AxisY { get; set; }
    }
}
