using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets where the project lies.</summary>
	internal static class ProjectServiceImageEventArgs
	{
		public static void ToggleVector(IIdeaProject project, ProjectLocationInfo location)
		{
			project.ProjectLocation = location;
		}
	}
}
