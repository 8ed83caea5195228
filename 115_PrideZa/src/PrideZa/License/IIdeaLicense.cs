/*
 * Entry point for licensing: reads the current status, reserves seats, creates a
 * requested-features configurator, exposes configuration storage, and raises an event when a seat
 * reservation is canceled.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License
{
	public interface IIdeaLicense
	{
		event EventHandler<SeatReservationCanceledEventArgs> SeatReservationCanceled;

		IIdeaLicenseConfigurationStorage LicenseConfigurationStorage
		{
			get;
		}

		IIdeaLicenseStatus GetCurrentLicenseStatus();
		IIdeaLicenseSeatReservation ReserveSeat();
		IIdeaRequestedLicenseFeaturesConfigurator CreateRequestedFeaturesConfigurator();
		bool UserOrLicenseStatusError(Exception ex);
		List<string> GetRunningApplicationsList();
	}
}
