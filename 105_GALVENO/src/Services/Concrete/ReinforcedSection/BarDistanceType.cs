namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum BarDistanceType
	{
		ColumnDistance,
		DefaultPos,
		Defined,
		AbsolutePos,
	}
}
