namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One looped bar of a layer of shear reinforcement.
	/// </summary>
	public interface IOneLoopedBar
	{
		double Diameter { get; }

		/// <summary>The number of bar areas the bar counts for.</summary>
		double AreaCoeff { get; }
	}
}
