using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A vertex of the mesh.
	/// </summary>
	public class Vertex : Point3D, IVertex
	{
		public Vertex(double x, double y, double z)
			: base(x, y, z)
		{
		}

		public int ID
		{
			get { return Id; }
		}

		public int GetId()
		{
			return ID;
		}
	}
}
