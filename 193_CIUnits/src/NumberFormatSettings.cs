using System.Configuration;

namespace CI.Units
{
	/// <summary>
	/// How the programs write numbers: the user's decimal separator, or the system's, and the
	/// precision a program sets at its start.
	/// </summary>
	public sealed class NumberFormatSettings : ApplicationSettingsBase
	{
		public static NumberFormatSettings Default { get; } = (NumberFormatSettings)Synchronized(new NumberFormatSettings());

		public static int Precision { get; private set; }

		public static void SetPrecision(int precision)
		{
			Precision = precision;
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string DecimalSeparator
		{
			get { return (string)this["DecimalSeparator"]; }
			set { this["DecimalSeparator"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UseSystemSettings
		{
			get { return (bool)this["UseSystemSettings"]; }
			set { this["UseSystemSettings"] = value; }
		}
	}
}
