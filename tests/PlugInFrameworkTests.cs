using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.PlateEditor;
using ConModeler.PlateEditor.DataContract;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using Unity;
using Xunit;

namespace Tests
{
	// The plug-in framework's data recorder, as 084's editors keep theirs over their collections.
	// No task view model of 084, 022, 101 or 107 compiles yet, and the view models show WPF
	// controls, which don't load under Mono, so the recorder is what runs here.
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

		public class BoxesData
		{
			public Dictionary<int, ConModeler.ConnectionPlugIn.ClippingBoxData> Boxes { get; } = new Dictionary<int, ConModeler.ConnectionPlugIn.ClippingBoxData>();
		}

		public class BoxesWr : WrDataRecorder<BoxesData>
		{
			public BoxesWr(IUrService ur, IDalWsDataRecorder dr) : base(ur, dr)
			{
				Boxes = new DiWrapperDictionary<ConModeler.ConnectionPlugIn.ClippingBoxData, ConModeler.ConnectionPlugIn.ClippingBoxWr>(Container, null, "cnClippingBox", true);
				AddCollection(Boxes);
				Container.RegisterInstance<IWrDataRecorder>(this);
			}

			public DiWrapperDictionary<ConModeler.ConnectionPlugIn.ClippingBoxData, ConModeler.ConnectionPlugIn.ClippingBoxWr> Boxes { get; }

			public override void InitializeData(BoxesData dataInput)
			{
				base.InitializeData(dataInput);
				Boxes.Initialize(dataInput.Boxes);
			}
		}

		// The connection editor's clipping box: its edits are written when the box is committed, as
		// one recorded edit under a transaction that the service takes for the design task (it
		// rebuilds the connection); a commit with no edit since writes nothing.
		[Fact]
		public void ClippingBoxCommitWritesItsEditUnderTheDesignTask()
		{
			var service = new ServiceRecorder();
			var wrapper = new BoxesWr(new UrService(), service);
			var data = new BoxesData();
			data.Boxes[3] = new ConModeler.ConnectionPlugIn.ClippingBoxData { Id = 3 };
			wrapper.InitializeData(data);
			var box = wrapper.Boxes.GetData(3);

			box.Left = 0.25;
			Assert.Empty(service.Written);
			box.Commit();

			var written = Assert.Single(service.Written);
			Assert.True(ConModeler.ConnectionPlugIn.TaskTable.TryDecodeTransaction(written.Item1, out Tuple<ConModeler.ConnectionPlugIn.TaskIdent, string> task));
			Assert.Equal(ConModeler.ConnectionPlugIn.TaskIdent.connDesign, task.Item1);
			WsDataRecord record = Assert.Single(written.Item2);
			Assert.Equal(0.25, ((ConModeler.ConnectionPlugIn.ClippingBoxData)record.Value).Left);
			box.Commit();
			Assert.Single(service.Written);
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

		// The records go to the service serialized, as the pipe sends a call's arguments: a record's
		// value (of a class marked as a record value) comes back whole.
		[Fact]
		public void RecordsTravelWithTheirValues()
		{
			var id = Guid.NewGuid();
			var records = new List<WsDataRecord> { new WsDataRecord { Action = WsDataRecordAction.Update, Type = "cnCodeSetup", Id = 4, Value = new WsLibData { TypeId = id } } };

			var read = (List<WsDataRecord>)DataSerializer.ReadBIN(DataSerializer.WriteBIN(records, records.GetType()), typeof(List<WsDataRecord>));

			Assert.Equal(id, Assert.IsType<WsLibData>(Assert.Single(read).Value).TypeId);
		}

		// What the service changes itself comes back as records: they are taken into the
		// collections (added, updated in the wrapper held, removed) without being written back, and
		// heard as one change.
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
			BoltGridWr held = wrapper.Grids.GetData(2);

			wrapper.SelfModification("Explode", new IntParam { Value = 5 }, ok => done = ok);

			Assert.True(done);
			Assert.Equal(5, ((IntParam)DataSerializer.ReadBIN(service.Modification, typeof(IntParam))).Value);
			Assert.Equal(new[] { 2, 5 }, data.Grids.Keys.OrderBy(k => k));
			Assert.Same(held, wrapper.Grids.GetData(2));
			Assert.Equal("moved", held.GetReal().Name);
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
	}
}
