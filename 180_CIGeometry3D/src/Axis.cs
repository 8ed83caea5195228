namespace CI.Geometry3D
{
	/// <summary>
	/// An axis of the global coordinate system.
	/// </summary>
	public enum Axis
	{
		X,
		Y,
		Z,
	}
}
