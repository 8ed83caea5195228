using CI.ProjectData;

namespace App.Actions
{
	/// <summary>
	/// The design code of the project data, which the input model of an assigned project is made for.
	/// </summary>
	internal static class AppSettingsSelector
	{
		internal static GALVENO.CountryCode Invoke(IProjectData projectData) => projectData.Code;
	}
}
