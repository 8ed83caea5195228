using System.Collections.Generic;
using System.Windows;
using CI.Common;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common.Parameters;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP;
using PrideZa.ConnectionCheck.Detailing;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using Xunit;

namespace Tests
{
	public class ConnModelTests
	{
		// The anchorage checks run the tension cone breakout for Tension and Both and the shear one
		// for Shear and Both; None runs neither.
		[Fact]
		public void ConeBreakoutChoiceSwitchesItsOwnChecksOnly()
		{
			Assert.True(AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Both));
			Assert.True(AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Tension));
			Assert.False(AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Shear));
			Assert.False(AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None));
			Assert.True(AnchorageTypeFactory.ApplyShearConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Shear));
			Assert.False(AnchorageTypeFactory.ApplyShearConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Tension));
			Assert.False(AnchorageTypeFactory.ApplyShearConeBreakoutCheck(PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None));
		}

		// The Australian code takes each edge distance of a bolt less half the hole plus half the
		// bolt, and limits it by the distance to the nearest other bolt less the hole plus half the
		// bolt: a 20 mm bolt in a 22 mm hole with edges of 40 and 61 mm and bolts 66 and 70 mm away
		// bears over 39 and 54 mm; a bolt without distances bears over none.
		[Fact]
		public void AustralianBoltBearingDistancesAreEdgesLimitedByTheNearestBolt()
		{
			var distances = new BoltBearingDistances();
			distances.BoltEdgeDistances.Add(7, new List<double> { 40, 61 });
			distances.BoltInterDistances.Add(7, new List<double> { 70, 66 });
			var properties = new ConnectorProperties { Diameter = 20, BoreHole = 22 };
			IBoltBearingDistancesCalculator calculator = new BoltBearingCalculatorAUS();

			Assert.Equal(new List<double> { 39, 54 }, calculator.GetCodeSpecificBoltBearingDistances(distances, new Bolt(7, properties)));
			Assert.Empty(calculator.GetCodeSpecificBoltBearingDistances(distances, new Bolt(8, properties)));
		}

		// The SNIP minimal weld is read from the table row of the thicker plate (a limit itself
		// moves to the next row) and capped by the thinner plate, for structural welds by the
		// thinner plate over the square root of two; a weld type without a table has no minimum.
		[Fact]
		public void SnipMinimalWeldComesFromTheTableCappedByTheThinnerPlate()
		{
			var weld = new WeldDetailingData { WeldTypeCode = WeldTypeCode.FilletWeldDoubleSided, ConnPartsMaxThickness = 0.011, ConnPartsMinThickness = 0.02 };
			Assert.Equal(0.008, WeldDetailingConstraintsTableSNIP.GetWeldMinThickness(weld), 9);

			weld.ConnPartsMinThickness = 0.005;
			Assert.Equal(0.005, WeldDetailingConstraintsTableSNIP.GetWeldMinThickness(weld), 9);

			weld.WeldTypeCode = WeldTypeCode.FilletStructuralWelds;
			weld.ConnPartsMinThickness = 0.005;
			Assert.Equal(0.005 / System.Math.Sqrt(2), WeldDetailingConstraintsTableSNIP.GetWeldMinThickness(weld), 9);

			weld.WeldTypeCode = WeldTypeCode.Bevel;
			Assert.Equal(0, WeldDetailingConstraintsTableSNIP.GetWeldMinThickness(weld));
		}

		// A connection's data is copied record by record: the copy holds the same parameters and
		// parameter links, under the same connection id and default material, but shares no record
		// with the source.
		[Fact]
		public void ConnectionDataCloneCopiesParametersAndLinksIntoRecordsOfItsOwn()
		{
			ConnectionDataContract data = ConnectionDataContract.Default;
			data.HeaderData.DefaultMaterialID = 2;
			data.Parameters.Add(3, new ParameterData { Id = 3, Identifier = "t", ParameterType = "Float", Value = 0.02 });
			data.ParamModelLinks.Add(5, new ParameterModelLink { Id = 5, ParameterId = 3, PropertyId = "12;Thickness" });

			ConnectionDataContract copy = data.Clone();
			copy.ParamModelLinks[5].ParameterId = 4;

			Assert.Equal(data.HeaderData.ConnectionID, copy.HeaderData.ConnectionID);
			Assert.Equal(2, copy.HeaderData.DefaultMaterialID);
			Assert.Equal("t", copy.Parameters[3].Identifier);
			Assert.NotSame(data.Parameters[3], copy.Parameters[3]);
			Assert.Equal("12;Thickness", copy.ParamModelLinks[5].PropertyId);
			Assert.Equal(3, data.ParamModelLinks[5].ParameterId);
		}

		// Wizard settings kept while no default steel or concrete was chosen load again as they were
		// kept, with the materials unset (the library commands read them through SettingsStorage).
		[Fact]
		public void WizardSettingsKeptWithoutDefaultMaterialsLoadAgain()
		{
			var settings = new ConModeler.ConnectionPlugIn.DataContract.WizardSettings { DesignCode = SyneLin.WsLibCssService.CodeType.AISC, ConnectionName = "C1" };
			var stream = new System.IO.MemoryStream();
			SyneLin.Common.DataSerializer<ConModeler.ConnectionPlugIn.DataContract.WizardSettings>.WriteXML(stream, settings);
			stream.Position = 0;

			var read = SyneLin.Common.DataSerializer<ConModeler.ConnectionPlugIn.DataContract.WizardSettings>.ReadXML(stream);

			Assert.Equal(("C1", SyneLin.WsLibCssService.CodeType.AISC), (read.ConnectionName, read.DesignCode));
			Assert.Null(read.DefaultSteel);
			Assert.Null(read.DefaultConcrete);
		}

		// The service upgrades a project and hands it to the editor over the pipe: the editor still
		// sees the version it was stored with and the version switches of the upgrade.
		[Fact]
		public void UpgradedProjectReachesTheEditorWithItsVersionInfo()
		{
			var data = new ConModeler.Data.ConDataContract { Version = 28, UpdatedFromVersion = 20, VersionFlags = ConModeler.Data.VersionFlags.SwitchVersion3 | ConModeler.Data.VersionFlags.SwitchVersion9 };

			var read = SyneLin.Common.DataSerializer<ConModeler.Data.ConDataContract>.ReadBIN(SyneLin.Common.DataSerializer<ConModeler.Data.ConDataContract>.WriteBIN(data));

			Assert.Equal(20, read.UpdatedFromVersion);
			Assert.Equal(data.VersionFlags, read.VersionFlags);
		}

		// A plate bears what it hands to the bolt: the difference of the bolt's shear on its two
		// sides. In double shear the middle plate bears both planes' 10 kN, the outer ones 10 kN each.
		[Fact]
		public void MiddlePlateOfADoubleShearBoltBearsBothPlanes()
		{
			var planes = new BoltInternalForcesShearPlanes { new InternalForce(0, 6000, 8000, 0, 0, 0), new InternalForce(0, -6000, -8000, 0, 0, 0) };

			IList<double> bearing = PrideZa.ConnectionCheck.CalculatorUtil.CalculateBearForces(planes);

			Assert.Equal(new[] { 10000.0, 20000.0, 10000.0 }, bearing);
		}

		// The edge a bolt bears towards is the first one its shear meets, and that edge's segment
		// is what the EN bearing ellipse measures from: with a notch 40 mm ahead of the bolt it is
		// the notch's side, not the plate's far edge 150 mm away.
		[Fact]
		public void EdgeAheadOfABoltIsTheNearestSegmentItsShearMeets()
		{
			var corners = new[] { -50, -50, 40, -50, 40, 10, 60, 10, 60, -50, 150, -50, 150, 50, -50, 50 };
			var points = new List<CI.Geometry3D.IPoint3D>();
			for (int i = 0; i < corners.Length; i += 2)
				points.Add(new CI.Geometry3D.Point3D(corners[i], corners[i + 1], 0));
			var boltLcs = new CI.Geometry3D.Matrix44(new CI.Geometry3D.Point3D(), new CI.Geometry3D.Vector3D(0, 0, 1), new CI.Geometry3D.Vector3D(1, 0, 0));
			var shearLcs = CheckBoltHelper.BoltShearSystem(new double[] { 0, 5000, 0 }, boltLcs);

			Assert.True(CheckBoltHelper.GetEdgeInBearingDirectionX(CI.Geometry3D.GeomOperation.GetPolylineFromPointList(points, true), shearLcs, out double e1, out var edge, out _));
			Assert.Equal(40, e1, 6);
			Assert.Equal(40, edge.StartPoint.X, 6);
		}

		private class Bolt : IConnector
		{
			public Bolt(int uniqueId, IConnectorProperties properties)
			{
				UniqueId = uniqueId;
				Properties = properties;
			}

			public int UniqueId { get; }
			public string Name => "B" + UniqueId;
			public double Length => 0;
			public Point PositionInGrid => new Point();
			public IConnectorProperties Properties { get; }
			public int Id => UniqueId;
		}
	}
}
