using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	public static class ISeatReservationServiceExtension
	{
		/// <summary>
		/// A seat of no particular features, as the launcher asks for one: the reservation is given up
		/// when it takes longer than <paramref name="timeout"/>.
		/// </summary>
		public static Task<ISeatReservation> ReserveSeat(this ISeatReservationService seatReservationService, TimeSpan timeout)
		{
			return seatReservationService.ReserveSeatAsync(null, new CancellationTokenSource(timeout).Token);
		}

		/// <summary>
		/// Gives the reserved seat back (disposing a reservation releases its seat).
		/// </summary>
		public static void ReleaseSeat(this ISeatReservationService seatReservationService, ISeatReservation seatReservation)
		{
			seatReservation.Dispose();
		}
	}
}
