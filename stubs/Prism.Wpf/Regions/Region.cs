// Stand-in for Prism's Region (Prism is not served here): keeps its views with their names and
// which of them are active; navigating to a name activates that view, creating it from the type
// registered under that name when the region does not hold it yet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Prism.Regions
{
    public class Region : IRegion
    {
        private readonly List<KeyValuePair<string, object>> views = new List<KeyValuePair<string, object>>();
        private readonly List<object> activeViews = new List<object>();

        public string Name { get; set; }

        public object Context { get; set; }

        public IRegionManager RegionManager { get; set; }

        public virtual IEnumerable<object> Views => views.Select(v => v.Value).ToList();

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
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            views.RemoveAll(v => Equals(v.Value, view));
            activeViews.Remove(view);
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

        /// <summary>
        /// Activates the view of that name, reusing a held one that accepts the navigation, or
        /// creating one from the type registered under the name; the views that were active are
        /// told that the region navigated away from them.
        /// </summary>
        public void RequestNavigate(string source)
        {
            var context = new NavigationContext(this, source);
            object view = Views.FirstOrDefault(v => (GetView(source) == v || v.GetType().Name == source)
                && (NavigationAware(v)?.IsNavigationTarget(context) ?? true));
            if (view == null)
            {
                Type viewType = (RegionManager as RegionManager)?.GetRegisteredViewType(Name, source)
                    ?? throw new InvalidOperationException($"No view named '{source}' for region '{Name}'.");
                view = Activator.CreateInstance(viewType);
                Add(view, GetView(source) == null ? source : null);
            }
            foreach (object active in ActiveViews.Where(v => v != view))
            {
                NavigationAware(active)?.OnNavigatedFrom(context);
                Deactivate(active);
            }
            Activate(view);
            NavigationAware(view)?.OnNavigatedTo(context);
        }

        private static INavigationAware NavigationAware(object view)
        {
            return view as INavigationAware ?? (view as FrameworkElement)?.DataContext as INavigationAware;
        }
    }
}
