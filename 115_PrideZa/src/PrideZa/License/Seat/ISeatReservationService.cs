using PrideZa.License.Auth;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// Service for obtaining seat. It should parse the seat into the crossed process communication, so ideally, this interface should be accessed from the same actor.
    /// </summary>
    public interface ISeatReservationService
    {
        /// <summary>
        /// Get the first possible seat status creates the reservation and keeps it alive.
        /// </summary>
        /// <param name="checkedFeatures"> What features user requires </param>
        /// <param name="cancellationToken">token</param>
        /// <param name="embeddedOperationMode">Whether is service used to build embedde license service</param>
        /// <returns>Resource leak still is possible, consider putting  IDisposable to the interface.</returns>
        Task<ISeatReservation> ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode = EmbeddedOperationMode.StandaloneMode);

        /// <summary>
        /// Release seat from all the apps.
        /// </summary>
        /// <param name="seatStatus">seat to release</param>
        /// <param name="cancellationToken">token</param>
        /// <param name="embeddedOperationMode">Operation mode (can be embedded)</param>
        Task ReleaseSeatForAllAppsAsync(ISeatStatus seatStatus, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode);
    }
}
