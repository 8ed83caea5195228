using System;

namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: A version as text.</summary>
	internal static class EditorManager
	{
		public static string ToggleVector(Version version)
		{
			return version.ToString();
		}
	}
}
