using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the project's info.</summary>
	internal static class SolutionEventArgsImageEventArgs
	{
		public static void ToggleVector(IIdeaProject project, ProjectInfo projectInfo)
		{
			project.ProjectInfo = projectInfo;
		}
	}
}
