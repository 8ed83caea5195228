using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The temp folder of the project's results.</summary>
	internal static class DatabaseFactoryImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.TempResultsDir;
		}
	}
}
