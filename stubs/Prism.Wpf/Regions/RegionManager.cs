// Stand-in for Prism's RegionManager (Prism is not served here): keeps named regions. A region
// added gets the application's default region behaviours and the views registered for its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        /// <summary>The application's default region behaviours, attached to each region added.</summary>
        internal RegionBehaviorFactory DefaultBehaviors { get; set; }

        /// <summary>Creates a registered view: the application's container, or the view's own constructor.</summary>
        internal Func<Type, object> ViewFactory { get; set; }

        private readonly Dictionary<string, List<Func<object>>> registeredViews = new Dictionary<string, List<Func<object>>>();

        /// <summary>
        /// Shows a view of the type in the named region: now, when the region is there, else once it
        /// is added.
        /// </summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            return RegisterViewWithRegion(regionName, () => ViewFactory != null ? ViewFactory(viewType) : Activator.CreateInstance(viewType));
        }

        /// <summary>As the view type's overload, the view made by the delegate.</summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (!registeredViews.TryGetValue(regionName, out List<Func<object>> views))
            {
                views = new List<Func<object>>();
                registeredViews.Add(regionName, views);
            }
            views.Add(getContentDelegate);
            if (Regions.ContainsRegionWithName(regionName))
            {
                Regions[regionName].Add(getContentDelegate());
            }
            return this;
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager owner;
            private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

            public RegionCollection(RegionManager owner)
            {
                this.owner = owner;
            }

            public IRegion this[string regionName]
            {
                get
                {
                    if (!regions.TryGetValue(regionName, out IRegion region))
                    {
                        throw new KeyNotFoundException($"The region manager does not contain the region '{regionName}'.");
                    }
                    return region;
                }
            }

            public void Add(IRegion region)
            {
                if (region.Name == null)
                {
                    throw new InvalidOperationException("A region needs a name to be added.");
                }
                if (regions.ContainsKey(region.Name))
                {
                    throw new ArgumentException($"A region named '{region.Name}' is already registered.");
                }
                regions.Add(region.Name, region);
                region.RegionManager = owner;
                foreach (IRegionBehavior behavior in owner.DefaultBehaviors?.CreateBehaviors() ?? Enumerable.Empty<IRegionBehavior>())
                {
                    behavior.Region = region;
                    behavior.Attach();
                }
                if (owner.registeredViews.TryGetValue(region.Name, out List<Func<object>> views))
                {
                    foreach (Func<object> createView in views)
                    {
                        region.Add(createView());
                    }
                }
            }

            public bool Remove(string regionName)
            {
                if (!regions.TryGetValue(regionName, out IRegion region))
                {
                    return false;
                }
                region.RegionManager = null;
                return regions.Remove(regionName);
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return regions.ContainsKey(regionName);
            }
        }
    }
}
