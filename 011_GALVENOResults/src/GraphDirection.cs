namespace GALVENO.Results
{
	/// <summary>
	/// The direction in which a result's diagram is drawn.
	/// </summary>
	public enum GraphDirection
	{
		Z,
		X,
		Y,
		XY,
		ZX,
		LocalY,
		LocalZ,
		LocalElement,
		GDDown,
		GDUp,
		MessageNormalOnly,

		// The other names under which the callers give the same directions.
		y = LocalY,
		z = LocalZ,
		Up = GDUp,
		TopDown = GDDown,
	}
}
