using PrideZa.Store;
using GALVENO.Services.Setup;

namespace ValroTra
{
	/// <summary>A holder of the project service: The national annex of the checkbot project's settings.</summary>
	internal static class ActionTreeImageEventArgs
	{
		public static NationalAnnexCode ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.NationalAnnex;
		}
	}
}
