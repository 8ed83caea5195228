using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using Xunit;

namespace Tests
{
	public class OverallCheckEnvelopeTests
	{
		private static ResOverallCheck Section(double reinforcement, params ResOneCombiBase[] crackCombis)
		{
			var crack = new ResSLSCrackWidthEC2();
			crack.CombiResults.AddRange(crackCombis);
			var overall = new ResOverallCheck();
			overall.AddResults(new IResultCheckBase[] { new ResDesignReinforcementOneCombi { CheckValue = reinforcement, Result = CheckResult.Ok }, crack });
			return overall;
		}

		// A design member's overall check is the envelope of its check positions' overall checks: for
		// each kind of check the position of the greatest check value; a failed check governs before a
		// passing one of a greater value, and the member fails with it.
		[Fact]
		public void MemberEnvelopeTakesEachChecksWorstPositionAndAFailedCheckGoverns()
		{
			ResOverallCheck first = Section(1.3, new ResSLSCrackWidthOneCombiEC2 { CheckValue = 0.5, Result = CheckResult.Ok });
			ResOverallCheck second = Section(0.8, new ResSLSCrackWidthOneCombiEC2 { CheckValue = 1.1, Result = CheckResult.Fail },
				new ResSLSCrackWidthOneCombiEC2 { CheckValue = 0.4, Result = CheckResult.Ok });

			ResOverallCheck member = ResOverallCheck.CreateEnvelopeOverallCheck(new[] { first, null, second });

			Assert.Equal(2, member.OverallList.Count);
			Assert.Same(first.OverallList[0], member.OverallList[0]);
			Assert.Same(second.OverallList[1], member.OverallList[1]);
			Assert.Same(second.OverallList[1], member.ExtremeCheck);
			Assert.Equal(1.1, member.CheckValue, 9);
			Assert.Equal(CheckResult.Fail, member.Result);
			Assert.Equal(new[] { 1.3, 1.1, 0.4 }, member.AllAvailableResult.Select(r => r.CheckValue));
			Assert.True(member.IsAllCalculated);
			Assert.Equal(CheckResult.Ok, first.Result);
			Assert.Same(first.OverallList[0], first.ExtremeCheck);
		}
	}
}
