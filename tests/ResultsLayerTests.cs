using System;
using System.IO;
using System.Linq;
using AnalysisModel;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Xunit;

namespace Tests
{
	public class ResultsLayerTests
	{
		// A change to a member marks its results out of date; on committing the changes the
		// project's validation removes that member's check results and those of the design member
		// holding it, and keeps the others.
		[Fact]
		public void InvalidatedCheckResultsAreRemovedOnCommit()
		{
			var model = new StructuralModel();
			var beam = new Member1D { Name = "B1" };
			var column = new Member1D { Name = "C1" };
			model.ContainerStorage.GetContainer<IMember1D>().Add(beam);
			model.ContainerStorage.GetContainer<IMember1D>().Add(column);
			var designMember = new CI.Common.CheckMember.DesignMember();
			designMember.AddMember(beam, null);
			model.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>().Add(designMember);
			var loadCase = new LoadCase { Name = "LC1" };
			model.ContainerStorage.GetContainer<ILoadCase>().Add(loadCase);
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			try
			{
				using (ICheckResultStorage storage = CheckResultStorageFactory.GetCheckResultStorage(path))
				{
					storage.Add(CheckResultStorageFactory.CreateResult1D(beam, loadCase, typeof(Member1D)));
					storage.Add(CheckResultStorageFactory.CreateResult1D(column, loadCase, typeof(Member1D)));
					storage.Add(CheckResultStorageFactory.CreateResult1D(designMember, loadCase, typeof(Member1D)));
					IResultValidationService validation = new ResultValidationService(model, null, storage);

					validation.InvalidateResMember1D(beam, ResultType.Check);
					Assert.Single(storage.QueryWithElement(beam).Cast<object>());
					validation.CommitChanges();

					Assert.Empty(storage.QueryWithElement(beam).Cast<object>());
					Assert.Empty(storage.QueryWithElement(designMember).Cast<object>());
					Assert.Single(storage.QueryWithElement(column).Cast<object>());
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		// A design member's change that affects the check members owning it (the single check's
		// setup edit) removes, on commit, the results of the check member whose group holds it and
		// keeps those of another.
		[Fact]
		public void ChangedDesignMemberRemovesTheResultsOfItsCheckMember()
		{
			var model = new StructuralModel();
			var member = new Member1D { Name = "B1" };
			model.ContainerStorage.GetContainer<IMember1D>().Add(member);
			var designMember = new CI.Common.CheckMember.DesignMember();
			designMember.AddMember(member, null);
			model.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>().Add(designMember);
			var owner = new CompoundCheckMember1D(null);
			owner.AddDesignMember(designMember, null);
			var other = new CompoundCheckMember1D(null);
			model.ContainerStorage.GetContainer<ICheckMember>().Add(owner);
			model.ContainerStorage.GetContainer<ICheckMember>().Add(other);
			var loadCase = new LoadCase { Name = "LC1" };
			model.ContainerStorage.GetContainer<ILoadCase>().Add(loadCase);
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			try
			{
				using (ICheckResultStorage storage = CheckResultStorageFactory.GetCheckResultStorage(path))
				{
					storage.Add(CheckResultStorageFactory.CreateResult1D(owner, loadCase, typeof(Member1D)));
					storage.Add(CheckResultStorageFactory.CreateResult1D(other, loadCase, typeof(Member1D)));
					IResultValidationService validation = new ResultValidationService(model, null, storage);

					validation.InvalidateResDesignMember(designMember, ResultType.EC2, true);
					validation.CommitChanges();

					Assert.Empty(storage.QueryWithElement(owner).Cast<object>());
					Assert.Single(storage.QueryWithElement(other).Cast<object>());
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		// A project's result manager opens the analysis model that the model's first descriptor
		// names, from its folder, with its solver's result manager, and lets them go on closing.
		[Fact]
		public void ProjectResultManagerOpensTheDescribedAnalysisModel()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			try
			{
				var model = new StructuralModel();
				IAnalysisModelDescriptor descriptor = model.StructureItemFactory.CreateAnalysisModelDescriptor();
				descriptor.RelativePath = "K2Results";
				model.AnalysisModelManagerData.AddDescriptor(descriptor);
				var data = new ServiceInputData { StructuralModel = model, StructModelWorkingDirectory = dir };
				var manager = new ProjectResultManager(Path.Combine(dir, "AnalysisModel"), path => AnalysisModelK2.GetInstance(path.ToString()), new SolverResultManagerFactory(data).Create, model.AnalysisModelManagerData);

				var analysisModel = (AnalysisModelK2)manager.GetAnalysisModel(model.AnalysisModelManagerData.AnalysisModelDescriptorData);
				Assert.True(Directory.Exists(Path.Combine(dir, "AnalysisModel", "K2Results")));
				Assert.Same(analysisModel, manager.GetAnalysisModel(descriptor));
				Assert.Same(manager.GetFirstSolverResultManager(), manager.GetSolverResultManager(descriptor));

				manager.Close();
				Assert.Empty(manager.OpenAnalysisModels);
			}
			finally
			{
				if (Directory.Exists(dir))
				{
					Directory.Delete(dir, true);
				}
			}
		}
	}
}
