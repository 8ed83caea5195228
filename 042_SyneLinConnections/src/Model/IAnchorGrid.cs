/*
 * Anchor grid contract: a fastener grid that is also a contact and carries anchor type and size,
 * base plate, concrete block, base plate contact and shear transfer.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  public interface IAnchorGrid : IFastenerGrid, IContact
  {
    AnchorType AnchorTypeData { get; set; }
    double AnchorTypeDataSize { get; set; }
    IPlate BasePlate { get; set; }
    IConcreteBlock ConcreteBlock { get; set; }
    IBasePlateContact BasePlateContact { get; set; }
    ShearForceTransferMethods ShearForceTransfer { get; set; }
    IShearIron ShearIron { get; set; }
  }
}
