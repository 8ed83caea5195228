using System;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when the licence offers no licence edition, so no seat can be reserved.
	/// </summary>
	public class MissingLicenseEditionException : SeatReservationException
	{
		public MissingLicenseEditionException(string message) : base(message)
		{
		}
	}
}
