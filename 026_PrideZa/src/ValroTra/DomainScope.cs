namespace ValroTra
{
	/// <summary>A holder of the project service: Formats a text with two arguments.</summary>
	internal static class DomainScope
	{
		public static string ToggleVector(string format, object arg0, object arg1)
		{
			return string.Format(format, arg0, arg1);
		}
	}
}
