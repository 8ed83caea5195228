using System.Linq;
using System.Windows;
using CI.Common;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using Xunit;

namespace Tests
{
	public class ConcreteTests2
	{
		// The result chapters show a combination's forces recalculated to the section's reference
		// point: N, Qy and Qz stay, and the moments take in their eccentricity about the point; the
		// reverse move gives the forces back, and no reference point gives nothing to show. The
		// overall check table's row shows its check's forces at the point alike.
		[Fact]
		public void ForcesAreRecalculatedToTheReferencePoint()
		{
			var fd = new InternalForce(-100e3, 30e3, 20e3, 1e3, 50e3, 5e3);
			InternalForce moved = ForceHelper.Move(fd, new Point(0.1, 0.2));

			Assert.Equal(-100e3, moved.N);
			Assert.Equal(20e3, moved.Qz);
			Assert.Equal(70e3, moved.My, 6);
			Assert.Equal(-5e3, moved.Mz, 6);
			Assert.Equal(5e3, moved.Mx, 6);
			Assert.Equal(50e3, moved.Move(0.1, 0.2).My, 6);
			Assert.Null(ForceHelper.Move(fd, new Point(0, 0)));
			var row = new GALVENO.ConcServicePresentation.Presenters.OneOverallLine(new GALVENO.Services.Concrete.ServicePoint.Results.ResOneCombiBase { Fd = fd }, new Point(0.1, 0.2));
			Assert.Equal(70e3, row.Myed.Value, 6);
			Assert.Equal(-5e3, row.Mzed.Value, 6);
		}

		// The response summary's row names the most strained bar and the most tensioned tendon apart:
		// a bar strained more than the tendon doesn't hide it, and a tendon near its limit isn't taken
		// for the bar.
		[Fact]
		public void ResponseRowNamesItsExtremeBarAndTendonApart()
		{
			var response = new GALVENO.Services.Concrete.ServicePoint.Results.ResULSCheckResponseOneCombi();
			response.ComponentResults.Add(new GALVENO.Concrete.Results.ResultReinforcementComponent { Id = 20001, Strain = 0.01, LimStrain = 0.02 });
			response.ComponentResults.Add(new GALVENO.Concrete.Results.ResultTendonComponent { Id = 10001, Strain = 0.009, LimStrain = 0.01 });

			var row = new GALVENO.ConcServicePresentation.Presenters.ResULSCheckResponseOneCombiVM(response);

			Assert.Equal(20001, row.ResultComponentWithEpsrId);
			Assert.Equal(10001, row.ResultComponentWithEpsttId);
		}

		// The EC2 stress limitation chapter: its summary row shows the decisive combination's point
		// of the checked component (here the concrete), and the reinforcement table lists only the
		// combinations in which a bar was checked.
		[Fact]
		public void StressLimitationSummaryShowsTheDecisiveCombinationsPoint()
		{
			var annex = GALVENO.Services.Setup.NationalAnnexCode.None;
			var check = new GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 { TypeCheck = GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.CE_Limit_StressCompresionConcrete };
			check.CombiResults.Add(new GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2
			{
				CheckValue = 0.4,
				ConcreteExtremePoint = new GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckPoint { PointIndex = 2, Stress = -8e6, LimStress = -20e6 },
			});
			check.CombiResults.Add(new GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2
			{
				CheckValue = 0.9,
				ConcreteExtremePoint = new GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckPoint { PointIndex = 5, Stress = -18e6, LimStress = -20e6 },
				ReinforcementExtremePoint = new GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckPoint { PointIndex = 1, Stress = 300e6, LimStress = 400e6 },
			});

			var summary = new GALVENO.ConcServicePresentation.Presenters.SummaryStressLimitationVM(check, annex);
			Assert.Equal(-18e6, summary.Stress);
			Assert.Equal(-20e6, summary.LimitStress);
			Assert.Equal(0.9, summary.CheckValue);

			var bars = check.ListOfResultExtremeCombinationPoints(GALVENO.Services.Concrete.SectionModel.CssCompModelAttribute.Steel, annex).Select(c => new GALVENO.ConcServicePresentation.Presenters.ReinforcementStressLimitationResultVM(c, annex)).ToList();
			Assert.Single(bars);
			Assert.Equal(300e6, bars[0].Stress);
			Assert.Equal(2, check.ListOfResultExtremeCombinationPoints(GALVENO.Services.Concrete.SectionModel.CssCompModelAttribute.complete, annex).Count());
		}
	}
}
