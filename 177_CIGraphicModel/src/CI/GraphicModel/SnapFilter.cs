using System;

namespace CI.GraphicModel
{
	/// <summary>
	/// The kinds of points the cursor snaps to; they combine, and None snaps to nothing.
	/// </summary>
	[Flags]
	public enum SnapFilter
	{
		None = 0,
		Node = 1,
		Midpoint = 2,
		Intersection = 4,
		PointOnCurve = 8,
		ArcCenter = 16,
		GridPoint = 32,
		HorizontalPoint = 64,
	}
}
