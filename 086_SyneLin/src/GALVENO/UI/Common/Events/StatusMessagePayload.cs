namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A status bar message and the seconds for which it stays shown.
	/// </summary>
	public class StatusMessagePayload
	{
		public StatusMessagePayload(string message, int seconds)
		{
			Message = message;
			Seconds = seconds;
		}

		public string Message { get; }

		public int Seconds { get; }
	}
}
