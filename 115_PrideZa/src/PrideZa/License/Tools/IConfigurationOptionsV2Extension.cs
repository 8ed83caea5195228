/*
 * Reads and writes per-feature requested flags of IConfigurationOptionsV2, kept in its
 * ActiveFeatures dictionary and reached through the RequestedFeatures extension property. Reads
 * treat a feature with no entry as not requested. Writes add or overwrite an entry and return the
 * same options object, so calls can be chained. IsFeatureEnabled, ContainsFeature and SetFeature
 * forward to the get and set methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
    using FeatureId = PrideZa.License.Seat.FeatureId;

    public static class IConfigurationOptionsV2Extension
    {
        public static bool GetFeatureRequestedStatus(this IConfigurationOptionsV2 configurationOptions, FeatureId id)
        {
            // TryGetValue leaves requested at false when the id has no entry, so a missing feature
            // reads as not requested.
            configurationOptions.RequestedFeatures.TryGetValue(id, out bool requested);
            return requested;
        }
        public static IConfigurationOptionsV2 SetFeatureRequestedStatus(this IConfigurationOptionsV2 configurationOptions, FeatureId id, bool requested)
        {
            // The indexer adds the id if absent and overwrites it otherwise, so setting one
            // feature twice keeps only the last value.
            configurationOptions.RequestedFeatures[id] = requested;
            return configurationOptions;
        }
        public static bool AnyFeatureRequested(this IConfigurationOptionsV2 configurationOptions)
        {
            // Checks every value of the FeatureId enum against the dictionary; a value with no
            // entry counts as false, so an empty dictionary gives false.
            IEnumerable<bool> allRequested = Enum.GetValues(typeof(FeatureId)).Cast<FeatureId>().Select(x => configurationOptions.RequestedFeatures.TryGetValue(x, out var requested) && requested);
            return allRequested.Where(x => x == true).Any();
        }

        extension(IConfigurationOptionsV2 configurationOptions)
        {
            /// <summary>
            /// The features and whether each is requested (<see cref="IConfigurationOptionsV2.ActiveFeatures"/>).
            /// </summary>
            public Dictionary<FeatureId, bool> RequestedFeatures
            {
                get { return configurationOptions.ActiveFeatures; }
                set { configurationOptions.ActiveFeatures = value; }
            }
        }

        /// <summary>
        /// As <see cref="GetFeatureRequestedStatus"/> (115's requested features configurator).
        /// </summary>
        public static bool IsFeatureEnabled(this IConfigurationOptionsV2 configurationOptions, FeatureId id) => configurationOptions.GetFeatureRequestedStatus(id);

        /// <summary>
        /// As <see cref="GetFeatureRequestedStatus"/> (115's seat reservation service).
        /// </summary>
        public static bool ContainsFeature(this IConfigurationOptionsV2 configurationOptions, FeatureId id) => configurationOptions.GetFeatureRequestedStatus(id);

        /// <summary>
        /// As <see cref="SetFeatureRequestedStatus"/> (115's requested features configurator).
        /// </summary>
        public static IConfigurationOptionsV2 SetFeature(this IConfigurationOptionsV2 configurationOptions, FeatureId id, bool requested) => configurationOptions.SetFeatureRequestedStatus(id, requested);
    }
}
