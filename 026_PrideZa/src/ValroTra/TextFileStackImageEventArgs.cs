using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads the project's info from its folder.</summary>
	internal static class TextFileStackImageEventArgs
	{
		public static ProjectInfo ToggleVector(ProjectLocationInfo location)
		{
			return ProjectInfoTools.Get(location);
		}
	}
}
