using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// The weld detailing limits of one design code.
	/// </summary>
	public interface IWeldDetailingConstraints
	{
		double GetWeldMinLegSize(WeldDetailingData weldDetailingData);

		double GetWeldMaxLegSize(WeldDetailingData weldDetailingData);

		double GetWeldMinLength(double weldSize);
	}
}
