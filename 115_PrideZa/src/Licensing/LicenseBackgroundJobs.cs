/*
 * Holds two license services for the object's lifetime and releases both when disposed. The
 * constructor stores them and asks the authentication provider for the current user, logging a
 * warning instead of throwing if that lookup fails. Disposal runs once: Dispose calls
 * Dispose2(true), which disposes both services, clears the fields and sets disposedValue, so a
 * second Dispose does nothing.
 */
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using PrideZa.Diagnostics;

namespace Licensing
{
	internal class LicenseBackgroundJobs : IBackgroundJobs
	{
		private static readonly IIdeaLogger _logger = LoggerFactory.CreateLogger(typeof(LicenseBackgroundJobs).Name);

		private LicenseStartupService _checkedoutTokenUpdater;
		private SeatRefreshService _clientConnectionInformer;
		private bool disposedValue;

		public LicenseBackgroundJobs(LicenseStartupService checkedoutTokenUpdater, SeatRefreshService clientConnectionInformer, IAuthenticationInformationProvider authenticationInformationProvider)
		{
			_checkedoutTokenUpdater = checkedoutTokenUpdater;
			_clientConnectionInformer = clientConnectionInformer;
			// A failing authentication provider must not stop construction, so any exception from
			// it is only logged as a warning.
			try
			{
				AuthenticatedUserInformation authenticatedUserInformation = authenticationInformationProvider.GetAuthenticatedUserInformation();
			}
			catch (Exception ex)
			{
				_logger.Warning("Error while getting authenticated user information", ex);
			}
		}

		protected virtual void Dispose2(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					_checkedoutTokenUpdater.Dispose();
					_checkedoutTokenUpdater = null;
					_clientConnectionInformer.Dispose();
					_clientConnectionInformer = null;
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose2(bool disposing)' method
			Dispose2(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
