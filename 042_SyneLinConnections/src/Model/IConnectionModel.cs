/*
 * Contract for a connection model: its factory, action script, parameter maps and id-keyed
 * dictionaries of members, parts, welds, fastener grids, work planes, concrete blocks, plates,
 * connectors, dissipative zones and supported areas. The Add methods register an item under an id
 * the caller supplies. Lookups go by id, by operation id, by name, or by operation id or name
 * together with a part code.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  public interface IConnectionModel
  {
    IConnectionFactory Factory {get;}
    string ActionScript { get; }

    IDictionary<int, object> BeamParameters { get; }
    IDictionary<int, object> Parameters { get; }
    string Name { get; set; }

    int NodeId { get; }

    IDictionary<int, IConnectedBeam> Beams { get; }
    IDictionary<int, IConnectionPart> Parts { get; }
    IDictionary<int, IWeld> Welds { get; }
    IDictionary<int, IFastenerGrid> ConnectorGrids { get; }
    IDictionary<int, IWorkPlane> WorkPlanes { get; }
    IDictionary<int, IConcreteBlock> ConcreteBlocks { get; }
    IDictionary<int, IPlate> AllPlates { get; }
    IDictionary<int, IConnector> AllConnectors { get; }
    IDictionary<int, IDissipativeZone> DissipativeZones { get; }
    IDictionary<int, ISupportedArea> SupportedAreas { get; }

    void AddPart(int id, IConnectionPart part);
    void AddBeamSegment(int id, IConnectedBeam beam);
    void AddWorkPlane(int id, IWorkPlane workPlane);
    void AddConcreteBlock(int id, IConcreteBlock block);
    void AddDissipativeZone(int id, IDissipativeZone zone);

    IPlate GetPlate(int plateId);
    IConnectedBeam GetBeam(int beamId);
    IConnectedBeam BeamByOperationId(int operationId);
    IConnectedBeam GetBeamByName(string name);
    IEnumerable<IConnectionPart> PartsByOperationId(int operationId);
    IConnectionPart PartByOperationId(int id);
    /// <summary>
    /// This uint overload pairs the operation id with a part code, as GetPartByName pairs a name
    /// with one; the int overload above takes a single id.
    /// </summary>
    IConnectionPart PartByOperationId(uint operationId, uint partCode);
    IConnectionPart GetPartByName(string name, uint partCode);

    BoundingBox3D GetAllPartsBoundingBox();
    IConnectedBeam GetMainBeamSegment();
    IWorkPlane WorkPlaneByOperationId(int operationId);
    IConcreteBlock ConcreteBlockByOperationId(int operationId); 

    /// <summary>The fastener grids that join the plate.</summary>
    IEnumerable<IFastenerGrid> GetConnectorGridByPlate(IPlate plate);
  }
}
