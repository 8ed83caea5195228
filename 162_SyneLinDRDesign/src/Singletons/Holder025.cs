using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's main size read.
    /// </summary>
    internal static partial class Holder025
    {
        internal static double GetAreaSize0(PartiallyLoadedArea3D area)
        {
            return area.AreaSize0;
        }
    }
}
