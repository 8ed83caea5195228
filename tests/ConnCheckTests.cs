using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class ConnCheckTests
	{
		// A connection's default design code (AISC 360-10) and the other American, Canadian, Chinese
		// and Indian code names get their own family's detailing limits, not the Eurocode's.
		[Fact]
		public void CodeNamesOfOneFamilyGetThatFamilysDetailing()
		{
			Assert.IsType<PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC.DetailingConstraintsAISC>(PrideZa.ConnectionCheck.CodeSpecificCalculations.CodeSpecificFactory.CreateCodeSpecificObject<PrideZa.ConnectionCheck.CodeSpecificCalculations.IDetailingConstraints>(ConModeler.ConnectionPlugIn.ConnectionHeaderData.Default.DesignCode));
			Assert.Equal(CodeFamily.AISC, CodeType.AISC360_16.GetFamily());
			Assert.Equal(CodeFamily.CAN, CodeType.eCanadian.GetFamily());
			Assert.Equal(CodeFamily.CHN, CodeType.China.GetFamily());
			Assert.Equal(CodeFamily.IND, CodeType.IS800.GetFamily());
			Assert.Equal(CodeFamily.EN, CodeType.EN1993_1_8.GetFamily());
		}

		// An anchor's unity checks only ratchet upward: tension and shear keep their own maxima,
		// compression feeds only the overall one. The verdict passes while the largest check is at
		// most 1 and no concrete cone check failed.
		[Fact]
		public void AnchorVerdictFollowsLargestUnityCheckAndConeFailures()
		{
			var anchor = new AnchorResult { AreBasePlatesAnchorsOfSameType = true };

			UnityCheckManager.Update(anchor, 0.6, UnityCheckType.Tension);
			UnityCheckManager.Update(anchor, 0.4, UnityCheckType.Tension);
			UnityCheckManager.Update(anchor, 0.3, UnityCheckType.Shear);
			UnityCheckManager.Update(anchor, 0.9);
			UnityCheckManager.SetCheckStatus(anchor);

			Assert.Equal(0.6, anchor.UnityCheckTensionMax);
			Assert.Equal(0.3, anchor.UnityCheckShearMax);
			Assert.Equal(0.9, anchor.MaxUnityCheck);
			Assert.True(anchor.CheckStatus);

			anchor.ConcreteConeCheckInShearFailed = true;
			UnityCheckManager.SetCheckStatus(anchor);
			Assert.False(anchor.CheckStatus);

			anchor.ConcreteConeCheckInShearFailed = false;
			anchor.ConcreteConeCheckInTensionFailed = true;
			UnityCheckManager.SetCheckStatus(anchor);
			Assert.False(anchor.CheckStatus);

			anchor.ConcreteConeCheckInTensionFailed = false;
			UnityCheckManager.Update(anchor, 1.2, UnityCheckType.Shear);
			UnityCheckManager.SetCheckStatus(anchor);
			Assert.False(anchor.CheckStatus);
		}

		// The detailing of an anchor 0.04 m from another (4 d = 0.064 m needed) and 0.01 m from the
		// base plate's edge (1.25 d = 0.02 m) gives the errors the report writes by their kind (a
		// connector too close to a connector, to a plate edge), not as unknown errors.
		[Fact]
		public void AnchorDetailingErrorsAreOfTheKindsTheReportWrites()
		{
			var repository = new SyneLin.Connections.Model.ModeltemsRepository();
			var plate = (SyneLin.Connections.Model.Plate)repository.CreatePlate(1);
			plate.Name = "BP1";
			plate.LCS = new CI.Geometry3D.Matrix44();
			plate.ResetGeometry(new CI.Geometry3D.Region3D(CI.Geometry3D.GeomOperation.GetPolylineFromPointList(new List<CI.Geometry3D.IPoint3D> { new CI.Geometry3D.Point3D(0, 0, 0), new CI.Geometry3D.Point3D(0.2, 0, 0), new CI.Geometry3D.Point3D(0.2, 0.2, 0), new CI.Geometry3D.Point3D(0, 0.2, 0) }, true)));
			var properties = new SyneLin.Connections.Param.ConnectorProperties { Diameter = 0.016 };
			var anchors = new List<SyneLin.Connections.Model.IConnector> { repository.CreateAnchor(1, properties, -0.09, 0), repository.CreateAnchor(2, properties, -0.05, 0) };
			var lcs = new CI.Geometry3D.Matrix44(new CI.Geometry3D.Point3D(0.1, 0.1, 0), new CI.Geometry3D.Vector3D(1, 0, 0), new CI.Geometry3D.Vector3D(0, 1, 0), new CI.Geometry3D.Vector3D(0, 0, 1));
			var parts = new List<SyneLin.Connections.Model.IOpenConnectorGridPart> { new SyneLin.Connections.Model.SimpleConnectorGridPart(SyneLin.Connections.Model.OpenModelExtensions.ToSimplePlate(plate), new System.Windows.Point()) };
			var calculator = new PrideZa.ConnectionCheck.Detailing.BoltDetailingCalculator(anchors[0], anchors, parts, new Dictionary<int, CI.Geometry3D.IMatrix44> { [anchors[0].UniqueId] = lcs, [anchors[1].UniqueId] = lcs }, CodeType.EN_1993_1_8, null, 4.0, PrideZa.ConnectionCheck.Detailing.BoltDetailingCalculator.ConnectorType.Anchor);

			calculator.ExecuteChecks();

			var errors = calculator.GetDetailingErrorsInfo().DetailingErrors;
			Assert.Equal(DetailingError.ConnectorTooCloseToConnector, errors[1].DetailingError);
			Assert.Equal(anchors[1].UniqueId, errors[1].TargetElementId);
			Assert.Equal(DetailingError.ConnectorTooCloseToPlateEdge, errors[2].DetailingError);
			Assert.Equal(0.02, errors[2].ConstraintValue.Value, 9);
		}

		// Under AISC, bolts of 20 mm with a coefficient of 3 need 3 x the 22 mm standard hole =
		// 0.066 m between them: bolts 0.062 m apart are too close.
		[Fact]
		public void AiscBoltSpacingIsMeasuredInHoleDiameters()
		{
			var repository = new SyneLin.Connections.Model.ModeltemsRepository();
			var plate = (SyneLin.Connections.Model.Plate)repository.CreatePlate(1);
			plate.LCS = new CI.Geometry3D.Matrix44();
			plate.ResetGeometry(new CI.Geometry3D.Region3D(CI.Geometry3D.GeomOperation.GetPolylineFromPointList(new List<CI.Geometry3D.IPoint3D> { new CI.Geometry3D.Point3D(0, 0, 0), new CI.Geometry3D.Point3D(0.4, 0, 0), new CI.Geometry3D.Point3D(0.4, 0.4, 0), new CI.Geometry3D.Point3D(0, 0.4, 0) }, true)));
			var properties = new SyneLin.Connections.Param.ConnectorProperties { Diameter = 0.020 };
			var bolts = new List<SyneLin.Connections.Model.IConnector> { repository.CreateBolt(1, properties, -0.031, 0), repository.CreateBolt(2, properties, 0.031, 0) };
			var lcs = new CI.Geometry3D.Matrix44(new CI.Geometry3D.Point3D(0.2, 0.2, 0), new CI.Geometry3D.Vector3D(1, 0, 0), new CI.Geometry3D.Vector3D(0, 1, 0), new CI.Geometry3D.Vector3D(0, 0, 1));
			var parts = new List<SyneLin.Connections.Model.IOpenConnectorGridPart> { new SyneLin.Connections.Model.SimpleConnectorGridPart(SyneLin.Connections.Model.OpenModelExtensions.ToSimplePlate(plate), new System.Windows.Point()) };
			var calculator = new PrideZa.ConnectionCheck.Detailing.BoltDetailingCalculator(bolts[0], bolts, parts, new Dictionary<int, CI.Geometry3D.IMatrix44> { [bolts[0].UniqueId] = lcs, [bolts[1].UniqueId] = lcs }, CodeType.AmericanAisc, null, 3.0);

			calculator.ExecuteChecks();

			var error = Assert.Single(calculator.GetDetailingErrorsInfo().DetailingErrors).Value;
			Assert.Equal(DetailingError.ConnectorTooCloseToConnector, error.DetailingError);
			Assert.Equal(0.066, error.ConstraintValue.Value, 9);
		}

		// An AISC fillet weld of 5 mm between two 10 mm plates, 20 mm long, is checked against the
		// minimum length 4 x 5 mm x √2 (plates are no plug welds) and not stopped by them.
		[Fact]
		public void AiscWeldBetweenPlatesGetsItsLengthChecked()
		{
			var repository = new SyneLin.Connections.Model.ModeltemsRepository();
			var plate1 = repository.CreatePlate(1);
			var plate2 = repository.CreatePlate(2);
			plate1.Thickness = plate2.Thickness = 0.010;
			var weld = (SyneLin.Connections.Model.Weld)repository.CreateWeld(1, plate1, plate2);
			weld.Size = 0.005;
			var calculator = new PrideZa.ConnectionCheck.Detailing.WeldDetailingCalculator(weld, CodeType.AmericanAisc, 0.020);

			calculator.ExecuteChecks();

			var error = Assert.Single(calculator.GetDetailingErrorsInfo().DetailingErrors).Value;
			Assert.Equal(DetailingError.WeldLengthMinimum, error.DetailingError);
			Assert.Equal(0.02 * System.Math.Sqrt(2), error.ConstraintValue.Value, 9);
		}

		// The anchor's result as a checker fills it (BoltCheckResData stays pending for now).
		private sealed class AnchorResult : IAnchorCheckResData
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public bool CheckStatus { get; set; }
			public bool LimitCheckStatus { get; set; }
			public int LoadCaseId { get; set; }
			public string LoadCase { get; set; }
			public double MaxUnityCheck { get; set; }
			public string Form { get; set; }
			public CodeType CodeType { get; set; }
			public AnchorType AnchorType { get; set; }
			public ShearForceTransferMethods ShearForceTransfer { get; set; }
			public bool Asd { get; set; }
			public bool CanAnchorsBeChecked { get; set; }
			public bool Detailing { get; set; }
			public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }
			public double BoltTensionForce { get; set; }
			public double BoltShearForce { get; set; }
			public double BoltMomentForce { get; set; }
			public double BoltTensionResistance { get; set; }
			public double BearingResistance { get; set; }
			public double BoltShearResistanceAnchor { get; set; }
			public double CompressionResistance { get; set; }
			public double MomentResistance { get; set; }
			public double InteractionTensionShear { get; set; }
			public BasePlateContactType BasePlateContactType { get; set; }
			public double UnityCheckTensionMax { get; set; }
			public double UnityCheckShearMax { get; set; }
			public bool ConcreteConeCheckInTensionFailed { get; set; }
			public bool ConcreteConeCheckInShearFailed { get; set; }
			public bool AreBasePlatesAnchorsOfSameType { get; set; }
		}
	}
}
