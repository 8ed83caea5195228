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

		/// <summary>The name 112's tendon designer uses for Z.</summary>
		ZAxis = Z,

		// Values that files of another version name (WorkPlaneCmd; the same axes): appended, so stored numbers keep theirs.
		AxisX = X,
		AxisY = Y,
		AxisZ = Z
	}
}
