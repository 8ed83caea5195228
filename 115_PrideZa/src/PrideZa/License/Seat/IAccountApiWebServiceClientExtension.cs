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
	}
}
