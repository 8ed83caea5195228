using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The model of one joint: its members, the parts its operations made (plates, welds,
	/// fastener grids and the rest), keyed by their ids. Plates, fasteners and concrete blocks made
	/// through the model's factory get their model ids from its repository.
	/// </summary>
	public class ConnectionModel : IConnectionModel
	{
		private readonly ConnectionFactory factory = new ConnectionFactory();

		public ConnectionModel()
		{
		}

		public ConnectionModel(int nodeId)
		{
			NodeId = nodeId;
		}

		public IConnectionFactory Factory => factory;

		public string ActionScript { get; set; }

		public IDictionary<int, object> BeamParameters { get; } = new Dictionary<int, object>();

		public IDictionary<int, object> Parameters { get; } = new Dictionary<int, object>();

		public string Name { get; set; }

		public int NodeId { get; }

		public IDictionary<int, IConnectedBeam> Beams { get; } = new Dictionary<int, IConnectedBeam>();

		public IDictionary<int, IConnectionPart> Parts { get; } = new Dictionary<int, IConnectionPart>();

		public IDictionary<int, IWeld> Welds { get; } = new Dictionary<int, IWeld>();

		public IDictionary<int, IFastenerGrid> ConnectorGrids { get; } = new Dictionary<int, IFastenerGrid>();

		public IDictionary<int, IWorkPlane> WorkPlanes { get; } = new Dictionary<int, IWorkPlane>();

		public IDictionary<int, IConcreteBlock> ConcreteBlocks { get; } = new Dictionary<int, IConcreteBlock>();

		public IDictionary<int, IDissipativeZone> DissipativeZones { get; } = new Dictionary<int, IDissipativeZone>();

		public IDictionary<int, ISupportedArea> SupportedAreas => ((ModeltemsRepository)factory.Repository).SupportedAreas;

		/// <summary>
		/// The plates made through the model's factory and the plates of its members and their
		/// stubs, by their model id.
		/// </summary>
		public IDictionary<int, IPlate> AllPlates
		{
			get
			{
				var plates = new Dictionary<int, IPlate>(factory.Repository.Plates);
				foreach (var part in Beams.Values.SelectMany(b => b.Stub == null ? new ICompoundConnectionPart[] { b } : new ICompoundConnectionPart[] { b, b.Stub }))
				{
					foreach (var plate in part.Plates.Values.Where(p => !plates.ContainsValue(p)))
					{
						plates[plate.UniqueId > 0 && !plates.ContainsKey(plate.UniqueId) ? plate.UniqueId : NextKey(plates)] = plate;
					}
				}

				return plates;
			}
		}

		/// <summary>
		/// The fasteners of the model's grids, by their model id.
		/// </summary>
		public IDictionary<int, IConnector> AllConnectors
		{
			get
			{
				var connectors = new Dictionary<int, IConnector>();
				foreach (var connector in ConnectorGrids.Values.SelectMany(g => g.Fasteners))
				{
					connectors[connector.UniqueId] = connector;
				}

				return connectors;
			}
		}

		/// <summary>
		/// Adds a part of an operation; welds and fastener grids are also kept with their kind.
		/// </summary>
		public void AddPart(int id, IConnectionPart part)
		{
			Parts[id] = part;
			if (part is IWeld weld)
			{
				Welds[id] = weld;
			}

			if (part is IFastenerGrid grid)
			{
				ConnectorGrids[id] = grid;
			}
		}

		public void AddBeamSegment(int id, IConnectedBeam beam)
		{
			Beams[id] = beam;
		}

		public void AddWorkPlane(int id, IWorkPlane workPlane)
		{
			WorkPlanes[id] = workPlane;
		}

		public void AddConcreteBlock(int id, IConcreteBlock block)
		{
			ConcreteBlocks[id] = block;
		}

		public void AddDissipativeZone(int id, IDissipativeZone zone)
		{
			DissipativeZones[id] = zone;
		}

		public IPlate GetPlate(int plateId)
		{
			AllPlates.TryGetValue(plateId, out IPlate plate);
			return plate;
		}

		public IConnectedBeam GetBeam(int beamId)
		{
			Beams.TryGetValue(beamId, out IConnectedBeam beam);
			return beam;
		}

		public IConnectedBeam BeamByOperationId(int operationId)
		{
			return Beams.Values.FirstOrDefault(b => b.OperationId == operationId);
		}

		public IConnectedBeam GetBeamByName(string name)
		{
			return Beams.Values.FirstOrDefault(b => b.Name == name);
		}

		public IEnumerable<IConnectionPart> PartsByOperationId(int operationId)
		{
			return Parts.Values.Where(p => p.OperationId == operationId);
		}

		public IConnectionPart PartByOperationId(int id)
		{
			return PartsByOperationId(id).FirstOrDefault();
		}

		/// <summary>
		/// The part that the operation made under the part code (its id within the operation).
		/// </summary>
		public IConnectionPart PartByOperationId(uint operationId, uint partCode)
		{
			return PartsByOperationId((int)operationId).FirstOrDefault(p => p.Id == (int)partCode);
		}

		public IConnectionPart GetPartByName(string name, uint partCode)
		{
			return Parts.Values.FirstOrDefault(p => p.Name == name && p.Id == (int)partCode);
		}

		public BoundingBox3D GetAllPartsBoundingBox()
		{
			var box = new BoundingBox3D();
			foreach (var plate in AllPlates.Values)
			{
				BoundingBox3D plateBox = plate.GetBoundingBox();
				if (plateBox.MinimumValue.X <= plateBox.MaximumValue.X)
				{
					box.Inflate(plateBox.MinimumValue);
					box.Inflate(plateBox.MaximumValue);
				}
			}

			return box;
		}

		/// <summary>
		/// The bearing member, else the first member.
		/// </summary>
		public IConnectedBeam GetMainBeamSegment()
		{
			return Beams.Values.FirstOrDefault(b => b.IsBearingMember) ?? Beams.OrderBy(b => b.Key).Select(b => b.Value).FirstOrDefault();
		}

		public IWorkPlane WorkPlaneByOperationId(int operationId)
		{
			return WorkPlanes.Values.FirstOrDefault(w => w.OperationId == operationId);
		}

		public IConcreteBlock ConcreteBlockByOperationId(int operationId)
		{
			return ConcreteBlocks.Values.FirstOrDefault(c => c.OperationId == operationId);
		}

		private static int NextKey(IDictionary<int, IPlate> plates)
		{
			return plates.Count == 0 ? 1 : plates.Keys.Max() + 1;
		}

		/// <summary>
		/// The application the joints are modelled in, for all models alike: 051's member module sets
		/// 1 when it starts.
		/// </summary>
		public static int ApplicationMode { get; set; }

		public IEnumerable<IFastenerGrid> GetConnectorGridByPlate(IPlate plate)
		{
			return ConnectorGrids.Values.Where(g => g.ConnectedParts != null && g.ConnectedParts.Any(p => p.Plate == plate));
		}
	}
}
