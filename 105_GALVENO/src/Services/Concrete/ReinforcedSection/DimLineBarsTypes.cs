namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// How the dimension lines of a section's bars or outline are drawn, and which bars get them.
	/// </summary>
	public enum DimLineBarsTypes
	{
		Unset,
		NoLine,
		OutSideDim,
		WithSnap,
		WithoutSnap,
		Continuous,
		LinearAllBarsWith2Dims,
		PlaneXZandXY,
		all,
		longTendon
	}
}
