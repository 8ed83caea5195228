// Stand-in for Prism's RegionManagerExtensions (Prism is not served here): a view registered with
// a region by name (its type or a delegate that makes it), which the region manager shows once the
// region is there.
using System;

namespace Prism.Regions
{
    public static class RegionManagerExtensions
    {
        public static IRegionManager RegisterViewWithRegion(this IRegionManager regionManager, string regionName, Type viewType)
        {
            return ((RegionManager)regionManager).RegisterViewWithRegion(regionName, viewType);
        }

        public static IRegionManager RegisterViewWithRegion(this IRegionManager regionManager, string regionName, Func<object> getContentDelegate)
        {
            return ((RegionManager)regionManager).RegisterViewWithRegion(regionName, getContentDelegate);
        }
    }
}
