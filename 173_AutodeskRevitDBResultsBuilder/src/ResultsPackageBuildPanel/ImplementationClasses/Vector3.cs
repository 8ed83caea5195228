using System;

namespace ResultsPackageBuildPanel.ImplementationClasses
{
    /// <summary>
    /// A simple 3D vector for the local coordinate transformations of results (see Matrix3).
    /// </summary>
    public class Vector3
    {
        public Vector3() { }

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public Vector3 CrossProduct(Vector3 v) => new Vector3(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        /// <summary>The unit vector of the same direction; the zero vector stays zero.</summary>
        public Vector3 Normalize()
        {
            double length = Length;
            return length == 0 ? new Vector3() : new Vector3(X / length, Y / length, Z / length);
        }
    }
}
