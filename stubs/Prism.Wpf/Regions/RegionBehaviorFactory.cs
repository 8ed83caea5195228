// Stand-in for Prism's RegionBehaviorFactory (Prism is not served here): keeps the first type
// given for each behaviour key and creates one behaviour of each for a region.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly Dictionary<string, Type> behaviors = new Dictionary<string, Type>();

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!behaviors.ContainsKey(behaviorKey))
            {
                behaviors.Add(behaviorKey, behaviorType);
            }
        }

        internal IEnumerable<IRegionBehavior> CreateBehaviors()
        {
            return behaviors.Values.Select(t => (IRegionBehavior)Activator.CreateInstance(t)).ToList();
        }
    }
}
