using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: The path of a special folder.</summary>
	internal static class Aspect
	{
		public static string ToggleVector(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}
	}
}
