using System;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The detailing rules of a reinforced section, one bit each; a result holds the bits of the
	/// rules it breaks (None, or OFF, when it breaks none).
	/// </summary>
	[Flags]
	public enum DetailingType
	{
		None = 0,
		OFF = None,
		MinLongReinfPercentage = 1 << 0,
		MaxLongReinfPercentage = 1 << 1,
		MinLongReinfDistance = 1 << 2,
		MaxLongReinfDistance = 1 << 3,
		MinLongReinfDiameter = 1 << 4,
		MinLongReinfNumber = 1 << 5,
		MinShearReinfPercentage = 1 << 6,
		MaxShearReinfPercentage = 1 << 7,
		MaxShearReinfDistance = 1 << 8,
		MaxShearReinfTransDistance = 1 << 9,
		MinShearReinfDiameter = 1 << 10,
		MinShearReinfMandrelDiameter = 1 << 11,
		MinTendonDistance = 1 << 12,
		MinDuctDistance = 1 << 13,
		Perimeter1 = 1 << 14,
		Perimeter2 = 1 << 15,
		LongRebarSpacing = 1 << 16,
		MaxLongRebarSpacing = 1 << 17,
		LongitudinalRebarDiameter = 1 << 18,
		LongitudinalRebarNumber = 1 << 19,
		MandrelSizeOfWeldedLinks = 1 << 20,
		MaxBentUpDistance = 1 << 21,
		MaxLongitudanalSpacing = 1 << 22,
		MaxTransversalSpacing = 1 << 23,
		MaxSpacingOfTorsionStirrup = 1 << 24,
		MaximumShearReinforcement = 1 << 25,
		ShearReinforcementDiameter = 1 << 26,
		ShearReinforcementRatio = 1 << 27,
	}
}
