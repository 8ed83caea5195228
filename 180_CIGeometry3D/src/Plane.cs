namespace CI.Geometry3D
{
	/// <summary>
	/// A coordinate plane of the global system.
	/// </summary>
	public enum Plane
	{
		XY,
		XZ,
		YZ,
	}
}
