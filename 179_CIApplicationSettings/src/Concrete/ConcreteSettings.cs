namespace CI.ApplicationSettings.Concrete
{
	/// <summary>
	/// The concrete check's settings as saved in the project's settings file.
	/// </summary>
	public class ConcreteSettings : IConcreteSettings
	{
		public double GammaCPersistentTransient { get; set; }

		public double GammaCAccidental { get; set; }

		public double GammaSPersistentTransient { get; set; }

		public double GammaSAccidental { get; set; }

		public double AlphaCc { get; set; }

		public double AlphaCt { get; set; }

		public double K1 { get; set; }

		public double K2 { get; set; }

		public double K3 { get; set; }

		public CI.Units.EUnitSystem UnitSystem { get; set; }

		public SettingsType GetSettingsType() => SettingsType.Concrete;
	}
}
