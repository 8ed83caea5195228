using PrideZa.Store;

namespace ValroTra
{
	/// <summary>A holder of the project service: The country code of the checkbot project's settings.</summary>
	internal static class PcitureOptionsImageEventArgs
	{
		public static GALVENO.CountryCode ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.CountryCode;
		}
	}
}
