using CI.Geometry3D;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// A point of a point list, by its index.
    /// </summary>
    internal static partial class ObjectHolder039
    {
        internal static IPoint3D GetItem(IList<IPoint3D> points, int index)
        {
            return points[index];
        }
    }
}
