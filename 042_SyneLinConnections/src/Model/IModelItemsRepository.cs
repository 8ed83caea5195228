using System.Collections.Generic;
using CI.Geometry2D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Holds id and items for items that do not relly on the hirearchical structure like Plates.
  /// </summary>
  public interface IModelItemsRepository
  {
    /// <summary>
    /// Last ids handed out; the GetUnique methods are what provide new ones.
    /// </summary>
    int LastUniquePlateId { get; }
    int LastUniqueWeldId { get; }
    int LastConcreteBlockId { get; }
    int LastUniqueConnectorId { get; }

    IDictionary<int, IConnector> Fasteners {get;} 
    IDictionary<int, IPlate> Plates { get; }
    IDictionary<int, IWeld> Welds { get; }
    IDictionary<int, IConcreteBlock> ConcreteBlocks { get; }
    /// <summary>
    /// Take an id from here before calling CreatePlate(pltId), which receives the id and does not
    /// choose one.
    /// </summary>
    int GetUniquePlateId();
    int GetUniqueWeldId();
    int GetUniqueConcreteBlockId();
    int GetUniqueConnectorId();
    int GetLastUniqueSupportedAreaId();
    IPlate CreatePlate(int pltId);
    IPlate CreatePlate(int pltId, IPlate source);
    IWeld CreateWeld(int weldId, IWeldable part1, IWeldable part2);
    /// <summary>
    /// Creates a weld that has throat thickness lesser than the size of the welded parts.
    /// </summary>
    IWeld CreateIntermittedWeld(int weldId, IWeldable part1, IWeldable part2);
    IWeld CreateAdaptedWeld(int weldId, WeldUpdateParam newWeldParam);
    /// <summary>
    /// Takes both the block id and the operation id.
    /// </summary>
    IConcreteBlock ConcreteBlock(int blockId, int operationId);
    /// <summary>
    /// Two placement forms: by x and y coordinates, or by two grid lines.
    /// </summary>
    IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, double x, double y);
    IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2);
    IBolt CreateBolt(int id, IConnectorProperties connectorProperties, double x, double y);
    IBolt CreateBolt(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2);
    ISupportedArea CreateSupportedArea(int supId);
  }
}
