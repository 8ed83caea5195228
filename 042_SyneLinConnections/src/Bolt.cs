using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public class Bolt : Connector, IBolt
	{
		public Bolt(IConnectorProperties properties, double x, double y)
			: base(properties, x, y)
		{
		}

		public Bolt(IConnectorProperties properties, IConnectorGridLine line1, IConnectorGridLine line2)
			: base(properties, line1, line2)
		{
		}
	}
}
