using SyneLin.DRDesign;

namespace Singletons
{
    /// <summary>
    /// The partially loaded area's first opening size set.
    /// </summary>
    internal static partial class SingletonHolder0286
    {
        internal static void SetAreaSize0th(PartiallyLoadedArea3D area, double value)
        {
            area.AreaSize0th = value;
        }
    }
}
