namespace CI.ApplicationSettings
{
	/// <summary>
	/// One kind of shared settings, as saved to and read from its settings file.
	/// </summary>
	public interface ISettings
	{
		/// <summary>Gets the kind of these settings.</summary>
		SettingsType GetSettingsType();
	}
}
