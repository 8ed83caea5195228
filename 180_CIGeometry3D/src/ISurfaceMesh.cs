using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// A surface made of triangles over a list of vertices.
	/// </summary>
	public interface ISurfaceMesh
	{
		IList<IPoint3D> Vertices { get; }

		IList<IndexTriangle> Triangles { get; }
	}
}
