using System.Collections.Generic;
using System.Collections.Immutable;
using CI.ProjectData;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Redux;
using Xunit;

namespace Tests
{
	public class MemberInformationTabTests
	{
		// The member app's information tab shows the project data of the input model's storage, and an
		// edit is dispatched as a copy of that storage holding the new project data.
		[Fact]
		public void InformationTabShowsAndEditsTheProjectData()
		{
			var storage = new ContainerStorageImmutable();
			storage.SetDictionary(ImmutableDictionary<int, IProjectData>.Empty.Add(1, new ProjectData { Id = 1, ProjectName = "Hall A" }));
			var input = new InputModel { StructuralModel = new GALVENO.StructModel.StructuralModelInMemory(storage) };
			var state = new SMemberState();
			state.SetInputModel(input);
			var dispatched = new List<IAction>();
			var store = new Store<SMemberState>((s, a) => { dispatched.Add(a); return s; }, state);
			var information = new PrideZa.SMember.ViewModels.Ribbon.InformationViewModel(store);
			information.SubsribeStoreChanges();
			Assert.Equal("Hall A", information.ProjectData.ProjectName);
			Assert.Empty(dispatched);

			information.ProjectData = new ProjectData { Id = 1, ProjectName = "Hall B" };

			var edit = Assert.IsType<EditProjectDataAction>(Assert.Single(dispatched));
			Assert.Equal("Hall B", edit.Storage.ProjectData.ProjectName);
			Assert.Equal("Hall A", storage.ProjectData.ProjectName);
		}
	}
}
