namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: Hands the reporter the state report.</summary>
	internal static class AspectManager
	{
		// What it stands for is in no file (the reporter is outside code that is not here): nothing is done.
		public static void ToggleVector(string report, bool value)
		{
		}
	}
}
