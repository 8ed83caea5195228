using PrideZa.Store;

namespace ValroTra
{
	/// <summary>A holder of the project service: The description of the checkbot project's settings.</summary>
	internal static class PageEventArgsImageEventArgs
	{
		public static string ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.Description;
		}
	}
}
