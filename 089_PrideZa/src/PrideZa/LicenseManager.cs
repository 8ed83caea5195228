using System.Linq;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.ViewModels;

namespace PrideZa
{
	/// <summary>
	/// The launcher's view of the licence: the seat it holds (through <see cref="SeatController"/>) and
	/// the modules that the seat's reserved features grant.
	/// </summary>
	internal class LicenseManager
	{
		/// <summary>
		/// The status of the seat last read, or null when no seat is reserved.
		/// </summary>
		public ISeatStatus SeatStatus { get; private set; }

		/// <summary>
		/// Reserves a seat first when <paramref name="reserveSeat"/> is set and none is held, then reads
		/// the seat's status again.
		/// </summary>
		public void Refresh(bool reserveSeat)
		{
			if (reserveSeat)
			{
				SeatController.ReserveSeatIfInvalid();
			}

			this.SeatStatus = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().GetSeatStatus(EmbeddedOperationMode.Inactive);
		}

		/// <summary>
		/// Gives the seat back; what it granted is forgotten.
		/// </summary>
		public void ResetReservedSeat()
		{
			SeatController.ReleaseSeat();
			this.SeatStatus = null;
		}

		/// <summary>
		/// True when a reserved feature of the seat lists the module's number.
		/// </summary>
		public bool IsLicensed(Module module)
		{
			return this.SeatStatus?.ReservedFeatures?.Any(f => f.Modules != null && f.Modules.Contains((int)module)) == true;
		}
	}
}
