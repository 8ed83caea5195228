namespace CI.Geometry3D
{
	/// <summary>
	/// A point that lies on a region; the handlers tell it from a point on a line and a free
	/// point by this type.
	/// </summary>
	public interface IPointOnRegion : IPoint3D
	{
	}
}
