using System.Configuration;

namespace GALVENO.StartupApp.Properties
{
	/// <summary>
	/// The start-up program's user settings: whether the settings of an earlier install are still
	/// to be brought forward, and the language the program last ran in (the fallback when Windows
	/// names none).
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpgradeRequired
		{
			get { return (bool)this["UpgradeRequired"]; }
			set { this["UpgradeRequired"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string LanguageCulture
		{
			get { return (string)this["LanguageCulture"]; }
			set { this["LanguageCulture"] = value; }
		}
	}
}
