using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class ConnectionBuilderTests
	{
		// A base plate with two anchors 0.2 m apart, 0.15 m from the edge of a 1 m square block,
		// embedded 0.2 m: their cones of side 3 h_ef = 0.6 m make one cone in tension, 0.8 m wide
		// and cut by the edge to 0.45 m deep (0.36 m²); the nearest edge is 0.15 m away and the
		// resultant 20 kN acts at the anchors' centre, or 0.04 m off it when they take 14 and 6 kN.
		[Fact]
		public void AnchorsInTensionShareOneConeCutByTheBlockEdge()
		{
			var model = AnchorModel(0.2, 10000, 10000);
			var wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			var data = wrapper.GetAnchorGeometryData(model.Anchors[0], 1);
			Assert.Equal(0.36, data.Anc, 6);
			Assert.Equal(0.2, data.Heff, 9);
			Assert.Equal(0.15, data.CaMin, 9);
			Assert.Equal(20000, data.Ft, 6);
			Assert.Equal(0.0, data.eNx, 9);
			Assert.Equal(data.ListOfAncAnchorIDs, wrapper.GetAnchorGeometryData(model.Anchors[1], 1).ListOfAncAnchorIDs);

			model = AnchorModel(0.2, 14000, 6000);
			wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();
			Assert.Equal(0.04, wrapper.GetAnchorGeometryData(model.Anchors[1], 1).eNx, 9);
		}

		// Anchors farther apart than s_cr,N = 3 h_ef make cones of their own: with h_ef = 0.1 m each
		// is a 0.3 m square that the edges 0.15 m away just touch; an anchor in compression makes
		// none.
		[Fact]
		public void DistantAnchorsMakeConesOfTheirOwnAndCompressionMakesNone()
		{
			var model = AnchorModel(0.1, 10000, 10000);
			var wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();
			var data = wrapper.GetAnchorGeometryData(model.Anchors[0], 1);
			Assert.Equal(0.09, data.Anc, 6);
			Assert.Single(data.ListOfAncAnchorIDs);

			model = AnchorModel(0.2, 10000, -5000);
			wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();
			Assert.Equal(10000, wrapper.GetAnchorGeometryData(model.Anchors[0], 1).Ft, 6);
			Assert.Null(wrapper.GetAnchorGeometryData(model.Anchors[1], 1).ListOfAncAnchorIDs);
		}

		// Two grids on one base plate are taken as one, each anchor at its own point: an anchor of
		// a grid 0.2 m further along lies at x = 0.8 m, so the joint cone spans x 0.1 to the block's
		// edge at 1 m (0.9 x 0.45 m).
		[Fact]
		public void GridsOnOneBasePlateKeepTheirAnchorsPoints()
		{
			var model = AnchorModel(0.2, 10000, 10000);
			var whole = (SimpleAnchorGrid)model.Grids[0];
			SimpleAnchorGrid Grid(int id, Point3D origin, IConnector anchor) => new SimpleAnchorGrid
			{
				UniqueId = id,
				LCS = new Matrix44(origin, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)),
				BasePlate = whole.BasePlate,
				ConcreteBlock = whole.ConcreteBlock,
				ConnectedParts = whole.ConnectedParts,
				Fasteners = new List<IConnector> { anchor },
			};
			var grids = new List<IOpenAnchorGrid> { Grid(1, new Point3D(0.5, 0.15, 0), model.Anchors[0]), Grid(2, new Point3D(0.7, 0.15, 0), model.Anchors[1]) };

			var wrapper = new ConeBreakoutAreasCalculatorWrapper(grids, model.Loads, CalculatorUtil.AnchorsGridsLCS(grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			Assert.Equal(0.405, wrapper.GetAnchorGeometryData(model.Anchors[1], 1).Anc, 6);
		}

		// Anchors of two grids on one base plate within h_ef / 2 of the block's edge are checked
		// for blow-out together, named by their own ids.
		[Fact]
		public void AnchorsOfGridsOnOneBasePlateNearTheEdgeShareTheBlowOut()
		{
			var model = AnchorModel(0.4, 10000, 10000);
			var whole = (SimpleAnchorGrid)model.Grids[0];
			SimpleAnchorGrid Grid(int id, Point3D origin, IConnector anchor) => new SimpleAnchorGrid
			{
				UniqueId = id,
				LCS = new Matrix44(origin, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)),
				BasePlate = whole.BasePlate,
				ConcreteBlock = whole.ConcreteBlock,
				ConnectedParts = whole.ConnectedParts,
				Fasteners = new List<IConnector> { anchor },
			};
			var grids = new List<IOpenAnchorGrid> { Grid(1, new Point3D(0.5, 0.15, 0), model.Anchors[0]), Grid(2, new Point3D(0.7, 0.15, 0), model.Anchors[1]) };

			var wrapper = new ConeBreakoutAreasCalculatorWrapper(grids, model.Loads, CalculatorUtil.AnchorsGridsLCS(grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			Assert.Equal(new[] { model.Anchors[0].UniqueId, model.Anchors[1].UniqueId }, wrapper.GetAnchorGeometryData(model.Anchors[0], 1).ListOfBlowOutAnchorIDs.OrderBy(i => i));
		}

		// Two one-anchor base plates 0.4 m apart, each 0.2 m from the edge their shear pushes to:
		// their breakout areas (1.5 c each way) overlap, so that edge's c is reduced by
		// (1.5 (0.2 + 0.2) - 0.4) / 3, on a 2 m block as on any other (their gap measured along the
		// edge, not times its length).
		[Fact]
		public void NeighbourPlatesBeforeOneEdgeReduceItsDistanceWhateverTheEdgeLength()
		{
			var repository = new ModeltemsRepository();
			var block = repository.ConcreteBlock(1, 1);
			block.Geometry = new Region3D(GeomOperation.GetPolylineFromPointList(new List<IPoint3D> { new Point3D(0, 0, 0), new Point3D(2, 0, 0), new Point3D(2, 2, 0), new Point3D(0, 2, 0) }, true));
			block.Depth = 0.6;
			((ConcreteBlock)block).LCS = new Matrix44();
			var grids = new List<IOpenAnchorGrid>();
			var forces = new BoltInternalForces();
			for (int i = 1; i <= 2; i++)
			{
				var plate = (Plate)repository.CreatePlate(i);
				plate.LCS = new Matrix44();
				var anchor = repository.CreateAnchor(i, new ConnectorProperties { Diameter = 0.016, BoreHole = 0.018 }, 0, 0);
				((Connector)anchor).Length = 0.2;
				var grid = new SimpleAnchorGrid { UniqueId = i, LCS = new Matrix44(new Point3D(0.4 + (0.4 * i), 0.2, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)), BasePlate = plate.ToSimplePlate(), ConcreteBlock = block, Fasteners = new List<IConnector> { anchor } };
				grid.ConnectedParts.Add(new SimpleConnectorGridPart(plate.ToSimplePlate(), new System.Windows.Point()));
				grids.Add(grid);
				forces.BoltsForces.Add(i, new BoltInternalForcesShearPlanes { new InternalForce(0, -10000, 0, 0, 0, 0) });
			}

			var loads = new ConnectorLoadData { LoadCases = new Dictionary<int, string> { { 1, "LE1" } }, BoltInternalForcesLoadCases = new Dictionary<int, BoltInternalForces> { { 1, forces } } };
			var wrapper = new ConeBreakoutAreasCalculatorWrapper(grids, loads, CalculatorUtil.AnchorsGridsLCS(grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			var reductions = wrapper.GetAnchorGeometryData(grids[0].Fasteners[0], 1).CaReductionsPerLoadCase[1];
			Assert.Equal(0.2 / 3, reductions[block.Geometry.Outline.Segments[0]], 9);
		}

		// An anchor (h_ef 0.1 m) between two cones of other anchors (0.1 and 0.3 m long, on each side
		// a pair), 0.45 m from the one and 0.5 m from the other: its h_ef loses the larger of the
		// overlaps, (1.5 (0.1 + 0.3) - 0.45) / 3 = 0.05, whichever cone comes last.
		[Fact]
		public void AnchorConeLosesTheLargestOverlapOfItsNeighbours()
		{
			var repository = new ModeltemsRepository();
			var block = repository.ConcreteBlock(1, 1);
			block.Geometry = new Region3D(GeomOperation.GetPolylineFromPointList(new List<IPoint3D> { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 4, 0), new Point3D(0, 4, 0) }, true));
			block.Depth = 1.0;
			((ConcreteBlock)block).LCS = new Matrix44();
			var plate = (Plate)repository.CreatePlate(1);
			plate.LCS = new Matrix44();
			double[] xs = { 0, -0.45, -0.7, 0.5, 0.75 }, lengths = { 0.1, 0.1, 0.3, 0.1, 0.3 };
			var anchors = new List<IConnector>();
			var forces = new BoltInternalForces();
			for (int i = 0; i < xs.Length; i++)
			{
				var anchor = repository.CreateAnchor(i + 1, new ConnectorProperties { Diameter = i == 0 ? 0.016 : 0.02 }, xs[i], 0);
				((Connector)anchor).Length = lengths[i];
				anchors.Add(anchor);
				forces.BoltsForces.Add(i + 1, new BoltInternalForcesShearPlanes { new InternalForce(10000, 0, 0, 0, 0, 0) });
			}

			var grid = new SimpleAnchorGrid { UniqueId = 1, LCS = new Matrix44(new Point3D(2, 2, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)), BasePlate = plate.ToSimplePlate(), ConcreteBlock = block, Fasteners = anchors };
			grid.ConnectedParts.Add(new SimpleConnectorGridPart(plate.ToSimplePlate(), new System.Windows.Point()));
			var grids = new List<IOpenAnchorGrid> { grid };
			var loads = new ConnectorLoadData { LoadCases = new Dictionary<int, string> { { 1, "LE1" } }, BoltInternalForcesLoadCases = new Dictionary<int, BoltInternalForces> { { 1, forces } } };
			var wrapper = new ConeBreakoutAreasCalculatorWrapper(grids, loads, CalculatorUtil.AnchorsGridsLCS(grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			Assert.Equal(0.05, wrapper.GetAnchorGeometryData(anchors[0], 1).Heff, 9);
		}

		// A lone anchor 0.45 m off a row of three (h_ef 0.1 m, 0.2 m apart, chained into one cone by
		// the merge of the row's two overlapping batches) keeps a cone of its own, whatever its place;
		// a row of five so chained makes one cone of all five.
		[Fact]
		public void LoneAnchorStaysOutOfTheConeOfARowMergedAfterIt()
		{
			var grid = AnchorRow(out var wrapper, -0.45, 0.0, 0.2, 0.4);
			Assert.Single(wrapper.GetAnchorGeometryData(grid.Fasteners[0], 1).ListOfAncAnchorIDs);
			Assert.Equal(3, wrapper.GetAnchorGeometryData(grid.Fasteners[1], 1).ListOfAncAnchorIDs.Count);
			grid = AnchorRow(out wrapper, -0.4, -0.2, 0.0, 0.2, 0.4);
			Assert.Equal(5, wrapper.GetAnchorGeometryData(grid.Fasteners[0], 1).ListOfAncAnchorIDs.Count);
		}

		private static SimpleAnchorGrid AnchorRow(out ConeBreakoutAreasCalculatorWrapper wrapper, params double[] xs)
		{
			var model = AnchorModel(0.1, 10000, 10000);
			var grid = (SimpleAnchorGrid)model.Grids[0];
			var repository = new ModeltemsRepository();
			grid.Fasteners = new List<IConnector>();
			foreach (var x in xs)
			{
				var anchor = repository.CreateAnchor(grid.Fasteners.Count + 1, model.Anchors[0].Properties, x, 0);
				((Connector)anchor).Length = 0.1;
				grid.Fasteners.Add(anchor);
				model.Loads.BoltInternalForcesLoadCases[1].BoltsForces[anchor.UniqueId] = new BoltInternalForcesShearPlanes { new InternalForce(10000, 0, 0, 0, 0, 0) };
			}

			wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();
			return grid;
		}

		// Three anchors 0.1 m apart in a row along x are no ring of anchors: the edges along the row
		// see their 0.1 m spacing, the edges across it none.
		[Fact]
		public void AnchorsInARowAreSpacedAlongTheRowOnly()
		{
			var model = AnchorModel(0.2, 10000, 10000);
			var grid = (SimpleAnchorGrid)model.Grids[0];
			var third = new ModeltemsRepository().CreateAnchor(3, grid.Fasteners[0].Properties, 0, 0);
			((Connector)third).Length = 0.2;
			grid.Fasteners = new List<IConnector> { grid.Fasteners[0], third, grid.Fasteners[1] };
			model.Loads.BoltInternalForcesLoadCases[1].BoltsForces.Add(3, new BoltInternalForcesShearPlanes { new InternalForce(10000, 0, 0, 0, 0, 0) });
			var wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();

			var spacings = wrapper.GetAnchorGeometryData(third, 1).Spacings;
			var edges = grid.ConcreteBlock.Geometry.Outline.Segments;
			Assert.Equal(0.1, spacings[edges[0]], 9);
			Assert.Equal(0.0, spacings[edges[1]], 9);
		}

		// An anchor 0.15 m from the edge with one behind it (0.25 m) and one beside that: whatever
		// their order, the front one's breakout width 1.5 c = 0.225 m each way counts at its place,
		// with the side one's 0.375 m: 0.75 m of the edge, 0.225 m deep.
		[Fact]
		public void ShearBreakoutAlongAnEdgeTakesTheFrontAnchorOfAPlace()
		{
			var model = AnchorModel(0.2, 0, 0);
			var grid = (SimpleAnchorGrid)model.Grids[0];
			var repository = new ModeltemsRepository();
			grid.Fasteners = new List<IConnector>();
			foreach (var p in new[] { new Point3D(0, 0.1, 0), new Point3D(0, 0, 0), new Point3D(0.1, 0.1, 0) })
			{
				var anchor = repository.CreateAnchor(grid.Fasteners.Count + 1, model.Anchors[0].Properties, p.X, p.Y);
				((Connector)anchor).Length = 0.2;
				grid.Fasteners.Add(anchor);
				model.Loads.BoltInternalForcesLoadCases[1].BoltsForces[anchor.UniqueId] = new BoltInternalForcesShearPlanes { new InternalForce(10000, 0, 0, 0, 0, 0) };
			}

			var wrapper = new ConeBreakoutAreasCalculatorWrapper(model.Grids.ToList(), model.Loads, CalculatorUtil.AnchorsGridsLCS(model.Grids), CodeType.EN_1993_1_8);
			wrapper.ExecuteCalculations();
			var groups = wrapper.GetAnchorGeometryData(grid.Fasteners[1], 1).AvcAreas[1][grid.ConcreteBlock.Geometry.Outline.Segments[0]];
			Assert.Equal(0.75 * 0.225, groups.Single().AvcArea, 9);
		}

		// A project's materials come through the conversion table as the model's materials of
		// their MPRL kind and code (the DRD concrete reads its diagram only off an EN concrete),
		// under their keys, and are found back by their own id.
		[Fact]
		public void ProjectMaterialsBecomeModelMaterialsOfTheirKindAndCode()
		{
			var table = new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(new Dictionary<int, MaterialData>
			{
				[1] = new MaterialData { Id = 1, IdMprl = new MaterialMprlData { Name = "C30/37", Type = MaterialType.Concrete, CountryCode = CodeType.ECEN } },
				[2] = new MaterialData { Id = 2, IdMprl = new MaterialMprlData { Name = "A36", Type = MaterialType.Steel, CountryCode = CodeType.AISC } },
				[3] = new MaterialData { Id = 3, IdMprl = new MaterialMprlData { Name = "8.8", Type = MaterialType.BoltGrade, CountryCode = CodeType.ECEN } },
				[4] = new MaterialData { Id = 4, IdMprl = new MaterialMprlData { Name = "C25/30", Type = MaterialType.Concrete, CountryCode = CodeType.EN } },
			});

			Assert.True(table.TryGetSMMaterial(1, out var concrete));
			Assert.IsType<GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN>(concrete);
			Assert.Equal("C30/37", concrete.Name);
			Assert.True(table.TryGetSMMaterial(2, out var steel));
			Assert.IsType<GALVENO.StructModel.Libraries.Material.MaterialSteel>(steel);
			Assert.True(table.OldIdFromNew(steel, out int id));
			Assert.Equal(2, id);
			Assert.True(table.TryGetSMMaterial(3, out var grade));
			Assert.IsType<GALVENO.StructModel.Libraries.Material.MaterialBoltGrade>(grade);
			Assert.True(table.TryGetSMMaterial(4, out var enConcrete));
			Assert.IsType<GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN>(enConcrete);
			Assert.False(table.TryGetSMMaterial(5, out _));
		}

		// The editor gives a weld's size as its leg (thickness * 2 / sqrt 2) under the Czech and
		// Russian national codes only; under the other codes it stays the throat thickness.
		[Fact]
		public void WeldsAreGivenByLegSizeOnlyUnderTheNationalCodes()
		{
			Assert.True(ConModeler.Tools.CountrySpecificHelper.LegSizeForWeldThickness(CodeType.CZ_CSN));
			Assert.True(ConModeler.Tools.CountrySpecificHelper.LegSizeForWeldThickness(CodeType.NA_GOST_R_54257_2010_Annex_6));
			Assert.False(ConModeler.Tools.CountrySpecificHelper.LegSizeForWeldThickness(CodeType.ECEN));
		}

		private class Model
		{
			public IList<IOpenAnchorGrid> Grids;
			public IList<IConnector> Anchors;
			public ConnectorLoadData Loads;
		}

		// A 1 m square concrete block, its top at z = 0, and a base plate on it with two anchors of
		// the given embedment 0.15 m from its lower edge and 0.2 m (or, for a small embedment, 0.7 m)
		// apart, each with the given tension in load case 1.
		private static Model AnchorModel(double heff, double n1, double n2)
		{
			var repository = new ModeltemsRepository();
			var block = repository.ConcreteBlock(1, 1);
			block.Geometry = new Region3D(GeomOperation.GetPolylineFromPointList(new List<IPoint3D> { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(1, 1, 0), new Point3D(0, 1, 0) }, true));
			block.Depth = 0.6;
			((ConcreteBlock)block).LCS = new Matrix44();

			var plate = (Plate)repository.CreatePlate(1);
			plate.Thickness = 0.02;
			plate.LCS = new Matrix44();

			var properties = new ConnectorProperties { Diameter = 0.016, BoreHole = 0.018 };
			double half = heff < 0.15 ? 0.35 : 0.1;
			var anchors = new[] { repository.CreateAnchor(1, properties, -half, 0), repository.CreateAnchor(2, properties, half, 0) };
			foreach (var anchor in anchors.Cast<Connector>())
			{
				anchor.Length = heff;
			}

			// The checks' view of the anchor grid (the model's grid carries a WPF vector, which
			// Mono does not load).
			var grid = new SimpleAnchorGrid
			{
				UniqueId = 1,
				LCS = new Matrix44(new Point3D(0.5, 0.15, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)),
				BasePlate = plate.ToSimplePlate(),
				ConcreteBlock = block,
				Fasteners = anchors.Cast<IConnector>().ToList(),
			};
			grid.ConnectedParts.Add(new SimpleConnectorGridPart(plate.ToSimplePlate(), new System.Windows.Point()));

			var forces = new BoltInternalForces();
			forces.BoltsForces.Add(anchors[0].UniqueId, new BoltInternalForcesShearPlanes { new InternalForce(n1, 0, 0, 0, 0, 0) });
			forces.BoltsForces.Add(anchors[1].UniqueId, new BoltInternalForcesShearPlanes { new InternalForce(n2, 0, 0, 0, 0, 0) });
			var loads = new ConnectorLoadData
			{
				LoadCases = new Dictionary<int, string> { { 1, "LE1" } },
				BoltInternalForcesLoadCases = new Dictionary<int, BoltInternalForces> { { 1, forces } },
			};

			return new Model { Grids = new List<IOpenAnchorGrid> { grid }, Anchors = anchors.Cast<IConnector>().ToList(), Loads = loads };
		}
	}
}
