/*
 * Reserves and releases a licence seat that several processes share. ReserveSeatAsync runs inside
 * a shared-data section and, nested in it, an exclusive section of the cross-process communication
 * object. Both sections get a flag that is true only in StandaloneMode. The method reuses the seat
 * token the base class acquires. If there is none, it fetches the server's features for the
 * hardware id, filters them, requests a new token from the account API and stores it.
 * ReleaseSeatAsync clears the shared reserved-seat mark and decides from the shared seat usage
 * whether to release, and disposing the returned SeatReservation triggers an unforced release.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.License.Seat;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics;
using PrideZa.Common;
using PrideZa.License.Exceptions;

namespace Licensing
{
	internal class SeatReservationService : SeatLicenseClient, ISeatReservationService
	{
		private readonly IAvailableFeaturesCache availableFeaturesCache;
		private readonly IAccountApiWebServiceClient accountApiClient;
		private readonly ISeatStorage seatStorage;
		private readonly IHardwareIdGetter hardwareIdGetter;
		private readonly ICrossProcessCommunication interProcessCommunication;
		private readonly IConfigurationStorage configurationStorage;
		private readonly IAuthenticationStorage authenticationStorage;
		private readonly IDataCarrier ide;
		private readonly IProductVersionGetter productVersionGetter;

		public SeatReservationService(
			IAvailableFeaturesCache availableFeaturesCache,
			IAccountApiWebServiceClient accountApiClient,
			ISeatStorage seatStorage,
			IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication interProcessCommunication,
			IConfigurationStorage configurationStorage,
			IAuthenticationStorage authenticationStorage,
			IAuthenticationInformationProvider authenticationInformationProvider,
			IJwtSignatureChecker signatureChecker,
			ITimeProvider timeProvider,
			IDataCarrier ide,
            IProductVersionGetter productVersionGetter)
			: base(accountApiClient, seatStorage, hardwareIdGetter, interProcessCommunication, signatureChecker, authenticationInformationProvider, timeProvider, ide)
		{
			this.availableFeaturesCache = availableFeaturesCache;
			this.accountApiClient = accountApiClient;
			this.seatStorage = seatStorage;
			this.hardwareIdGetter = hardwareIdGetter;
			this.interProcessCommunication = interProcessCommunication;
			this.configurationStorage = configurationStorage;
			this.authenticationStorage = authenticationStorage;
			this.ide = ide;
			this.productVersionGetter = productVersionGetter;
		}

		private static readonly IIdeaLogger Logger = LoggerFactory.Create(typeof(SeatReservationService), LoggerCreationOptions.PerThread);

		/// <summary>
		/// Reserve seat
		/// </summary>
		/// <param name="checkedFeatures">List of required features.</param>
		/// <param name="cancellationToken">cancellationToken</param>
		/// <returns>Seat</returns>
		public async Task<ISeatReservation> ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode = EmbeddedOperationMode.StandaloneMode)
		{
			Logger.LogDebug("ReserveSeatAsync", checkedFeatures, embeddedOperationMode);

			ISeatReservation seatReservation = null;

			// HasReservedSeat is set only after the exclusive block returns, so an exception
			// anywhere inside leaves the shared flag unchanged and seatReservation stays null.
			await interProcessCommunication.ExecuteWithSharedDataAsync(async data =>
			{
				await interProcessCommunication.ExecuteExclusiveAsync(async () =>
				{
					// A non-null token skips the server path entirely; only a null token leads to
					// the account API being contacted.
					SeatToken seatToken = await AcquireSeatTokenAsync(cancellationToken);

					// Get Seat Token and check licence edition and region limitation
					if (seatToken != null)
					{
						Logger.LogDebug($"GetSeatTokenAsync return token for features {string.Join(",", seatToken.Features)}");
						// Even a reused token is checked, with its feature list compared against
						// the requested features by ValidateFeaturesNotPresent.
						ValidateFeaturesNotPresent(seatToken.Features.ToFeatures(), checkedFeatures);
						Logger.LogDebug("Features of the seat token checked");
					}
					else
					{
						Logger.LogDebug("GetSeatTokenAsync return null token");

						var hardwareId = await hardwareIdGetter.GetHardwareIdAsync();
						List<IFeature> availableFeaturesWithLicenceEditionAndRegionLimitation = await availableFeaturesCache.GetAvailableFeaturesAsync(hardwareId, cancellationToken);

						Logger.LogDebug($"Server list of features ({availableFeaturesWithLicenceEditionAndRegionLimitation.Count}) {String.Join(",", availableFeaturesWithLicenceEditionAndRegionLimitation.Select(x => x.Id.ToString()))}");

						var configurationOptions = configurationStorage.ConfigurationOptions;
						// This runs before filtering, so any product major version other than 21
						// throws SeatReservationException even when the server returns no version
						// features.
						var productVersionFeatureId = GetFeatureIdFromProductVersion();

						// Product and edition features survive only if the configuration contains
						// them, region limitations always survive, and version features survive
						// only when equal to the current version's id. Any other type aborts the
						// reservation. Example: the server returns edition E, a region limit and
						// V21, and the configuration lacks E, so only the region limit and V21
						// remain and the check below throws MissingLicenseEditionException.
						List<IFeature> availableFeatures = availableFeaturesWithLicenceEditionAndRegionLimitation.Where(x =>
						{
							switch (x.Type) {
							case FeatureType.LicenseProduct:
							case FeatureType.LicenseEdition:
								return configurationOptions.ContainsFeature(x.Id);
							case FeatureType.RegionLimitation:
								return true;
							case FeatureType.ProductVersion:
								return x.Id == productVersionFeatureId;
							default:
								throw new SeatReservationException($"Seat reservation failed on unknown feature type {x.Type}");
							}
						}).ToList();

						Logger.LogDebug($"Client list of features ({availableFeatures.Count}) {String.Join(",", availableFeatures.Select(x => x.Id.ToString()))} after filtration");

						// At least one product or edition feature must remain after filtering,
						// because region and version features alone are not enough for a
						// reservation.
						if (availableFeatures.Where(x => x.Type == FeatureType.LicenseProduct || x.Type == FeatureType.LicenseEdition).Count() == 0)
						{
							throw new MissingLicenseEditionException("No licence edition is available");
						}

						ValidateFeaturesNotPresent(availableFeatures, checkedFeatures);

						Logger.LogDebug("Return reserved features");

						var productMajorVersion = productVersionGetter.ProductMajorVersion;
						hardwareId = await hardwareIdGetter.GetHardwareIdAsync();
						// The filtered list, not the raw server list, is what the new token is
						// requested for.
						seatToken = await accountApiClient.GetSeatTokenAsync(availableFeatures, productMajorVersion, hardwareId, cancellationToken);

						// The token is stored before the reservation object is built, so a failure
						// while storing leaves no reservation and no shared flag set.
						await StoreTokenAsync(seatToken, cancellationToken);
					}

					// The reservation keeps a reference to this service and the mode so that its
					// Dispose can call ReleaseSeatAsync with the same mode.
					seatReservation = new SeatReservation(new SeatStatus(seatToken), this, embeddedOperationMode);
					UpdateFeatureCounters(seatToken);

					// Token details are logged with the user's full name and status name when an
					// authenticated user exists, otherwise with nulls.
					var authentetedUserStatus = this.authenticationStorage.AuthenticatedUserStatus;
					if (authentetedUserStatus != null && authentetedUserStatus.AuthenticatedUser != null)
					{
						this.LogTokenDetails(authentetedUserStatus.AuthenticatedUser.FullName, authentetedUserStatus.Name);
					}
					else
					{
						this.LogTokenDetails(null, null);
					}
				}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode);

				data.HasReservedSeat = true;
				Logger.LogDebug("Seat reserved");
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode);

			return seatReservation;
		}

		public async Task ReleaseSeatAsync(ISeatStatus seatStatus, bool isForced, EmbeddedOperationMode embeddedOperationMode)
		{
			Logger.LogDebug("ReleaseSeatAsync");

			await interProcessCommunication.ExecuteWithSharedDataAsync(async data =>
			{
				// The mark is cleared on every call, whether or not the seat ends up released
				// below.
				data.HasReservedSeat = false;

				var (applications, instanceCount) = data.GetSeatUsage();
				int applicationCount = applications.Count();

				// With no other applications and no instances, the seat is released if forced or
				// if KeepSeatReserved is off. With instances but no applications, it is released
				// only if forced. With applications present, it is never released, and a forced
				// call throws. Example: instanceCount 2, applicationCount 0, isForced false keeps
				// the seat.
				if (applicationCount == 0)
				{
					bool releaseSeat = false;

					if (instanceCount == 0)
					{
						Logger.LogDebug("No other instance uses the seat");

						if (isForced)
						{
							releaseSeat = true;
						}
						else if (configurationStorage.ConfigurationOptions.KeepSeatReserved)
						{
							Logger.LogDebug("Seat is kept reserved by configuration");
						}
						else
						{
							Logger.LogDebug("Releasing the seat");
							releaseSeat = true;
						}
					}
					else
					{
						Logger.LogDebug(string.Format("Seat is used by {0} other instances", instanceCount));

						if (isForced)
						{
							releaseSeat = true;
						}
					}

					if (releaseSeat)
					{
						// The release path runs without a cancellation token, so it cannot be
						// cancelled once started.
						await RunEmbeddedModeAsync(CancellationToken.None, embeddedOperationMode);
					}
				}
				else
				{
					Logger.LogDebug(string.Format("Seat is used by {0} other instances and {1} applications", instanceCount, applicationCount));

					if (isForced)
					{
						// The exception carries the list of applications so the caller can report
						// which ones still hold the seat.
						throw new ApplicationsUsingSeatException(applications);
					}
				}
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode);
		}

		public async Task ReleaseSeatForAllAppsAsync(ISeatStatus seatStatus, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			// Always forces the release, so this throws ApplicationsUsingSeatException whenever
			// applications still use the seat.
			await this.ReleaseSeatAsync(seatStatus, true, embeddedOperationMode);
		}

		/// <summary>
		/// Maps the product major version to its feature id. Version 21 is the only one that maps,
		/// and every other version throws.
		/// </summary>
		private FeatureId GetFeatureIdFromProductVersion()
		{
			if (this.productVersionGetter.ProductMajorVersion == ProductMajorVersion.ProductMajorVersion21)
			{
				return FeatureId.V21;
			}
			else
			{
				throw new SeatReservationException($"Seat reservation failed on unknown product version ({this.productVersionGetter.ProductMajorVersion})");
			}
		}

		private class SeatReservation : ISeatReservation, IDisposable
		{
			private SeatStatus seatStatus;
			private readonly SeatReservationService owner;
			private readonly EmbeddedOperationMode embeddedOperationMode;
			private IIdeaLogger logger = LoggerFactory.Create(typeof(SeatReservation), LoggerCreationOptions.PerThread);

			public SeatReservation(SeatStatus seatStatus, SeatReservationService owner, EmbeddedOperationMode embeddedOperationMode)
			{
				this.seatStatus = seatStatus;
				this.owner = owner;
				this.embeddedOperationMode = embeddedOperationMode;
			}

			public ISeatStatus SeatStatus
			{
				get
				{
					return seatStatus;
				}
			}

			#region Implementation of IDisposable

			public void Dispose()
			{
				logger.LogDebug("Dispose");
				// Runs the async release on the thread pool and blocks until it finishes, so
				// failures surface here wrapped in an AggregateException. With isForced false,
				// ApplicationsUsingSeatException is never thrown.
				Task.Run(async () => await owner.ReleaseSeatAsync(seatStatus, false, embeddedOperationMode)).Wait();
			}

			#endregion Implementation of IDisposable
		}
	}
}
