using PrideZa.AppAutomation;

namespace PrideZa
{
	/// <summary>
	/// How the member app's project service (051's ProjectService) places a project it opens: its
	/// folders from the project's folder, its info from the project's info document, and its temp
	/// folders for the project once its info is read.
	/// </summary>
	public static class ProjectLocationInfoExtension
	{
		public static void FixUpPathNames(ProjectLocationInfo projectLocation, string projectDir, string tempDir)
		{
			projectLocation.FixUpPathNames(projectDir, tempDir);
		}

		public static ProjectInfo LoadDocument(ProjectLocationInfo projectLocation)
		{
			return ProjectInfoTools.Get(projectLocation);
		}

		public static void FixUpPathNames(ProjectLocationInfo projectLocation, IApplicationConfig appConfig, ProjectInfo projectInfo)
		{
			ProjectsDirectoryStructureHelper.InitProjectTemp(projectLocation, appConfig, projectInfo);
		}
	}
}
