// Stand-in for Prism's RegionBehaviorFactory (Prism is not served here): keeps the first type
// given for each behaviour key.
using System;
using System.Collections.Generic;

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
    }
}
