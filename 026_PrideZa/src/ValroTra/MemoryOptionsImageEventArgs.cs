using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The folder that the open project's connections are unpacked to.</summary>
	internal static class MemoryOptionsImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.TempConnectionsDir;
		}
	}
}
