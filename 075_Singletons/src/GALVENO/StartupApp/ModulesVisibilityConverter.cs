namespace GALVENO.StartupApp
{
	/// <summary>
	/// Which of the program's modules the ribbon offers.
	/// </summary>
	internal static class ModulesVisibilityConverter
	{
		// What these stand for is in no file: each gives its type's default.
		internal static bool IsPlugInManagerAvailable()
		{
			return false;
		}

		internal static bool IsModuleManagerAvailable()
		{
			return false;
		}

		internal static bool IsSettingsAvailable()
		{
			return false;
		}
	}
}
