using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A node of the analysis model: a point that carries the node's id.
	/// </summary>
	public class Node : Point3D, INode
	{
		public Node()
		{
		}

		public Node(double x, double y, double z)
			: base(x, y, z)
		{
		}

		public Node(IPoint3D source)
			: base(source)
		{
		}

		/// <summary>
		/// Gets or sets the node's number in the model; the same as its id.
		/// </summary>
		public int Index
		{
			get { return Id; }
			set { Id = value; }
		}

		/// <summary>
		/// Gets or sets the id of the mesh the node lies on.
		/// </summary>
		public int MeshId { get; set; }

		/// <inheritdoc/>
		public INode CreateClone()
		{
			return new Node(this) { Id = Id, MeshId = MeshId };
		}
	}
}
