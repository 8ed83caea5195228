// Stand-in for Tekla Structures' Beam (host API, not served): a member between two points; its centre line is
// the reference line moved by the start and end offsets.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Beam : Part
    {
        public Point StartPoint { get; set; } = new Point();
        public Point EndPoint { get; set; } = new Point();
        public Offset StartPointOffset { get; set; } = new Offset();
        public Offset EndPointOffset { get; set; } = new Offset();

        public ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList
        {
            new Point(StartPoint.X + StartPointOffset.Dx, StartPoint.Y + StartPointOffset.Dy, StartPoint.Z + StartPointOffset.Dz),
            new Point(EndPoint.X + EndPointOffset.Dx, EndPoint.Y + EndPointOffset.Dy, EndPoint.Z + EndPointOffset.Dz)
        };
    }

    public class PolyBeam : Part
    {
        public Contour Contour { get; set; } = new Contour();
    }

    public class ContourPlate : Part
    {
        public Contour Contour { get; set; } = new Contour();
    }

    public class Contour
    {
        public ArrayList ContourPoints { get; set; } = new ArrayList();
    }

    public class ContourPoint : Point
    {
        public ContourPoint() { }
        public ContourPoint(Point p) : base(p) { }
    }

    public class Polyline
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }
}
