using System.Linq;
using CI.Geometry2D;

namespace Singletons
{
    /// <summary>
    /// Whether the polyline of a bar-like member part can stand as its geometry: it has segments
    /// and a length.
    /// </summary>
    internal static class GeometryValidator
    {
        internal static bool IsValid(IPolyLine2D geometry)
        {
            return geometry.Segments != null && geometry.Segments.Any() && geometry.Length > 0.0;
        }
    }
}
