using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's main geometry read.
    /// </summary>
    internal static partial class Holder003
    {
        internal static IList<IPoint3D> GetArea0(PartiallyLoadedArea3D area)
        {
            return area.Area0;
        }
    }
}
