/*
 * State shared among registered processes: this process's registration and master flags, the other
 * process ids, and nullable timestamps for license checks and token refreshes.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License
{
	public interface IIdeaLicenseCommunicationData
	{
		bool ThisProcessIsRegistered
		{
			get;
			set;
		}

		bool ThisProcessIsMaster
		{
			get;
		}

		IList<int> OtherRegisteredProcessIds
		{
			get;
		}

		DateTime? NextLicenseCheckTimestamp
		{
			get;
			set;
		}

		DateTime? LastRefreshTokenRefreshTimestamp
		{
			get;
			set;
		}

		DateTime? LastSeatReservationTokenRefreshTimestamp
		{
			get;
			set;
		}
	}
}
