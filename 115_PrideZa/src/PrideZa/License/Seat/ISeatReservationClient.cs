using System.Threading.Tasks;
using PrideZa.License.Entities;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Reserves a seat for a product and version at the licence server's seat reservation service.
	/// </summary>
	public interface ISeatReservationClient
	{
		Task<ISeatReservation> ReserveSeatAsync(Configuration configuration);
	}
}
