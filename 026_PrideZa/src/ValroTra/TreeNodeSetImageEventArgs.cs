using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the location of the new project's settings.</summary>
	internal static class TreeNodeSetImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, ProjectLocationInfo location)
		{
			settings.ProjectLocationInfo = location;
		}
	}
}
