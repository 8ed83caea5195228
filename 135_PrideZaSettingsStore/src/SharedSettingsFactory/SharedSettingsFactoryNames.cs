using CI.ProjectData;
using CI.Units;
using SyneLin.WsLibCssService;

namespace PrideZa.SettingsStore.SharedSettingsFactory
{
	/// <summary>
	/// The name under which 020's OpenProjectAction makes the application settings: the design code
	/// given by its name (a country code's name, which is a library code's name too).
	/// </summary>
	public static class SharedSettingsFactoryNames
	{
		public static IAppSettings CreateAppSettings(this ISharedSettingsFactory factory, string designCode, EUnitSystem unitSystem, bool containsRcMaterial, string settingsDirectory)
		{
			return factory.CreateApplicationSettings(PrideZa.SettingsStore.Services.TemplatesOnDisk.CodeTypeOfName(designCode), unitSystem, containsRcMaterial, settingsDirectory);
		}
	}
}
