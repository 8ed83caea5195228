namespace CI.Geometry3D
{
	/// <summary>
	/// A circular arc of a 3D polyline, through its start, intermediate and end point.
	/// </summary>
	public interface IArcSegment3D : ISegment3D
	{
		IPoint3D IntermedPoint { get; set; }
	}
}
