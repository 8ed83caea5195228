namespace ValroTra
{
	/// <summary>A holder of the project service: A text without the given trailing characters.</summary>
	internal static class XmlFileOptionsImageEventArgs
	{
		public static string ToggleVector(string value, char[] trimChars)
		{
			return value.TrimEnd(trimChars);
		}
	}
}
