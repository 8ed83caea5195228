using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// A surface made of triangles over a list of vertices.
	/// </summary>
	public class SurfaceMesh : ISurfaceMesh
	{
		public IList<IPoint3D> Vertices { get; set; } = new List<IPoint3D>();

		public IList<IndexTriangle> Triangles { get; set; } = new List<IndexTriangle>();
	}
}
