namespace ValroTra
{
	/// <summary>A holder of the project service: Formats a text with its arguments.</summary>
	internal static class AddinInfo
	{
		public static string ToggleVector(string format, object[] args)
		{
			return string.Format(format, args);
		}
	}
}
