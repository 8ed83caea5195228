namespace CI.ProjectData
{
	/// <summary>
	/// The settings of the application.
	/// </summary>
	public interface IAppSettings
	{
		/// <summary>Gets whether the concrete settings are set up.</summary>
		bool ConcreteSetup { get; }
	}
}
