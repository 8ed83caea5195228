using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A plane of the connection that operations cut or place parts by.
	/// </summary>
	public class WorkPlane : ConnectionPartBase, IWorkPlane
	{
		public WorkPlaneInputMethod Method { get; set; }

		public Plane3D Plane { get; set; }
	}
}
