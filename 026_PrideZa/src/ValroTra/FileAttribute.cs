namespace ValroTra
{
	/// <summary>A holder of the project service: The service's hidden string table. It decodes nothing: a text comes back as its key ("#31621").</summary>
	internal static class FileAttribute
	{
		public static string ToggleVector(int key)
		{
			return "#" + key;
		}
	}
}
