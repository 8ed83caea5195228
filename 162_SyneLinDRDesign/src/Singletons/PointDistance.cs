using CI.Geometry3D;

namespace Singletons
{
    /// <summary>
    /// The distance of two points (CI.Geometry3D's Point3D.Distance).
    /// </summary>
    internal static partial class PointDistance
    {
        internal static double Distance(IPoint3D a, IPoint3D b)
        {
            return Point3D.Distance(a, b);
        }
    }
}
