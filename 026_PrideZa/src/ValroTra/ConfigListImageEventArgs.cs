using PrideZa.Store;

namespace ValroTra
{
	/// <summary>A holder of the project service: Another switch of the checkbot project's settings for the Eurocode project data.</summary>
	internal static class ConfigListImageEventArgs
	{
		// What it stands for is in no file (the settings' fatigue and fire resistance switches can't be told apart here): false.
		public static bool ToggleVector(IProjectSettingsCBT settings)
		{
			return false;
		}
	}
}
