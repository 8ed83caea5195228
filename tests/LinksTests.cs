using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrideZa.ConProjectManager;
using PrideZa.Plugin;
using StaadProPlugIn_IDEA_Connection.Connector;
using SyneLin.ConnectionHelper;
using Xunit;

namespace Tests
{
	public class LinksTests
	{
		// The SAP2000 link keeps its conversion table beside the project as XML: a member's SAP
		// name gets an open-model id once, the id leads back to the name, the project's own
		// materials keep their ids, and all of it comes back from the file.
		[Fact]
		public void SapConversionTableMapsNamesToIdsBothWaysThroughItsXmlFile()
		{
			var table = new SAP2000v21PlugIn_PrideZa.ConversionTable();
			int b12 = table.TableMembers.MapId("B12");
			int b7 = table.TableMembers.MapId("B7");
			Assert.NotEqual(b12, b7);
			Assert.Equal(b12, table.TableMembers.MapId("B12"));
			Assert.Equal("B7", table.TableMembers.GetSaveKey(b7));

			table.TableMaterials.Merge(new List<ProjectItem> { new ProjectItem { Identifier = 5, Name = "S355" } });
			Assert.Equal(5, table.TableMaterials.MapId("S355"));
			Assert.Equal(6, table.TableMaterials.MapId("S235"));
			// Two host materials converted to the project's S355 both keep its id.
			table.TableMaterials.InitMerge(new List<ProjectItem> { new ProjectItem { Identifier = 5, Name = "Fe510" }, new ProjectItem { Identifier = 5, Name = "St52" } });
			Assert.Equal(5, table.TableMaterials.MapId("Fe510"));
			Assert.Equal(5, table.TableMaterials.MapId("St52"));

			var serializer = new XmlSerializer(typeof(SAP2000v21PlugIn_PrideZa.ConversionTable));
			var writer = new StringWriter();
			serializer.Serialize(writer, table);
			var read = (SAP2000v21PlugIn_PrideZa.ConversionTable)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.True(read.TableMembers.TryGetValue("B12", out int id));
			Assert.Equal(b12, id);
			Assert.Equal("S235", read.TableMaterials.GetSaveKey(6));
			Assert.NotEqual(b12, read.TableMembers.MapId("B99"));
			Assert.NotEqual(b7, read.TableMembers.MapId("B99"));
		}

		// STAAD.Pro's project manager lists the connection projects kept in the folder named after
		// the model, with the members and nodes of their selection files; choosing one selects them
		// in STAAD, and updating or creating one hands the link the right procedure.
		[Fact]
		public void StaadProjectManagerListsChoosesAndHandsOnConnections()
		{
			string modelDir = Path.Combine(Path.GetTempPath(), "links-pm-" + Guid.NewGuid().ToString("N"));
			string conDir = Path.Combine(modelDir, "Frame");
			Directory.CreateDirectory(conDir);
			WriteConnection(conDir, "N12", 3, new[] { 4, 7 }, 12);
			File.WriteAllText(Path.Combine(conDir, "N20.ideacon"), "");

			var staad = new FakeStaad();
			var link = new FakeStaadLink { NewFile = Path.Combine(conDir, "N30.ideacon") };
			var vm = new EvlaNex.ProjectConnectionsVM(link, staad, "Frame", modelDir, "ideacon");
			var controller = new IdeaConController(vm);
			Assert.True(controller.IsButtonEnabled(ButtonsEmum.SaveProjectAs));
			Assert.False(controller.IsButtonEnabled(ButtonsEmum.OpenModel));

			vm.InitAsync().Wait();
			Assert.Equal(new[] { "N12", "N20" }, vm.Connections.Select(c => c.Name));
			// A project without its selection file has no members to show.
			Assert.Empty(vm.Connections[1].Members);

			vm.SelectedConnection = vm.Connections[0];
			Assert.Equal(new[] { 4, 7 }, staad.Geometry.Beams);
			Assert.Equal(new[] { 12 }, staad.Geometry.Nodes);

			Assert.True(vm.UpdateSelectedConnection());
			Assert.Equal(TypeOfPrecedure.Update, link.Procedure);
			Assert.Equal(3, link.DesignCode);

			WriteConnection(conDir, "N30", 1, new[] { 9 }, 30);
			vm.DesignCode = 1;
			var created = vm.NewConnectionAsync().Result;
			Assert.Equal("N30", created.Name);
			Assert.Same(created, vm.SelectedConnection);
			Assert.Equal(new[] { 9 }, staad.Geometry.Beams);

			vm.Dispose();
			Assert.Empty(vm.Connections);
			Directory.Delete(modelDir, true);
		}

		// A model whose connections folder doesn't exist yet shows an empty list.
		[Fact]
		public void ProjectManagerOfModelWithoutConnectionsFolderListsNothing()
		{
			var vm = new EvlaNex.ProjectConnectionsVM(new FakeStaadLink(), new FakeStaad(), "Frame", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), "ideacon");
			vm.InitAsync().Wait();
			Assert.Empty(vm.Connections);
		}

		// The STAAD link's failures while updating or receiving a connection are logged and reported
		// as false to the project manager; a failure while creating a new one reaches the wizard.
		[Fact]
		public void StaadLinkFailuresAreLoggedOnUpdateAndRaisedOnCreate()
		{
			var link = new FakeStaadLink { Fails = true };
			var vm = new EvlaNex.ProjectConnectionsVM(link, new FakeStaad(), "Frame", Path.GetTempPath(), "ideacon");
			var conn = new ConnectionVMnoSM(Path.Combine(Path.GetTempPath(), "missing.ideacon"), typeof(ProjectSelection));
			Assert.False(vm.UpdateIdeaData(conn, vm.CallerManager));
			bool? received = null;
			vm.GenerateIdeaData(2, conn, vm.CallerManager, ok => received = ok);
			Assert.False(received);
			Assert.Equal(TypeOfPrecedure.Receive, link.Procedure);
			Assert.Throws<AggregateException>(() => vm.NewConnectionAsync().Wait());
		}

		// STAAD angles outside the American table (or not in it) are sections by name: each keeps its
		// own id, so in the model handed on a member of the second angle doesn't take the first's.
		[Fact]
		public void StaadAnglesByNameKeepTheirOwnSections()
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "Angles.std");
			File.WriteAllLines(file, new[] { "STAAD SPACE", "SET Z UP", "FINISH" });
			var staad = new StaadPublicNS.StandInOpenSTAAD(file);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 0, 0, 3);
			staad.AddNode(3, 4, 0, 3);
			staad.AddMaterial("STEEL", 2.05e8, 76.8195, 0.3, 1.2e-5);
			staad.AddMember(1, 1, 2, "L50505", "STEEL");
			staad.AddMember(2, 2, 3, "L70707", "STEEL", 0, 1);
			staad.Geometry.SelectNode(2);
			staad.Geometry.SelectBeam(1);
			staad.Geometry.SelectBeam(2);
			var link = (EvlaNex.StaadPro_PrideZa)new EvlaNex.PluginFactory(staad).Create();
			link.IxvolixRun = true;
			var model = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single().Model;
			Assert.Equal(new[] { "L50505", "L70707" }, model.Element1D.Select(e => ((SyneLin.OpenModel.CrossSection.CrossSection)model.GetObject(e.CrossSectionBegin)).Name));
		}

		// An angle of the American table (L20202, the library's L(Imp)2X2X1/8) that the section
		// library lacks still comes in by its name; its missing library entry stopped the import.
		[Fact]
		public void StaadAmericanAngleMissingFromTheLibraryComesInByName()
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "Angle.std");
			File.WriteAllLines(file, new[] { "STAAD SPACE", "SET Z UP", "FINISH" });
			var staad = new StaadPublicNS.StandInOpenSTAAD(file);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 0, 0, 3);
			staad.AddMaterial("STEEL", 2.05e8, 76.8195, 0.3, 1.2e-5);
			staad.AddMember(1, 1, 2, "L20202", "STEEL", 0, 1);
			staad.Geometry.SelectNode(2);
			staad.Geometry.SelectBeam(1);
			var link = (EvlaNex.StaadPro_PrideZa)new EvlaNex.PluginFactory(staad).Create();
			link.IxvolixRun = true;
			var model = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single().Model;
			Assert.Equal("L20202", ((SyneLin.OpenModel.CrossSection.CrossSection)model.GetObject(model.Element1D.Single().CrossSectionBegin)).Name);
		}

		private static void WriteConnection(string dir, string name, int designCode, int[] members, int node)
		{
			File.WriteAllText(Path.Combine(dir, name + ".ideacon"), "");
			var descriptor = new SelectionDescriptorSerializable();
			descriptor.Members.AddRange(members.Select(m => new Selectionidentificator { Id = m }));
			descriptor.Nodes.Add(new Selectionidentificator { Id = node });
			var selection = new ProjectSelection { DesignCode = designCode, Description = "Frame", SelectionDescriptorSerializable = descriptor };
			using (var writer = new StreamWriter(Path.Combine(dir, name + ".selection")))
			{
				new XmlSerializer(typeof(ProjectSelection)).Serialize(writer, selection);
			}
		}

		/// <summary>STAAD.Pro's OpenSTAAD object as the link drives it: its view and its selection.</summary>
		public class FakeStaad
		{
			public FakeView View { get; } = new FakeView();
			public FakeGeometry Geometry { get; } = new FakeGeometry();
		}

		public class FakeView
		{
			public void HideAllMembers() { }
			public void ShowAllMembers() { }
			public void RefreshView() { }
		}

		public class FakeGeometry
		{
			public int[] Beams = new int[0];
			public int[] Nodes = new int[0];
			public int GetNoOfSelectedBeams() { return Beams.Length; }
			public void GetSelectedBeams(ref int[] beams, int sorted) { Beams.CopyTo(beams, 0); }
			public void SelectMultipleBeams(int[] beams) { Beams = beams; }
			public void SelectMultipleNodes(int[] nodes) { Nodes = nodes; }
		}

		/// <summary>The STAAD link's StartFromPM, which starts the connection application.</summary>
		public class FakeStaadLink : IProjectManagerStaadPro
		{
			public string NewFile;
			public TypeOfPrecedure Procedure;
			public int DesignCode;
			public bool Fails;

			public string StartFromPM(dynamic staadPro, int myDesignCode, CallerManager CallerManager, IConnectionVM selectedItem)
			{
				Procedure = CallerManager.TypeOfPrecedure;
				DesignCode = myDesignCode;
				if (Fails)
				{
					throw new InvalidOperationException("STAAD.Pro is busy");
				}
				return selectedItem == null ? NewFile : selectedItem.FileName;
			}
		}
	}
}
