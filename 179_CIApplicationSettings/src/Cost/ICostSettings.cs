using System.Collections.Generic;

namespace CI.ApplicationSettings.Cost
{
	/// <summary>
	/// The cost estimate's settings: the currency and the unit costs of steel parts, welds and bolts.
	/// </summary>
	public interface ICostSettings : ISettings
	{
		string Currency { get; set; }

		bool CalculateCost { get; set; }

		List<CostItem> SteelPartsCost { get; set; }

		List<CostItem> FilletWeldsCost { get; set; }

		List<CostItem> ButtWeldsCost { get; set; }

		List<CostSet> BoltGradesCost { get; set; }

		bool AssumeDoubleBevelWeldsForThickPlates { get; set; }

		double HoleDrillCostEstimationPercentage { get; set; }

		double ButtWeldPlateThicknessLowerLimit { get; set; }
	}
}
