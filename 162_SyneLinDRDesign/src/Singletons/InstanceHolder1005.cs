using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's second opening size read.
    /// </summary>
    internal static partial class InstanceHolder1005
    {
        internal static double GetAreaSize1(PartiallyLoadedArea3D area)
        {
            return area.AreaSize1;
        }
    }
}
