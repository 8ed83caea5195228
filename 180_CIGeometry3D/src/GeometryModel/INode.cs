namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A node of the geometry model, placed at its base point.
	/// </summary>
	public interface INode
	{
		IPoint3D BasePoint { get; set; }
	}
}
