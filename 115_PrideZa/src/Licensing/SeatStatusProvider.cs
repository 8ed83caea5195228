/*
 * Reports and reserves a license seat by acquiring a seat token inside a cross-process lock taken
 * through the injected communication object, which the base client also receives. Both public
 * methods run AcquireSeatTokenAsync and then UpdateFeatureCounters under that lock. The status
 * query returns null when no token comes back, while the reserving call throws instead and can
 * also check requested features against the token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.OpenModel;
using PrideZa.License.Auth;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;
using System.Linq;
using static PrideZa.License.Tools.LoggerUtil;

namespace Licensing
{
	internal class SeatStatusProvider : SeatLicenseClient, ISeatStatusProvider
    {
		/// <summary>
		/// Kept here so the lock wrapper can be called directly; the same instance is also passed
		/// to the base constructor.
		/// </summary>
		private readonly ICrossProcessCommunication crossProcessCommunication;

        private static readonly IIdeaLogger Log = LoggerSingleton.GetLogger(nameof(SeatStatusProvider).IfStarts("PrideZa.").IfStarts("I"), LoggerCreationOptions.Standard);

		public SeatStatusProvider(IAccountApiWebServiceClient seatWebClient, ISeatStorage seatStorage, IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authInfoProvider,
			ITimeProvider timeProvider, IDataCarrier ide) 
			: base (seatWebClient, seatStorage, hardwareIdGetter, crossProcessCommunication, jwtSignatureChecker, authInfoProvider, timeProvider, ide)
			=> (this.crossProcessCommunication) = (crossProcessCommunication);
		public async Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken)
        {
            Log.LogInformation(nameof(GetSeatStatusAsync));
            // Only standalone mode yields true; this flag becomes the lock call's second argument,
            // whereas EnsureSeatReservedAsync always passes true.
            bool isStandalone = signInMode == EmbeddedOperationMode.StandaloneMode;
            // Assigned inside the locked delegate and read after the await, so it stays null if no
            // token was acquired or the delegate did not run.
            SeatStatus seatStatus = null;
            await crossProcessCommunication.TryWithLockAsync(
				async () =>
				{
					var jwt = await AcquireSeatTokenAsync(cancellationToken);
					if (jwt != null)
					{
						Log.LogInformation($"{nameof(EnsureSeatReservedAsync)} reserved FeatureIds:{string.Join(";", jwt.FeatureIds)}", null);
						UpdateFeatureCounters(jwt);
						seatStatus = new SeatStatus(jwt);
					}
				},
				isStandalone);

            // Logs either the seat id, expiry and reserved feature ids, or that no seat was
            // reserved.
            Log.LogInformation($"{nameof(GetSeatStatusAsync)} " + (seatStatus != null
				? string.Format("seat {0} valid to {1}, reserved FeatureIds:{2}", seatStatus.SeatId, seatStatus.ValidTo, string.Join(";", seatStatus.ReservedFeatures.Select(f => f.Id)))
				: "no seat reserved") + ".", null);
            return seatStatus;
        }

		/// <summary>
		/// Ensures that one seat is reserved.
		/// </summary>
		/// <exception cref="CbdOpenException"></exception>
		public async Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken)
        {
            Log.LogInformation($"{nameof(EnsureSeatReservedAsync)}", null);
            await crossProcessCommunication.TryWithLockAsync(
                async () =>
                {
                    var jwt = await AcquireSeatTokenAsync(cancellationToken);
                    if (jwt == null)
                    {
                        // A missing token is an error here, unlike GetSeatStatusAsync, which
                        // returns null.
                        throw new CbdOpenException("Seat was not reserved.");
                    }

                    Log.LogInformation($"{nameof(EnsureSeatReservedAsync)} reserved FeatureIds:{string.Join(";", jwt.FeatureIds)}", null);

                    UpdateFeatureCounters(jwt);
                    // A null array skips the feature check, but the counters have already been
                    // updated.
                    if (checkedFeatures != null)
                    {
                        // Passes the token's feature ids, converted to features, together with the
                        // caller's list.
                        ValidateFeaturesNotPresent(jwt.FeatureIds.ToFeatures(), checkedFeatures);
                        Log.LogInformation("Requested features checked", null);
                    }
                },
                true);
		}
    }
}
