using System.Windows;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A bolt or an anchor of a fastener grid: its properties and its position in the grid's plane,
	/// given directly or by the two grid lines it stands on.
	/// </summary>
	public abstract class Connector : ConnectionPartBase, IConnector
	{
		protected Connector(IConnectorProperties properties, double x, double y)
		{
			Properties = properties;
			PositionInGrid = new Point(x, y);
		}

		protected Connector(IConnectorProperties properties, IConnectorGridLine line1, IConnectorGridLine line2)
		{
			Properties = properties;
			Line1 = line1;
			Line2 = line2;
		}

		public double Length { get; set; }

		public Point PositionInGrid { get; set; }

		public IConnectorProperties Properties { get; set; }

		public IConnectorGridLine Line1 { get; }

		public IConnectorGridLine Line2 { get; }
	}
}
