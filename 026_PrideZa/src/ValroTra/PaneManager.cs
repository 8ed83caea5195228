namespace ValroTra
{
	/// <summary>A holder of the project service: Joins two texts.</summary>
	internal static class PaneManager
	{
		public static string ToggleVector(string str0, string str1)
		{
			return string.Concat(str0, str1);
		}
	}
}
