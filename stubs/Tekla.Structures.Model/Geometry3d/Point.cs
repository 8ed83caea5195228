// Stand-in for Tekla Structures' Geometry3d.Point (host API, not served): a point as plain data.
namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public const double EPSILON_SQUARED = 1e-6;
        public Point() { }
        public Point(double x, double y, double z = 0) { X = x; Y = y; Z = z; }
        public Point(Point p) : this(p.X, p.Y, p.Z) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public static Point operator +(Point a, Point b) => new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point operator -(Point a, Point b) => new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point operator *(Point a, double k) => new Point(a.X * k, a.Y * k, a.Z * k);
        public static bool AreEqual(Point a, Point b) => (a - b).X * (a - b).X + (a - b).Y * (a - b).Y + (a - b).Z * (a - b).Z < EPSILON_SQUARED;
        public override string ToString() => $"({X:0.000}, {Y:0.000}, {Z:0.000})";
    }
}
