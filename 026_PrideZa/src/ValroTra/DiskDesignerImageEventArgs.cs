using PrideZa.Store;

namespace ValroTra
{
	/// <summary>A holder of the project service: The name of the checkbot project's settings.</summary>
	internal static class DiskDesignerImageEventArgs
	{
		public static string ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.Name;
		}
	}
}
