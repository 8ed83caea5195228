namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How the drape points of a pretensioned tendon group are placed: along the beam's x or y
	/// coordinate, measured from its beginning, its end or both, or symmetrically.
	/// </summary>
	public enum DrapePositionDirection
	{
		None,
		CoordinateX,
		CoordinateY,
		FromBegin,
		FromEnd,
		FromBoth,
		Symmetric
	}
}
