namespace ValroTra
{
	/// <summary>A holder of the project service: The licence refusal's text.</summary>
	internal static class DatabaseSettingsImageEventArgs
	{
		// What it stands for is in no file: the text is its key, the message data as given.
		public static string ToggleVector(object source, string messageData)
		{
			return messageData;
		}
	}
}
