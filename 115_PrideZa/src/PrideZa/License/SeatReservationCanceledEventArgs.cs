using System;

namespace PrideZa.License
{
	/// <summary>
	/// Raised when a seat reservation stops being valid without its holder disposing it.
	/// </summary>
	public class SeatReservationCanceledEventArgs : EventArgs
	{
	}
}
