using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Xunit;

namespace Tests
{
	public class TendonLossesTests
	{
		// A post-tensioned tendon stressed at its begin, as the tendon designer's model hands it to
		// the losses' calculation (no tendon class of the model builds yet).
		private class Tendon : ElementBase, ITendon, ITendonCalculationData, ITendonGeometry, ITendonReferenceGeometry
		{
			public IMatPrestressSteel Material { get; set; } = new MaterialPrestressSteel { E = 195e9, Diameter = 0.0157 };
			public int NumberOfStrand { get; set; } = 1;
			public double Area => 1.5e-4;
			public ILoadCase LoadCase { get; set; }
			public ITendonGeometry Geometry { get; set; }
			public int Locked { get; set; }
			public int TendonUniqueId { get; set; }
			public TendonIndication Indication { get; set; } = TendonIndication.Begin;
			public IStressingProcedureType StressingProcedure { get; set; }
			public double FrictionCoefficient { get; set; } = 0.2;
			public double UnintendedAngularChangePerUnit { get; set; } = 0.01;
			public double InitialStressBegin { get; set; } = 1.2e9;
			public double InitialStressEnd { get; set; }
			public double StressDuringCorrectingBegin { get; set; }
			public double StressDuringCorrectingEnd { get; set; }
			public double AnchorageSetBegin { get; set; }
			public double AnchorageSetEnd { get; set; }
			public double DurationOfKeepingStress { get; set; }
			public double DurationOfShortTermRelaxation { get; set; }
			public double MaxAnchorageStress => 1.4e9;
			public bool IsValid => true;
			public ITendonReferenceGeometry ReferenceGeometry { get; set; }
			public ITendonSourceGeometry SourceGeometry { get; set; }
			public IPolyLine3D ReferenceCurve { get; set; }

			public Tendon(params ISegment3D[] segments)
			{
				this.Geometry = this;
				this.ReferenceGeometry = this;
				this.ReferenceCurve = new PolyLine3D(segments);
			}
		}

		private class PretensionedTendon : Tendon, IPretensionedTendon
		{
			public PretensionedTendon(params ISegment3D[] segments) : base(segments)
			{
			}
		}

		private class Group : PretensionedTendon, IPretensionedTendonGroup
		{
			public IEnumerable<IPretensionedTendon> Tendons { get; set; }

			public Group(params ISegment3D[] segments) : base(segments)
			{
			}
		}

		private static ITendonResult Calculate(Tendon tendon)
		{
			ILossesCalculationProvider provider = new LossesCalculatorProvider();
			ITendonResult result = provider.CreateTendonResultObject(tendon);
			provider.CalculateShorttermLosses(tendon, null, new LossesCalculationSetup(), ref result);
			return result;
		}

		// Friction job: 10 m straight, then a quarter circle of radius 10 m: at the end the stress
		// is sigma0 * e^(-mu * (pi/2 + k * x)).
		[Fact]
		public void FrictionFollowsTheAngleOfTurnAndTheLengthOfTheTendon()
		{
			var tendon = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0)),
				new ArcSegment3D(new Point3D(10, 0, 0), new Point3D(10 + 10 * Math.Sin(Math.PI / 4), 0, 10 - 10 * Math.Cos(Math.PI / 4)), new Point3D(20, 0, 10)));
			ITendonResult result = Calculate(tendon);

			double length = 10 + 5 * Math.PI;
			Assert.Equal(length, result.TotalLength, 6);
			Assert.Equal(Math.PI / 2, result.AngleTurn, 3);
			Assert.Equal(10, result.MinRadius, 3);
			IShortTermLosses end = result.ListShortTermLosses.Last();
			double expected = 1.2e9 * (1 - Math.Exp(-0.2 * (Math.PI / 2 + 0.01 * length)));
			Assert.InRange(end.Friction, expected - 1e5, expected + 1e5);
			Assert.Equal(0, result.ListShortTermLosses.First().Friction, 6);

			// A cached result calculated again (the tendon designer's) keeps the lengths of one tendon.
			new LossesCalculatorProvider().CalculateShorttermLosses(tendon, null, new LossesCalculationSetup(), ref result);
			Assert.Equal(10, result.StraightLength, 6);
			Assert.Equal(5 * Math.PI, result.CurveLength, 6);

			// Calculated again without geometry, the result's figures (which the report shows
			// whatever its outcome) go with its losses.
			tendon.ReferenceCurve = new PolyLine3D();
			new LossesCalculatorProvider().CalculateShorttermLosses(tendon, null, new LossesCalculationSetup(), ref result);
			Assert.Equal(GALVENO.Results.Checks.CheckResult.Error, result.ResultSTL);
			Assert.Equal(0, result.TotalLength);
			Assert.Equal(0, result.AngleTurn);
			Assert.Equal(0, result.MinRadius);

			// A tendon whose steel gives no modulus is an input error (the owner's catalogue's
			// words), not calculated with a modulus of its own.
			var noModulus = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0))) { Material = new MaterialPrestressSteel { Diameter = 0.0157 } };
			ITendonResult failed = Calculate(noModulus);
			Assert.Equal(GALVENO.Results.Checks.CheckResult.Error, failed.ResultSTL);
			Assert.Contains("modulus of elasticity", failed.ErrorInfoSTL);
			Assert.Empty(failed.ListShortTermLosses);

			// A bonded tendon on the pre-tension stressing procedure (the designer's default for a
			// new one) is post-tensioned still: it loses to friction.
			var procedure = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0))) { StressingProcedure = new PrestressItemFactoryEC(null).CreateStressingProcedureType(ProcedureType.PreTension) };
			Assert.True(Calculate(procedure).ListShortTermLosses.Last().Friction > 1e6);

			// Stressed above its anchorage stress (which the tendon grids show), the losses are
			// calculated still: Ok, as the report's losses tables and the section checks read it.
			var over = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0))) { InitialStressBegin = 1.5e9 };
			Assert.Equal(GALVENO.Results.Checks.CheckResult.Ok, new GALVENO.UI.Services.Prestress.TendonLossesViewModel(Calculate(over), null, null, null).ResultSTL);
		}

		// Anchorage set job: a set of 4 mm on a straight 40 m tendon draws in over about
		// sqrt(E * set / p) = 18 m (p = sigma0 * mu * k), the results' Lset (from either end it is
		// stressed from), and loses 2 * p * l at the anchorage: a negative change, which the stress at
		// transfer holds (the losses' graph draws SigmaTransfer - AnchorageSet as the stress before
		// anchoring); the equivalent load of the stresses left is in equilibrium.
		[Fact]
		public void AnchorageSetDrawsInAndTheEquivalentLoadIsInEquilibrium()
		{
			var tendon = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(40, 0, 0))) { AnchorageSetBegin = 0.004 };
			ITendonResult result = Calculate(tendon);

			Assert.InRange(result.LengthAffectedByAnchorageSetBegin, 17.0, 19.0);
			Assert.InRange(result.ListShortTermLosses.First().AnchorageSet, -90e6, -80e6);
			Assert.Equal(1.2e9, result.ListShortTermLosses.First().SigmaTransfer - result.ListShortTermLosses.First().AnchorageSet, 3);
			Assert.Equal(0, result.ListShortTermLosses.Last().AnchorageSet, 6);
			Assert.Equal(result.LengthAffectedByAnchorageSetBegin, new GALVENO.UI.Services.Prestress.TendonLossesViewModel(result, null, null, null).Lset, 9);
			ITendonResult fromEnd = Calculate(new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(40, 0, 0))) { AnchorageSetEnd = 0.004, InitialStressEnd = 1.2e9, Indication = TendonIndication.End });
			Assert.Equal(result.LengthAffectedByAnchorageSetBegin, fromEnd.LengthAffectedByAnchorageSetEnd, 6);
			Assert.Equal(fromEnd.LengthAffectedByAnchorageSetEnd, new GALVENO.UI.Services.Prestress.TendonLossesViewModel(fromEnd, null, null, null).Lset, 9);

			new EquivalentLoadCalculator(new LoadingItemFactoryEC(null), new GeomItemFactory3D(null)).Calculate(result, 1.0, false);
			Assert.True(result.IsEquivalentLoadCalculated);
			Assert.Equal(0, result.EquivalentLoad.LoadsInPoint.Sum(l => l.Fx), 3);
			Assert.True(result.EquivalentLoad.LoadsInPoint.First().Fx > 0);

			// Loads at most 1 m apart (the results' EqLoadMaxDistance): of the 134 steps of 40/134 m
			// one every 3 steps (0.896 m; 4 steps are 1.194 m), 45 loads and the one at the end.
			List<double> xs = result.EquivalentLoad.LoadsInPoint.Select(l => l.Geometry.X).ToList();
			Assert.Equal(46, xs.Count);
			Assert.All(xs.Skip(1).Zip(xs, (b, a) => b - a), gap => Assert.InRange(gap, 0.0, 1.0));
		}
	
		// SIA's indications: a tendon stressed at its end (EndAnchorageBegin) draws in from its end, as
		// the SIA losses table shows Lset at the end; stressed at both ends (an *AnchoragePrestressed
		// one) its friction ranges meet in the middle, the range the table shows.
		[Fact]
		public void SiaIndicationsStressTheEndsTheirTableShows()
		{
			var tendon = new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(40, 0, 0)))
			{
				Indication = TendonIndication.EndAnchorageBegin, InitialStressBegin = 0, InitialStressEnd = 1.2e9, AnchorageSetEnd = 0.004,
			};
			ITendonResult result = Calculate(tendon);
			Assert.InRange(result.LengthAffectedByAnchorageSetEnd, 17.0, 19.0);
			Assert.Equal(0, result.LengthAffectedByAnchorageSetBegin);
			Assert.Equal(0, result.ListShortTermLosses.Last().Friction, 6);

			tendon.Indication = TendonIndication.BeginAnchoragePrestressed;
			tendon.InitialStressBegin = 1.2e9;
			tendon.AnchorageSetEnd = 0;
			Assert.InRange(Calculate(tendon).LengthFrictionRangeBegin, 19.5, 20.5);

			// A set of 6 mm at each end draws in up to the middle, where the friction ranges meet,
			// and lowers it by 2 * (sigma(20) - mean sigma(0..20) + E * set / 40) = 11.8 MPa, the
			// anchorages by 105.9 MPa.
			tendon.AnchorageSetBegin = tendon.AnchorageSetEnd = 0.006;
			ITendonResult both = Calculate(tendon);
			Assert.InRange(both.LengthAffectedByAnchorageSetBegin, 19.5, 20.5);
			Assert.InRange(both.ListShortTermLosses.First(l => l.Point.Position >= 20 - 1e-6).AnchorageSet, -12.6e6, -11e6);
			Assert.InRange(both.ListShortTermLosses.Last().AnchorageSet, -108e6, -104e6);

			// Any indication that names neither end alone (a new tendon's Out, the Ec2 table's
			// Middle) stresses both ends, as the tendon editors enable both ends' stress and set.
			tendon.Indication = TendonIndication.Middle;
			Assert.InRange(Calculate(tendon).LengthFrictionRangeBegin, 19.5, 20.5);
		}

		// Group job: the tendon designer's results of a pretensioned group sum the equivalent loads
		// of its tendons, merging the loads that act in the same point.
		[Fact]
		public void GroupEquivalentLoadIsTheSumOfItsTendons()
		{
			ISegment3D Line() => new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
			var one = new PretensionedTendon(Line());
			var two = new PretensionedTendon(Line()) { InitialStressBegin = 0.6e9 };
			var group = new Group(Line()) { Tendons = new IPretensionedTendon[] { one, two } };
			var project = new GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject(new GALVENO.Services.Common.ServiceInputData { StructuralModel = new GALVENO.StructModel.StructuralModel() }, null);
			var results = new GALVENO.UI.Services.Prestress.TendonResults(project);

			ILoadCase single = results.GetResult(one, null, null, false, true).EquivalentLoad;
			ILoadCase sum = results.GetResult(group, null, null, false, true).EquivalentLoad;

			Assert.Equal(single.LoadsInPoint.Count, sum.LoadsInPoint.Count);
			Assert.Equal(1.5 * single.LoadsInPoint.First().Fx, sum.LoadsInPoint.First().Fx, 0);
			Assert.True(GALVENO.StructModel.Loading.LoadExtension.Any(sum));

			// Calculated on its own, the tendon's losses take the angle step of the project's
			// prestress setup, which a model that holds none gets by default.
			Assert.True(results.GetResult(one, null).IsShortTermLossesCalculated);
		}

		// Transmission job: a pretensioned strand of 15.7 mm at 1200 MPa in C40 concrete (cement R) of
		// the beam's project data, released in the beam's stage at 3 days (stage times in seconds):
		// fbpt = 3.2 * 0.7 * fctm(3) / 1.5, fctm(3) = e^(0.20 * (1 - sqrt(28 / 3))) * fctm, and
		// lpt = 0.19 * 15.7 mm * 1200 / fbpt.
		[Fact]
		public void PretensionedTendonGetsItsTransmissionLengthAtBothEnds()
		{
			var tendon = new PretensionedTendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0)))
			{
				Material = new GALVENO.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN { E = 195e9, Diameter = 0.0157, Type = GALVENO.StructModel.Libraries.Material.ECEN.PrestressSteelType.MultiWire },
			};
			bool weakEvents = CI.Common.OSHelper.DisableWeakEventListening;
			CI.Common.OSHelper.DisableWeakEventListening = true; // WPF's weak events do not run on Mono
			var beam = new GALVENO.Prestress.TendonDesignerProject.TendonDesignerProjectClassFactory(new ContainerStorage()).CreateBesignBeam();
			CI.Common.OSHelper.DisableWeakEventListening = weakEvents;
			var stage = new SyneLin.StructModel.Libraries.ConstructionStage.ConstructionStage { Time = CI.Mathematics.Conversions.DaysToSystem(3) };
			tendon.LoadCase = new LoadCase { Name = "PT" };
			stage.LoadCases.Add(tendon.LoadCase);
			beam.ConstructionStages.Add(new GALVENO.Prestress.TendonDesignerProject.BeamConstructionStage(stage));
			var concrete = new GALVENO.Services.Concrete.Ec2.ProjectDataConcreteEc2 { DefaultConcreteMaterial = new GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN { Fck = 40e6, CementClass = ConcCementClass.R } };
			var data = beam.GetPretensionedCalculationData(tendon, new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2(), concrete);
			ILossesCalculationProvider provider = new LossesCalculatorProvider();
			ITendonResult result = provider.CreateTendonResultObject(tendon);
			provider.CalculateShorttermLosses(tendon, data, new LossesCalculationSetup(), ref result);

			var begin = (TransmissionLengthEc2)result.TransmissionLengthBegin;
			double fbpt = 3.2 * 0.7 * Math.Exp(0.20 * (1 - Math.Sqrt(28.0 / 3))) * 0.3 * Math.Pow(40, 2.0 / 3.0) / 1.5;
			Assert.Equal(fbpt, begin.Fbpt / 1e6, 3);
			Assert.Equal(0.19 * 0.0157 * 1200 / fbpt, begin.Lpt, 3);
			Assert.Equal(1.2 * begin.Lpt, begin.Lpt2, 9);
			Assert.Equal(begin.Lpt, result.TransmissionLengthEnd.Length, 9);
			// The zones' ends along the tendon, from which their check positions are generated.
			Assert.True(result.GetCharacteristicPointValue(CharacteristicPoint.MAX_TRANSMISSION_LENGTH, out double zoneBegin));
			Assert.True(result.GetCharacteristicPointValue(CharacteristicPoint.MIN_TRANSMISSION_LENGTH, out double zoneEnd));
			Assert.Equal(begin.Lpt, zoneBegin, 9);
			Assert.Equal(10 - result.TransmissionLengthEnd.Length, zoneEnd, 9);

			// A bed that releases suddenly (alpha1 = 1.25) after heat curing from 20 to 50 °C loses
			// 0.5 * Ep * 10e-6 * 30 K before transfer (EN 1992-1-1 10.5.2), from 1200 MPa.
			beam.StressingBed = new StressingBedEc2 { TendonReleasing = TendonReleasing.Sudden, TemperatureCalculation = true, TemperatureCoeff = 0.5, TemperatureT0 = 293.15, TemperatureTmax = 323.15 };
			provider.CalculateShorttermLosses(tendon, beam.GetPretensionedCalculationData(tendon, new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2(), concrete), new LossesCalculationSetup(), ref result);
			double heat = 0.5 * 195e9 * 1e-5 * 30;
			Assert.Equal(heat, result.ListShortTermLosses.First().ChangeTemperature, 3);
			Assert.Equal(1.2e9 - heat, result.ListShortTermLosses.First().SigmaTransfer, 3);
			Assert.Equal(1.25 * 0.19 * 0.0157 * (1200 - heat / 1e6) / fbpt, result.TransmissionLengthBegin.Length, 3);

			// A set of 2 mm at the bed's anchorage shortens the whole strand: Ep * set / l lost along
			// all of it, the length the report gives as affected.
			tendon.AnchorageSetBegin = 0.002;
			provider.CalculateShorttermLosses(tendon, beam.GetPretensionedCalculationData(tendon, new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2(), concrete), new LossesCalculationSetup(), ref result);
			Assert.Equal(-195e9 * 0.002 / 10, result.ListShortTermLosses.Last().AnchorageSet, 3);
			Assert.Equal(10, result.LengthAffectedByAnchorageSetBegin, 9);

			// Under the German annex a C60/75 (cement N) takes s = 0.20 by its NCI to 3.1.2 (6), the s
			// the material report prints with the setup's flag: fctm = 2.12 ln(1 + 68 / 10) MPa,
			// fbpt = 3.2 * 0.7 * e^(0.20 * (1 - sqrt(28 / 3))) * fctm / 1.5 (0.25 of class N gave more).
			tendon.AnchorageSetBegin = 0.0;
			beam.StressingBed = new StressingBedEc2();
			var german = new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2();
			german.SetNationalAnnexCode(GALVENO.Services.Setup.NationalAnnexCode.Germany);
			var c60 = new GALVENO.Services.Concrete.Ec2.ProjectDataConcreteEc2 { DefaultConcreteMaterial = new GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN { Fck = 60e6, CementClass = ConcCementClass.N } };
			provider.CalculateShorttermLosses(tendon, beam.GetPretensionedCalculationData(tendon, german, c60), new LossesCalculationSetup(), ref result);
			double fbptC60 = 3.2 * 0.7 * Math.Exp(0.20 * (1 - Math.Sqrt(28.0 / 3))) * 2.12 * Math.Log(1 + 68.0 / 10) / 1.5;
			Assert.Equal(fbptC60, ((TransmissionLengthEc2)result.TransmissionLengthBegin).Fbpt / 1e6, 3);

			// fctd(t) takes αct of the setup (3.1.6 (2)) where its values hold it (Coeff_7_2, which 105's
			// converter names NA_Alphact): with 0.85, fbpt = 3.2 * 0.85 * 0.7 * fctm(3) / 1.5 and
			// fbpd = 1.2 * 0.85 * 0.7 * fctm / 1.5 of the C40.
			var alphaCt = new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2();
			((GALVENO.Services.Setup.SetupValueBaseEc)alphaCt.ValuesArray[(int)GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Coeff_7_2]).GeneralValueObject = 0.85;
			provider.CalculateShorttermLosses(tendon, beam.GetPretensionedCalculationData(tendon, alphaCt, concrete), new LossesCalculationSetup(), ref result);
			Assert.Equal(0.85 * fbpt, ((TransmissionLengthEc2)result.TransmissionLengthBegin).Fbpt / 1e6, 3);
			Assert.Equal(1.2 * 0.85 * 0.7 * 0.3 * Math.Pow(40, 2.0 / 3.0) / 1.5, ((TransmissionLengthEc2)result.TransmissionLengthBegin).Fbpd / 1e6, 3);
		}

		// Section job: the plane of a check section at x = 5.1 m crosses the tendon between two
		// calculated points; the crossing, its distance along the tendon, the losses on either
		// side and the tangent there are what the section's prestress is taken from.
		[Fact]
		public void SectionPlaneFindsTheLossesWhereItCrossesTheTendon()
		{
			ITendonResult result = Calculate(new Tendon(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0))));
			IPoint3D crossing = null;
			double distance = 0;
			IShortTermLosses[] losses = null;

			Assert.True(result.GetIntersection(new Point3D(1, 0, 0), new Point3D(5.1, 2, 0), ref crossing, ref distance, ref losses));

			Assert.Equal(5.1, crossing.X, 9);
			Assert.Equal(0, crossing.Y, 9);
			Assert.Equal(5.1, distance, 9);
			Assert.Equal(2, losses.Length);
			Assert.InRange(5.1, losses[0].Point.Position, losses[1].Point.Position);
			Assert.Equal(1, losses[0].Point.Vector.Normalize.DirectionX, 9);
			Assert.Equal(losses, result.GetLossesByTendonPosition(5.1, 1e-6));
			Assert.Single(result.GetLossesByTendonPosition(losses[1].Point.Position, 1e-6));
		}

		// A plane that crosses a V-shaped tendon twice takes the crossing nearest its point, or the
		// first along the tendon; a plane beyond the tendon finds nothing.
		[Fact]
		public void SectionPlaneTakesTheNearestCrossingAndMissesBeyondTheTendon()
		{
			ITendonResult result = Calculate(new Tendon(
				new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, -1)),
				new LineSegment3D(new Point3D(10, 0, -1), new Point3D(20, 0, 0))));
			IPoint3D crossing = null;
			double distance = 0;
			IShortTermLosses[] losses = null;

			Assert.True(result.GetIntersection(new Point3D(0, 0, 1), new Point3D(18, 0, -0.5), ref crossing, ref distance, ref losses));
			Assert.Equal(15, crossing.X, 6);
			Assert.True(result.GetIntersection(new Point3D(0, 0, 1), new Point3D(18, 0, -0.5), ref crossing, ref distance, ref losses, 1e-6, false));
			Assert.Equal(5, crossing.X, 6);

			Assert.False(result.GetIntersection(new Point3D(1, 0, 0), new Point3D(50, 0, 0), ref crossing, ref distance, ref losses));
			Assert.Null(crossing);
			Assert.Null(losses);
			Assert.Empty(result.GetLossesByTendonPosition(50, 1e-6));
		}
	}
}
