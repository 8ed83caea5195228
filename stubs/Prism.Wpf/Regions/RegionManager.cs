// Stand-in for Prism's RegionManager (Prism is not served here): keeps named regions; a view
// registered with a region is added to it now, or when a region of that name is added; a view
// registered by type is built by the application's container. A region added gets the
// application's default region behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        private readonly List<Registration> registrations = new List<Registration>();

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        /// <summary>The application's default region behaviours, attached to each region added.</summary>
        internal RegionBehaviorFactory DefaultBehaviors { get; set; }

        /// <summary>The view is created when it is added, and is named after its type.</summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            return Register(new Registration(regionName, viewType.Name, viewType, () => CreateView(viewType)));
        }

        /// <summary>A view of that type, built by the application's container with what its constructor asks for.</summary>
        internal static object CreateView(Type viewType)
        {
            return ContainerLocator.Container != null ? ContainerLocator.Container.Resolve(viewType, null) : Activator.CreateInstance(viewType);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            return Register(new Registration(regionName, null, null, getContentDelegate));
        }

        /// <summary>Navigation in a region that has not been added yet does nothing.</summary>
        public void RequestNavigate(string regionName, string source)
        {
            if (Regions.ContainsRegionWithName(regionName))
            {
                Regions[regionName].RequestNavigate(source);
            }
        }

        internal Type GetRegisteredViewType(string regionName, string viewName)
        {
            return registrations.FirstOrDefault(r => r.RegionName == regionName && r.ViewName == viewName)?.ViewType;
        }

        private IRegionManager Register(Registration registration)
        {
            registrations.Add(registration);
            if (Regions.ContainsRegionWithName(registration.RegionName))
            {
                registration.AddTo(Regions[registration.RegionName]);
            }
            return this;
        }

        private sealed class Registration
        {
            public Registration(string regionName, string viewName, Type viewType, Func<object> create)
            {
                RegionName = regionName;
                ViewName = viewName;
                ViewType = viewType;
                Create = create;
            }

            public string RegionName { get; }

            public string ViewName { get; }

            public Type ViewType { get; }

            public Func<object> Create { get; }

            // A view registered by type is added once, however often its region is re-added.
            public void AddTo(IRegion region)
            {
                if (ViewName == null || region.GetView(ViewName) == null)
                {
                    region.Add(Create(), ViewName);
                }
            }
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
                foreach (Registration registration in owner.registrations.Where(r => r.RegionName == region.Name).ToList())
                {
                    registration.AddTo(region);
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
