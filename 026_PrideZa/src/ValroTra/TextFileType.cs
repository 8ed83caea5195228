namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: Installs the error reporter for the application, its version and its folder.</summary>
	internal static class TextFileType
	{
		// What it stands for is in no file (the reporter is outside code that is not here): it is not installed (1, the layout's own value before an install, on which Enable does nothing).
		public static int ToggleVector(string appName, string version, string folder)
		{
			return 1;
		}
	}
}
