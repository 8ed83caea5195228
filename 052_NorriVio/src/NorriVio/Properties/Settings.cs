using System.Configuration;

namespace NorriVio.Properties
{
	/// <summary>
	/// The program's own user settings: whether the settings of an earlier version are still to be
	/// taken over, and whether its units were set at a first start.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpgradeRequired
		{
			get { return (bool)this["UpgradeRequired"]; }
			set { this["UpgradeRequired"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool UnitsInitialized
		{
			get { return (bool)this["UnitsInitialized"]; }
			set { this["UnitsInitialized"] = value; }
		}
	}
}
