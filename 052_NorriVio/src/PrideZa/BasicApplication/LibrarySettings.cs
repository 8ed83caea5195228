using System.Configuration;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The settings of the programs' libraries, taken over from an earlier version once
	/// (UpgradeRequired).
	/// </summary>
	public sealed class LibrarySettings : ApplicationSettingsBase
	{
		public static LibrarySettings Default { get; } = (LibrarySettings)Synchronized(new LibrarySettings());

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpgradeRequired
		{
			get { return (bool)this["UpgradeRequired"]; }
			set { this["UpgradeRequired"] = value; }
		}
	}
}
