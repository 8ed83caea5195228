using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.PlateEditor;
using ConModeler.PlateEditor.DataContract;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using Unity;
using Xunit;

namespace Tests
{
	// No task view model of 084, 022, 101 or 107 compiles yet (their owners DRDEditorVM,
	// GrcsEditorVM, ConnectionEditorVM and TendonEditorVM wait on other classes), so these tests
	// drive the framework with an owner and a task built the way 084's are: a data recorder over
	// the editor's collections, registered as IWrDataRecorder, the setup wrapper of 084's bill of
	// materials task, and a plug-in that lists the tasks. The view models and library items show
	// WPF controls and pictures, so their tests are skipped where WPF does not load (Mono).
	public class PlugInFrameworkTests
	{
		public class GridsData
		{
			public Dictionary<int, BoltGridData> Grids { get; } = new Dictionary<int, BoltGridData>();
		}

		// The service's data recorder as the client reaches it: what it is asked to validate and
		// write, and the changes it makes itself.
		public class ServiceRecorder : IDalWsDataRecorder
		{
			public string Refusal;
			public List<WsDataRecord> Made;
			public List<Tuple<string, List<WsDataRecord>>> Written = new List<Tuple<string, List<WsDataRecord>>>();
			public byte[] Modification;

			public void Validate(string idContract, List<WsDataRecord> data, Action<string> callback) => callback(Refusal);

			public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data, Action callback)
			{
				Written.Add(Tuple.Create(idContract, data));
				callback();
			}

			public void SelfModif(string idContract, byte[] dataModif, Action<List<WsDataRecord>> callback)
			{
				Modification = dataModif;
				callback(Made);
			}
		}

		public class GridsWr : WrDataRecorder<GridsData>
		{
			public GridsWr(IUrService ur, IDalWsDataRecorder dr) : base(ur, dr)
			{
				Grids = new DiWrapperDictionary<BoltGridData, BoltGridWr>(Container, null, "BoltGrids", true);
				AddCollection(Grids);
				Container.RegisterInstance<IWrDataRecorder>(this);
			}

			public DiWrapperDictionary<BoltGridData, BoltGridWr> Grids { get; }

			public override void InitializeData(GridsData dataInput)
			{
				base.InitializeData(dataInput);
				Grids.Initialize(dataInput.Grids);
			}
		}

		public enum TaskIdent
		{
			Grids,
			Report
		}

		public class GridsEditorVM : VMControllerMulti<GridsData, BOMSetupWr, TaskIdent>
		{
			public GridsEditorVM(IUnityContainer container, IPlugIn owner) : base(container, owner)
			{
			}

			public new GridsWr Wrapper => (GridsWr)myDataWr;

			public override void OpenData(Action<bool> callback)
			{
				Wrapper.InitializeData(Container.Resolve<GridsData>());
				base.OpenData(callback);
			}

			protected override IWrController<GridsData> CreateDataWrapper(IUnityContainer container, IUrService ur)
			{
				var wrapper = new GridsWr(ur, container.Resolve<IDalWsDataRecorder>());
				container.RegisterInstance<IWrDataRecorder>(wrapper);
				return wrapper;
			}

			protected override BOMSetupWr CreateSetupWrapper(IUnityContainer container, IUrService ur) => new BOMSetupWr();

			protected override void CreateChilds(Dictionary<TaskIdent, IVMControllerChild> childVM)
			{
				childVM.Add(TaskIdent.Grids, new TaskGridsVM(this));
				childVM.Add(TaskIdent.Report, new TaskGridsVM(this));
			}
		}

		public class TaskGridsVM : VMControllerChild<GridsEditorVM, BOMSetupWr, IDalWsDataRecorder>
		{
			public List<string> Calls = new List<string>();
			public List<DataChangedEventArg> Changes = new List<DataChangedEventArg>();
			public bool? Saved;

			public TaskGridsVM(GridsEditorVM owner) : base(owner)
			{
			}

			protected override BOMSetupWr CreateSetup(IUnityContainer unityContainer, IUrService urService) => new BOMSetupWr();

			public override void InitializeVM(bool bStart) => Calls.Add("Initialize " + bStart);

			public override void CleanVM() => Calls.Add("Clean");

			public override void Enter()
			{
				base.Enter();
				Calls.Add("Enter");
			}

			public override void Leave()
			{
				base.Leave();
				Calls.Add("Leave");
			}

			public override void OnDataChanged(DataChangedEventArg arg) => Changes.Add(arg);

			protected override void OnAction(string arg)
			{
				Owner.DataRecorder.Open(arg);
				Owner.Wrapper.Grids.GetData(1).Exploded = true;
				Owner.DataRecorder.Save(true, ok => Saved = ok);
			}

			protected override bool CanAction(string arg) => arg == "Explode" && Owner.Wrapper.Grids.Count > 0;
		}

		public class GridsPlugIn : PlugInControllerSingle<GridsEditorVM>
		{
			public GridsPlugIn(IUnityContainer parent) : base(parent)
			{
			}

			public GridsEditorVM VM => myVMController;

			protected override void InitializeHeaderTasks()
			{
				myTasks.Add(new PlugInTaskBase { ID = TaskIdent.Grids.ToString() });
				myTasks.Add(new PlugInTaskBase { ID = TaskIdent.Report.ToString() });
			}
		}

		private static GridsPlugIn Program(out ServiceRecorder service)
		{
			var program = new UnityContainer();
			service = new ServiceRecorder();
			program.RegisterInstance<IDalWsDataRecorder>(service);
			var data = new GridsData();
			data.Grids[1] = new BoltGridData { ID = 1, Name = "G1" };
			data.Grids[2] = new BoltGridData { ID = 2, Name = "G2" };
			program.RegisterInstance(data);
			return new GridsPlugIn(program);
		}

		// Entering a plug-in's task makes its view model in the plug-in's container, opens the data
		// and sets every task up; the task's action edits an item in a transaction that is written
		// to the service and comes back to every task as one change; another task leaves it.
		[WpfFact]
		public void TaskViewModelEditsThroughItsOwnersRecorderAndHearsTheChange()
		{
			GridsPlugIn plugin = Program(out ServiceRecorder service);
			var changed = new List<TypeChanged>();
			plugin.OnChangedData += (sender, type) => changed.Add(type);

			plugin.ActualTask = plugin.Tasks.First();
			GridsEditorVM vm = plugin.VM;
			var grids = vm.GetChild<TaskGridsVM>("Grids");
			var report = vm.GetChild<TaskGridsVM>("Report");
			Assert.Equal(new[] { "Initialize True", "Enter" }, grids.Calls);
			Assert.Equal(new[] { "Initialize True" }, report.Calls);
			Assert.Same(service, grids.Service);

			Assert.True(grids.ActionCommand.CanExecute("Explode"));
			grids.ActionCommand.Execute("Explode");

			Assert.True(grids.Saved);
			var written = Assert.Single(service.Written);
			Assert.Equal("Explode", written.Item1);
			WsDataRecord record = Assert.Single(written.Item2);
			Assert.Equal(WsDataRecordAction.Update, record.Action);
			Assert.Equal("BoltGrids", record.Type);
			Assert.Equal(1, record.Id);
			Assert.True(((BoltGridData)record.Value).Exploded);
			Assert.Equal(new[] { 1 }, Assert.Single(report.Changes).Changes["BoltGrids"].UpdatedReferences);
			Assert.Single(grids.Changes);
			Assert.Equal(TypeChanged.Save | TypeChanged.RefreshUI, Assert.Single(changed));

			plugin.ActualTask = plugin.Tasks.Last();
			Assert.Equal("Leave", grids.Calls.Last());
			Assert.Equal("Enter", report.Calls.Last());
			Assert.False(grids.IsActive);
		}

		// A transaction keeps each item once: an item added and deleted again never reaches the
		// service, a deleted one goes as a deletion, and a refused validation writes nothing.
		[Fact]
		public void RecorderWritesEachItemOnceAndNothingThatTheServiceRefuses()
		{
			var service = new ServiceRecorder();
			var wrapper = new GridsWr(new UrService(), service);
			var data = new GridsData();
			data.Grids[1] = new BoltGridData { ID = 1 };
			wrapper.InitializeData(data);
			var heard = new List<DataChangedEventArg>();
			wrapper.OnChangedData += (s, arg) => heard.Add(arg);

			wrapper.Open("Edit");
			Assert.True(wrapper.IsOpened);
			int copy = wrapper.Grids.AddCopy(wrapper.Grids.GetData(1));
			wrapper.Grids.GetData(copy).Exploded = true;
			wrapper.Grids.RemoveData(wrapper.Grids.GetData(copy));
			wrapper.Grids.RemoveData(wrapper.Grids.GetData(1));
			Assert.Empty(heard);
			wrapper.Save();

			WsDataRecord record = Assert.Single(Assert.Single(service.Written).Item2);
			Assert.Equal(WsDataRecordAction.Delete, record.Action);
			Assert.Equal(1, record.Id);
			Assert.Equal(new[] { 1 }, Assert.Single(heard).Changes["BoltGrids"].RemovedReferences);
			Assert.False(wrapper.IsOpened);
			Assert.True(wrapper.IsModified);

			service.Refusal = "refused";
			bool? saved = null;
			wrapper.Open("Edit");
			wrapper.Grids.SelectOrCreate(7);
			wrapper.Save(true, ok => saved = ok);
			Assert.False(saved);
			Assert.Single(service.Written);
			Assert.Single(heard);
		}

		// What the service changes itself comes back as records: they are taken into the
		// collections (added, replaced, removed) without being written back, and heard as one change.
		[Fact]
		public void SelfModificationTakesTheServicesChangesWithoutRecordingThem()
		{
			var service = new ServiceRecorder();
			var wrapper = new GridsWr(new UrService(), service);
			var data = new GridsData();
			data.Grids[1] = new BoltGridData { ID = 1 };
			data.Grids[2] = new BoltGridData { ID = 2 };
			wrapper.InitializeData(data);
			var heard = new List<DataChangedEventArg>();
			wrapper.OnChangedData += (s, arg) => heard.Add(arg);
			service.Made = new List<WsDataRecord>
			{
				new WsDataRecord { Action = WsDataRecordAction.Add, Type = "BoltGrids", Id = 5, Value = new BoltGridData { ID = 5, Name = "new" } },
				new WsDataRecord { Action = WsDataRecordAction.Update, Type = "BoltGrids", Id = 2, Value = new BoltGridData { ID = 2, Name = "moved" } },
				new WsDataRecord { Action = WsDataRecordAction.Delete, Type = "BoltGrids", Id = 1 },
				new WsDataRecord { Action = WsDataRecordAction.Add, Type = "Unknown", Id = 1 },
			};
			bool? done = null;

			wrapper.SelfModification("Explode", new IntParam { Value = 5 }, ok => done = ok);

			Assert.True(done);
			Assert.Equal(5, ((IntParam)DataSerializer.ReadBIN(service.Modification, typeof(IntParam))).Value);
			Assert.Equal(new[] { 2, 5 }, data.Grids.Keys.OrderBy(k => k));
			Assert.Equal("moved", wrapper.Grids.GetData(2).GetReal().Name);
			Assert.Null(wrapper.Grids.GetData(1));
			DataChangedEventArg.Rec rec = Assert.Single(heard).Changes["BoltGrids"];
			Assert.Equal(new[] { 5 }, rec.AddedReferences);
			Assert.Equal(new[] { 2 }, rec.UpdatedReferences);
			Assert.Equal(new[] { 1 }, rec.RemovedReferences);
			wrapper.Save();
			Assert.Empty(service.Written);

			service.Made = null;
			wrapper.SelfModification("Explode", new byte[1], ok => done = ok);
			Assert.False(done);
			Assert.Single(heard);
		}

		// A task that no child stands for can't be entered, a view model with an open transaction
		// can't close, and closing with saving writes the transaction before the view model goes.
		[WpfFact]
		public void PlugInEntersOnlyItsTasksAndSavesOpenChangesWhenClosing()
		{
			GridsPlugIn plugin = Program(out ServiceRecorder service);
			plugin.ActualTask = new PlugInTaskBase { ID = "Loads" };
			Assert.Null(plugin.ActualTask);
			Assert.NotNull(plugin.VM);

			plugin.ActualTask = plugin.Tasks.First();
			GridsEditorVM vm = plugin.VM;
			var grids = vm.GetChild<TaskGridsVM>("Grids");
			vm.DataRecorder.Open("Edit");
			vm.Wrapper.Grids.GetData(2).Exploded = true;
			bool? canClose = null;
			plugin.CanClose(b => canClose = b);
			Assert.False(canClose);

			bool closed = false;
			plugin.Close(true, () => closed = true);
			Assert.True(closed);
			Assert.Equal(2, Assert.Single(Assert.Single(service.Written).Item2).Id);
			Assert.Null(plugin.VM);
			Assert.Equal("Clean", grids.Calls.Last());
		}

		public class GridItem : WsLibItem
		{
			public GridItem(IUnitsProvider units) : base(units)
			{
			}

			public GridsFactory Factory;

			public override LibItemDefine CreateDefine() => new LibItemDefine();

			public override ValidateResult Validate(bool initial, LibItemData data) => new ValidateResult();
		}

		public class GridsFactory : WsLibFactory<GridItem>
		{
			public GridsFactory(IUnityContainer container) : base(container)
			{
			}

			protected override void Initialize() => RegisterType(typeof(GridItem));

			protected override void InitializeTypeItem(GridItem newItem) => newItem.Factory = this;

			public Guid Id => GetTypeID(typeof(GridItem));
		}

		// A library factory makes the item of a registered type's id in its container (which gives
		// the item's units) and prepares it; an id of no registered type gives nothing.
		[WpfFact]
		public void LibraryFactoryMakesItemsOfItsRegisteredTypesOnly()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			var factory = new GridsFactory(container);

			GridItem item = factory.CreateType(typeof(GridItem).GUID);
			Assert.Same(factory, item.Factory);
			Assert.Equal(typeof(GridItem).GUID, factory.Id);
			Assert.Null(factory.CreateType(typeof(BoltGridData).GUID));
		}
	}
}
