namespace StructuralModelTools
{
	/// <summary>
	/// How the spans of an arbitrary beam give their lengths: as lengths along the member's
	/// polyline, or as fractions of the polyline's whole length.
	/// </summary>
	public enum ArbitraryBeamType
	{
		PolyLine,
		PolyLinePercentage,
	}
}
