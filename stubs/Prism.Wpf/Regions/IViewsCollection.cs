// Stand-in for Prism's IViewsCollection (Prism is not served here): a region's views, telling
// when a view is added or removed.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
    }
}
