namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// All detailing limits of one design code, for bolts and for welds.
	/// </summary>
	public interface IDetailingConstraints : IBoltDetailingConstraints, IWeldDetailingConstraints
	{
	}
}
