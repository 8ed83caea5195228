// Stand-in for Tekla Structures' Geometry3d.Point (host API, not served): a point of the model, in mm.
namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point() { }
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point(Point p) : this(p.X, p.Y, p.Z) { }

        public static Point operator -(Point a, Point b) => new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point operator +(Point a, Point b) => new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
