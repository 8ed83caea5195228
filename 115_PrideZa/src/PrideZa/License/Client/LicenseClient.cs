using System.Threading.Tasks;
using PrideZa.License.Entities;
using PrideZa.License.License;
using PrideZa.License.Seat;

namespace PrideZa.License.Client
{
	/// <summary>
	/// The program's licence client: a seat for its product and version comes from the seat
	/// reservation service. The development client takes no part in a reservation.
	/// </summary>
	public class LicenseClient
	{
		private readonly ISeatReservationClient seatReservationClient;

		public LicenseClient(ILicenseDevelopClient developClient, ISeatReservationClient seatReservationClient)
		{
			this.seatReservationClient = seatReservationClient;
		}

		public Task<ISeatReservation> ReserveSeatAsync(Configuration configuration)
		{
			return seatReservationClient.ReserveSeatAsync(configuration);
		}
	}
}
