using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's first opening size read.
    /// </summary>
    internal static partial class InstanceHolder074
    {
        internal static double GetAreaSize0th(PartiallyLoadedArea3D area)
        {
            return area.AreaSize0th;
        }
    }
}
