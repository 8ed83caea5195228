// Stand-in for Prism's IRegionManager (Prism is not served here).
using System;

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        void RequestNavigate(string regionName, string source);
    }
}
