using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
    public static class IConfigurationOptionsV2Extension
    {
        public static bool GetFeatureRequestedStatus(this IConfigurationOptionsV2 configurationOptions, FeatureId id)
        {
            // A feature with no entry reads as not requested, since TryGetValue leaves the out
            // value false.
            configurationOptions.ActiveFeatures.TryGetValue(id, out bool requested);
            return requested;
        }
        /// <summary>
        /// Returns the same options object so several calls can be chained.
        /// </summary>
        public static IConfigurationOptionsV2 SetFeatureRequestedStatus(this IConfigurationOptionsV2 configurationOptions, FeatureId id, bool requested)
        {
            configurationOptions.ActiveFeatures[id] = requested;
            return configurationOptions;
        }
        public static bool AnyFeatureRequested(this IConfigurationOptionsV2 configurationOptions)
        {
            // Only values defined in FeatureId are checked; dictionary entries for other values
            // are ignored.
            IEnumerable<bool> allRequested = Enum.GetValues(typeof(FeatureId)).Cast<FeatureId>().Select(x => configurationOptions.ActiveFeatures.TryGetValue(x, out var requested) && requested);
            return allRequested.Where(x => x == true).Any();
        }
    }
}
