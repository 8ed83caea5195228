using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Plugin;
using PrideZa.Plugin.Grpc;
using CI.ApplicationSettings;
using CI.ApplicationSettings.Concrete;
using CI.ApplicationSettings.Solver;
using MahApps.Metro.Controls.Dialogs;
using PrideZa.SettingsStore.Application;
using PrideZa.SettingsStore.Services;
using PrideZa.SettingsUI.ViewModels;
using SyneLin.WsLibCssService;
using SyneLin.OpenModel;
using Xunit;
using CI.Common.Store.History;
using GALVENO.StructModel.Libraries.Material.ECEN;
using PrideZa.Store.Actions;
using PrideZa.Store.States;

namespace Tests
{
	public class CheckbotTests
	{
		// A link hosted over gRPC starts the checkbot with a port of the hosting's range; the
		// checkbot's end connects there as its start does, and its import of the host's active
		// selection reaches the link's ImportActive, whose model (of some megabytes) comes back to
		// it. When the checkbot leaves, the link's hosting reports that the application finished.
		[Fact]
		public void LinkHostingServesItsImportToTheCheckbotOverGrpc()
		{
			string dir = Path.Combine(Path.GetTempPath(), "checkbot-grpc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string argsFile = Path.Combine(dir, "args.txt");
			// The checkbot itself is a WPF program: in its place a script notes how it was started.
			string app = Path.Combine(dir, "ValroTra.sh");
			// It runs until the test takes its note away (at most 30 s).
			File.WriteAllText(app, "#!/bin/sh\necho \"$@\" > '" + argsFile + "'\nfor i in $(seq 300); do [ -f '" + argsFile + "' ] || exit 0; sleep 0.1; done\n");
			Process.Start("chmod", "+x " + app).WaitForExit();

			var link = new TestLink();
			IBIMPluginHosting hosting = new GrpcBimHostingFactory(new TestLinkFactory(link, app), null).Create();
			var statuses = new List<AppStatus>();
			hosting.AppStatusChanged += (sender, e) => statuses.Add(e.Status);
			Task linkRun = hosting.RunAsync("4711", dir);

			string args = WaitForFile(argsFile);
			int port = int.Parse(Regex.Match(args, @"-grpcPort:(\d+)").Groups[1].Value);
			Assert.InRange(port, GrpcBimPluginHosting.FirstPort, GrpcBimPluginHosting.LastPort);
			Assert.Contains("-automation:4711", args);
			Assert.Contains(dir, args);

			var communicator = new GrpcClient(null);
			communicator.Connect("4711", port);
			Task session = communicator.StartAsync();
			var checkbot = new AutomationHostingGrpc<IPrideZaApp, IApplicationBIM>(null, communicator, null, "PrideZaAutomationHosting");
			var connected = new ManualResetEventSlim();
			checkbot.AppStatusChanged += (sender, e) => { if (e.Status == AppStatus.Connected) connected.Set(); };
			Task checkbotRun = checkbot.RunAsync("4711");
			Assert.True(connected.Wait(TimeSpan.FromSeconds(30)));

			Assert.Equal("Test host", checkbot.Service.GetApplicationName());
			Assert.False(checkbot.Service.IsCAD());
			// A link that can't read its host's selection gives none, and the checkbot then asks it for
			// the model of the active selection (an empty selection the checkbot refuses).
			Assert.Null(checkbot.Service.GetActiveSelection());
			List<ModelBIM> models = BimConvert.ConvertBimModel19(checkbot.Service.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Connections));
			Assert.Equal(RequestedItemsType.Connections, link.Requested);
			Assert.Equal("Frame", models.Single().Project);
			Assert.Equal(40000, models.Single().Model.Point3D.Count);
			Assert.Equal(new[] { (3, BIMItemType.Node), (8, BIMItemType.Member) }, models.Single().Items.Select(i => (i.Id, i.Type)));
			// Nor is the model it handed over its selection later; it selects on the checkbot's call.
			Assert.Null(checkbot.Service.GetActiveSelection());
			checkbot.Service.SelectModelItemsAsync(new List<BIMItemId> { new BIMItemId { Id = 8, Type = BIMItemType.Member } }).Wait();
			Assert.Equal(8, link.Activated.Single().Id);
			Assert.NotNull(link.PrideZaApp);

			communicator.Dispose();
			Assert.True(linkRun.Wait(TimeSpan.FromSeconds(30)));
			Assert.True(checkbotRun.Wait(TimeSpan.FromSeconds(30)));
			Assert.Equal(new[] { AppStatus.Connected, AppStatus.Finished }, statuses.ToArray());
			// The end the links wait for: ETABS and AxisVM (156) on Closed, AxisVM (137) on Disconnected, RFEM on ClosedByUser.
			Assert.Equal(new[] { AppStatus.Closed, AppStatus.Disconnected, AppStatus.ClosedByUser }, new[] { statuses[1], statuses[1], statuses[1] });
			Assert.Null(checkbot.Service);
			File.Delete(argsFile);
		}

		// A checkbot that leaves before it connects (its start refused) ends the link's hosting
		// with Finished, the status on which the links let the user start it again.
		[Fact]
		public void LinkHostingEndsWhenTheCheckbotLeavesBeforeConnecting()
		{
			IBIMPluginHosting hosting = new GrpcBimHostingFactory(new TestLinkFactory(new TestLink(), "/bin/false"), null).Create();
			var statuses = new List<AppStatus>();
			hosting.AppStatusChanged += (sender, e) => statuses.Add(e.Status);
			Assert.True(hosting.RunAsync("4712", Path.GetTempPath()).Wait(TimeSpan.FromSeconds(30)));
			Assert.Equal(new[] { AppStatus.Finished }, statuses.ToArray());
		}

		// The materials tab's edit through the checkbot's store, made as its module makes it: each
		// edited material lands in the new state's storage, the state before keeps its own, and
		// undo goes back one edit.
		[Fact]
		public void StoreTakesEditedMaterialsAndUndoGoesBack()
		{
			// In place of a project's opening: a state with an empty model, the first of the history.
			State start = ValroTra.ApplicationStateProvider.InitializeState();
			start.StructuralModel = new GALVENO.StructModel.StructuralModelInMemory(new PrideZa.Store.Model.ContainerStorageImmutable());
			var history = new StateHistory<State>();
			history.Add(start);
			var store = new Redux.Store<State>(new Redux.Reducer<State>(ValroTra.MiddlewareProvider.ReducerWrap(history, null, null, null).Invoke), start);

			var steel = new MatSteelECEN { Id = 7, Name = "S 355", fy40 = 355e6 };
			store.Dispatch(new SetModifiedMaterialItemAction(steel, start.Storage));
			State first = store.GetState();
			var other = new MatSteelECEN { Id = 8, Name = "S 235", fy40 = 235e6 };
			store.Dispatch(new SetModifiedMaterialItemAction(other, first.Storage));
			State second = store.GetState();

			Assert.Null(start.Storage.Materials);
			Assert.Same(steel, first.Storage.Materials[7]);
			Assert.False(first.Storage.Materials.ContainsKey(8));
			Assert.Equal(new[] { 7, 8 }, second.Storage.Materials.Keys.OrderBy(id => id));
			Assert.Equal(first.Id + 1, second.Id);
			Assert.Same(first, history.Undo());
		}

		// The settings dialog of a concrete setup: its page comes from the project's concrete
		// settings; an edit of γc goes to the concrete store, and Save writes it to the
		// project's settings file and closes the dialog.
		[Fact]
		public void SettingsDialogEditsAndSavesASetting()
		{
			string dir = NewProjectSettings(out PersistentApplicationSettings appSettings);
			var dialog = new SettingsViewModel(appSettings, ConcreteStore(appSettings), DialogCoordinator.Instance);
			bool closed = false;
			dialog.DialogClosed += () => closed = true;

			GammaC(dialog).Content = "1,45";
			// Until Save, the edit stays in the dialog and the project's settings file is as it was.
			Assert.False(dialog.IsSaved);
			Assert.Equal(1.5, new PersistentSettings<ConcreteSettings>(dir).GetSettings(false).GammaCPersistentTransient, 6);
			dialog.SaveCommand.Execute(null);

			Assert.True(dialog.IsSaved);
			Assert.True(closed);
			Assert.Equal(1.45, new PersistentSettings<ConcreteSettings>(dir).GetSettings(false).GammaCPersistentTransient, 6);
		}

		private static string NewProjectSettings(out PersistentApplicationSettings appSettings)
		{
			string dir = Path.Combine(Path.GetTempPath(), "checkbot-settings-" + Guid.NewGuid().ToString("N"));
			var solver = new PersistentSettings<SolverSettings>(dir);
			var concrete = new PersistentSettings<ConcreteSettings>(dir);
			solver.SaveSettings(new SolverSettings());
			concrete.SaveSettings(new ConcreteSettings { GammaCPersistentTransient = 1.5 });
			appSettings = new PersistentApplicationSettings(new List<IPersistentSettings<ISettings>> { solver, concrete }, CodeType.ECEN, true);
			return dir;
		}

		// The solver page's tree shows lengths through a WPF converter, which doesn't load under
		// Mono: the dialog gets the concrete store of the two the project's factory makes.
		private static IList<PrideZa.SettingsStore.ISettingsStore<PrideZa.SettingsStore.States.ISettingsState>> ConcreteStore(PersistentApplicationSettings appSettings)
		{
			return new AppSettingsStoreFactory().CreateSettingStores(appSettings).Where(store => store.SettingsType == SettingsType.Concrete).ToList();
		}

		private static PrideZa.SettingsStore.BasicTypes.IHierarchicalItem GammaC(SettingsViewModel dialog)
		{
			return dialog.Pages.SelectMany(page => page.SubItems).SelectMany(group => group.SubItems ?? Enumerable.Empty<PrideZa.SettingsStore.BasicTypes.IHierarchicalItem>())
				.Single(item => item.PropertyInfo?.Name == nameof(IConcreteSettings.GammaCPersistentTransient));
		}

		private static string WaitForFile(string path)
		{
			// The script's line is whole once it ends: under load the file can be seen before then.
			for (int i = 0; i < 300 && !(File.Exists(path) && File.ReadAllText(path).EndsWith("\n")); i++)
			{
				Thread.Sleep(100);
			}

			return File.ReadAllText(path);
		}

		// A new project's info is written into its folder and read back when the folder is opened
		// again, as the project service's create and open do; the open project works in the temp
		// folder under its own folder.
		[Fact]
		public void ProjectInfoIsWrittenOnCreateAndReadBackOnOpen()
		{
			string dir = Path.Combine(Path.GetTempPath(), "cbt-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				var created = new PrideZa.ProjectLocationInfo();
				created.FixUpPathNames(dir, null);
				PrideZa.ProjectInfo info = PrideZa.ProjectInfoTools.Create(created, CountryCode.ECEN, PrideZa.OriginType.Checkbot);

				var opened = new PrideZa.ProjectLocationInfo();
				opened.FixUpPathNames(dir, null);
				PrideZa.ProjectInfo read = PrideZa.ProjectInfoTools.Get(opened);
				PrideZa.ProjectsDirectoryStructureHelper.InitProjectTemp(opened, null, read);

				Assert.Equal(info.ProjectId, read.ProjectId);
				Assert.Equal(CountryCode.ECEN, read.CountryCode);
				Assert.Equal(PrideZa.OriginType.Checkbot, read.Origin);
				Assert.True(Directory.Exists(Path.Combine(dir, SyneLin.Constants.ProjectTempDirName, PrideZa.ProjectLocationInfo.ResultsDirName)));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		// The ribbon's open, through the project service as the checkbot's module makes it: the project's
		// country goes into the session's shared values, then the licence is checked before any file is
		// loaded. With a CAD link active and no licence feature given for the BIM link, the open is
		// refused.
		[Fact]
		public void ProjectOpenIsRefusedWhileACadLinkIsActiveWithoutTheLicence()
		{
			string dir = Path.Combine(Path.GetTempPath(), "cbt-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				var location = new PrideZa.ProjectLocationInfo();
				location.FixUpPathNames(dir, null);
				PrideZa.ProjectInfoTools.Create(location, CountryCode.ECEN, PrideZa.OriginType.Checkbot);
				var link = new LinkedApplication { Service = new PrideZa.AdvanceSteel.AdvanceSteelPrideZa(System.Windows.Threading.Dispatcher.CurrentDispatcher) };
				var service = new PrideZa.Services.ProjectService(new StateHistory<State>(), null, null, null, new Prism.Events.EventAggregator(), null, new PrideZa.AppAutomation.ApplicationConfig(), link);

				Exception refusal = Assert.Throws<Exception>(() => service.Open(dir));

				Assert.Equal("#BimLicenseMessageData", refusal.Message);
				Assert.Equal(GALVENO.CountryCode.ECEN.ToString(), CI.Common.DE.Instance.Data[880]);
				Assert.False(Directory.Exists(Path.Combine(dir, SyneLin.Constants.ProjectTempDirName)));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		// The BIM link's end as the checkbot reaches it once a link has connected.
		private class LinkedApplication : IBIMPluginClient<IApplicationBIM>
		{
			public event ISEventHandler AppStatusChanged { add { } remove { } }

			public AutomationStatus Status => AutomationStatus.IsClient;

			public IApplicationBIM Service { get; set; }

			public IApplicationBIM ApplicationBIM => Service;

			public BIMPluginApplication Application => BIMPluginApplication.Of(Service);

			public BIMPluginApplication Agent => Application;

			public Task RunAsync(string id) => Task.CompletedTask;
		}

		// A check app asks the checkbot for its model over the project data service: the open
		// project's structural model comes back whole, each item under its type.
		[Fact]
		public void ProjectDataServiceHandsTheOpenModelToACheckApp()
		{
			var storage = new CI.DataModel.ContainerStorage();
			storage.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>().Add(new MatSteelECEN { Id = 7, Name = "S 355", fy40 = 355e6 });
			State state = ValroTra.ApplicationStateProvider.InitializeState();
			state.Project = new PrideZa.Configurator.FakeData.FakeIdeaProject(new GALVENO.Services.Common.ServiceInputData { StructuralModel = new GALVENO.StructModel.StructuralModelInMemory(storage) }, null, null);
			var service = new PrideZa.AppAutomation.ProjectData.ProjectDataService<State>(new Redux.Store<State>((s, a) => s, state));

			byte[] data = service.GetData(PrideZa.AppAutomation.ProjectData.ProjectData.StructuralModel);

			var image = (Dictionary<string, object[]>)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream(data));
			var steel = (MatSteelECEN)image[typeof(GALVENO.StructModel.Libraries.Material.IMaterial).AssemblyQualifiedName].Single();
			Assert.Equal("S 355", steel.Name);
			Assert.Equal(355e6, steel.fy40);
		}

		// A link as an analysis program's plug-in writes it: its model of the host's selection.
		private class TestLink : ApplicationBIM
		{
			public RequestedItemsType? Requested { get; private set; }

			public List<BIMItemId> Activated { get; private set; }

			protected override string ApplicationName => "Test host";

			public override void ActivateInBIM(List<BIMItemId> items) => Activated = items;

			protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
			{
				Requested = requestedType;
				// A large frame: its model is some megabytes of XML.
				var model = new OpenModel();
				for (int i = 1; i <= 40000; i++)
					model.Point3D.Add(new SyneLin.OpenModel.Geometry3D.Point3D { Id = i, Name = "N" + i, X = i, Y = 0.5 * i, Z = 3 });
				return new ModelBIM
				{
					Project = "Frame",
					Model = model,
					RequestedItems = requestedType,
					Items = new List<BIMItemId> { new BIMItemId { Id = 3, Type = BIMItemType.Node }, new BIMItemId { Id = 8, Type = BIMItemType.Member } },
				};
			}

			protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items) => new List<ModelBIM>();
		}

		private class TestLinkFactory : IBIMPluginFactory
		{
			private readonly ApplicationBIM link;

			public TestLinkFactory(ApplicationBIM link, string appPath)
			{
				this.link = link;
				PrideZaAppPath = appPath;
			}

			public string FeaAppName => "Test host";

			public string PrideZaAppPath { get; }

			public IApplicationBIM Create() => link;
		}

		// The settings dialog's cleat list offers the cross-section tables of the project's code:
		// a table of another code stays out, a table of every code comes in.
		[Fact]
		public void CleatSectionsListTheTablesOfTheProjectsCode()
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			var storage = (SyneLin.MprlModel.StorageManager.XamlStorage)SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage();
			var tables = new[]
			{
				new SyneLin.MprlModel.Tables.Access.Xml.MprlTable { UniqueId = Guid.NewGuid(), Name = "EN angles", ContainerType = SyneLin.MprlModel.TableContainerType.StandardTables, CountryCode = GALVENO.CountryCode.ECEN },
				new SyneLin.MprlModel.Tables.Access.Xml.MprlTable { UniqueId = Guid.NewGuid(), Name = "AISC angles", ContainerType = SyneLin.MprlModel.TableContainerType.StandardTables, CountryCode = GALVENO.CountryCode.AISC },
				new SyneLin.MprlModel.Tables.Access.Xml.MprlTable { UniqueId = Guid.NewGuid(), Name = "Flats", ContainerType = SyneLin.MprlModel.TableContainerType.StandardTables },
			};
			storage.StorageData.Tables.AddRange(tables);
			try
			{
				var sections = new PrideZa.SettingsUI.Services.PDDataProviderService(CodeType.ECEN).GetCleatSections();
				Assert.Equal(new[] { "EN angles", "Flats" }, sections.Values.OrderBy(n => n));
			}
			finally
			{
				storage.StorageData.Tables.RemoveAll(t => tables.Contains(t));
			}
		}

		// Placing a new connection point: a structure node already holding a connection is not
		// picked, a free node is, and a second pick gives it back.
		[Fact]
		public void NodePickTakesOnlyNodesWithoutAConnection()
		{
			var taken = new CI.Geometry3D.Point3D(0, 0, 0);
			var free = new CI.Geometry3D.Point3D(1, 0, 0);
			var selector = new PrideZa.Services.Scene3D.NodeItemSelector(new[] { new GALVENO.StructModel.Structure.ConnectionPoint { Node = taken } });
			var atConnection = new SyneLin.ConnectionPresenter.StructureNodeVM { Id = 1, Position = taken };
			var freeNode = new SyneLin.ConnectionPresenter.StructureNodeVM { Id = 2, Position = free };

			Assert.False(selector.AddSelectedItem(atConnection));
			Assert.True(selector.AddSelectedItem(freeNode));
			Assert.Equal(new CI.DataModel.IModelItem[] { freeNode }, selector.SelectedItems);
			Assert.True(selector.AddSelectedItem(freeNode));
			Assert.Empty(selector.SelectedItems);
		}

		// The conversion table as the checkbot's editor stores it (a material by its name, the
		// sections by a pattern) is applied to a link's open model by the links' ConverseFactory: a
		// name that the library lacks takes its new name, in the connection's plates too, and a
		// name that the library holds stays.
		[Fact]
		public void StoredConversionTableRenamesWhatTheLibraryLacks()
		{
			string file = PrideZa.Plugin.ConversionTables.ConverseFactory.GetStoragePath(CountryCode.ECEN);
			string kept = File.Exists(file) ? File.ReadAllText(file) : null;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			var table = new PrideZa.Services.PesistentContainer { Conversions = new List<PrideZa.Services.PersistentConversion>
			{
				new PrideZa.Services.PersistentConversion { Group = "Steel", Original = "Steel 355", New = "S 355" },
				new PrideZa.Services.PersistentConversion { Group = PrideZa.Plugin.ConversionTables.ConverseFactory.CrossSectionGroup, Regex = @"^HE(\d+)A$", New = "HEA$1" },
			} };
			try
			{
				using (var writer = File.CreateText(file))
					new System.Xml.Serialization.XmlSerializer(typeof(PrideZa.Services.PesistentContainer)).Serialize(writer, table);
				var model = new OpenModel { OriginSettings = new OriginSettings { CountryCode = CountryCode.ECEN } };
				model.MatSteel.Add(new SyneLin.OpenModel.Material.MatSteelEc2 { Name = "Steel 355" });
				model.CrossSection.Add(new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Name = "HE200A" });
				model.CrossSection.Add(new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Name = "HE300A" });
				var connection = new SyneLin.OpenModel.Connection.ConnectionData();
				connection.Plates.Add(new SyneLin.OpenModel.Connection.PlateData { Material = "Steel 355" });
				model.Connections.Add(connection);

				var converse = new PrideZa.Plugin.ConversionTables.ConverseFactory(model,
					new List<Tuple<string, string, string, string>> { Tuple.Create("HE300A", "", "", "") },
					new List<Tuple<string, string, string>> { Tuple.Create("S 355", "", "") });
				OpenModel converted = converse.CheckConversion();

				Assert.Equal("S 355", converted.MatSteel[0].Name);
				Assert.Equal("S 355", connection.Plates[0].Material);
				Assert.Equal(new[] { "HEA200", "HE300A" }, converted.CrossSection.Select(c => c.Name));
			}
			finally
			{
				if (kept != null)
					File.WriteAllText(file, kept);
				else
					File.Delete(file);
			}
		}
	}
}
