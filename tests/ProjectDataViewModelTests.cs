using CI.ProjectData;
using GALVENO;
using GALVENO.UI.Services.ProjectData;
using Xunit;

namespace Tests
{
	public class ProjectDataViewModelTests
	{
		// The project data page (014) shows a project's data and its design code's name; an edit
		// goes into a copy of the data that replaces the old one, so a two-way binding sees it.
		// By hand: a Eurocode project's code reads "EN"; renaming the author leaves the loaded
		// data as it was (its listeners hear nothing) and hands back a new item with the new author and the same id.
		[Fact]
		public void ProjectDataPageShowsTheCodeAndEditsACopy()
		{
			var data = new ProjectData { ProjectName = "Bridge", Author = "Ann", Code = CountryCode.ECEN };
			var page = new ProjectDataViewModel();
			page.SetModel(data);
			Assert.Equal("EN", page.DesignCode);
			Assert.Equal("Bridge", page.Name);

			int changes = 0;
			page.ModelChanged += (s, e) => changes++;
			data.PropertyChanged += (s, e) => changes++;
			page.Author = "Bob";

			Assert.Equal(1, changes);
			Assert.NotSame(data, page.Model);
			Assert.Equal("Bob", page.Model.Author);
			Assert.Equal("Bridge", page.Model.ProjectName);
			Assert.Equal(data.Id, page.Model.Id);
			Assert.Equal("Ann", data.Author);
		}

		// An edit on the page before any project data is bound keeps the value and hands out no data.
		[Fact]
		public void AnEditBeforeAnyDataIsBoundChangesNoData()
		{
			var page = new ProjectDataViewModel();
			page.Author = "Bob";

			Assert.Equal("Bob", page.Author);
			Assert.Null(page.Model);
		}
	}
}
