using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a grid of anchors under a base plate, set in a concrete block.
  /// </summary>
  public interface IOpenAnchorGrid : IOpenConnectorGrid
  {
    IOpenPlate BasePlate { get; }

    IConcreteBlock ConcreteBlock { get; }

    IShearIron ShearIron { get; }

    ShearForceTransferMethods ShearForceTransfer { get; }

    AnchorType AnchorTypeData { get; }

    double AnchorTypeDataSize { get; }

    IBasePlateContact BasePlateContact { get; }
  }
}
