using System.Linq;
using GALVENO.ServiceTypes;
using GALVENO.UI.Services.Nonconformities;
using Xunit;

namespace Tests
{
	public class CombinationCheckTests
	{
		// The list of combinations whose load cases disagree with their stage: a row per
		// combination, named "combination [stage]", with the missing and extra load cases joined.
		[Fact]
		public void InconsistentCombinationsAreListed()
		{
			var vm = new CombinationCheckVM(new[]
			{
				new CombiInconsistenceLcInfo { CombiName = "CO1", StageName = "Stage 2", MissingLcs = { "LC1", "LC3" } },
				new CombiInconsistenceLcInfo { CombiName = "CO2", StageName = "Stage 1", MoreoverLcs = { "LC4", "LC5" } },
			});

			CombiCheckLine first = vm.Lines.First(), second = vm.Lines.Last();
			Assert.Equal(2, vm.Lines.Count);
			Assert.Equal("CO1 [Stage 2]", first.Name);
			Assert.Equal("LC1, LC3", first.Missing);
			Assert.Equal(string.Empty, first.Moreover);
			Assert.Equal("LC4, LC5", second.Moreover);
		}
	}
}
