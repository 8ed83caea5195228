// Stand-in for Prism's IRegion (Prism is not served here): a named place that holds views, some
// of them active.
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        object Context { get; set; }

        IViewsCollection Views { get; }

        IEnumerable<object> ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);
    }
}
