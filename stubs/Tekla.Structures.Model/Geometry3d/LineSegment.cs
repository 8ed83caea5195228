// Stand-in for Tekla Structures' Geometry3d.LineSegment (host API, not served): two points.
namespace Tekla.Structures.Geometry3d
{
    public class LineSegment
    {
        public Point Point1 { get; set; } = new Point();
        public Point Point2 { get; set; } = new Point();
    }
}
