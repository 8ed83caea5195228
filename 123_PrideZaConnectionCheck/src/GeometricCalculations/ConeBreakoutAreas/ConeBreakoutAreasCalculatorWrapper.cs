using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.GeometryCalculations;
using PrideZa.ConnectionCheck.GeometryCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheck.UnityChecks.ConeBreakout;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
	/// <summary>
	/// Works out the concrete breakout geometry of all anchors, concrete block by concrete block,
	/// and gives each anchor its data per load case: the cone in tension of its batch of tensioned
	/// anchors, the default cone of all its anchors, the edge breakout areas in shear of its grid and
	/// the blow-out areas near the edges. The design code decides which of these are worked out
	/// (<see cref="IConeBreakoutSpecificCheck"/>).
	/// </summary>
	public class ConeBreakoutAreasCalculatorWrapper
	{
		private readonly IList<IOpenAnchorGrid> anchorGrids;

		private readonly ConnectorLoadData connectorLoadData;

		private readonly IDictionary<int, IMatrix44> anchorsLCS;

		private readonly CodeType codeType;

		private readonly IDictionary<int, GridsGeometriesWrapper> gridsPerBlock = new Dictionary<int, GridsGeometriesWrapper>();

		private readonly IDictionary<int, IList<AnchorBatch>> tensionBatches = new Dictionary<int, IList<AnchorBatch>>();

		private readonly IList<AnchorBatch> defaultBatches = new List<AnchorBatch>();

		private readonly IDictionary<int, IList<BlowOutAreaCalculator>> blowOutAreas = new Dictionary<int, IList<BlowOutAreaCalculator>>();

		private readonly IDictionary<(int AnchorId, int LoadCaseId), AnchorGeometryData> anchorGeometryData = new Dictionary<(int, int), AnchorGeometryData>();

		public ConeBreakoutAreasCalculatorWrapper(List<IOpenAnchorGrid> anchorGrids, ConnectorLoadData connectorLoadData, IDictionary<int, IMatrix44> anchorsLCS, CodeType codeType)
		{
			this.anchorGrids = anchorGrids;
			this.connectorLoadData = connectorLoadData;
			this.anchorsLCS = anchorsLCS;
			this.codeType = codeType;
		}

		private IDictionary<int, BoltInternalForces> Forces => connectorLoadData.BoltInternalForcesLoadCases;

		private IEnumerable<GridGeometry> GridGeometries => gridsPerBlock.Values.SelectMany(w => w.ListOfGridGeometries);

		/// <summary>
		/// Works out the geometry the design code asks for and hands it to the anchors.
		/// </summary>
		public void ExecuteCalculations()
		{
			foreach (var blockGrids in anchorGrids.GroupBy(g => g.ConcreteBlock.UniqueId))
			{
				var wrapper = new GridsGeometriesWrapper(blockGrids.ToList(), blockGrids.First().ConcreteBlock, Forces);
				wrapper.ExecuteGridSpecificCalculations(anchorsLCS);
				gridsPerBlock[blockGrids.Key] = wrapper;
			}

			var codeCheck = CodeSpecificFactory.CreateCodeSpecificObject<IConeBreakoutSpecificCheck>(codeType);
			codeCheck.ExecuteConeBreakoutChecks(this);
			codeCheck.GetAnchorGeometryData(this);
		}

		/// <summary>
		/// In each load case, the anchors in tension of each block form batches of common cones.
		/// </summary>
		public void ExecuteTensionConeGeometricCalculations()
		{
			foreach (int loadCaseId in Forces.Keys)
			{
				var batches = new List<AnchorBatch>();
				foreach (var wrapper in gridsPerBlock.Values)
				{
					var tensioned = wrapper.ListOfGridGeometries.SelectMany(g => g.ListOfAnchorGeoms).Where(a => (a.GetInternalForce(loadCaseId)?.N ?? 0.0) > 0.0).ToList();
					var batchesWrapper = new AnchorBatchesWrapper(tensioned);
					batchesWrapper.GetListOfInternalAnchorsBatches(loadCaseId);
					foreach (var batch in batchesWrapper.ListOfAnchorBatches)
					{
						AnchorBatchesWrapper.CalculateHeff(batch, batchesWrapper.ListOfAnchorBatches);
					}

					batchesWrapper.ExecuteAnchorBatchGeometrySpecificCalculations();
					batchesWrapper.ExecuteAnchorBatchForceSpecificCalculations(loadCaseId);
					batches.AddRange(batchesWrapper.ListOfAnchorBatches);
				}

				tensionBatches[loadCaseId] = batches;
			}
		}

		/// <summary>
		/// The cones of all anchors of each block as if they all were in tension.
		/// </summary>
		public void ExecuteDefaultTensionConeGeometricCalculations()
		{
			foreach (var wrapper in gridsPerBlock.Values)
			{
				var batchesWrapper = new AnchorBatchesWrapper(wrapper.ListOfGridGeometries.SelectMany(g => g.ListOfAnchorGeoms).ToList());
				batchesWrapper.GetListOfInternalAnchorsBatches();
				batchesWrapper.ExecuteAnchorBatchGeometrySpecificCalculations(true);
				foreach (var batch in batchesWrapper.ListOfAnchorBatches)
				{
					defaultBatches.Add(batch);
				}
			}
		}

		/// <summary>
		/// The edge breakout areas of each grid in each load case, after the grids that lie too close
		/// to another grid before the same edge have had their edge distances reduced.
		/// </summary>
		public void ExecuteShearConeGeometricCalculations()
		{
			foreach (var wrapper in gridsPerBlock.Values)
			{
				wrapper.FindAvcCriticalGrids();
				foreach (var gridGeometry in wrapper.ListOfGridGeometries)
				{
					foreach (int loadCaseId in Forces.Keys)
					{
						var calculator = new ShearBreakoutAreaCalculator(gridGeometry, gridGeometry.anchorGrid.ConcreteBlock, loadCaseId);
						calculator.CalculateAvcAreas(gridGeometry.IsExternalShearForce);
						gridGeometry.AvcAreas[loadCaseId] = calculator.AvcAreas;
					}
				}
			}
		}

		/// <summary>
		/// The blow-out areas of the anchors in tension near each edge, per load case.
		/// </summary>
		public void ExecuteBlowoutConeGeometricCalculations()
		{
			foreach (int loadCaseId in Forces.Keys)
			{
				var calculators = new List<BlowOutAreaCalculator>();
				foreach (var wrapper in gridsPerBlock.Values)
				{
					var anchors = wrapper.ListOfGridGeometries.SelectMany(g => g.ListOfAnchorGeoms).ToList();
					var tensioned = anchors.Where(a => (a.GetInternalForce(loadCaseId)?.N ?? 0.0) > 0.0).ToList();
					var calculator = new BlowOutAreaCalculator(tensioned, anchors.First().AnchorGrid.ConcreteBlock, loadCaseId);
					calculator.CalculateBlowOutAreas();
					calculators.Add(calculator);
				}

				blowOutAreas[loadCaseId] = calculators;
			}
		}

		/// <summary>
		/// Each anchor in tension takes the cone of its batch.
		/// </summary>
		public void GetAncValues()
		{
			foreach (var loadCase in tensionBatches)
			{
				foreach (var batch in loadCase.Value)
				{
					foreach (var anchorGeom in batch.ListOfAnchorGeoms)
					{
						var data = GetOrCreate(anchorGeom.Anchor.UniqueId, loadCase.Key);
						data.Anc = batch.Anc;
						data.Ft = batch.Ft;
						data.Heff = batch.Heff;
						data.HeffReduction = batch.HeffReduction;
						data.CaMax = batch.CaMax;
						data.CaMin = batch.CaMin;
						data.eNx = batch.eNx;
						data.eNy = batch.eNy;
						data.cX = batch.cX;
						data.cY = batch.cY;
						data.SxAnc = batch.SxAnc;
						data.SyAnc = batch.SyAnc;
					}
				}
			}
		}

		/// <summary>
		/// Each anchor takes, in every load case, the default cone of its anchors.
		/// </summary>
		public void GetDefaultValues()
		{
			foreach (var batch in defaultBatches)
			{
				foreach (var anchorGeom in batch.ListOfAnchorGeoms)
				{
					foreach (int loadCaseId in Forces.Keys)
					{
						var data = GetOrCreate(anchorGeom.Anchor.UniqueId, loadCaseId);
						data.DefaultCaMin = batch.DefaultCaMin;
						data.DefaultAnc = batch.DefaultAnc;
						data.DefaultHeff = batch.DefaultHeff;
					}
				}
			}
		}

		/// <summary>
		/// Each anchor takes its grid's edge breakout geometry.
		/// </summary>
		public void GetAvcValues()
		{
			foreach (var gridGeometry in GridGeometries)
			{
				foreach (var anchorGeom in gridGeometry.ListOfAnchorGeoms)
				{
					foreach (int loadCaseId in Forces.Keys)
					{
						var data = GetOrCreate(anchorGeom.Anchor.UniqueId, loadCaseId);
						data.AvcAreas = gridGeometry.AvcAreas;
						data.EccV = gridGeometry.EccV;
						data.CaNorm = gridGeometry.CaNorm;
						data.CaPerp = gridGeometry.CaPerp;
						data.CaPerpMax = gridGeometry.CaPerpMax;
						data.Spacings = gridGeometry.Spacings;
						data.CaReductionsPerLoadCase = gridGeometry.CaReductionsPerLoadCase;
						data.CriticalSegmentsLoadCaseIntegralForces = gridGeometry.CriticalSegmentsLoadCaseIntegralForces;
						data.CriticalSegmentsLoadCaseForceAngles = gridGeometry.CriticalSegmentsLoadCaseForceAngles;
						data.GridLoadCaseIntegralForceEccentricities = gridGeometry.GridLoadCaseIntegralForceEccentricities;
						data.IsLoadCaseGridTooDistantFromSegment = gridGeometry.IsLoadCaseGridTooDistantFromSegment;
						data.IsCa1Reduced = gridGeometry.IsCa1Reduced;
					}
				}
			}
		}

		/// <summary>
		/// Each anchor near an edge takes the blow-out areas it is part of.
		/// </summary>
		public void GetBlowOutData()
		{
			foreach (var loadCase in blowOutAreas)
			{
				foreach (var calculator in loadCase.Value)
				{
					foreach (var area in calculator.BlowOutAreas)
					{
						foreach (int anchorId in area.Value.ListOfBlowOutAnchorIDs)
						{
							var data = GetOrCreate(anchorId, loadCase.Key);
							data.BlowOutAnchorsData = data.BlowOutAnchorsData ?? new Dictionary<ISegment3D, BlowOutAnchorsData>();
							data.BlowOutAnchorsData[area.Key] = area.Value;
							data.ListOfBlowOutAnchorIDs = area.Value.ListOfBlowOutAnchorIDs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each anchor in tension takes the ids of the anchors of its cone.
		/// </summary>
		public void GetListOfAncAnchorIDs()
		{
			foreach (var loadCase in tensionBatches)
			{
				foreach (var batch in loadCase.Value)
				{
					IList<int> ids = batch.ListOfAnchorGeoms.Select(a => a.Anchor.UniqueId).ToList();
					foreach (int id in ids)
					{
						GetOrCreate(id, loadCase.Key).ListOfAncAnchorIDs = ids;
					}
				}
			}
		}

		/// <summary>
		/// Each anchor takes, per edge, the ids of the anchors of its grid's breakout areas.
		/// </summary>
		public void GetListOfAvcAnchorIDs()
		{
			foreach (var gridGeometry in GridGeometries)
			{
				foreach (var loadCase in gridGeometry.AvcAreas)
				{
					IDictionary<ISegment3D, IList<IList<int>>> ids = loadCase.Value.ToDictionary(
						s => s.Key,
						s => (IList<IList<int>>)s.Value.Select(g => (IList<int>)g.Items.Select(i => i.AnchorGeometry.Anchor.UniqueId).ToList()).ToList());
					foreach (var anchorGeom in gridGeometry.ListOfAnchorGeoms)
					{
						GetOrCreate(anchorGeom.Anchor.UniqueId, loadCase.Key).ListOfAvcAnchorIDs = ids;
					}
				}
			}
		}

		/// <summary>
		/// The breakout geometry of the anchor in the load case; null when none was worked out.
		/// </summary>
		public AnchorGeometryData GetAnchorGeometryData(IConnector anchor, int loadCaseId)
		{
			anchorGeometryData.TryGetValue((anchor.UniqueId, loadCaseId), out var data);
			return data;
		}

		private AnchorGeometryData GetOrCreate(int anchorId, int loadCaseId)
		{
			if (!anchorGeometryData.TryGetValue((anchorId, loadCaseId), out var data))
			{
				data = new AnchorGeometryData();
				anchorGeometryData.Add((anchorId, loadCaseId), data);
			}

			return data;
		}
	}
}
