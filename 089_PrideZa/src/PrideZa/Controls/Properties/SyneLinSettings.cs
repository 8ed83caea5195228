using System.Configuration;

namespace PrideZa.Controls.Properties
{
	/// <summary>
	/// The user's choices in the launcher's options.
	/// </summary>
	public sealed class SyneLinSettings : ApplicationSettingsBase
	{
		public static SyneLinSettings Default { get; } = (SyneLinSettings)Synchronized(new SyneLinSettings());

		/// <summary>
		/// The tag of the language chosen (e.g. "EN-US"); empty until one is chosen.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string LangTag
		{
			get { return (string)this[nameof(LangTag)]; }
			set { this[nameof(LangTag)] = value; }
		}
	}
}
