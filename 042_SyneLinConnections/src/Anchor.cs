using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public class Anchor : Connector, IAnchor
	{
		public Anchor(IConnectorProperties properties, double x, double y)
			: base(properties, x, y)
		{
		}

		public Anchor(IConnectorProperties properties, IConnectorGridLine line1, IConnectorGridLine line2)
			: base(properties, line1, line2)
		{
		}
	}
}
