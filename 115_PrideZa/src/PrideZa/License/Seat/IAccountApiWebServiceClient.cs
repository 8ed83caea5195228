using PrideZa.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// interface specifies there web service proxy client
	/// </summary>
	public interface IAccountApiWebServiceClient
	{
		/// <summary>
		/// Gets available features
		/// </summary>
		/// <param name="hardwareId">Hardware id</param>
		/// <param name="cancellationToken"> Passes cancellation token</param>
		/// <returns>List of available features</returns>
		Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken);

		/// <summary>
		/// Request the API to reserve a seat for the user. Used at the start of the application or a set of applications for a logged-in user 
		/// to reserve a seat on the account. The |WebLicenceService` will start sending watchdog requests every 30 minutes after this action.
		/// </summary>
		/// <param name="requestedFeatures">Features, which user wants to use</param>
		/// <param name="productVersion">Wanted version of reserved license.</param>
		/// <param name="hardwareId">Hardware id</param>
		/// <param name="cancellationToken">Passes cancellation token</param>
		/// <returns>Seat token, which is used in other operations</returns>
		Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, CancellationToken cancellationToken);

		/// <summary>
		/// Used by the|WebLicenceService` to repeatedly refresh the seat location on the account, this prevents the account from stating that the user is away, 
		/// giving other users a chance to take the seat.
		/// </summary>
		/// <param name="seatToken">Seat token</param>
		/// <param name="cancellationToken">Passes cancellation token</param>
		Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, CancellationToken cancellationToken);

		/// <summary>
		/// Used at the end of application or a set of applications for logged-in user to remove that seat from the account.
		/// </summary>
		/// <param name="seatToken">Seat token to be released</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		Task ReleaseSeatAsync(SeatToken seatToken, CancellationToken cancellationToken);		
    }
}
