namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeFirstBarEdgeDist
	{
		FromBarsDistance,
		FromDiameter,
		FromSetting,
		uncuttedLoopedBarsOvallyStirupratio,
		CalculateByCover,
		SpecifiedValue,
		uncuttedLoopedBarsStirupсontr,
		HardValue,
		CalculateByClearSpacing,
		FirstBarFromCutSection,
		ParallelsWithAxis,
	}
}
