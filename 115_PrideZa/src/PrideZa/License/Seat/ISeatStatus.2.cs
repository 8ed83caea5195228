using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// Value object with data about currently reserved seat CBFEM comes with.
    /// </summary>
    public interface ISeatStatus
    {
        /// <summary>
        /// Features obtained by current seat
        /// </summary>
        List<IFeature> ReservedFeatures { get; }

        /// <summary>
        /// Date and time from which the obtained seat is available
        /// </summary>
        DateTime ValidFrom { get; }

        /// <summary>
        /// Date and time to which the obtained seat is available
        /// </summary>
        DateTime ValidTo { get; }
    }
}
