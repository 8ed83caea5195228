// Stand-in for Tekla Structures' Geometry3d.LineSegment (host API, not served): two points.
namespace Tekla.Structures.Geometry3d
{
    public class LineSegment
    {
        public LineSegment() : this(new Point(), new Point()) { }
        public LineSegment(Point point1, Point point2) { Point1 = point1; Point2 = point2; }
        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
    }
}
