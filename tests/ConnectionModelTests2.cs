using System;
using CI.DataModel;
using ConModeler.ConnectionPlugIn;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.Services.Setup.Steel.ECEN;
using SyneLin.ConnectionCalculator;
using Xunit;

namespace Tests
{
	public class ConnectionModelTests2
	{
		// The project's steel setup as the connection app hands it in (017's SteelSetupECEN is not built).
		private class SteelSetupEN : ISteelSetupECEN, IModelItem
		{
			public double GammaM0 { get; set; }
			public double GammaM1 { get; set; }
			public double GammaM2 { get; set; }
			public INonConformitySetup NonConformity { set { } }
			public Guid ContainerID => Guid.Empty;
			public int Id { get; set; }
			public string Name { get; set; }
			public void Modify() { }
			public void NotifyAllChanges() { }
			public int CompareTo(object obj) => obj is IModelItem other ? Id.CompareTo(other.Id) : 1;
		}

		// Made as CheckDispatcherExternal makes it (CodeSetupItemEN, which fills the setups, derives
		// from WsLibItem, whose WPF members Mono can't load).
		private static CalculatorEN CalculatorFromCodeSetup()
		{
			var setup = new ConnectionSetup { SteelSetup = new SteelSetupEN { GammaM0 = 1.0, GammaM1 = 1.0, GammaM2 = 1.25 } };
			return new CalculatorEN(setup.SteelSetup as ISteelSetupECEN, setup);
		}

		// M20 8.8: the steel setup's gammaM2 reaches the calculator, and the connection setup's
		// 85 % of Ft,Rd an anchor's (the report prints c for anchors only); shear through the
		// thread takes alpha_v 0.6 for 8.8, 0.5 for 10.9 and 5.8; a weld's equivalent stress is
		// checked against fu / (beta_w gammaM2).
		[Fact]
		public void CalculatorENChecksBoltAndWeldWithTheCodeSetupsFactors()
		{
			ICalculator calculator = CalculatorFromCodeSetup();
			var bolt = new BoltData { StressUltimate = 8.0E8, Yield = 6.4E8, EffectiveArea = 2.45E-4, BetaFactor = 1.0 };

			Assert.Equal(0.9 * 8.0E8 * 2.45E-4 / 1.25, calculator.BoltTensionResistance(bolt), 3);
			Assert.Equal(0.9 * 8.0E8 * 2.45E-4 / 1.25 * 0.85, calculator.BoltTensionResistance(new BoltData { StressUltimate = 8.0E8, EffectiveArea = 2.45E-4, ShearLength = true }), 3);
			Assert.Equal(0.6 * 8.0E8 * 2.45E-4 / 1.25, calculator.BotlShearResistance(bolt), 3);
			Assert.Equal(0.5 * 1.0E9 * 2.45E-4 / 1.25, calculator.BotlShearResistance(new BoltData { StressUltimate = 1.0E9, Yield = 9.0E8, EffectiveArea = 2.45E-4, BetaFactor = 1.0 }), 3);
			Assert.Equal(0.5 * 5.0E8 * 2.45E-4 / 1.25, calculator.BotlShearResistance(new BoltData { StressUltimate = 5.0E8, Yield = 4.0E8, EffectiveArea = 2.45E-4, BetaFactor = 1.0 }), 3);

			double stress = calculator.EquivalentStress(1.0E8, 0.0, 1.0E8);
			double resistance = calculator.WeldEquivalentStressResistance(3.6E8);
			Assert.Equal(2.0E8, stress, 3);
			Assert.Equal(3.6E8 / (0.8 * 1.25), resistance, 3);
			Assert.Equal(0.5556, stress / resistance, 4);
		}

		// The EN formula record of a weld holds what CalculatorEN checked it with: the report's
		// fu / (beta_w gammaM2), with fu and beta_w set as CheckDispatcher sets them, gives the resistance
		// (beta_w 0.9 for fu 490 MPa, Table 4.1).
		[Fact]
		public void CalculatorFormulasENRecordsTheWeldsResistance()
		{
			var setup = new ConnectionSetup { SteelSetup = new SteelSetupEN { GammaM2 = 1.25 } };
			ICalculator calculator = new CalculatorEN(setup.SteelSetup as ISteelSetupECEN, setup);
			ICalculatorFormulas formulas = new CalculatorFormulasEN(setup.SteelSetup as ISteelSetupECEN);
			var weld = new WeldCheckResData { MaterialFu = 4.9E8, BetaW = calculator.GetCorelationCoeff(4.9E8) };

			formulas.SetFormulasWelds(weld);

			Assert.Equal(4.9E8 / (0.9 * 1.25), weld.MaterialFu / (weld.BetaW * weld.GammaM2), 3);
		}

		// Table 3.4's interaction of shear and tension decides pass or fail; compression does not count.
		[Fact]
		public void BoltInteractionPassesUpToOne()
		{
			ICalculator calculator = CalculatorFromCodeSetup();
			var bolt = new BoltData();

			Assert.Equal(0.5 + 0.7 / 1.4, calculator.InteractionTensionShear(50.0, 100.0, 70.0, 100.0, bolt), 9);
			Assert.True(calculator.InteractionTensionShear(60.0, 100.0, 70.0, 100.0, bolt) > 1.0);
			Assert.Equal(0.6, calculator.InteractionTensionShear(60.0, 100.0, -70.0, 100.0, bolt), 9);
		}
	
		private class SteelSetupUS : ISteelSetupAISC
		{
			public double ReductionFactorTension { get; set; }
			public double ReductionFactorShear { get; set; }
			public double BoltTensileShear_Omega { get; set; } = 2.0;
			public double BoltTensileShearCombined_Omega { get; set; } = 2.0;
			public double BoltBearing_Omega { get; set; }
			public double FilletWelds_Omega { get; set; }
			public double BoltTensileShear_Phi { get; set; } = 0.75;
			public double BoltTensileShearCombined_Phi { get; set; } = 0.75;
			public double BoltBearing_Phi { get; set; }
			public double FilletWelds_Phi { get; set; }
			public double MaterialFy_Omega { get; set; }
			public double MaterialFy_Phi { get; set; }
			public double BoltSlipRes_Phi { get; set; }
			public double BoltSlipRes_Omega { get; set; }
		}

		// AISC J3.6/J3.7 as ConItemChecks makes the calculators by subcode: LRFD takes phi times
		// Fnt Ab, ASD divides by omega; shear lowers the tensile stress to F'nt, which the formula
		// report reads from the bolt.
		[Fact]
		public void AiscCalculatorsLowerTheTensileStressForShear()
		{
			var steel = new SteelSetupUS();
			var bolt = new BoltData { Diameter = 0.02, StressUltimate = 8.0E8 };
			double ab = Math.PI * 0.02 * 0.02 / 4.0;

			Assert.Equal(0.75 * 0.75 * 8.0E8 * ab, new CalculatorLRFD(steel).BoltTensionResistance(bolt), 3);
			Assert.Equal(0.75 * 8.0E8 * ab / 2.0, new CalculatorASD(steel).BoltTensionResistance(bolt), 3);
			Assert.True(bolt.Asd);

			ICalculator lrfd = new CalculatorLRFD(steel);
			double frv = 1.0E8;
			double uc = lrfd.InteractionTensionShear(frv * ab, 0.0, 1.0E5, 0.0, bolt);
			double fntt = 1.3 * 6.0E8 - 6.0E8 / (0.75 * 3.6E8) * frv;
			Assert.Equal(fntt, bolt.Fntt, 3);
			Assert.Equal(1.0E5 / (0.75 * fntt * ab), uc, 6);
			Assert.False(bolt.Asd);

			// F'nt takes J3.7's phi, the combined one the report lists under it (here 0.6), not J3.6's.
			new CalculatorLRFD(new SteelSetupUS { BoltTensileShearCombined_Phi = 0.6 }).InteractionTensionShear(frv * ab, 0.0, 1.0E5, 0.0, bolt);
			Assert.Equal(1.3 * 6.0E8 - 6.0E8 / (0.6 * 3.6E8) * frv, bolt.Fntt, 3);
		}
	
		// J3.10: the tear-out 1.2 lc t Fu takes lc from the clear distance that CheckDispatcher hands
		// beside the EN alpha_b (20 mm to the edge: 72 kN, not the 2.4 d t Fu of 144 kN).
		[Fact]
		public void AiscBearingTearsOutOverTheClearDistance()
		{
			ICalculator lrfd = new CalculatorLRFD(new SteelSetupUS { BoltBearing_Phi = 0.75 });

			Assert.Equal(0.75 * 1.2 * 0.02 * 0.01 * 4.0E8, lrfd.BoltBearingResistance(0.02, 4.0E8, 0.01, 0.8, 0.02, 2.5, false), 3);
		}

		// A stand-off anchor rod as the AISC report prints it: F11-1's Fy Z is capped at 1.6 Fy Sx,
		// which governs a circle (Z / Sx = 1.70); E3 buckles it over Lc = 2 l (d 20 mm, l 100 mm:
		// Lc / r = 40, Fcr = 0.658^0.2026 Fy).
		[Fact]
		public void AiscStandOffAnchorBendsAndBucklesAsTheReportPrints()
		{
			ICalculator lrfd = new CalculatorLRFD(new SteelSetupUS { MaterialFy_Phi = 0.9 });
			double d = 0.02;
			var anchor = new BoltData { Yield = 2.5E8, EffectiveArea = Math.PI * d * d / 4.0, AnchorsLength = 0.1 };

			Assert.Equal(0.9 * 2.5E8 * 1.6 * Math.PI * d * d * d / 32.0, lrfd.MomentResistance(anchor), 3);
			Assert.Equal(64938.0, lrfd.CompressionResistance(anchor), 0);
		}

		// J3.8's slip-critical bolt: ASD counts the service tension 1.5 times in ksc (J3-5b), LRFD once.
		[Fact]
		public void AsdSlipResistanceCountsTensionOneAndAHalfTimes()
		{
			var steel = new SteelSetupUS { BoltSlipRes_Phi = 1.0, BoltSlipRes_Omega = 1.5 };
			double rn(double tensionFactor) => 0.3 * 1.13 * 1.0 * 1.0E5 * (1.0 - tensionFactor * 4.0E4 / (1.13 * 1.0E5));

			Assert.Equal(rn(1.0), new CalculatorLRFD(steel).PreloadBoltShearResistance(false, 1.0, 0.3, 1.0E5, 4.0E4, 1.0), 6);
			Assert.Equal(rn(1.5) / 1.5, new CalculatorASD(steel).PreloadBoltShearResistance(false, 1.0, 0.3, 1.0E5, 4.0E4, 1.0), 6);
			// A slotted hole takes the phi 0.70 and omega 2.14 the formula record prints for it.
			Assert.Equal(0.7 * rn(1.0), new CalculatorLRFD(steel).PreloadBoltShearResistance(true, 1.0, 0.3, 1.0E5, 4.0E4, 1.0), 6);
			Assert.Equal(rn(1.5) / 2.14, new CalculatorASD(steel).PreloadBoltShearResistance(true, 1.0, 0.3, 1.0E5, 4.0E4, 1.0), 6);
		}

		// The undo recorder's transactions are named by their task and read back; a name holding
		// the separator is refused.
		[Fact]
		public void TaskTableNamesTransactionsByTask()
		{
			string id = TaskTable.TransactionID(TaskIdent.connDesign, "PreDesign");

			Assert.True(TaskTable.TryDecodeTransaction(id, out Tuple<TaskIdent, string> decoded));
			Assert.Equal(TaskIdent.connDesign, decoded.Item1);
			Assert.Equal("PreDesign", decoded.Item2);
			Assert.False(TaskTable.TryDecodeTransaction(TaskTable.TransactionID(TaskIdent.connLoads, "a|b"), out decoded));
		}
	}
}
