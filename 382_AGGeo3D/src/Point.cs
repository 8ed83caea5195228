namespace AG.Geo3D
{
	/// <summary>
	/// The 3D geometry library's point, as 112's tendon result chapter names it (its alias
	/// <c>Point = AG.Geo3D.Point</c>). No file of the tree reads a member of it, so it has none.
	/// </summary>
	public class Point
	{
	}
}
