namespace NorriVio
{
	/// <summary>
	/// The program's user settings: the layout of its dock panes.
	/// </summary>
	internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings())));

		public static AppSettings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AppLayout
		{
			get
			{
				return ((string)(this["AppLayout"]));
			}
			set
			{
				this["AppLayout"] = value;
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AppLayoutDefault
		{
			get
			{
				return ((string)(this["AppLayoutDefault"]));
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool UserWantsDefaultLayer
		{
			get
			{
				return ((bool)(this["UserWantsDefaultLayer"]));
			}
			set
			{
				this["UserWantsDefaultLayer"] = value;
			}
		}
	}
}
