using PrideZa.Store;
using SyneLin.WsLibCssService;

namespace ValroTra
{
	/// <summary>A holder of the project service: The material type of the checkbot project's settings.</summary>
	internal static class DockingPaneFactoryImageEventArgs
	{
		public static MaterialType ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.ProjectType;
		}
	}
}
