using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the file exists.</summary>
	internal static class ComponentFactory
	{
		public static bool ToggleVector(string path)
		{
			return File.Exists(path);
		}
	}
}
