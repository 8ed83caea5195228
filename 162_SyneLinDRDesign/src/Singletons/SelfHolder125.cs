using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's main size set.
    /// </summary>
    internal static partial class SelfHolder125
    {
        internal static void SetAreaSize0(PartiallyLoadedArea3D area, double value)
        {
            area.AreaSize0 = value;
        }
    }
}
