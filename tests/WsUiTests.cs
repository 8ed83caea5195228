using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ConModeler.PlateEditor;
using ConModeler.PlateEditor.DataContract;
using CI.DataModel;
using GALVENO.Commands.Selection;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Commands.Selection;
using GALVENO.UI.Common.Selection;
using Prism.Events;
using PrideZa.Store.States;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsBase.Controls;
using Unity;
using Xunit;

namespace Tests
{
	public class WsUiTests
	{
		[WsServiceInterface]
		public interface ICounterBase
		{
			[WsServiceMethod]
			IntParam Add(IntParam value);
		}

		[WsServiceInterface]
		public interface ICounter : ICounterBase
		{
		}

		public class Counter : ICounter
		{
			int total;

			public IntParam Add(IntParam value) => new IntParam { Value = total += value.Value };
		}

		public class CounterModule : IWsServiceModule
		{
			public void Registre(WsServiceContainer container) => container.RegisterType<ICounter, Counter>();
		}

		// A service finds what a client calls by the interface's GUID and the method's name, on the
		// interface or the ones it extends, and calls one instance per service; a module registers
		// once, and a type that is no module is refused.
		[Fact]
		public void ServiceContainerCallsAModulesMethodByInterfaceGuidAndName()
		{
			var container = new WsServiceContainer();
			// A service holds several interfaces: each is found by its own id (Mono gives no GUID).
			container.RegisterInstance<ICounterBase>(new Counter());
			Assert.True(container.RegistreModule(typeof(CounterModule)));
			Assert.False(container.RegistreModule(typeof(CounterModule)));
			Assert.Throws<TypeAccessException>(() => container.RegistreModule(typeof(Counter)));

			Type type = container.FindInterface(WsServiceContainer.InterfaceId(typeof(ICounter)));
			Assert.Equal(typeof(ICounter), type);
			MethodInfo method = WsServiceExtend.FindMethod(type, "Add");
			Assert.Equal(typeof(ICounterBase), method.DeclaringType);

			object target = container.ResolveInstance(type);
			Assert.Same(target, container.ResolveInstance(type));
			// The arguments travel serialized, as the service reads them from the client's call.
			byte[] argument = DataSerializer.WriteBIN(new IntParam { Value = 3 }, typeof(IntParam));
			method.Invoke(target, new[] { DataSerializer.ReadBIN(argument, typeof(IntParam)) });
			var total = (IntParam)method.Invoke(target, new object[] { new IntParam { Value = 4 } });
			Assert.Equal(7, total.Value);
		}

		// A plate's bolt grid is edited through its wrapper in the editor's collection: a real change
		// writes the item and is reported once as a modification, setting the same value reports
		// nothing.
		[Fact]
		public void BoltGridWrapperWritesItsItemAndReportsRealChanges()
		{
			var grid = new BoltGridData { ID = 1, Name = "G1" };
			var grids = new DiWrapperDictionary<BoltGridData, BoltGridWr>(new UnityContainer(), new Dictionary<int, BoltGridData> { [1] = grid }, "BoltGrids", true);
			var changes = new List<string>();
			grids.OnChanged += (s, e) => changes.Add(e.Action + ":" + e.IdItem);

			BoltGridWr wrapper = grids.GetData(1);
			wrapper.Exploded = true;
			wrapper.Exploded = true;
			wrapper.DefaultSizeFactor = 2.0;

			Assert.True(grid.Exploded);
			Assert.Equal(new[] { "Modify:1", "Modify:1" }, changes);
			Assert.Same(grids, grids.Container.Resolve<IDiWrapperCollection>("BoltGrids"));
		}

		// An editor's code setup (a library item's data, which has no id of its own) is changed
		// through its wrapper in the collection: the change is reported under the item's key.
		[Fact]
		public void CodeSetupWrapperReportsItsChangeUnderItsKey()
		{
			var setups = new DiWrapperDictionary<WsLibData, SyneLin.WsLib.PlugIn.WsLibDataWr<WsLibData>>(new UnityContainer(), new Dictionary<int, WsLibData> { [1] = new WsLibData() }, "CodeSetup", true);
			var changes = new List<string>();
			setups.OnChanged += (s, e) => changes.Add(e.Action + ":" + e.IdItem);

			setups.GetAt(1).CanUpdate();

			Assert.Equal(new[] { "Modify:1" }, changes);
		}

		public class ListSelector : ISelector
		{
			public string CursorScreenTip => "pick";

			public ICollection<IModelItem> SelectedItems { get; } = new List<IModelItem>();

			public bool AddSelectedItem(IModelItem item)
			{
				SelectedItems.Add(item);
				return true;
			}

			public bool Contains(IModelItem item) => SelectedItems.Contains(item);

			public bool RemoveItemFromSelection(IModelItem item) => SelectedItems.Remove(item);

			public void Reset() => SelectedItems.Clear();
		}

		public class OddIdRule : ISelectionRule
		{
			public bool CanSelect(IModelItem item) => item.Id % 2 == 1;
		}

		// A pick in the scene runs as a command: it starts the controller's selection, each item the
		// scene hands on is taken (or given back on a second pick) as the rule allows, and the
		// controller's OK ends it Completed; the states reach the whole program through the event
		// aggregator, ending with Inactive.
		[Fact]
		public void MultiSelectionCommandCollectsPicksUntilTheControllerIsConfirmed()
		{
			var aggregator = new EventAggregator();
			var published = new List<CommandStatus>();
			aggregator.GetEvent<CommandActionEvent>().Subscribe(a => published.Add(a.Status));
			var controller = new SelectionController();
			var selector = new ListSelector();
			var command = new MultiSelectionCommand(aggregator, new SelectionCommandContext { SceneViewControl = controller, ModelItemSelector = selector }, new OddIdRule());
			CommandStatus? end = null;
			command.CommandCompleted += (s, a) => end = a.Status;

			Assert.False(controller.OKCommand.CanExecute(null));
			command.Execute(null);
			Assert.True(controller.IsSelecting);
			Assert.False(command.CanExecute(null));

			var first = new NotContaineredItem(1, default(SelectedItemType));
			Assert.True(controller.Pick(first));
			Assert.False(controller.Pick(new NotContaineredItem(2, default(SelectedItemType))));
			Assert.True(controller.Pick(new NotContaineredItem(3, default(SelectedItemType))));
			Assert.True(controller.Pick(first));
			controller.OKCommand.Execute(null);

			Assert.Equal(CommandStatus.Finished, end);
			Assert.Equal(new[] { 3 }, selector.SelectedItems.Select(i => i.Id));
			var expected = new[] { CommandStatus.Started, CommandStatus.Running, CommandStatus.Active, CommandStatus.Active, CommandStatus.Active, CommandStatus.Completed, CommandStatus.Inactive };
			Assert.Equal(expected.Select(c => (int)c), published.Select(c => (int)c));
			Assert.False(controller.Pick(first));
		}

		// A new selection cancels the one that runs, whose command ends Canceled; Stop cancels too.
		[Fact]
		public void ASecondSelectionCancelsTheFirstCommand()
		{
			var controller = new SelectionController();
			var first = new MultiSelectionCommand(null, new SelectionCommandContext { Controller = controller, Selector = new ListSelector() }, null);
			var second = new MultiSelectionCommand(null, new SelectionCommandContext { Controller = controller, Selector = new ListSelector() }, null);
			var ends = new List<string>();
			first.CommandCompleted += (s, a) => ends.Add("first:" + a.Status);
			second.CommandCompleted += (s, a) => ends.Add("second:" + a.Status);

			first.Execute(null);
			second.Execute(null);
			Assert.True(controller.IsSelecting);
			second.Stop();

			Assert.Equal(new[] { "first:Canceled", "second:Canceled" }, ends);
			Assert.False(controller.IsAccepted);
			Assert.False(controller.IsSelecting);
		}

		// The preferences offer English and each culture whose translated resources lie in a folder
		// beside the program, once per language; folders that are no culture or hold no resources
		// are passed over.
		[Fact]
		public void PreferencesOfferTheLanguagesWhoseResourcesShipWithTheProgram()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "uiapps-langs-" + Guid.NewGuid().ToString("N"));
			try
			{
				foreach (string dir in new[] { "de", "cs-CZ", "cs", "fr", "bin" })
				{
					System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, dir));
				}

				foreach (string dir in new[] { "de", "cs-CZ", "cs", "bin" })
				{
					System.IO.File.WriteAllText(System.IO.Path.Combine(folder, dir, "Core.resources.dll"), string.Empty);
				}

				LangRec[] languages = WsAppPreferencesVM.GetLanguages(folder).ToArray();

				Assert.Equal(new[] { "en-US", "cs-CZ", "de-DE" }, languages.Select(l => l.Lang));
				Assert.All(languages, l => Assert.False(string.IsNullOrEmpty(l.Name)));
			}
			finally
			{
				System.IO.Directory.Delete(folder, true);
			}
		}
	}
}
