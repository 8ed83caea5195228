namespace NorriVio
{
	/// <summary>
	/// The program's user settings: the layout of its dock panes; and the opening of its log.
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

		/// <summary>
		/// Opens the program's diagnostics (its log) as the App starts: the arguments are
		/// <see cref="PrideZa.Diagnostics.IdeaDiagnostics.Init"/>'s, in its order; disposing the result
		/// closes the log when the program ends.
		/// </summary>
		public static global::System.IDisposable GetInstance(string fileName, bool exposedLogEnabled, string sentryDsn, bool sendErrorReports, string applicationName, string settingFilePath, bool sendSessionReports, global::PrideZa.Diagnostics.Internal.IdeaWindowsInformationGetter ideaWindowsInformationGetter, string ideaWcfLogFilePath, params object[] errorReportingOptions)
		{
			return global::PrideZa.Diagnostics.IdeaDiagnostics.Init(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath, errorReportingOptions);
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
