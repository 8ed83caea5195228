using System;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Represents data in memory shared between running processes.
    /// </summary>
    public interface ICrossProcessCommunicationData
    {
        /// <summary>
        /// States whether the current process is registered.
        /// Each process get its id, which is remembered in <see cref="ICrossProcessCommunication"/>
        /// Each running process must self-register itself after its start if it does some authentication activity.
        /// </summary>
        bool ThisProcessIsRegistered { get; set; }

        /// <summary>
        /// States whether the process is master.
        /// </summary>
        bool ThisProcessIsMaster { get; }

        /// <summary>
        /// Ids of other processes. This collection doesn't contain this process
        /// </summary>
        IList<int> OtherRegisteredProcessIds { get; }

        /// <summary>
        /// For controlling license checks (watchdog requests).
        /// Used by master process. When master process closed, one of the reamining informs the user through splashscreen,
        /// teturns new seat (if borrowed from rent network) and become new master.
        /// </summary>
        DateTime? NextLicenseCheckTimestamp { get; set; }

        /// <summary>
        /// Refresh token issuing timestamp.
        /// </summary>
        DateTime? LastRefreshTokenRefreshTimestamp { get; set; }

        /// <summary>
        /// Timestamp when seat token reservation was checked
        /// </summary>
        DateTime? LastSeatReservationTokenRefreshTimestamp { get; set; }
    }
}
