namespace Licensing
{
	/// <summary>
	/// Paths of the account API's seat calls, relative to the client's base address, and the name
	/// under which a seat token travels in a request's body.
	/// </summary>
	internal static class HttpPaths
	{
		internal const string AvailableFeatures = "api/seat/available-features";
		internal const string ReserveSeat = "api/seat/reserve";
		internal const string ReleaseSeat = "api/seat/release";
		internal const string RefreshSeat = "api/seat/refresh";
		internal const string ReservationHeader = "reservationToken";
	}
}
