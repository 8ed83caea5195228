using CI.Common;
using GALVENO;
using GALVENO.UI.Concrete.ServicePoint;
using Xunit;

namespace Tests
{
	public class SectionExtremesTableTests
	{
		// The single check's load table: the operations empty it and fill it from the section's
		// extremes; a combination left empty gets a row to type into. Its rows are taken less the
		// zero rows at the end (a row of a bending moment alone is no zero row), and a combination the project doesn't check (fatigue here) gives none.
		[Fact]
		public void TablesGiveTheirRowsLessTrailingZeros()
		{
			var vm = new StandardSectionExtremesFromTableVM(true, true, false, true, false, false, "S1");
			vm.ClearCombiList();
			vm.UlsLoads.Loads.Add(new InternalForceExtremeVM(new InternalForce(-100e3, 0, 20e3, 0, 50e3, 0)));
			vm.UlsLoads.Loads.Add(new InternalForceExtremeVM(new InternalForce(0, 0, 0, 0, 40e3, 0)));
			vm.UlsLoads.Loads.Add(new InternalForceExtremeVM());
			vm.FatigueLoads.Loads.Add(new InternalForceExtremeVM(new InternalForce(-10e3, 0, 0, 0, 5e3, 0)));
			vm.ExtremeNames.Names.Add(new ExtremeCombinationExtremeNameVM { Name = "E1" });
			vm.SetNotification();

			Assert.Single(vm.SlsQPLoads.Loads);
			Assert.True(vm.CreateExtremes());
			Assert.Equal(2, vm.UlsLoadsList.Count);
			Assert.Equal(40e3, vm.UlsLoadsList[1].My);
			Assert.Single(vm.SlsQPLoadsList);
			Assert.Null(vm.FatigueLoadsList);
			Assert.Null(vm.SlsFreqLoadsList);
			Assert.Equal("E1", vm.ExtremeNamesList[0].Name);
		}

		// A slab table holding no force at all is refused: writing it back would leave the section's
		// extremes without loads. The GFRP code shows no accidental combination.
		[Fact]
		public void SlabTableWithoutForcesIsRefused()
		{
			var vm = new TwoWaySlabSectionExtremesFromTableVM(CountryCode.CCsCZgFRP, false, false, true, "S1");
			vm.FireResistanceLoads.Loads[0].Mx = 0.05;

			Assert.False(vm.CreateExtremes());
			Assert.Null(vm.AccidentalLoadsList);
			Assert.Single(vm.FireResistanceLoadsList);
		}
	}
}
