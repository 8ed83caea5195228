// Stand-in for the licence server's seat reservation web service, which can't be had: it always
// refuses, whatever product, version, key, setting or date it is asked with.
using System.Threading.Tasks;
using PrideZa.License.Entities;
using PrideZa.License.Exceptions;

namespace PrideZa.License.Seat.Ws
{
	/// <summary>
	/// Stand-in for the seat reservation web service: it reserves no seat.
	/// </summary>
	public class SeatReservationClient : ISeatReservationClient
	{
		public Task<ISeatReservation> ReserveSeatAsync(Configuration configuration)
		{
			throw new LicenseException("Seat was not reserved.");
		}
	}
}
