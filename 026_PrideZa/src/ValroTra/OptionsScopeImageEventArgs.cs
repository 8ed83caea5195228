using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The folder of the project's library entities.</summary>
	internal static class OptionsScopeImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.LibraryDir;
		}
	}
}
