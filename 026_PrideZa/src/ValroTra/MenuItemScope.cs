namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: The last step of the reporter's start.</summary>
	internal static class MenuItemScope
	{
		// What it stands for is in no file (the reporter is outside code that is not here): nothing is done.
		public static void ToggleVector()
		{
		}
	}
}
