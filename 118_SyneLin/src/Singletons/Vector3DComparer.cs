/*
 * Treats two vectors as equal when they match component by component within 1e-10, or are
 * opposites within that tolerance. GetHashCode returns 0 for every vector, so a vector and its
 * negation share one bucket.
 */
using CI.Geometry3D;
using CI.Math;
using System.Collections.Generic;

namespace Singletons
{
    internal class Vector3DComparer : IEqualityComparer<Vector3D>
    {
        public bool Equals(Vector3D first, Vector3D second)
        {
            if (first.X.ApproxEqual(second.X, 1e-10)
                && first.Y.ApproxEqual(second.Y, 1e-10)
                && first.Z.ApproxEqual(second.Z, 1e-10))
                return true;

            // Second pass negates second, so (1,0,0) and (-1,0,0) compare equal.
            return first.X.ApproxEqual(-second.X, 1e-10)
                && first.Y.ApproxEqual(-second.Y, 1e-10)
                && first.Z.ApproxEqual(-second.Z, 1e-10);
        }

        public int GetHashCode(Vector3D vector)
        {
            return 0;
        }
    }
}
