namespace ValroTra
{
	/// <summary>A holder of the project service: Whether two texts are equal.</summary>
	internal static class Menu
	{
		public static bool ToggleVector(string a, string b)
		{
			return string.Equals(a, b);
		}
	}
}
