namespace PrideZa.License.Tools
{
	/// <summary>
	/// Names of the mutexes that the licensing code of all running programs of the user shares.
	/// </summary>
	public static class LicensingMutexes
	{
		/// <summary>Guards the shared registration of the running programs.</summary>
		public const string CrossProcessCommunicationMutex = @"Local\PrideZa.License.CrossProcessCommunication";

		/// <summary>Guards the authentication tokens.</summary>
		public const string AuthenticationTokenMutex = @"Local\PrideZa.License.AuthenticationToken";

		/// <summary>Guards the seat reservation token.</summary>
		public const string SeatRearwativeTokenMutext = @"Local\PrideZa.License.SeatReservationToken";
	}
}
