// Stand-in for Tekla Structures' Geometry3d.Vector (host API, not served): a direction of the model.
using System;

namespace Tekla.Structures.Geometry3d
{
    public class Vector : Point
    {
        public Vector() { }
        public Vector(double x, double y, double z) : base(x, y, z) { }
        public Vector(Point p) : base(p) { }

        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);

        public double Normalize()
        {
            double length = GetLength();
            if (length > 0) { X /= length; Y /= length; Z /= length; }
            return length;
        }

        public Vector GetNormal() { var v = new Vector(this); v.Normalize(); return v; }

        public Vector Cross(Vector v) => new Vector(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        public static Vector Cross(Vector a, Vector b) => a.Cross(b);

        public static double Dot(Vector a, Vector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector operator *(Vector v, double k) => new Vector(v.X * k, v.Y * k, v.Z * k);
    }
}
