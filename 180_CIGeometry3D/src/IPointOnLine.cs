namespace CI.Geometry3D
{
	/// <summary>
	/// A point that lies on a polyline at a relative position of its length (0 at the start, 1 at the end).
	/// </summary>
	public interface IPointOnLine : IPoint3D
	{
		IPolyLine3D PolyLine { get; set; }

		double Position { get; set; }
	}
}
