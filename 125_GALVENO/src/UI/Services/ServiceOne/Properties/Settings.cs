namespace GALVENO.UI.Services.ServiceOne.Properties
{
	/// <summary>
	/// The user settings of the steel service: the layout of its dock panes and its cross-section
	/// drawing setup.
	/// </summary>
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// True until the settings of an earlier installed version have been carried over.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool CallUpgrade
		{
			get
			{
				return ((bool)(this["CallUpgrade"]));
			}
			set
			{
				this["CallUpgrade"] = value;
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

		/// <summary>
		/// The cross-section drawing setup; the default setup until the user changes it.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		public global::GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup CrossSectionPresenterSetting
		{
			get
			{
				if (this["CrossSectionPresenterSetting"] == null)
				{
					this["CrossSectionPresenterSetting"] = new global::GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup();
				}

				return ((global::GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup)(this["CrossSectionPresenterSetting"]));
			}
			set
			{
				this["CrossSectionPresenterSetting"] = value;
			}
		}
	}
}
