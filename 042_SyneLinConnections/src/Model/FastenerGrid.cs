using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A grid of fasteners of one kind through the plates it connects. The fasteners stand in the
	/// XY plane of the grid's coordinate system and point along its Z axis.
	/// </summary>
	public class FastenerGrid : ConnectionPartBase, IFastenerGrid
	{
		public IList<IConnectorGridPart> ConnectedParts { get; set; } = new List<IConnectorGridPart>();

		public IConnectorProperties FastenerProperties { get; set; }

		public IList<IConnector> Fasteners { get; set; } = new List<IConnector>();

		/// <summary>
		/// The fasteners as the operation made them, before any edit moved or removed them.
		/// </summary>
		public IList<IConnector> OriginalFasteners { get; set; } = new List<IConnector>();

		public bool ShearPlaneThread { get; set; }

		public System.Windows.Media.Media3D.Vector3D ConnectorDirection
		{
			get
			{
				Vector3D axis = LCS?.AxisZ ?? new Vector3D(0, 0, 1);
				return new System.Windows.Media.Media3D.Vector3D(axis.DirectionX, axis.DirectionY, axis.DirectionZ);
			}
		}

		/// <summary>
		/// The shank's length inside the connected plates: the sum of their thicknesses.
		/// </summary>
		public double InnerLengthOfShank => ConnectedParts.Where(p => p.Plate != null).Sum(p => p.Plate.Thickness);
	}
}
