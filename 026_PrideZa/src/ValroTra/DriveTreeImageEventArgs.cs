using CI.ProjectData;
using GALVENO.Services.Common;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the project data of the service input.</summary>
	internal static class DriveTreeImageEventArgs
	{
		public static void ToggleVector(IServiceInputParam inputParam, IProjectData projectData)
		{
			inputParam.ProjectData = projectData;
		}
	}
}
