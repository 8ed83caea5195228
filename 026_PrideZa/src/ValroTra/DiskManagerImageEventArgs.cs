using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The folder of the project's results.</summary>
	internal static class DiskManagerImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.ResultsDir;
		}
	}
}
