using System;
using System.IO;
using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Xunit;

namespace Tests
{
	public class StructureTests
	{
		// The checks keep each member's results per load case in the project's check-result file,
		// keyed by the member and the load case as the structural model holds them; after the file
		// is opened again they are found by member, load case and check type, and by member or by
		// load case alone.
		[Fact]
		public void CheckResultsOfTheModelsMembersAreFoundAgainAfterReopening()
		{
			var model = new StructuralModel();
			var members = model.ContainerStorage.GetContainer<IMember1D>();
			var beam = new Member1D { Name = "B1" };
			var column = new Member1D { Name = "C1" };
			members.Add(beam);
			members.Add(column);
			var loadCase = new LoadCase { Name = "LC1" };
			var otherCase = new LoadCase { Name = "LC2" };
			model.ContainerStorage.GetContainer<ILoadCase>().Add(loadCase);
			model.ContainerStorage.GetContainer<ILoadCase>().Add(otherCase);
			Guid check = Guid.NewGuid();
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			try
			{
				using (ICheckResultStorage storage = CheckResultStorageFactory.GetCheckResultStorage(path))
				{
					foreach (var (member, value, lc) in new[] { (beam, 0.8, loadCase), (column, 0.3, loadCase), (beam, 0.5, otherCase) })
					{
						ICheckResult1D result = CheckResultStorageFactory.CreateResult1D(member, lc, check);
						result.Add(new Utilization { CheckValue = value });
						storage.Add(result);
					}

					storage.Commit();
				}

				using (ICheckResultStorage storage = CheckResultStorageFactory.GetCheckResultStorage(path))
				{
					IMember1D found = members.GetValue(beam.Id);
					Assert.Equal(0.8, storage.GetResult1D(check, found, loadCase).Results.Single().CheckValue);
					Assert.Null(storage.GetResult1D(Guid.NewGuid(), found, loadCase));
					Assert.Equal(0.3, storage.QueryWithElement(column).Cast<ICheckResult1DKey>().Single().Results.Single().CheckValue);
					Assert.Equal(2, storage.QueryWithLoading(loadCase).Cast<ICheckResult1DKey>().Count());
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		// The frame report's set-up starts from its defaults and is copied into the project's own
		// set-up; the construction stages' settings are copied too, so a change to the copy leaves
		// the defaults as they were.
		[Fact]
		public void FrameReportSetupIsCopiedWithItsOwnConstructionStageSettings()
		{
			var defaults = FrameModeler.DataProviderService.Data.ReportSetupData.Default;
			defaults.ConstructionStagesReportSetup.Add(1, new FrameModeler.DataProviderService.Data.ConstructionStagesReportSetup());
			var project = new FrameModeler.DataProviderService.Data.ReportSetupData();
			FrameModeler.DataProviderService.Data.ReportSetupData.Copy(defaults, project);
			Assert.Equal(FrameModeler.DataProviderService.Data.TypeIntenzity.Constant, project.TypeIntenzity);
			Assert.NotSame(defaults.ConstructionStagesReportSetup[1], project.ConstructionStagesReportSetup[1]);
			project.ConstructionStagesReportSetup.Remove(1);
			Assert.Single(defaults.ConstructionStagesReportSetup);
		}

		// A check's result as the calculators hand it to the storage.
		[Serializable]
		private sealed class Utilization : IResultCheckBase
		{
			public double CheckValue { get; set; }

			public double LimitCheckValue => 1;

			public CheckResult Result => CheckValue <= LimitCheckValue ? CheckResult.Ok : CheckResult.Fail;

			public Guid CalculatorId { get; set; }

			public GALVENO.Services.NonConformity.INonConformityInSection NonConformityInSection => null;

			public GALVENO.Results.Checks.CalculationType Check => GALVENO.Results.Checks.CalculationType.None;
		}
	}
}
