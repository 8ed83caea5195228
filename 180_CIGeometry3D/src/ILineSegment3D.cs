namespace CI.Geometry3D
{
	/// <summary>
	/// A straight segment of a 3D polyline.
	/// </summary>
	public interface ILineSegment3D : ISegment3D
	{
	}
}
