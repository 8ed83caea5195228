using System.Collections.Immutable;
using System.Collections.Generic;
using CI.Common.Store.History;
using CI.ProjectData;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using Xunit;

namespace Tests
{
	public class CheckbotShellTests
	{
		// The checkbot's store as its module makes it: the state of an opened model, the first of the history.
		private static Redux.Store<State> Store(ContainerStorageImmutable storage)
		{
			State start = ValroTra.ApplicationStateProvider.InitializeState();
			start.StructuralModel = new GALVENO.StructModel.StructuralModelInMemory(storage);
			var history = new StateHistory<State>();
			history.Add(start);
			return new Redux.Store<State>(new Redux.Reducer<State>(ValroTra.MiddlewareProvider.ReducerWrap(history, null, null, null).Invoke), start);
		}

		private static ContainerStorageImmutable WithProjectData(string name)
		{
			var storage = new ContainerStorageImmutable();
			storage.SetDictionary(ImmutableDictionary<int, IProjectData>.Empty.Add(1, new ProjectData { Id = 1, ProjectName = name }));
			return storage;
		}

		// The store as the checkbot starts it holds the drawing setups that the scene's setup
		// action replaces.
		[Fact]
		public void StoreStartsWithDrawingSetupsAndTakesANewOne()
		{
			var store = Store(new ContainerStorageImmutable());
			var setup = new PrideZa.Store.Presentation.DrawingSetup();
			var before = store.GetState().AppStateNotPersistent;
			var beforeSetup = before.DrawingSetup;
			Assert.NotNull(before.ResultsDrawingSetup);

			store.Dispatch(new SetDrawingSetupAction(setup));

			// The new state holds the new setup; the state before it (the history's) keeps its own.
			Assert.Same(setup, store.GetState().AppStateNotPersistent.DrawingSetup);
			Assert.Same(before.ResultsDrawingSetup, store.GetState().AppStateNotPersistent.ResultsDrawingSetup);
			Assert.Same(beforeSetup, before.DrawingSetup);
		}

		// The ribbon's information tab shows the project data of the store's storage, and follows
		// it when the storage changes.
		[Fact]
		public void InformationTabFollowsTheProjectDataOfTheStorage()
		{
			var store = Store(WithProjectData("Hall A"));
			var information = new PrideZa.ViewModels.Ribbon.InformationViewModel(store, null);
			var changed = new List<string>();
			information.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
			information.SubsribeStoreChanges();
			Assert.Equal("Hall A", information.ProjectData.ProjectName);

			store.Dispatch(new SetImmutableStorageAction(WithProjectData("Hall B")));

			Assert.Equal("Hall B", information.ProjectData.ProjectName);
			Assert.Equal(new[] { "ProjectData", "ProjectData" }, changed);
		}

		// The storage of a project's structural model (a plain container storage, as the
		// configurator hands it on) is set in the store with its items.
		[Fact]
		public void SetStorageTakesThePlainStorageOfAProject()
		{
			var store = Store(WithProjectData("Hall A"));
			var information = new PrideZa.ViewModels.Ribbon.InformationViewModel(store, null);
			information.SubsribeStoreChanges();
			var storage = new CI.DataModel.ContainerStorage();
			storage.GetContainer<IProjectData>().Add(new ProjectData { Id = 1, ProjectName = "Hall C" });

			store.Dispatch(new SetImmutableStorageAction(storage));

			Assert.Equal("Hall C", information.ProjectData?.ProjectName);
		}

		// The status bar shows whether a BIM application is linked: it follows the store's link
		// state, and without a plug-in host it names no application.
		[Fact]
		public void StatusBarFollowsTheBimLink()
		{
			var store = Store(new ContainerStorageImmutable());
			var statusBar = new PrideZa.ViewModels.StatusBarViewModel(store, new Prism.Events.EventAggregator(), null);
			Assert.False(statusBar.IsConnected);

			store.Dispatch(new SetBimAppStatusAction(true));

			Assert.True(statusBar.IsConnected);
			Assert.Equal(string.Empty, statusBar.BimApplicationName);
		}

		// The merge dialog keeps the selected bars contiguous with the master: deselecting the
		// bar at the far end of the chain deselects that bar alone.
		[Fact]
		public void MergeDialogDeselectingTheEndBarKeepsTheOthers()
		{
			var bars = new List<PrideZa.ViewModels.MergeItem>();
			for (int i = 0; i < 4; i++)
			{
				var bar = new PrideZa.ViewModels.MergeItem { Id = i, IsMaster = i == 0, IsSelected = true, AxisX = new CI.Geometry3D.Vector3D(1, 0, 0) };
				if (i > 0)
				{
					bar.PrevItem = bars[i - 1];
					bars[i - 1].NextItem = bar;
				}
				bars.Add(bar);
			}
			var parameters = new Prism.Services.Dialogs.DialogParameters();
			parameters.Add(PrideZa.ViewModels.MergeDialogViewModel.MergeItemsKey, bars);
			new PrideZa.ViewModels.MergeDialogViewModel().OnDialogOpened(parameters);

			bars[3].IsSelected = false;

			Assert.Equal(new[] { true, true, true, false }, bars.ConvertAll(b => b.IsSelected));
		}
	}
}
