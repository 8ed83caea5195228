using System.Collections.Generic;

namespace CI.ApplicationSettings.Cost
{
	/// <summary>
	/// The cost estimate's settings as saved in the project's settings file.
	/// </summary>
	public class CostSettings : ICostSettings
	{
		public string Currency { get; set; }

		public bool CalculateCost { get; set; }

		public List<CostItem> SteelPartsCost { get; set; } = new List<CostItem>();

		public List<CostItem> FilletWeldsCost { get; set; } = new List<CostItem>();

		public List<CostItem> ButtWeldsCost { get; set; } = new List<CostItem>();

		public List<CostSet> BoltGradesCost { get; set; } = new List<CostSet>();

		public bool AssumeDoubleBevelWeldsForThickPlates { get; set; }

		public double HoleDrillCostEstimationPercentage { get; set; }

		public double ButtWeldPlateThicknessLowerLimit { get; set; }

		public CI.Units.EUnitSystem UnitSystem { get; set; }

		public SettingsType GetSettingsType() => SettingsType.Cost;
	}
}
