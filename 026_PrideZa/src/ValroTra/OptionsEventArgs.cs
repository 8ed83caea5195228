using GALVENO.Services.Common;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: The project's service input (models, project data).</summary>
	internal static class OptionsEventArgs
	{
		public static IServiceInputParam ToggleVector(IIdeaProject project)
		{
			return project.ServiceInputParam;
		}
	}
}
