using System;
using System.IO;
using System.Linq;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.ServiceOne.ServiceOneViewModel;
using Xunit;

namespace Tests
{
	public class CheckResultsLifeManagerTests
	{
		// A changed cross-section drops the check results of the members with an element of that
		// section; a member of another section keeps its results.
		[Fact]
		public void ChangedCrossSectionDropsResultsOfItsMembers()
		{
			var model = new StructuralModel();
			var changed = new CrossSection();
			var other = new CrossSection();
			var beam = new Member1D { Name = "B1" };
			beam.Elements1D.Add(new Element1D { CrossSectionBegin = other, CrossSectionEnd = changed });
			var column = new Member1D { Name = "C1" };
			column.Elements1D.Add(new Element1D { CrossSectionBegin = other, CrossSectionEnd = other });
			model.ContainerStorage.GetContainer<IMember1D>().Add(beam);
			model.ContainerStorage.GetContainer<IMember1D>().Add(column);
			var loadCase = new LoadCase { Name = "LC1" };
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			try
			{
				using (ICheckResultStorage storage = CheckResultStorageFactory.GetCheckResultStorage(path))
				{
					storage.Add(CheckResultStorageFactory.CreateResult1D(beam, loadCase, typeof(Member1D)));
					storage.Add(CheckResultStorageFactory.CreateResult1D(column, loadCase, typeof(Member1D)));

					CheckResultsLifeManager.CrossSectionChanged(model.ContainerStorage, storage, changed);

					Assert.Empty(storage.QueryWithElement(beam).Cast<object>());
					Assert.Single(storage.QueryWithElement(column).Cast<object>());
				}
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
