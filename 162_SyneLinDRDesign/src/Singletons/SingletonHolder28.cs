using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's opening geometry read.
    /// </summary>
    internal static partial class SingletonHolder28
    {
        internal static IList<IPoint3D> GetArea1(PartiallyLoadedArea3D area)
        {
            return area.Area1;
        }
    }
}
