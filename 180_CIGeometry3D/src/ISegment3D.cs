namespace CI.Geometry3D
{
	/// <summary>
	/// A segment of a 3D polyline: a straight line or a circular arc from its start to its end point.
	/// </summary>
	public interface ISegment3D
	{
		IPoint3D StartPoint { get; set; }

		IPoint3D EndPoint { get; set; }

		SegmentType SegmentType { get; set; }

		ISegment3D CloneSegment(bool clonePoints = true);
	}
}
