namespace CI.Geometry3D
{
	/// <summary>
	/// A triangle of a surface mesh given by the indices of its three vertices.
	/// </summary>
	public class IndexTriangle
	{
		public int V1 { get; set; }

		public int V2 { get; set; }

		public int V3 { get; set; }
	}
}
