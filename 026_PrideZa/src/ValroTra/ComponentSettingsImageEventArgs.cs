using CI.ProjectData;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the national annex of the Eurocode project data.</summary>
	internal static class ComponentSettingsImageEventArgs
	{
		public static void ToggleVector(IProjectDataEc projectData, NationalAnnexCode annex)
		{
			projectData.AnnexCode = annex;
		}
	}
}
