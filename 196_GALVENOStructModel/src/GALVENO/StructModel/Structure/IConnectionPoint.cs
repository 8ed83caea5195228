using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the structure where members meet and a connection is designed.
	/// </summary>
	[System.Runtime.InteropServices.Guid("326daafa-76f5-72ce-212f-aad220c05529")]
	public interface IConnectionPoint : IModelItem
	{
		/// <summary>Gets or sets the node of the connection.</summary>
		IPoint3D Node { get; set; }

		/// <summary>Gets the members joined in the connection.</summary>
		IList<IConnectedMember> ConnectedMembers { get; }

		/// <summary>Gets or sets the file of the connection's project, relative to the structure's project folder.</summary>
		string ProjectFileName { get; set; }
	}
}
