using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.SMemberStore.Services
{
	/// <summary>
	/// The calculation settings an opened project starts with (OpenProjectAction): those the project
	/// service reads from the project's folder.
	/// </summary>
	public static class CalculationSettingsService
	{
		public static CalculationSettings Default(IProjectService projectService, ProjectLocationInfo projectLocation)
		{
			return projectService.OpenCalculationSettings(projectLocation);
		}
	}
}
