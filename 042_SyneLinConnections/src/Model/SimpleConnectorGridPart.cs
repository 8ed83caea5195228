using System.Windows;

namespace SyneLin.Connections.Model
{
	public class SimpleConnectorGridPart : IOpenConnectorGridPart
	{
		public SimpleConnectorGridPart(IOpenPlate plate, Point insertionPoint)
		{
			Plate = plate;
			InsertionPoint = insertionPoint;
		}

		public IOpenPlate Plate { get; }

		public Point InsertionPoint { get; }
	}
}
