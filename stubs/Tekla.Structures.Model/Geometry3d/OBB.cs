// Stand-in for Tekla Structures' Geometry3d.OBB and Plane (host API, not served): an oriented box (centre,
// three axes, three half-extents) and a plane given by origin and axes, as plain data.
namespace Tekla.Structures.Geometry3d
{
    public class OBB
    {
        public OBB(Point center, Vector axis0, Vector axis1, Vector axis2, double extent0, double extent1, double extent2)
        {
            Center = center; Extent1 = extent1; Extent2 = extent2;
        }

        public Point Center { get; set; }
        public double Extent1 { get; set; }
        public double Extent2 { get; set; }
    }

    public class Plane
    {
        public Point Origin { get; set; } = new Point();
        public Vector AxisX { get; set; } = new Vector(1, 0, 0);
        public Vector AxisY { get; set; } = new Vector(0, 1, 0);
    }
}
