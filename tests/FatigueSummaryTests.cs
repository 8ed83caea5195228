using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using Xunit;
using ServicePointResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace Tests
{
	public class FatigueSummaryTests
	{
		// The fatigue chapter's summary row of one combination names the check that governs (here the
		// shear reinforcement's resistance) with its check value, limit and outcome.
		[Fact]
		public void SummaryRowNamesTheGoverningFatigueCheck()
		{
			var result = new ResFatigueOneCombiEC2
			{
				DecissionMethod = FatigueMethod.ShearReinfResistance,
				CheckValue = 0.82,
				LimitCheckValue = 1.0,
				Result = CheckResult.Ok,
			};

			var row = new TableFatigueOverallVM(result);

			Assert.Equal(ServicePointResources.HeaderFatigueShearReinfResistanceTable, row.GoverningCheck);
			Assert.Equal(0.82, row.CheckValue);
			Assert.Equal(1.0, row.LimitCheckValue);
			Assert.Equal(CheckResult.Ok, row.Result);
		}

		// A result whose governing check no calculation has decided reads as not determined.
		[Fact]
		public void UndecidedFatigueCheckReadsAsNotDetermined()
		{
			var row = new TableFatigueOverallVM(new ResFatigueOneCombiEC2 { CheckValue = 1.3, Result = CheckResult.NotOk });

			Assert.Equal(ServicePointResources.NotDeterminated, row.GoverningCheck);
		}
	}
}
