using SyneLin;
using PrideZa.AppAutomation;

namespace ValroTra
{
	/// <summary>A holder of the project service: Hands the project to the check modules.</summary>
	internal static class DeviceSerializerImageEventArgs
	{
		public static void ToggleVector(IModuleService moduleService, IIdeaProject project)
		{
			moduleService.InitService(project);
		}
	}
}
