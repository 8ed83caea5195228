// Stand-in for Prism's Region (Prism is not served here): keeps its views with their names and
// which of them are active. Its views tell when one is added or removed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Prism.Regions
{
    public class Region : IRegion
    {
        private readonly List<KeyValuePair<string, object>> views = new List<KeyValuePair<string, object>>();
        private readonly List<object> activeViews = new List<object>();
        private readonly ViewsCollection viewsCollection;

        public Region()
        {
            viewsCollection = new ViewsCollection(this);
        }

        public string Name { get; set; }

        public object Context { get; set; }

        public IRegionManager RegionManager { get; set; }

        public virtual IViewsCollection Views => viewsCollection;

        public virtual IEnumerable<object> ActiveViews => activeViews.ToList();

        public IRegionManager Add(object view)
        {
            return Add(view, null);
        }

        public virtual IRegionManager Add(object view, string viewName)
        {
            if (viewName != null && views.Any(v => v.Key == viewName))
            {
                throw new InvalidOperationException($"Region '{Name}' already holds a view named '{viewName}'.");
            }
            views.Add(new KeyValuePair<string, object>(viewName, view));
            viewsCollection.Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, view));
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            if (views.RemoveAll(v => Equals(v.Value, view)) > 0)
            {
                activeViews.Remove(view);
                viewsCollection.Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, view));
            }
        }

        public virtual void Activate(object view)
        {
            if (!views.Any(v => Equals(v.Value, view)))
            {
                throw new ArgumentException($"Region '{Name}' does not hold this view.", nameof(view));
            }
            if (!activeViews.Contains(view))
            {
                activeViews.Add(view);
            }
        }

        public virtual void Deactivate(object view)
        {
            activeViews.Remove(view);
        }

        public virtual object GetView(string viewName)
        {
            return views.FirstOrDefault(v => v.Key == viewName).Value;
        }

        private sealed class ViewsCollection : IViewsCollection
        {
            private readonly Region region;

            public ViewsCollection(Region region)
            {
                this.region = region;
            }

            public event NotifyCollectionChangedEventHandler CollectionChanged;

            public void Raise(NotifyCollectionChangedEventArgs e)
            {
                CollectionChanged?.Invoke(this, e);
            }

            public IEnumerator<object> GetEnumerator()
            {
                return region.views.Select(v => v.Value).ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
