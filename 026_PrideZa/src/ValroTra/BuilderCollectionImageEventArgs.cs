using PrideZa.Store;

namespace ValroTra
{
	/// <summary>A holder of the project service: The design working time of the checkbot project's settings, in years.</summary>
	internal static class BuilderCollectionImageEventArgs
	{
		public static int ToggleVector(IProjectSettingsCBT settings)
		{
			return settings.DesignWorkingTime;
		}
	}
}
