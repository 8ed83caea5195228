using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rigid link of the structural model: its master node and the nodes it carries rigidly.
	/// </summary>
	public interface IRigidLink : IModelItem
	{
		/// <summary>Gets the master node of the link.</summary>
		IPoint3D GetNode();

		/// <summary>Gets the slave nodes the link holds to the master node.</summary>
		IEnumerable<IPoint3D> GetContainedNodes();

		/// <summary>Tells whether the point is the master node or one of the slave nodes.</summary>
		bool Contains(IPoint3D point);
	}
}
