using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The read-only view of an anchor grid that the checks take.
	/// </summary>
	public class SimpleAnchorGrid : SimpleConnectorGrid, IOpenAnchorGrid
	{
		public IOpenPlate BasePlate { get; set; }

		public IConcreteBlock ConcreteBlock { get; set; }

		public IShearIron ShearIron { get; set; }

		public ShearForceTransferMethods ShearForceTransfer { get; set; }

		public AnchorType AnchorTypeData { get; set; }

		public double AnchorTypeDataSize { get; set; }

		public IBasePlateContact BasePlateContact { get; set; }
	}
}
