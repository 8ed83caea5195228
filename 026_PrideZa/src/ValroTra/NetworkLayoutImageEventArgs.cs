using PrideZa;
using PrideZa.AppAutomation;

namespace ValroTra
{
	/// <summary>A holder of the project service: Prepares the project's temp folders.</summary>
	internal static class NetworkLayoutImageEventArgs
	{
		public static void ToggleVector(ProjectLocationInfo location, IApplicationConfig appConfig, ProjectInfo projectInfo)
		{
			ProjectsDirectoryStructureHelper.InitProjectTemp(location, appConfig, projectInfo);
		}
	}
}
