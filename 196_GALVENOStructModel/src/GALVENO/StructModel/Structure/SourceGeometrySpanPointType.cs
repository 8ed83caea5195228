namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a point of a tendon's source span is given: by its coordinates (a straight length), by
	/// a horizontal length or by a radius, and what its horizontal position is measured from.
	/// </summary>
	public enum SourceGeometrySpanPointType
	{
		Coordinates,
		HorizontalLength,
		Radius,
		Manual,
		Center,
		StartBeam,
	}
}
