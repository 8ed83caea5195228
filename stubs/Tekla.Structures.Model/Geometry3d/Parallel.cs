// Stand-in for Tekla Structures' Geometry3d.Parallel (host API, not served): whether two vectors are parallel.
namespace Tekla.Structures.Geometry3d
{
    public static class Parallel
    {
        public static bool VectorToVector(Vector a, Vector b)
        {
            var cross = a.Cross(b);
            return cross.GetLength() <= 1e-6 * a.GetLength() * b.GetLength();
        }
    }
}
