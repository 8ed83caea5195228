using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The anchors of a base plate into its concrete block, with how the plate sits on the block
	/// and how shear goes into it.
	/// </summary>
	public class AnchorGrid : FastenerGrid, IAnchorGrid
	{
		public AnchorType AnchorTypeData { get; set; }

		public double AnchorTypeDataSize { get; set; }

		public IPlate BasePlate { get; set; }

		public IConcreteBlock ConcreteBlock { get; set; }

		public IBasePlateContact BasePlateContact { get; set; }

		public ShearForceTransferMethods ShearForceTransfer { get; set; }

		public IShearIron ShearIron { get; set; }
	}
}
