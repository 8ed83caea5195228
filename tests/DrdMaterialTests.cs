using System;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using SyneLin.MprlModel.Material;
using Xunit;

namespace Tests
{
	public class DrdMaterialTests
	{
		// An EN steel plate over 40 mm (a 40 mm plate not yet, EN 1993-1-1 Table 3.1) takes its strengths from the strength table's next row, and
		// setting its yield strength there leaves the thin-plate value alone; a tendon that is no
		// 3- or 7-wire strand has the equivalent diameter 1.6 * sqrt(A).
		[Fact]
		public void ThicknessAndTendonTypeChooseTheValues()
		{
			var steel = new DRMaterialSteelEc3 { fy = 355e6, fu = 510e6 };
			steel.MaterialStrength = new MaterialStrengthProperty();
			steel.MaterialStrength.List.Add(new MaterialStrength { Fy = 355e6, Fu = 510e6, MaxThickness = 0.04 });
			steel.MaterialStrength.List.Add(new MaterialStrength { Fy = 335e6, Fu = 470e6, MaxThickness = 0.08 });

			Assert.Equal(355e6, steel.GetFy(0.02));
			Assert.Equal(355e6, steel.GetFy(0.04));
			Assert.Equal(510e6, steel.GetFu(0.04));
			Assert.Equal(470e6, steel.GetFu(0.06));
			steel.SetFy(320e6, 0.06);
			Assert.Equal(320e6, steel.GetFy(0.06));
			Assert.Equal(355e6, steel.GetFy(0.02));

			var tendon = new DRMaterialPrestressSteelEc2 { NumberOfWires = 1, Area = 1e-4, Diameter = 0.0113 };
			Assert.Equal(1.6 * 0.01, tendon.EquivalentDiameter, 10);
		}

		// Bond of a smooth bar, 0.36 sqrt(fcd) with fcd in MPa, given in Pa as the ribbed bar's
		// 2.25 eta1 eta2 fctd is (fcd 20 MPa gives 1.61 MPa, not 1.61 kPa).
		[Fact]
		public void SmoothBarBondIsTakenOfTheStrengthInMegapascals()
		{
			var diagram = new MaterialDiagramConcreteULSEc2(null) { Fcd = 20e6, Fctd = 1.2e6 };

			Assert.Equal(0.36 * Math.Sqrt(20) * 1e6, diagram.BondStrength(new DRMaterialReinforcementEc2 { BarSurface = ReinfBarSurface.Smooth }, 0.012, 1.0, null), 3);
			Assert.Equal(2.25 * 1.2e6, diagram.BondStrength(new DRMaterialReinforcementEc2 { BarSurface = ReinfBarSurface.Ribbed }, 0.012, 1.0, null), 3);
		}

		// EN 1992-1-1 (8.2): the SLS bond of a ribbed bar keeps eta2 = 1 up to 32 mm and takes
		// (132 - d) / 100 above it.
		[Fact]
		public void SlsBondIsReducedOnlyForBarsOver32Millimetres()
		{
			var diagram = new MaterialDiagramConcreteSLSEc2(null) { Ft = 2.9e6 };
			var bar = new DRMaterialReinforcementEc2 { BarSurface = ReinfBarSurface.Ribbed };

			Assert.Equal(2.25 * 2.9e6, diagram.BondStrength(bar, 0.02, 1.0, null), 3);
			Assert.Equal(2.25 * 0.92 * 2.9e6, diagram.BondStrength(bar, 0.04, 1.0, null), 3);
		}
	}
}
