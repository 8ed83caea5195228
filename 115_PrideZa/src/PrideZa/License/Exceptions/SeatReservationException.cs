namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when a seat can't be reserved for what the program asks (an unknown feature type or
	/// product version): the licence refuses the program.
	/// </summary>
	public class SeatReservationException : LicenseException
	{
		public SeatReservationException(string message) : base(message)
		{
		}
	}
}
