using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets where a project lies: its folder and its temp folder.</summary>
	internal static class SymbolManagerImageEventArgs
	{
		public static void ToggleVector(ProjectLocationInfo location, string projectDir, string tempDir)
		{
			location.FixUpPathNames(projectDir, tempDir);
		}
	}
}
