namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// The rounding of the dimensions that the pre-design proposes, under the names its callers use.
	/// </summary>
	public enum PreferredRounding
	{
		SI,
		USCustomary,
		Metric,
		Imperial,
		ImperialDecimal,
		Standard,
		StandardUnit,
		Default,
		NoValue,
		NotRounded,
		AS_USER_EDITED,
		AVG,
		BoundedByAttribute,
		Decimal_3,
		ThreeDigits,
		FourDigits,
		DigitsRoundup,
		English_CommonRounding,
		Europe,
		Fabrication,
		Feet,
		Inch,
		GoldenRatio,
		Metric_UltimateStrength,
		MilliMetre,
		Millimeter,
		Millimetres,
		Mm_01,
		Polska,
		PreferredRounding1,
		Round_5mm,
		Rounding1,
		Rounding5Mm,
		Rounding10Mm,
		Steel,
		TR,
		US,
		Up,
	}
}
