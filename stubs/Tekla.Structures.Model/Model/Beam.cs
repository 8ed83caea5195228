// Stand-in for Tekla Structures' Beam and PolyBeam (host API, not served): straight and polyline members.
using System.Collections;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Beam : Part
    {
        public Beam() { }
        public Beam(Point startPoint, Point endPoint) { StartPoint = startPoint; EndPoint = endPoint; }

        public Point StartPoint { get; set; } = new Point();
        public Point EndPoint { get; set; } = new Point();
        public Offset StartPointOffset { get; set; } = new Offset();

        /// <summary>Local axes: x along the member, y in the vertical plane through it (world z for vertical members uses x).</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            var x = new Vector(EndPoint - StartPoint);
            var up = System.Math.Abs(x.GetNormal().Z) > 0.999 ? new Vector(1, 0, 0) : new Vector(0, 0, 1);
            var y = Vector.Cross(Vector.Cross(x, up), x);
            x.Normalize(); y.Normalize();
            return new CoordinateSystem(new Point(StartPoint), x, y);
        }

        internal override Point[] ReferencePoints() => new[] { StartPoint, EndPoint };
    }

    public class PolyBeam : Part
    {
        public Contour Contour { get; set; } = new Contour();

        internal override Point[] ReferencePoints() => Contour.ContourPoints.Cast<Point>().ToArray();
    }

    public class ContourPlate : Part
    {
        public Contour Contour { get; set; } = new Contour();

        internal override Point[] ReferencePoints() => Contour.ContourPoints.Cast<Point>().ToArray();
    }

    public class Contour
    {
        public ArrayList ContourPoints { get; set; } = new ArrayList();
    }

    public class ContourPoint : Point
    {
        public ContourPoint() { }
        public ContourPoint(Point point, Chamfer chamfer) : base(point) { Chamfer = chamfer; }
        public Chamfer Chamfer { get; set; }
    }

    public class Chamfer
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
