using System;
using CI.Units;

namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// The pre-design settings: the rounding of proposed dimensions (in metres), the bolt distance
	/// multipliers of the bolt diameter, and the preferred way of manufacturing.
	/// </summary>
	public interface IPDSettings : ISettings
	{
		EUnitSystem UnitSystem { get; set; }

		double ResistancePercentage { get; set; }

		PreferredRounding PreferredRounding { get; set; }

		double PrecisionRoundingPlate { get; set; }

		double PrecisionRoundingPltThickness { get; set; }

		double PrecisionRoundingBoltGrid { get; set; }

		double PrecisionRoundingWeld { get; set; }

		double BoltsEndDistanceMultiplier { get; set; }

		double BoltsEdgeDistanceMultiplier { get; set; }

		double BoltsSpacingMultiplier { get; set; }

		double BoltsWallMultiplier { get; set; }

		ManufacturingPreference ManufacturingPreference { get; set; }

		int MaxNumberOfFinPlateBoltRows { get; set; }

		Guid WebCleatLibraryId { get; set; }

		/// <summary>Gets the rounding of the elements' dimensions: the preferred rounding.</summary>
		PreferredRounding ElementRounding { get; }
	}
}
