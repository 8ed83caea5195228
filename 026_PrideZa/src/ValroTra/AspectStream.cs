namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: Stops the reporter.</summary>
	internal static class AspectStream
	{
		// What it stands for is in no file (the reporter is outside code that is not here): nothing is done.
		public static void ToggleVector()
		{
		}
	}
}
