using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Checks that a seat token carries a trusted signature before use.
	/// </summary>
	public interface IJwtSignatureChecker
	{
		/// <summary>
		/// Ensures, that the seat token is valid
		/// </summary>
		/// <param name="seatToken">Seat token</param>
		void EnsureSeatTokenIsTrusted(SeatToken seatToken);
	}
}
