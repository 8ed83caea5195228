using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's opening geometry set.
    /// </summary>
    internal static partial class Sentinel77
    {
        internal static void SetArea1(PartiallyLoadedArea3D area, IList<IPoint3D> value)
        {
            area.Area1 = value;
        }
    }
}
