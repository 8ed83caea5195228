using PrideZa.Structure.Presentation;

namespace PrideZa.SMemberStore.Services
{
	/// <summary>
	/// The report settings an opened project starts with (OpenProjectAction): those the project
	/// service reads from the project's folder.
	/// </summary>
	public static class ReportSettingsService
	{
		public static ReportSettings Default(IProjectService projectService, ProjectLocationInfo projectLocation)
		{
			return projectService.OpenReportSettings(projectLocation);
		}
	}
}
