// Stand-in for Prism's IRegionBehaviorFactory (Prism is not served here): the behaviours that
// the application names for its regions, by key.
using System;

namespace Prism.Regions
{
    public interface IRegionBehaviorFactory
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);
    }
}
