using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The read-only view of a fastener grid that the checks take.
	/// </summary>
	public class SimpleConnectorGrid : IOpenConnectorGrid
	{
		public int UniqueId { get; set; }

		public IMatrix44 LCS { get; set; }

		public IList<IConnector> Fasteners { get; set; } = new List<IConnector>();

		public IList<IOpenConnectorGridPart> ConnectedParts { get; set; } = new List<IOpenConnectorGridPart>();

		public bool ShearPlaneThread { get; set; }

		public IConnectorProperties FastenerProperties { get; set; }
	}
}
