namespace CI.Geometry3D
{
	/// <summary>
	/// The kind of a segment of a 3D polyline.
	/// </summary>
	public enum SegmentType
	{
		Line,
		Arc,
		Circle,
		LineSegment = Line,
		ArcSegment = Arc,
		CircularArc = Arc,
	}
}
