using System;
using System.Xml.Serialization;
using CI.Units;

namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// The pre-design settings as saved in the project's settings file.
	/// </summary>
	public class PDSettings : IPDSettings
	{
		public EUnitSystem UnitSystem { get; set; }

		public double ResistancePercentage { get; set; }

		public PreferredRounding PreferredRounding { get; set; }

		public double PrecisionRoundingPlate { get; set; }

		public double PrecisionRoundingPltThickness { get; set; }

		public double PrecisionRoundingBoltGrid { get; set; }

		public double PrecisionRoundingWeld { get; set; }

		public double BoltsEndDistanceMultiplier { get; set; }

		public double BoltsEdgeDistanceMultiplier { get; set; }

		public double BoltsSpacingMultiplier { get; set; }

		public double BoltsWallMultiplier { get; set; }

		public ManufacturingPreference ManufacturingPreference { get; set; }

		public int MaxNumberOfFinPlateBoltRows { get; set; }

		public Guid WebCleatLibraryId { get; set; }

		[XmlIgnore]
		public PreferredRounding ElementRounding => this.PreferredRounding;

		public SettingsType GetSettingsType() => SettingsType.PreDesign;
	}
}
