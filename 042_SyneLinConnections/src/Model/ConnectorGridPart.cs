using System.Windows;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A plate that a fastener grid goes through, with the point where the grid enters it.
	/// </summary>
	public class ConnectorGridPart : IConnectorGridPart
	{
		public IPlate Plate { get; set; }

		public Point InsertionPoint { get; set; }
	}
}
