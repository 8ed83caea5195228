using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// The account API under the names that 115's seat licence client calls it by.
	/// </summary>
	public static class IAccountApiWebServiceClientExtension
	{
		/// <summary>
		/// Releases the seat of the token on the server (<see cref="IAccountApiWebServiceClient.ReleaseSeatAsync"/>).
		/// </summary>
		public static Task ReleaseSeatToken(this IAccountApiWebServiceClient accountApiWebServiceClient, SeatToken seatToken, CancellationToken cancellationToken)
		{
			return accountApiWebServiceClient.ReleaseSeatAsync(seatToken, cancellationToken);
		}

		/// <summary>
		/// Refreshes the seat of the token on the server (<see cref="IAccountApiWebServiceClient.RefreshSeatAsync"/>).
		/// </summary>
		public static Task<SeatToken> ValidateSeatToken(this IAccountApiWebServiceClient accountApiWebServiceClient, SeatToken seatToken, CancellationToken cancellationToken)
		{
			return accountApiWebServiceClient.RefreshSeatAsync(seatToken, cancellationToken);
		}

		/// <summary>
		/// Reserves a seat for the features on the server (<see cref="IAccountApiWebServiceClient.ReserveSeatAsync"/>).
		/// </summary>
		public static Task<SeatToken> GetSeatTokenAsync(this IAccountApiWebServiceClient accountApiWebServiceClient, System.Collections.Generic.List<IFeature> requestedFeatures, PrideZa.Common.ProductMajorVersion productVersion, string hardwareId, CancellationToken cancellationToken)
		{
			return accountApiWebServiceClient.ReserveSeatAsync(requestedFeatures, productVersion, hardwareId, cancellationToken);
		}
	}
}
