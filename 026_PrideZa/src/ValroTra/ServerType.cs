namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: A setting of the reporter, by its number.</summary>
	internal static class ServerType
	{
		// What it stands for is in no file (the reporter is outside code that is not here): nothing is done.
		public static void ToggleVector(int value)
		{
		}
	}
}
