namespace CI.ApplicationSettings
{
	/// <summary>
	/// One kind of shared settings, as saved to and read from its settings file.
	/// </summary>
	public interface ISettings
	{
		/// <summary>Gets the kind of these settings.</summary>
		SettingsType GetSettingsType();

		/// <summary>Gets the unit system the settings are given in (Default where none is chosen).</summary>
		CI.Units.EUnitSystem UnitSystem { get; }
	}
}
