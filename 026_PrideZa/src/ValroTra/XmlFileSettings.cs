namespace ValroTra
{
	/// <summary>A holder of the project service: The application's name for the error reporter.</summary>
	internal static class XmlFileSettings
	{
		// What it stands for is in no file: null.
		public static string ToggleVector()
		{
			return null;
		}
	}
}
