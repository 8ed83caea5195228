// Stand-in for Tekla Structures' Fitting, Model.Plane and Polyline (host API, not served): a cut of a part by a
// plane, and a list of points, as plain data.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Fitting : ModelObject
    {
        public Plane Plane { get; set; } = new Plane();
    }

    public class Plane
    {
        public Point Origin { get; set; } = new Point();
        public Vector AxisX { get; set; } = new Vector(1, 0, 0);
        public Vector AxisY { get; set; } = new Vector(0, 1, 0);
    }

    public class Polyline
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }
}
