namespace CI.Geometry2D
{
	/// <summary>
	/// The plane that 3D geometry is projected to for a 2D view: the first axis is drawn as x, the second as y.
	/// </summary>
	public enum Projection2D
	{
		XY,
		XZ,
		YZ,
		ZY,
	}
}
