using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Geometry3D;
using GALVENO.Analysis;
using PrideZa.ConnectionBasicTypes;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// What the design codes' check calculators look up about the fasteners: each fastener's grid,
	/// plates, coordinate system and concrete block by the fastener's id, the forces on its shear
	/// planes, and the result of a fastener kept over its load cases.
	/// </summary>
	public static class CalculatorUtil
	{
		public static IDictionary<int, IList<IOpenConnectorGridPart>> ConnectedPlates(ConnectorData connectorData)
		{
			return ByConnector(connectorData.Grids, g => g.ConnectedParts);
		}

		public static IDictionary<int, IList<IOpenConnectorGridPart>> ConnectedBasePlates(ConnectorData connectorData)
		{
			return ByConnector(connectorData.AnchorGrids, g => g.ConnectedParts);
		}

		public static IDictionary<int, IOpenConnectorGrid> ConnectorsGrids(IEnumerable<IOpenConnectorGrid> grids)
		{
			return ByConnector(grids, g => g);
		}

		public static IDictionary<int, IOpenAnchorGrid> AnchorGrids(IEnumerable<IOpenAnchorGrid> grids)
		{
			return ByConnector(grids, g => g);
		}

		public static IDictionary<int, IMatrix44> ConnectorsGridsLCS(IEnumerable<IOpenConnectorGrid> grids)
		{
			return ByConnector(grids, g => g.LCS);
		}

		public static IDictionary<int, IMatrix44> AnchorsGridsLCS(IEnumerable<IOpenAnchorGrid> grids)
		{
			return ByConnector(grids, g => g.LCS);
		}

		public static IDictionary<int, IConcreteBlock> AnchorConcreteBlocks(IEnumerable<IOpenAnchorGrid> grids)
		{
			return ByConnector(grids, g => g.ConcreteBlock);
		}

		/// <summary>
		/// True when every grid's anchors are the same as the first grid's (diameter, length, grade
		/// and anchor type).
		/// </summary>
		public static bool AreBasePlatesAnchorsOfSameType(IEnumerable<IOpenAnchorGrid> anchorGrids)
		{
			var grids = anchorGrids.Where(g => g.Fasteners.Count > 0).ToList();
			return grids.All(g => PrideZa.ConnectionCheck.GeometryCalculations.CalcHelper.AreAnchorsInGridsEqual(grids[0], g));
		}

		/// <summary>
		/// The sum of the given connectors' forces (of their first shear plane) in each load case.
		/// </summary>
		public static IDictionary<int, IInternalForce> GetConnectorsIntegralForce(IDictionary<int, BoltInternalForces> loadCases, IList<int> connectorIds)
		{
			var result = new Dictionary<int, IInternalForce>();
			foreach (var loadCase in loadCases)
			{
				var sum = new InternalForce();
				foreach (int id in connectorIds)
				{
					if (loadCase.Value.BoltsForces.TryGetValue(id, out var planes) && planes.Count > 0)
					{
						sum.N += planes[0].N;
						sum.Qy += planes[0].Qy;
						sum.Qz += planes[0].Qz;
					}
				}

				result.Add(loadCase.Key, sum);
			}

			return result;
		}

		/// <summary>
		/// The fasteners (bolts or anchors) of every grid that shares a plate with a grid of the given
		/// fastener, the fastener itself among them.
		/// </summary>
		public static IList<IConnector> GetConnectorsWithCommonConnectedPlates(IConnector connector, IEnumerable<IOpenGrid> grids)
		{
			var gridList = grids.ToList();
			var plates = new HashSet<int>(gridList.Where(g => g.Fasteners.Any(f => f.UniqueId == connector.UniqueId))
				.SelectMany(g => g.ConnectedParts).Select(p => p.Plate.UniqueId));
			return gridList.Where(g => g.ConnectedParts.Any(p => plates.Contains(p.Plate.UniqueId)))
				.SelectMany(g => g.Fasteners).GroupBy(f => f.UniqueId).Select(f => f.First()).ToList();
		}

		/// <summary>
		/// Keeps, for the fastener, the result of the load case with the highest utilisation.
		/// </summary>
		public static void UpdateCheckResults(IDictionary<int, IBaseCheckResData> results, IBaseCheckResData result, int connectorId)
		{
			if (!results.TryGetValue(connectorId, out var kept) || result.MaxUnityCheck > kept.MaxUnityCheck)
			{
				results[connectorId] = result;
			}
		}

		/// <summary>
		/// The shear force of each shear plane.
		/// </summary>
		public static IList<double> CalculateShearForces(BoltInternalForcesShearPlanes shearPlanes)
		{
			return shearPlanes.Select(p => Math.Sqrt(p.Qy * p.Qy + p.Qz * p.Qz)).ToList();
		}

		/// <summary>
		/// The bearing force on each plate the bolt goes through, in their order: what the plate
		/// hands to the bolt, the difference of the shear forces in the bolt on its two sides (an
		/// outer plate has one plane, so it bears that plane's shear).
		/// </summary>
		public static IList<double> CalculateBearForces(BoltInternalForcesShearPlanes shearPlanes)
		{
			var result = new List<double>();
			for (int plate = 0; plate <= shearPlanes.Count; plate++)
			{
				double qy = (plate < shearPlanes.Count ? shearPlanes[plate].Qy : 0.0) - (plate > 0 ? shearPlanes[plate - 1].Qy : 0.0);
				double qz = (plate < shearPlanes.Count ? shearPlanes[plate].Qz : 0.0) - (plate > 0 ? shearPlanes[plate - 1].Qz : 0.0);
				result.Add(Math.Sqrt(qy * qy + qz * qz));
			}

			return result;
		}

		/// <summary>
		/// Grids on one base plate as one grid, in the first grid's coordinate system: the anchors of
		/// the other grids are placed there at their own points.
		/// </summary>
		public static IList<IOpenAnchorGrid> MergeGridsWithCommonBasePlate(IList<IOpenAnchorGrid> grids)
		{
			var result = new List<IOpenAnchorGrid>();
			foreach (var group in grids.GroupBy(g => g.BasePlate.UniqueId))
			{
				var first = group.First();
				if (group.Count() == 1)
				{
					result.Add(first);
					continue;
				}

				var merged = new SimpleAnchorGrid
				{
					UniqueId = first.UniqueId,
					LCS = first.LCS,
					ShearPlaneThread = first.ShearPlaneThread,
					FastenerProperties = first.FastenerProperties,
					BasePlate = first.BasePlate,
					ConcreteBlock = first.ConcreteBlock,
					ShearIron = first.ShearIron,
					ShearForceTransfer = first.ShearForceTransfer,
					AnchorTypeData = first.AnchorTypeData,
					AnchorTypeDataSize = first.AnchorTypeDataSize,
					BasePlateContact = first.BasePlateContact,
					ConnectedParts = first.ConnectedParts,
					Fasteners = group.SelectMany(g => g.Fasteners.Select(f => InGrid(f, g.LCS, first.LCS))).ToList(),
				};
				result.Add(merged);
			}

			return result;
		}

		/// <summary>
		/// The fastener with its position taken from its grid's coordinate system into another's.
		/// </summary>
		private static IConnector InGrid(IConnector fastener, IMatrix44 from, IMatrix44 to)
		{
			if (from == null || to == null || ReferenceEquals(from, to))
			{
				return fastener;
			}

			IPoint3D p = to.TransformToLCS(from.TransformToGCS(new Point3D(fastener.PositionInGrid.X, fastener.PositionInGrid.Y, 0.0)));
			return new MovedConnector(fastener, new System.Windows.Point(p.X, p.Y));
		}

		/// <summary>
		/// The fastener at its point in another grid; as a part of the model it is the fastener itself
		/// (the blow-out areas name their anchors as model parts).
		/// </summary>
		private sealed class MovedConnector : IConnector, IConnectionPart
		{
			private readonly IConnector fastener;

			public MovedConnector(IConnector fastener, System.Windows.Point position)
			{
				this.fastener = fastener;
				PositionInGrid = position;
			}

			private IConnectionPart Part => (IConnectionPart)fastener;

			public int UniqueId => fastener.UniqueId;

			public string Name { get => fastener.Name; set => Part.Name = value; }

			public int Id { get => Part.Id; set => Part.Id = value; }

			public int OCSId { get => Part.OCSId; set => Part.OCSId = value; }

			public int OperationId { get => Part.OperationId; set => Part.OperationId = value; }

			public int OperationSubId { get => Part.OperationSubId; set => Part.OperationSubId = value; }

			public IMatrix44 LCS => Part.LCS;

			public GALVENO.StructModel.Libraries.Material.IMaterial Material { get => Part.Material; set => Part.Material = value; }

			public bool IsValidForAnalysis { get => Part.IsValidForAnalysis; set => Part.IsValidForAnalysis = value; }

			public double Length => fastener.Length;

			public System.Windows.Point PositionInGrid { get; }

			public IConnectorProperties Properties => fastener.Properties;
		}

		private static IDictionary<int, TValue> ByConnector<TGrid, TValue>(IEnumerable<TGrid> grids, Func<TGrid, TValue> value)
			where TGrid : IOpenGrid
		{
			var result = new Dictionary<int, TValue>();
			foreach (var grid in grids ?? Enumerable.Empty<TGrid>())
			{
				foreach (var connector in grid.Fasteners)
				{
					result[connector.UniqueId] = value(grid);
				}
			}

			return result;
		}
	}
}
