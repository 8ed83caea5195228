using System.IO;

namespace ValroTra
{
	/// <summary>A holder of the project service: A path with another extension.</summary>
	internal static class ActivatorStackImageEventArgs
	{
		public static string ToggleVector(string path, string extension)
		{
			return Path.ChangeExtension(path, extension);
		}
	}
}
