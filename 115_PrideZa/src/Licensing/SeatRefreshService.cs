using System;
using System.Threading;
using System.Threading.Tasks;

using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace Licensing
{
	/// <summary>
	/// Online Reservator Worker.
	/// </summary>
	/// <seealso cref="Licensing.SeatLicenseClient" />
	internal class SeatRefreshService : SeatLicenseClient, IDisposable
	{
		/// <summary>
		/// The time for key rotating
		/// </summary>
		private readonly TimeSpan rotationPeriod = TimeSpan.FromMinutes(30);

		/// <summary>
		/// The timer for rotating keys
		/// </summary>
		private PeriodicTaskRunner timer;

		/// <summary>
		/// The logger
		/// </summary>
		private static readonly IIdeaLogger logger = LoggerClient.Instance.Create(nameof(SeatRefreshService), LoggerCreationOptions.ApplySettings);

		/// <summary>
		/// The disposed value
		/// </summary>
		private bool disposedValue;

		/// <summary>
		/// The SeatTokensClient
		/// </summary>
		private readonly IAccountApiWebServiceClient accountApiWebService;

		/// <summary>
		/// The TransferLock
		/// </summary>
		private readonly ICrossProcessCommunication transferLock;

		/// <summary>
		/// Initializes a new instance of the <see cref="SeatRefreshService"/> class.
		/// </summary>
		public SeatRefreshService(IAccountApiWebServiceClient accountApiWebService, ISeatStorage seatStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication transferLock, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDataCarrier dataCarrier)
			: base(accountApiWebService, seatStorage, hardwareIdGetter, transferLock, jwtSignatureChecker, authenticationInformationProvider, timeProvider, dataCarrier)
		{
			logger.LogDebug("Online seat refresher created.");
			this.accountApiWebService = accountApiWebService;
			this.transferLock = transferLock;
			// The runner is built last, once the fields that RefreshSeatAsync uses (logger,
			// accountApiWebService, transferLock) are already set.
			timer = new PeriodicTaskRunner(rotationPeriod, RefreshSeatAsync);
		}

		/// <summary>
		/// Reservator Task
		/// </summary>
		/// <param name="cancellationToken">Cancellation token</param>
		/// <returns>The Task</returns>
		protected async Task RefreshSeatAsync(CancellationToken cancellationToken)
		{
			// The whole refresh runs inside the cross-process lock callback, so acquiring,
			// validating and storing all happen within it.
			await transferLock.RunWithData(
				async (data) =>
				{
					// A null token skips validation, storing and the transfer entirely.
					var token = await AcquireSeatTokenAsync(cancellationToken);
					if (token != null)
					{
						// When this check is false, nothing is validated or stored on this tick,
						// and the branch only logs; the next attempt waits for the following
						// period.
						if (data.TransferDataHadReceivedWaiter())
						{
							await transferLock.TransferData(
								async () =>
								{
									logger.LogInformation("Online the seat token is refreshing.");
									// The token is replaced by the value the account service
									// returns, so only that validated value reaches
									// StoreTokenAsync.
									token = await accountApiWebService.ValidateSeatToken(token, cancellationToken);
									// Storing happens only after ValidateSeatToken completes; if
									// validation throws, the token is not stored.
									await StoreTokenAsync(token, cancellationToken);
									logger.LogInformation("Online the seat token refreshed.");
								}, true);
						}
						else
						{
							logger.LogInformation("Timeout refresher thread took transferred data.");
						}
					}
					else
					{
						logger.LogInformation("Online seat cannot get token from SeatWebService.");
					}
				}, true);
		}

		/// <summary>
		/// Releases the resources.
		/// </summary>
		/// <param name="disposing">True to release managed resources.</param>
		protected virtual void Dispose4(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing && timer != null)
				{
					timer.Dispose();
					// Clearing the field together with the disposedValue flag makes a second
					// Dispose call do nothing.
					timer = null;
				}

				disposedValue = true;
			}
		}

		/// <summary>
		/// Releases the resources.
		/// </summary>
		public void Dispose()
		{
			Dispose4(true);
			// No finalizer is declared here, so this call only matters for a derived type that
			// adds one.
			GC.SuppressFinalize(this);
		}
	}
}
