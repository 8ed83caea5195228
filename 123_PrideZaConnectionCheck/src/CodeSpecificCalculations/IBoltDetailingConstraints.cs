using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// The bolt detailing limits of one design code.
	/// </summary>
	public interface IBoltDetailingConstraints
	{
		double GetMinBolt2PlateEdgeDistance(BoltDetailingData boltDetailingData);

		double GetBoltNominalHoleDimension(BoltDetailingData boltDetailingData);
	}
}
