using System.Configuration;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The language the programs run in (a culture name; empty until a first start sets the system's),
	/// taken over from an earlier version once (UpgradeRequired).
	/// </summary>
	public sealed class LanguageSettings : ApplicationSettingsBase
	{
		public static LanguageSettings Default { get; } = (LanguageSettings)Synchronized(new LanguageSettings());

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpgradeRequired
		{
			get { return (bool)this["UpgradeRequired"]; }
			set { this["UpgradeRequired"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Language
		{
			get { return (string)this["Language"]; }
			set { this["Language"] = value; }
		}
	}
}
