using System;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when a seat can't be reserved for what the program asks (an unknown feature type or
	/// product version).
	/// </summary>
	public class SeatReservationException : Exception
	{
		public SeatReservationException(string message) : base(message)
		{
		}
	}
}
