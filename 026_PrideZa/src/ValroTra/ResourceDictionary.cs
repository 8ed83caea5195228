using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Where the project lies (folder, temp folder).</summary>
	internal static class ResourceDictionary
	{
		public static ProjectLocationInfo ToggleVector(IIdeaProject project)
		{
			return project.ProjectLocation;
		}
	}
}
