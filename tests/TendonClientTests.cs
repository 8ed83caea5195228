using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using PlugIn.TendonClient;
using PlugIn.TendonService;
using PlugIn.TendonService.Design;
using PlugIn.TendonService.Main.DataContract;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using Unity;
using Xunit;

namespace Tests
{
	public class TendonClientTests
	{
		// The service's side: what the tendon editor received and what it hands back.
		private class Editor : ITendonEditor
		{
			public readonly List<string> Calls = new List<string>();
			public MainDataContract Group;

			public MainDataContract OpenDG(ModelItemIdentifier dg) { Calls.Add("open " + dg.Id); return Group; }
			public void CloseDG(ModelItemIdentifier dg) => Calls.Add("close " + dg.Id);
			public List<ModelItemIdentifier> FilterItemsApplicable(List<ModelItemIdentifier> items) => items.FindAll(i => i.Id > 1);
			public MainDataContract CopyLTBRestraintsOntoGroup(IntParam member, ModelItemIdentifier dg, BoolParam overwrite) { Calls.Add($"ltb group {member.Value} {dg.Id} {overwrite.Value}"); return Group; }
			public MainDataContract CopyLTBRestraintsOntoStructure(IntParam member, ModelItemIdentifier dg, BoolParam overwrite) { Calls.Add($"ltb structure {member.Value} {overwrite.Value}"); return Group; }
			public MainDataContract CopySteelMemberDataOntoGroup(IntParam member, ModelItemIdentifier dg) { Calls.Add($"data group {member.Value} {dg.Id}"); return Group; }
			public MainDataContract CopySteelMemberDataOntoStructure(IntParam member, ModelItemIdentifier dg) { Calls.Add($"data structure {member.Value}"); return Group; }
			public Scene2D GetScene2D_Design(MainSetupData setup, DesignSetupData taskSetup) => null;
			public List<WsDataRecord> Read(StringParam idContract) => null;
			public StringParam Validate(StringParam idContract, List<WsDataRecord> data) => null;
			public WsDataRecorderCorrectResult Correct(StringParam idContract, List<WsDataRecord> data) => null;
			public void Write(StringParam idContract, StringParam writeType, List<WsDataRecord> data) { }
			public List<WsDataRecord> SelfModif(StringParam idContract, byte[] dataModif) => null;
			public BoolParam SaveParams() => null;
		}

		// A pipe into one service that has the editor registered.
		private class Pipe : IWsPipe
		{
			private readonly object editor;
			public Pipe(object editor) { this.editor = editor; }
			public IUnityContainer Container { get; set; }
			public object GetService() => editor;
			public void Invoke<I>(string instance, string method, object[] parameters, Action callback) => throw new NotSupportedException();
			public void Invoke<I, R>(string instance, string method, object[] parameters, Action<R> callback) => throw new NotSupportedException();
			public void ResolveInterface<I>(Action<I> callback, string name = null) where I : class => callback(editor as I);
			public void ProgressDialog(string title, string message, bool wait, Action<System.Windows.Threading.Dispatcher, Action> work) => throw new NotSupportedException();
		}

		// The tendon client's data access opens a design group, filters the items, and copies a
		// member's LTB restraints and member data through the service's editor; the copies hand the
		// group's data the service returns to the client.
		[Fact]
		public void ClientTasksReachTheServiceEditorAndHandBackItsData()
		{
			var editor = new Editor { Group = new MainDataContract() };
			var dal = new DalSteelEditor(new Pipe(editor));
			var dg = new ModelItemIdentifier { Id = 7 };
			var answers = new List<object>();

			dal.OpenDG(dg, ok => answers.Add(ok));
			dal.FilterItemsApplicable(new List<ModelItemIdentifier> { new ModelItemIdentifier { Id = 1 }, dg }, items => answers.Add(items.Count));
			dal.CopyLTBRestraintsOntoGroup(3, dg, true, data => answers.Add(data));
			dal.CopySteelMemberDataOntoStructure(4, dg, data => answers.Add(data));
			dal.CloseDG(dg, () => answers.Add("closed"));

			Assert.Equal(new[] { "open 7", "ltb group 3 7 True", "data structure 4", "close 7" }, editor.Calls);
			Assert.Equal(new object[] { true, 1, editor.Group, editor.Group, "closed" }, answers);
		}

		// A group the service has no check member for comes back as not opened.
		[Fact]
		public void OpeningAGroupTheServiceDoesNotKnowReportsFalse()
		{
			var dal = new DalSteelEditor(new Pipe(new Editor()));
			bool? opened = null;
			dal.OpenDG(new ModelItemIdentifier { Id = 2 }, ok => opened = ok);
			Assert.False(opened);
		}

		// A design group's identifier compared with an object of another kind (a mixed list's item,
		// a view's placeholder) is not equal to it; the same group is.
		[Fact]
		public void IdentifierIsNotEqualToAnotherKindOfObject()
		{
			var dg = new ModelItemIdentifier { Id = 7, ContainerType = "DG" };
			Assert.False(dg.Equals("DG"));
			Assert.True(dg.Equals(new ModelItemIdentifier { Id = 7, ContainerType = "DG" }));
		}
	}
}
