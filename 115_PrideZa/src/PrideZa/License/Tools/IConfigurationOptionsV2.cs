using PrideZa.License.Seat;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
    using FeatureId = PrideZa.License.Seat.FeatureId;

    /// <summary>
    /// Configuration options for license passing in between processes.
    /// Version 2
    /// </summary>
    public interface IConfigurationOptionsV2
    {
        /// <summary>
        /// Keep seat reserved
        /// </summary>
        bool KeepSeatReserved { get; set; }

        /// <summary>
        /// Active features in format featureId -> isActive
        /// </summary>
        Dictionary<FeatureId, bool> ActiveFeatures { get; set; }
    }
}
