// Stand-in for Prism's RegionBehavior (Prism is not served here): the base of a region behaviour;
// Attach calls OnAttach once its region is set.
using System;

namespace Prism.Regions
{
    public abstract class RegionBehavior : IRegionBehavior
    {
        public IRegion Region { get; set; }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            if (Region == null)
            {
                throw new InvalidOperationException("A region behaviour needs its region before it is attached.");
            }
            IsAttached = true;
            OnAttach();
        }

        protected abstract void OnAttach();
    }
}
