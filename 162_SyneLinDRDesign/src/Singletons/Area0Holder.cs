using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's main geometry set.
    /// </summary>
    internal static partial class Area0Holder
    {
        internal static void SetArea0(PartiallyLoadedArea3D area, IList<IPoint3D> value)
        {
            area.Area0 = value;
        }
    }
}
