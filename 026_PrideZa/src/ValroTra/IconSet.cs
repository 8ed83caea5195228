namespace ValroTra
{
	/// <summary>A holder of the project service: Formats a text with one argument.</summary>
	internal static class IconSet
	{
		public static string ToggleVector(string format, int arg0)
		{
			return string.Format(format, arg0);
		}
	}
}
