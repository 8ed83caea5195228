namespace PrideZa.License.Seat
{
	/// <summary>
	/// The status of the seat that a provider holds: the seat's status, or none with the message
	/// that tells why no seat is held.
	/// </summary>
	public class SeatProviderStatus
	{
		public SeatProviderStatus(ISeatStatus seatStatus, string message)
		{
			this.SeatStatus = seatStatus;
			this.Message = message;
		}

		/// <summary>The seat held, or null.</summary>
		public ISeatStatus SeatStatus { get; }

		/// <summary>Why no seat is held; null while one is.</summary>
		public string Message { get; }
	}
}
