namespace GALVENO.StructModel.Structure
{
	/// <summary>Where the end strands of a pretensioned group are placed against the ends of its line or edge.</summary>
	public enum EndBarPositionType
	{
		None,
		Begin,
		End,
		TendonsOnEdge,
		HalfDistanceFromEdge,
		FullDistanceFromEdge,
		PotUp,
	}
}
