namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A node placed on a line by its point on that line.
	/// </summary>
	public interface INodeOnLine
	{
		IPointOnLine BasePointOnLine { get; set; }
	}
}
