using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: The project's info (version, country, origin).</summary>
	internal static class BitmapScope
	{
		public static ProjectInfo ToggleVector(IIdeaProject project)
		{
			return project.ProjectInfo;
		}
	}
}
