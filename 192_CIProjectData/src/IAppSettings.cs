using CI.ApplicationSettings;

namespace CI.ProjectData
{
	/// <summary>
	/// The settings of the application.
	/// </summary>
	public interface IAppSettings
	{
		/// <summary>Gets whether the concrete settings are set up.</summary>
		bool ConcreteSetup { get; }

		/// <summary>Gets the design code the settings are made for.</summary>
		SyneLin.WsLibCssService.CodeType DesignCode { get; }

		/// <summary>Gets the settings of the given kind, or null where none are kept.</summary>
		ISettings GetSettings(SettingsType settingsType);

		/// <summary>Keeps the settings under their own kind.</summary>
		void SetSettings(ISettings settings);
	}
}
