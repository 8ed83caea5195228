using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether a container holds the library entities that the project's library file keeps.</summary>
	internal static class PathLayoutImageEventArgs
	{
		// What it stands for is in no file: false.
		public static bool ToggleVector(Guid containerId)
		{
			return false;
		}
	}
}
