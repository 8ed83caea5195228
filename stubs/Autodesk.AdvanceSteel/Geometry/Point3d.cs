// Stand-in for Advance Steel's Geometry points and vectors (host API, not served): plain 3D and 2D values.
using System;

namespace Autodesk.AdvanceSteel.Geometry
{
    public class Point3d
    {
        public Point3d() { }
        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Point3d(Point3d p) : this(p.x, p.y, p.z) { }
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public void Dispose() { }
        public double DistanceTo(Point3d p) => (p - this).GetLength();
        public bool IsEqualTo(Point3d p) => DistanceTo(p) < 1e-6;
        public Point3d Add(Vector3d v) => this + v;
        public Point3d TransformBy(Matrix3d m) => m.Transform(this);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.x + v.x, a.y + v.y, a.z + v.z);
        public static Point3d operator -(Point3d a, Vector3d v) => new Point3d(a.x - v.x, a.y - v.y, a.z - v.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Vector3d
    {
        public Vector3d() { }
        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Vector3d(Vector3d v) : this(v.x, v.y, v.z) { }
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public double Length => GetLength();
        public double GetLength() => Math.Sqrt(x * x + y * y + z * z);
        public Vector3d Normalize() { var l = GetLength(); if (l > 0) { x /= l; y /= l; z /= l; } return this; }
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        public double DotProduct(Vector3d v) => x * v.x + y * v.y + z * v.z;
        public Vector3d Negate() { x = -x; y = -y; z = -z; return this; }
        public Vector3d TransformBy(Matrix3d m) => m.Transform(this);
        public bool IsEqualTo(Vector3d v) => (this - v).GetLength() < 1e-6;
        public void Dispose() { }
        public static Vector3d operator *(Vector3d v, double k) => new Vector3d(v.x * k, v.y * k, v.z * k);
        public static Vector3d operator *(double k, Vector3d v) => v * k;
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Vector2d
    {
        public Vector2d() { }
        public Vector2d(double x, double y) { this.x = x; this.y = y; }
        public double x { get; set; }
        public double y { get; set; }
        public double X => x;
        public double Y => y;
        public double Length => GetLength();
        public double GetLength() => Math.Sqrt(x * x + y * y);
        public static Vector2d operator *(double k, Vector2d v) => new Vector2d(v.x * k, v.y * k);
    }

}
