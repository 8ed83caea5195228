using PrideZa.Common;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Interface for storing seat token. Each CBFEM version with a different major version should have a differently named storage
	/// </summary>
	public interface ISeatStorage
	{
		/// <summary>
		/// Loads seat token version 1.
		/// </summary>
		/// <returns>Loaded seat token</returns>
		SeatToken LoadSeatTokenV1();

		/// <summary>
		/// Loads seat token version 2.
		/// </summary>
		/// <returns>Loaded seat token</returns>
		SeatToken LoadSeatTokenV2();

		/// <summary>
		/// Clears the current global version 1 seat
		/// </summary>
		void ClearSeatTokenV1();

		/// <summary>
		/// Saves current seat token
		/// </summary>
		/// <param name="seatToken">Seat token</param>
		void SaveSeatTokenV2(SeatToken seatToken);
	}
}
