using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the country of the project data.</summary>
	internal static class ResourceImageEventArgs
	{
		public static void ToggleVector(IProjectData projectData, GALVENO.CountryCode countryCode)
		{
			projectData.Code = countryCode;
		}
	}
}
