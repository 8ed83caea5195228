using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's second opening size set.
    /// </summary>
    internal static partial class AreaSize1Holder
    {
        internal static void SetAreaSize1(PartiallyLoadedArea3D area, double value)
        {
            area.AreaSize1 = value;
        }
    }
}
