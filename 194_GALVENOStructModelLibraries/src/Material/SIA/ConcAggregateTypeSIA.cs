namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The kind of aggregate of a concrete of SIA 262.
	/// </summary>
	public enum ConcAggregateTypeSIA
	{
		ConcAlluvialSIA,
		ConcLimestoneSIA,
		ConcMiaceousSIA,
	}
}
