namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: Hands the reporter a caption and a status message.</summary>
	internal static class FormSerializer
	{
		// What it stands for is in no file (the reporter is outside code that is not here): nothing is done.
		public static void ToggleVector(string caption, string message, bool value)
		{
		}
	}
}
