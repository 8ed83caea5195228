// Stand-in for Tekla Structures' Geometry3d.CoordinateSystem (host API, not served): an origin and two axes.
namespace Tekla.Structures.Geometry3d
{
    public class CoordinateSystem
    {
        public Point Origin { get; set; } = new Point();
        public Vector AxisX { get; set; } = new Vector(1, 0, 0);
        public Vector AxisY { get; set; } = new Vector(0, 1, 0);

        public CoordinateSystem() { }
        public CoordinateSystem(Point origin, Vector axisX, Vector axisY) { Origin = origin; AxisX = axisX; AxisY = axisY; }
    }
}
