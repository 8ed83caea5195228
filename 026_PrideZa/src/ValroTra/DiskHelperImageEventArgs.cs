using PrideZa.Store;
using SyneLin.WsLibCssService;

namespace ValroTra
{
	/// <summary>A holder of the project service: The design subcode of the checkbot project's settings.</summary>
	internal static class DiskHelperImageEventArgs
	{
		public static AmericanSubcode ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.DesignSubcode;
		}
	}
}
