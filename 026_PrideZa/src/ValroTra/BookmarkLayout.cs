namespace ValroTra
{
	/// <summary>A holder of the project service: Whether a text is missing or empty.</summary>
	internal static class BookmarkLayout
	{
		public static bool ToggleVector(string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}
}
