using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The signature check under the name that 115's seat licence client calls it by.
	/// </summary>
	public static class IJwtSignatureCheckerExtension
	{
		/// <summary>
		/// Throws unless the seat token carries a trusted signature (<see cref="IJwtSignatureChecker.EnsureSeatTokenIsTrusted"/>).
		/// </summary>
		public static void Check(this IJwtSignatureChecker jwtSignatureChecker, SeatToken seatToken)
		{
			jwtSignatureChecker.EnsureSeatTokenIsTrusted(seatToken);
		}
	}
}
