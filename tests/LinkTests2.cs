using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxisVM;
using AxisVM_IDEA_IOM;
using PrideZa.Plugin;
using RobotOM;
using RobotToIdeaOpenModelBase;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using Xunit;

namespace Tests
{
	public class LinkTests2
	{
		// A Robot portal corner: column 1 (nodes 1-2, HEB300) and beam 2 (nodes 2-3, IPE300), both
		// S355 and selected; node 4 lies in the middle of the beam.
		static RobotProject RobotCorner()
		{
			var project = new RobotProject();
			var structure = project.Structure;
			structure.Nodes.Create(1, 0, 0, 0);
			structure.Nodes.Create(2, 0, 0, 3);
			structure.Nodes.Create(3, 4, 0, 3);
			structure.Nodes.Create(4, 2, 0, 3);
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_MATERIAL, "S355", new RobotMaterialData() { Type = IRobotMaterialType.I_MT_STEEL, E = 210e9, NU = 0, RO = 77008.5, RE = 355e6, RT = 490e6 });
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_SECTION, "HEB300", null);
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_SECTION, "IPE300", null);
			structure.Bars.Create(1, 1, 2);
			structure.Bars.Create(2, 2, 3);
			((RobotBar)structure.Bars.Get(1)).SetLabel(IRobotLabelType.I_LT_BAR_SECTION, "HEB300");
			((RobotBar)structure.Bars.Get(2)).SetLabel(IRobotLabelType.I_LT_BAR_SECTION, "IPE300");
			((RobotBar)structure.Bars.Get(1)).SetLabel(IRobotLabelType.I_LT_BAR_MATERIAL, "S355");
			((RobotBar)structure.Bars.Get(2)).SetLabel(IRobotLabelType.I_LT_BAR_MATERIAL, "S355");
			structure.Selections.Get(IRobotObjectType.I_OT_BAR).Numbers.AddRange(new[] { 1, 2 });
			return project;
		}

		[Fact]
		public void RobotSelectionImportsMembersSectionsAndConnections()
		{
			var project = RobotCorner();
			var link = new RobotToIOM(project);
			OpenModel model = null;
			OpenMessages messages = null;
			link.CreateIDEAOpenModel(new IOMSettings() { CountryCode = CountryCode.ECEN }, ref model, ref messages);

			Assert.Equal(new[] { "B1", "B2" }, model.Member1D.Select(m => m.Name));
			Assert.Equal(new[] { (0.0, 0.0, 0.0), (0.0, 0.0, 3.0), (4.0, 0.0, 3.0) }, model.Point3D.Select(p => (p.X, p.Y, p.Z)));
			var steel = Assert.IsType<MatSteelEc2>(Assert.Single(model.MatSteel));
			Assert.Equal(210e9 / 2.6, steel.G, 3);
			Assert.Equal((210e9, 355e6, 490e6, 77008.5 / 9.81), (steel.E, steel.fy, steel.fu, steel.UnitMass));
			var beam = model.Element1D.Single(e => e.Id == model.Member1D[1].Id);
			Assert.Equal("IPE300", ((SyneLin.OpenModel.CrossSection.CrossSection)beam.CrossSectionBegin.Element).Name);
			Assert.Same(steel, ((SyneLin.OpenModel.CrossSection.CrossSectionParameter)beam.CrossSectionBegin.Element).Material.Element);
			var beamLine = (SyneLin.OpenModel.Geometry3D.LineSegment3D)beam.Segment.Element;
			Assert.Equal((2, 3), (beamLine.StartPoint.Id, beamLine.EndPoint.Id));
			var axes = (SyneLin.OpenModel.Geometry3D.CoordSystemByVector)beamLine.LocalCoordinateSystem;
			Assert.Equal((1.0, 1.0), (axes.VecY.Y, axes.VecZ.Z));
			// An Australian project's steel takes Robot's missing Poisson ratio as 0.3 too, as every other code's does.
			OpenModel aus = null;
			new RobotToIOM(RobotCorner()).CreateIDEAOpenModel(new IOMSettings() { CountryCode = CountryCode.Australia }, ref aus, ref messages);
			Assert.Equal(210e9 / 2.6, Assert.IsType<MatSteelAUS>(Assert.Single(aus.MatSteel)).G, 3);

			// Node 2 ends both bars; node 4 lies on the beam only, so the column is only a helper there.
			var items = new List<BIMItemId>();
			link.AddConnectionToOpenModel(project, model, messages, new List<int> { 2, 4 }, new List<int> { 1, 2 }, items);
			Assert.Equal(new[] { "CON-2", "CON-4" }, model.ConnectionPoint.Select(c => c.Name));
			// The selected nodes go back to the host as nodes, as the other links hand them.
			Assert.All(items, i => Assert.Equal(BIMItemType.Node, i.Type));
			Assert.Equal(2, model.ConnectionPoint[0].ConnectedMembers.Count);
			Assert.Equal(model.Member1D[1].Id, Assert.Single(model.ConnectionPoint[1].ConnectedMembers).Id);
			Assert.Equal(2, model.Member1D.Count);
		}

		public class RobotForces : IRobotBarForceData
		{
			public double FX { get; set; }
			public double FY { get; set; }
			public double FZ { get; set; }
			public double MX { get; set; }
			public double MY { get; set; }
			public double MZ { get; set; }
		}

		// Robot's bar forces act on the section's negative face (a compressed bar has FX > 0), so the
		// member takes them with N, Mx and Mz turned, as the Revit importer takes the same results. The
		// station holds each case's forces in one set of results, as the other links' stations do. The
		// forces refer to a Robot case by its number: the model holds that case, in a group of its nature.
		[Fact]
		public void RobotBarForcesTakeTheOpenModelsSigns()
		{
			var project = RobotCorner();
			project.Structure.Cases.Create(1, "DEAD");
			project.Structure.Cases.Create(2, "LIVE", IRobotCaseNature.I_CN_EXPLOATATION);
			project.Structure.Results.Store(1, 1, 0.0, new RobotForces() { FX = 100, FY = 2, FZ = 3, MX = 4, MY = 5, MZ = 6 });
			project.Structure.Results.Store(1, 2, 0.0, new RobotForces() { FX = 50 });
			project.Structure.Results.Store(1, 1, 1.0, new RobotForces() { FX = 80 });
			var link = new RobotToIOM(project);
			OpenModel model = null;
			OpenMessages messages = null;
			link.CreateIDEAOpenModel(new IOMSettings() { CountryCode = CountryCode.ECEN }, ref model, ref messages);
			var results = new SyneLin.OpenModel.Result.OpenModelResult();
			link.ResultsForLoadCaseContainer(project, model, results);

			var sections = results.ResultOnMembers.Single().Members.Single().Results.Cast<SyneLin.OpenModel.Result.ResultOnSection>().ToList();
			// Robot's stations are relative: the bar's start and end.
			Assert.Equal(new[] { (0.0, SyneLin.OpenModel.Result.AbsoluteRelative.Relative), (1.0, SyneLin.OpenModel.Result.AbsoluteRelative.Relative) }, sections.Select(s => (s.Position, s.AbsoluteRelative)));
			var all = sections[0].Results.Cast<SyneLin.OpenModel.Result.ResultOfInternalForces>().ToList();
			Assert.Equal(new[] { (1, -100.0), (2, -50.0) }, all.Select(f => (f.Loading.Id, f.N)));
			var forces = all[0];
			Assert.Equal((-100.0, 2.0, 3.0, -4.0, 5.0, -6.0), (forces.N, forces.Qy, forces.Qz, forces.Mx, forces.My, forces.Mz));
			var live = model.LoadCase.Single(c => c.Id == all[1].Loading.Id);
			Assert.Equal("LIVE", live.Name);
			Assert.Equal(SyneLin.OpenModel.Loading.LoadGroupType.Variable, ((SyneLin.OpenModel.Loading.LoadGroupEC)model.GetObject(live.LoadGroup)).GroupType);
			Assert.Equal(SyneLin.OpenModel.Loading.LoadGroupType.Permanent, ((SyneLin.OpenModel.Loading.LoadGroupEC)model.GetObject(model.LoadCase.Single(c => c.Id == 1).LoadGroup)).GroupType);
		}

		[Fact]
		public void AxisVMConnectionImportsSelectedMembersAtTheNode()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AxisVMLinkTest");
			Directory.CreateDirectory(Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + "Frame"));
			var application = new AxisVMApplication();
			var model = application.Model;
			model.AddNode(0, 0, 0);
			model.AddNode(0, 0, 3);
			model.AddNode(4, 0, 3);
			model.AddMaterial(new AxisVMMaterialData() { Name = "S355", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 355000, Fu = 490000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			model.AddMember("C1", 1, 2, 1, 1);
			model.AddMember("B1", 2, 3, 1, 1);
			model.SelectedNodes.Add(2);
			model.SelectedMembers.UnionWith(new[] { 1, 2 });

			var link = (AxisVMPrideZaIOM)new PrideZaClientIOM.PluginFactory(application.Pointer(), Path.Combine(dir, "Frame.axs")).Create();
			link.IxvolixRun = true;
			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Connections)).Single();

			Assert.Equal(new[] { "C1", "B1" }, bim.Model.Member1D.Select(m => m.Name));
			var steel = Assert.IsType<MatSteelEc2>(Assert.Single(bim.Model.MatSteel));
			Assert.Equal(355e6, steel.fy);
			Assert.Equal(2.1e11, steel.E);
			Assert.Equal(2.1e11 / 2.6, steel.G, 3);
			// AxisVM's Size1 is the height and Size2 the width.
			var rectangle = (SyneLin.OpenModel.CrossSection.CrossSectionParameter)Assert.Single(bim.Model.CrossSection);
			Assert.Equal(new[] { 0.3, 0.4 }, rectangle.Parameters.OfType<SyneLin.OpenModel.CrossSection.ParameterDouble>().Select(p => p.Value));
			var connection = Assert.Single(bim.Model.ConnectionPoint);
			Assert.Equal("Con N2", connection.Name);
			Assert.Equal(new[] { 1, 2 }, connection.ConnectedMembers.Select(m => m.Id));
			Assert.Equal(2, Assert.Single(bim.Items).Id);
		}

		// AxisVM's load cases, combinations and member forces are handed on (the model held none):
		// cases in groups of their nature, a combination of a combination, and the forces in N, Nm at
		// stations in order along the member, each holding every case's forces.
		[Fact]
		public void AxisVMExportHandsOnLoadCasesCombinationsAndForces()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AxisVMLinkTest" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + "Frame"));
			var application = new AxisVMApplication();
			AxisVMModel model = application.Model;
			model.AddNode(0, 0, 0);
			model.AddNode(4, 0, 0);
			model.AddMaterial(new AxisVMMaterialData() { Name = "S355", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 355000, Fu = 490000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			model.AddMember("B1", 1, 2, 1, 1);
			model.SelectedMembers.Add(1);
			model.LoadCases.Add(new AxisVMLoadCase() { Name = "Dead", Permanent = true });
			model.LoadCases.Add(new AxisVMLoadCase() { Name = "Live" });
			var uls = new AxisVMCombination() { Name = "ULS" };
			uls.Items.Add(new AxisVMCombinationItem() { LoadCase = 1, Factor = 1.35 });
			uls.Items.Add(new AxisVMCombinationItem() { LoadCase = 2, Factor = 1.5 });
			var envelope = new AxisVMCombination() { Name = "Env", Envelope = true };
			envelope.Items.Add(new AxisVMCombinationItem() { Combination = 2, Factor = 1 });
			model.Combinations.AddRange(new[] { envelope, uls });
			model.MemberForces.Add(new AxisVMMemberForce() { Member = 1, LoadCase = 2, Position = 1, Nx = -3 });
			model.MemberForces.Add(new AxisVMMemberForce() { Member = 1, LoadCase = 1, Position = 0, Nx = 2, Vy = 3, Vz = 4, Tx = 6, My = 5, Mz = 7 });
			model.MemberForces.Add(new AxisVMMemberForce() { Member = 1, LoadCase = 2, Position = 0, Nx = 1 });
			var link = (AxisVMPrideZaIOM)new PrideZaClientIOM.PluginFactory(application.Pointer(), Path.Combine(dir, "Frame.axs")).Create();
			link.IxvolixRun = true;

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Substructure)).Single();

			var live = bim.Model.LoadCase.Single(c => c.Name == "Live");
			Assert.Equal(SyneLin.OpenModel.Loading.LoadGroupType.Variable, ((SyneLin.OpenModel.Loading.LoadGroupEC)bim.Model.GetObject(live.LoadGroup)).GroupType);
			Assert.Equal(SyneLin.OpenModel.Loading.LoadGroupType.Permanent, ((SyneLin.OpenModel.Loading.LoadGroupEC)bim.Model.GetObject(bim.Model.LoadCase.Single(c => c.Name == "Dead").LoadGroup)).GroupType);
			var env = (SyneLin.OpenModel.Loading.CombiInputEC)bim.Model.CombiInput.Single(c => c.Name == "Env");
			Assert.Equal(SyneLin.OpenModel.Loading.TypeCalculationCombiEC.Envelope, env.TypeCalculationCombi);
			var inner = (SyneLin.OpenModel.Loading.CombiInputEC)bim.Model.GetObject(env.Items.Single().Combination);
			Assert.Equal(new[] { 1.35, 1.5 }, inner.Items.Select(i => i.Coeff));
			var line = (SyneLin.OpenModel.Geometry3D.LineSegment3D)bim.Model.GetObject(bim.Model.Element1D.Single().Segment);
			Assert.Equal((1, 2), (line.StartPoint.Id, line.EndPoint.Id));
			var sections = bim.Results.ResultOnMembers.Single().Members.Single().Results.Cast<SyneLin.OpenModel.Result.ResultOnSection>().ToList();
			Assert.Equal(new[] { 0.0, 1.0 }, sections.Select(s => s.Position));
			var start = sections[0].Results.Cast<SyneLin.OpenModel.Result.ResultOfInternalForces>().ToList();
			Assert.Equal(new[] { 2000.0, 1000.0 }, start.Select(f => f.N));
			Assert.Equal((3000.0, 4000.0, 6000.0, 5000.0, 7000.0), (start[0].Qy, start[0].Qz, start[0].Mx, start[0].My, start[0].Mz));
			Assert.Equal(live.Id, start[1].Loading.Id);
		}

		// The checkbot's project holds the section 400x300 as its section 40: the link merges it
		// into the conversion table that the export maps with, so the export hands the section on
		// under that id (the merge went to a second copy of the table and was lost: a new id 1).
		// Its plate steel S275 is its material 1: the model's S355, new to the table, gets another
		// id (the table of AxisVM's material numbers took nothing of the merge, and gave S355 the 1).
		[Fact]
		public void AxisVMExportTakesTheProjectsSectionIds()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AxisVMLinkTest" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + "Frame"));
			var application = new AxisVMApplication();
			application.Model.AddNode(0, 0, 0);
			application.Model.AddNode(4, 0, 0);
			application.Model.AddMaterial(new AxisVMMaterialData() { Name = "S355", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 355000, Fu = 490000 });
			application.Model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			application.Model.AddMember("B1", 1, 2, 1, 1);
			application.Model.SelectedMembers.Add(1);
			var link = (AxisVMPrideZaIOM)new PrideZaClientIOM.PluginFactory(application.Pointer(), Path.Combine(dir, "Frame.axs")).Create();
			link.PrideZaApp = new ProjectApp();

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Substructure)).Single();

			Assert.Equal(40, Assert.Single(bim.Model.CrossSection).Id);
			Assert.NotEqual(1, Assert.Single(bim.Model.MatSteel).Id);
		}

		// The checkbot's synchronization of a member whose steel is new to the table, then an import of
		// a member of another new steel: the second steel gets its own id (the synchronization's id
		// was not saved, so both steels came with the id 2).
		[Fact]
		public void AxisVMSynchronizationKeepsTheIdsItGave()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AxisVMLinkTest" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + "Frame"));
			var application = new AxisVMApplication();
			AxisVMModel model = application.Model;
			for (int i = 0; i < 4; i++)
				model.AddNode(4 * i, 0, 0);
			foreach (var steel in new[] { "S355", "S235", "S275" })
				model.AddMaterial(new AxisVMMaterialData() { Name = steel, Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 235000, Fu = 360000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			for (int i = 1; i <= 3; i++)
				model.AddMember("B" + i, i, i + 1, i, 1);
			model.SelectedMembers.Add(1);
			var link = (AxisVMPrideZaIOM)new PrideZaClientIOM.PluginFactory(application.Pointer(), Path.Combine(dir, "Frame.axs")).Create();
			link.PrideZaApp = new ProjectApp();
			link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Substructure);

			var group = new BIMItemsGroup { Type = RequestedItemsType.Substructure, Items = new List<BIMItemId> { new BIMItemId { Id = 2, Type = BIMItemType.Member } } };
			MatSteel synchronized = BimConvert.ConvertBimModel19(link.GetModelForSelectionXML(CountryCode.ECEN, new List<BIMItemsGroup> { group })).Single().Model.MatSteel.Single();
			model.SelectedMembers.Clear();
			model.SelectedMembers.Add(3);
			MatSteel imported = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.Substructure)).Single().Model.MatSteel.Single();

			Assert.Equal(("S235", "S275"), (synchronized.Name, imported.Name));
			Assert.NotEqual(synchronized.Id, imported.Id);
		}

		class ProjectApp : IPrideZaApp
		{
			public List<LibraryItem> GetCssInMPRL(CountryCode countryCode) => new List<LibraryItem>();
			public List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode) => new List<LibraryItem>();
			public List<ProjectItem> GetCssInProject() => new List<ProjectItem>();
			public List<CrossSectionProjectItem> GetCssInProjectV2() => new List<CrossSectionProjectItem> { new CrossSectionProjectItem { Identifier = 40, Name = "400x300" } };
			public List<ProjectItem> GetMaterialsInProject() => new List<ProjectItem> { new ProjectItem { Identifier = 1, Name = "S275" } };
			public SyneLin.OpenModel.Connection.ConnectionData GetConnectionModel(int connectionId) => null;
			public string GetAllConnectionData(int connectionId) => null;
		}

		[Fact]
		public void AxisVMCircleSizeIsItsDiameter()
		{
			var application = new AxisVMApplication();
			var model = application.Model;
			model.AddNode(0, 0, 0);
			model.AddNode(0, 0, 3);
			model.AddMaterial(new AxisVMMaterialData() { Name = "S235", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 235000, Fu = 360000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "D200", Shape = AxisVMCrossSectionShape.Circular, Size1 = 0.2 });
			model.AddMember("C1", 1, 2, 1, 1);
			model.SelectedMembers.Add(1);
			var res = new ModelBIM() { Model = new OpenModel(), Results = new SyneLin.OpenModel.Result.OpenModelResult(), Messages = new OpenMessages(), Items = new List<BIMItemId>() };
			using (var export = new AxisVMToIOM.AxisVMExport(application.Pointer()))
				export.FillOpenModel(res, RequestedItemsType.Substructure, CountryCode.ECEN);
			var circle = (SyneLin.OpenModel.CrossSection.CrossSectionParameter)Assert.Single(res.Model.CrossSection);
			Assert.Equal(0.1, circle.Parameters.OfType<SyneLin.OpenModel.CrossSection.ParameterDouble>().Single().Value);
		}
	

		[Fact]
		public void AxisVMSectionIdStandsForOneMaterialInEveryExport()
		{
			var application = new AxisVMApplication();
			var model = application.Model;
			model.AddNode(0, 0, 0);
			model.AddNode(0, 0, 3);
			model.AddNode(4, 0, 3);
			model.AddMaterial(new AxisVMMaterialData() { Name = "S355", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 355000, Fu = 490000 });
			model.AddMaterial(new AxisVMMaterialData() { Name = "S235", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Fy = 235000, Fu = 360000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			model.AddMember("C1", 1, 2, 1, 1);
			model.AddMember("B1", 2, 3, 2, 1);
			using (var export = new AxisVMToIOM.AxisVMExport(application.Pointer()))
			{
				// Two groups on one export and table, as ImportSelection runs them: both bars, then the S235 beam alone.
				var ids = new List<int>();
				foreach (var beams in new[] { new[] { 1, 2 }, new[] { 2 } })
				{
					export.SetActSelection(beams, new int[0]);
					var res = new ModelBIM() { Model = new OpenModel(), Results = new SyneLin.OpenModel.Result.OpenModelResult(), Messages = new OpenMessages(), Items = new List<BIMItemId>() };
					export.FillOpenModel(res, RequestedItemsType.Substructure, CountryCode.ECEN);
					ids.Add(res.Model.Element1D.Single(e => e.Id == 2).CrossSectionBegin.Id);
				}
				Assert.Equal(ids[0], ids[1]);
			}
		}
	}
}
