using PrideZa.License.Auth;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat 
{
    /// <summary>
    /// Provides a seat status for all processes and all applications (actually `reserves` a new one or synchronize an existing one)
    /// This class is probably not storage optimized (doesn't matter currently and can be changed later)
    /// </summary>
    public interface ISeatStatusProvider
    {
        /// <summary>
        /// Gets a seat status towards the service by validating the currently used token or reserves a new one if needed.
        /// Filters the reservation according to configuration. Does not execute the update in seat configuration.
        /// </summary>
        Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

        /// <summary>
        /// Ensures that a seat was reserved with requested features towards the web service and a seat token exists and save to storage
        /// </summary>
        /// <param name="checkedFeatures"> IDs of features of user selection </param>
        /// <param name="cancellationToken"> token </param>
        Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken);
    }
}
