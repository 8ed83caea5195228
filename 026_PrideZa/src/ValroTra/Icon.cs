namespace ValroTra
{
	/// <summary>A holder of the project service: A part of a text.</summary>
	internal static class Icon
	{
		public static string ToggleVector(string value, int startIndex, int length)
		{
			return value.Substring(startIndex, length);
		}
	}
}
