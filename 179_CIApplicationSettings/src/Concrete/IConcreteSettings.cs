namespace CI.ApplicationSettings.Concrete
{
	/// <summary>
	/// The concrete check's partial safety factors and coefficients.
	/// </summary>
	public interface IConcreteSettings : ISettings
	{
		double GammaCPersistentTransient { get; set; }

		double GammaCAccidental { get; set; }

		double GammaSPersistentTransient { get; set; }

		double GammaSAccidental { get; set; }

		double AlphaCc { get; set; }

		double AlphaCt { get; set; }

		double K1 { get; set; }

		double K2 { get; set; }

		double K3 { get; set; }
	}
}
