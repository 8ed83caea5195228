using System;
using System.Collections.Generic;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using PrideZa.AppAutomation;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.Reducers;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using SyneLin;
using Xunit;

namespace Tests
{
	public class StoreConnectionTests
	{
		// The checkbot store keeps a connection point and a material when a bolt assembly is added (each item
		// type its own container id, on Mono too), and the connection reducer marks the point edited
		// when a new storage holds another object under its id, writing it to temp through the
		// Connections module, as the store's reducer runs it.
		[Fact]
		public void EditedConnectionPointBesideOtherItemsIsMarkedEdited()
		{
			var storage = new ContainerStorageImmutable();
			storage.GetContainer<IConnectionPoint>().AddWithId(new ConnectionPoint(), 1);
			storage = new SetModifiedMaterialItemAction(new MatSteelECEN { Id = 7, Name = "S 355", fy40 = 355e6 }, storage).Storage;
			storage = new SetModifiedMaterialItemAction(new GALVENO.StructModel.Libraries.Material.BoltAssembly { Id = 3 }, storage).Storage;
			Assert.Equal(new[] { 1 }, storage.ConnectionPoints.Keys);
			Assert.True(storage.Materials.ContainsKey(7));
			Assert.True(storage.BoltAssemblies.ContainsKey(3));

			State previous = ValroTra.ApplicationStateProvider.InitializeState();
			previous.StructuralModel = new StructuralModelInMemory(storage);
			ContainerStorageImmutable edited = storage.ShallowCopy();
			edited.GetContainer<IConnectionPoint>().AddWithId(new ConnectionPoint(), 1);
			State current = ValroTra.ApplicationStateProvider.InitializeState();
			current.StructuralModel = new StructuralModelInMemory(edited);
			current.Connection.States.Add(1, new RState());

			var connections = new ConnectionsModule();
			var modules = new ModuleService();
			modules.AddModule(connections);
			ReducerState result = new ConnectionReducer(connections, modules).Invoke(new StorageSet(edited), current, previous);

			Assert.True(result.States[1].IsEdited);
			Assert.Equal(new[] { 1 }, connections.Written);
		}

		// An edited member element marks the connection points of the design members it belongs to.
		[Fact]
		public void EditedMemberElementMarksItsConnectionPoint()
		{
			var storage = new ContainerStorageImmutable();
			var element = new Element1D();
			storage.GetContainer<IElement1D>().AddWithId(element, 1);
			var member = new Member1D();
			member.Elements1D.Add(element);
			storage.GetContainer<IMember1D>().AddWithId(member, 1);
			var designMember = new CI.Common.CheckMember.DesignMember();
			designMember.Members.Add(member);
			storage.GetContainer<CI.Common.CheckMember.IDesignMember>().AddWithId(designMember, 1);
			var point = new ConnectionPoint();
			point.ConnectedMembers.Add(new Joined { Member = member, DesignMember = designMember });
			storage.GetContainer<IConnectionPoint>().AddWithId(point, 1);

			State previous = ValroTra.ApplicationStateProvider.InitializeState();
			previous.StructuralModel = new StructuralModelInMemory(storage);
			ContainerStorageImmutable edited = storage.ShallowCopy();
			edited.GetContainer<IElement1D>().AddWithId(new Element1D(), 1);
			State current = ValroTra.ApplicationStateProvider.InitializeState();
			current.StructuralModel = new StructuralModelInMemory(edited);
			current.Connection.States.Add(1, new RState());

			var connections = new ConnectionsModule();
			var modules = new ModuleService();
			modules.AddModule(connections);
			ReducerState result = new ConnectionReducer(connections, modules).Invoke(new StorageSet(edited), current, previous);

			Assert.True(result.States[1].IsEdited);
		}

		// A substructure's calculation and then an edit of its connection point, through the
		// store's reducer: each makes a new state and leaves the one before it (the undo
		// history's) as it was.
		[Fact]
		public void CalculationAndEditLeaveThePreviousStatesAsTheyWere()
		{
			var storage = new ContainerStorageImmutable();
			var point = new ConnectionPoint();
			storage.GetContainer<IConnectionPoint>().AddWithId(point, 1);
			var sub = new SubStructure();
			sub.Geometry.ConnectionPoints.Add(point);
			storage.GetContainer<ISubStructure>().AddWithId(sub, 5);
			State start = ValroTra.ApplicationStateProvider.InitializeState();
			start.StructuralModel = new StructuralModelInMemory(storage);
			start.Connection.States.Add(1, new RState());
			start.Substructures.States.Add(5, new SubStructureReducerState());
			var history = new CI.Common.Store.History.StateHistory<State>();
			history.Add(start);
			var connections = new ConnectionsModule();
			var modules = new ModuleService();
			modules.AddModule(connections);
			var store = new Redux.Store<State>(new Redux.Reducer<State>(new Reducer(history, modules, null, connections).Invoke), start);

			store.Dispatch(new SetCalculationSubStructureAction(5, SubStructureResult.CalculationFinished));
			State calculated = store.GetState();
			ContainerStorageImmutable edited = storage.ShallowCopy();
			edited.GetContainer<IConnectionPoint>().AddWithId(new ConnectionPoint(), 1);
			store.Dispatch(new StorageSet(edited));
			State after = store.GetState();

			Assert.False(start.Substructures.States[5].IsCalculated);
			Assert.True(calculated.Substructures.States[5].IsCalculated);
			Assert.Equal(SubStructureResult.CalculationFinished, calculated.Substructures.States[5].Result);
			Assert.False(calculated.Connection.States[1].IsEdited);
			Assert.True(after.Connection.States[1].IsEdited);
			Assert.False(after.Substructures.States[5].IsCalculated);
		}

		// A storage change that edits a connection point and adds a material in the same step marks
		// the point edited, whichever changed container the storage lists first.
		[Fact]
		public void PointEditedBesideAnotherChangedContainerIsMarkedEdited()
		{
			var storage = new ContainerStorageImmutable();
			storage.GetContainer<IConnectionPoint>().AddWithId(new ConnectionPoint(), 1);
			State previous = ValroTra.ApplicationStateProvider.InitializeState();
			previous.StructuralModel = new StructuralModelInMemory(storage);
			ContainerStorageImmutable edited = new SetModifiedMaterialItemAction(new MatSteelECEN { Id = 7, Name = "S 355", fy40 = 355e6 }, storage).Storage;
			edited.GetContainer<IConnectionPoint>().AddWithId(new ConnectionPoint(), 1);
			State current = ValroTra.ApplicationStateProvider.InitializeState();
			current.StructuralModel = new StructuralModelInMemory(edited);
			current.Connection.States.Add(1, new RState());

			var connections = new ConnectionsModule();
			var modules = new ModuleService();
			modules.AddModule(connections);
			ReducerState result = new ConnectionReducer(connections, modules).Invoke(new StorageSet(edited), current, previous);

			Assert.True(result.States[1].IsEdited);
		}

		private sealed class Joined : CI.DataModel.ElementBase, IConnectedMember
		{
			public CI.DataModel.IModelItem Member { get; set; }

			public CI.Common.CheckMember.IDesignMember DesignMember { get; set; }

			public bool IsContinuous { get; set; }

			public bool BearingMember { get; set; }

			public string OriginalModelId { get; set; }

			public ConnectedMemberType MemberType { get; set; }
		}

		private sealed class StorageSet : SetStorageAction
		{
			public StorageSet(ContainerStorageImmutable storage)
			{
				Storage = storage;
			}
		}

		// The Connections module as the store reaches it: it records the points written to temp.
		private sealed class ConnectionsModule : IModule, IConnControlService
		{
			public List<int> Written { get; } = new List<int>();

			public string Name => "Connections";

			public ModuleStatus Status => default(ModuleStatus);

			public event EventHandler CurrentItemChanged { add { } remove { } }

			public IConnectionPoint CurrentItem => null;

			public void WriteEditedConToTemp(State state, IConnectionPoint cp) => Written.Add(cp.Id);

			public dynamic InitItem(IIdeaProject project, IConnectionPoint param, bool forceRefresh) => null;

			public void Init(IIdeaProject project) { }

			public int Close() => 0;

			public void OpenItem(IModuleStartParam<IConnectionPoint> requiredItem) { }

			public void CloseCurrentItem() { }

			public void RefreshCurrentItem() { }

			public string GetCurrentItem() => null;

			public void DeleteItem(IConnectionPoint item) { }
		}
	}
}
