using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck.UnityChecks.ConeBreakout
{
	/// <summary>
	/// A design code's choice of the concrete breakout areas to work out and to hand to the
	/// anchors' checks.
	/// </summary>
	public interface IConeBreakoutSpecificCheck
	{
		void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper);

		void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper);
	}
}
