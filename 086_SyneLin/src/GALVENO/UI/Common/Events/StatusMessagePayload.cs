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

		/// <summary>
		/// A message with its kind, as 051's member module publishes it (a tuple of the text and
		/// the kind); it stays shown as long as the suite's other status messages (5 seconds).
		/// </summary>
		public static implicit operator StatusMessagePayload((string Message, StatusType Type) status)
		{
			return new StatusMessagePayload(status.Message, 5) { Type = status.Type };
		}

		public StatusType Type { get; private set; }
	}
}
