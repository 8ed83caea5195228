namespace ValroTra
{
	/// <summary>A holder of the project service: Joins three texts.</summary>
	internal static class FunctionQueue
	{
		public static string ToggleVector(string str0, string str1, string str2)
		{
			return string.Concat(str0, str1, str2);
		}
	}
}
