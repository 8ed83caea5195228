using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.Plugin;
using SAP2000v1;
using SAP2000v21PlugIn_PrideZa;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Loading;
using Xunit;

namespace Tests
{
	public class Sap2000LinkTests
	{
		// A portal corner saved as <temp>/Frame.sdb: column C1 (N1-N2, a 300x200 rectangle turned
		// 90 degrees about its axis), beam B1 (N2-N3, IPE300 by name), steel S355, two patterns and a combination of them.
		static StandInModel Corner(string dir) => Corner(new StandInModel(Path.Combine(dir, "Frame.sdb")));

		static T Corner<T>(T model) where T : StandInModel
		{
			model.AddPoint("N1", 0, 0, 0);
			model.AddPoint("N2", 0, 0, 3);
			model.AddPoint("N3", 4, 0, 3);
			model.AddSteel("S355", 210e9, 0.3, 1.2e-5, 355e6, 490e6, 7850);
			model.AddSection("R300x200", "S355", 0.3, 0.2);
			model.AddSection("IPE300", "S355");
			model.AddFrame("C1", "N1", "N2", "R300x200", 90);
			model.AddFrame("B1", "N2", "N3", "IPE300");
			model.AddLoadPattern("DEAD", eLoadPatternType.Dead);
			model.AddLoadPattern("LIVE", eLoadPatternType.Live);
			model.AddCombo("ULS1", (eCNameType.LoadCase, "DEAD", 1.35), (eCNameType.LoadCase, "LIVE", 1.5));
			model.AddCombo("ULS2", (eCNameType.LoadCombo, "ULS1", 1.0), (eCNameType.LoadCombo, "ULS2", 2.0));
			return model;
		}

		static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "sap-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		// The checkbot asks the link for SAP2000's selection as a connection: the selected point
		// becomes a connection of the selected frames that meet there, with the frames' sections
		// and material, the patterns as load cases and the combinations; the export is written
		// beside the model with its conversion table.
		[Fact]
		public void ActiveSelectionExportsTheSelectedCornerAsAConnection()
		{
			string dir = TempDir();
			var model = Corner(dir);
			model.PointObj.SetSelected("N2", true);
			model.FrameObj.SetSelected("C1", true);
			model.FrameObj.SetSelected("B1", true);
			IApplicationBIM link = new PrideZaClient.PluginFactory(model, null).Create();
			((SAP_PrideZa)link).IxvolixRun = true;

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single();

			ConnectionPoint connection = bim.Model.ConnectionPoint.Single();
			Assert.Equal(2, connection.ConnectedMembers.Count);
			Assert.Equal(new[] { "B1", "C1" }, bim.Model.Member1D.Select(m => m.Name).OrderBy(n => n));
			Assert.Equal(3, bim.Model.Point3D.Single(p => p.Name == "N3").Z);
			// The column runs up: its local 2 axis is global +X in SAP2000, the member's -z, so it
			// turns half round more than its 90 degrees.
			Assert.Equal(System.Math.PI / 2 + System.Math.PI, bim.Model.Element1D.Single(e => e.Name == "EC1").RotationRx, 9);
			Assert.Equal(0, bim.Model.Element1D.Single(e => e.Name == "EB1").RotationRx);
			var beamLine = (SyneLin.OpenModel.Geometry3D.LineSegment3D)bim.Model.GetObject(bim.Model.Element1D.Single(e => e.Name == "EB1").Segment);
			Assert.Equal(("N2", "N3"), (((SyneLin.OpenModel.Geometry3D.Point3D)bim.Model.GetObject(beamLine.StartPoint)).Name, ((SyneLin.OpenModel.Geometry3D.Point3D)bim.Model.GetObject(beamLine.EndPoint)).Name));
			var rectangle = (CrossSectionParameter)bim.Model.CrossSection.Single(c => c.Name == "R300x200");
			Assert.Equal(CrossSectionType.Rect, rectangle.CrossSectionType);
			Assert.Equal(new[] { 0.2, 0.3 }, rectangle.Parameters.OfType<ParameterDouble>().Select(p => p.Value));
			Assert.Equal(CrossSectionType.UniqueName, ((CrossSectionParameter)bim.Model.CrossSection.Single(c => c.Name == "IPE300")).CrossSectionType);
			Assert.Equal((355e6, 490e6), (bim.Model.MatSteel.Single().fy, bim.Model.MatSteel.Single().fu));
			Assert.Equal(new[] { "DEAD", "LIVE" }, bim.Model.LoadCase.Select(l => l.Name));
			Assert.Equal(BIMItemType.Node, bim.Items.Single().Type);
			Assert.Equal(connection.Id, bim.Items.Single().Id);
			// No analysis has run, so no member has forces.
			Assert.Empty(bim.Results.ResultOnMembers);

			string exportDir = Path.Combine(dir, "PrideZa_Frame");
			Assert.True(File.Exists(Path.Combine(exportDir, "Frame.xml")));
			Assert.Equal("/members:C1,B1 /nodes:N2", File.ReadAllText(Path.Combine(exportDir, "Frame.xmlIdea")));
			Assert.True(File.Exists(Path.Combine(exportDir, "SAP2000_ConversionTable.xml")));
		}

		// A column 1 mm off plumb over 3 m (sine 3e-4) is vertical to SAP2000, which turns its local 2
		// axis to global +X; the open model takes it as leaning, with its z along -Y (the lean's
		// opposite), so the section turns a quarter round, not half round as a plumb column's.
		[Fact]
		public void ColumnALittleOffPlumbTurnsItsLocal2AxisToGlobalX()
		{
			cSapModel sap = Corner(new StandInModel(Path.Combine(TempDir(), "Frame.sdb")));
			((StandInModel)sap).AddPoint("N4", 0, 0.001, 3);
			((StandInModel)sap).AddFrame("C2", "N1", "N4", "R300x200");
			var importer = new SAP2000ToIDEAOpenModelBase.SAP2000v21ToIOM();
			var open = new SyneLin.OpenModel.OpenModel();
			cPluginCallback callback = null;
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings(), ref sap, ref open);
			importer.AddSMemberToOpenModel(ref sap, ref callback, open, null, new List<string> { "C2" });

			Assert.Equal(System.Math.PI / 2, open.Element1D.Single().RotationRx, 9);
		}

		// A model run in SAP2000: beam B1 has forces at its far end (4 m), twice DEAD's under LIVE.
		class RunModel : StandInModel, cAnalysisResults, cAnalysisResultsSetup
		{
			string selectedCase;

			public RunModel(string fileName) : base(fileName) { }

			public new int SetCaseSelectedForOutput(string Name, bool Selected = true)
			{
				selectedCase = Name;
				return 0;
			}

			public new int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
			{
				NumberResults = Name == "B1" ? 1 : 0;
				double f = selectedCase == "DEAD" ? 1 : 2;
				ObjSta = new[] { 4.0 }; P = new[] { -10.0 * f }; V2 = new[] { 20.0 }; V3 = new[] { 1.0 }; T = new[] { 0.5 }; M2 = new[] { 2.0 }; M3 = new[] { -30.0 };
				return 0;
			}
		}

		// SAP2000's frame forces are turned to the member's axes, as its section is: local 2 (the
		// depth) is the member's z and its 3 axis the member's -y, so V2 and M3 act on the major axis;
		// SAP2000's positive face forces take the open model's signs (hogging M3 -30 stays My -30);
		// M2 presses the positive 3 face (-y), so M2 2 is Mz -2. The station holds each case's forces, with
		// its case, in one set of results, as the other links' stations do (each case's came as a set of its own).
		[Fact]
		public void FrameForcesOfACaseGoToTheMembersMajorAxis()
		{
			cSapModel sap = Corner(new RunModel(Path.Combine(TempDir(), "Frame.sdb")));
			var importer = new SAP2000ToIDEAOpenModelBase.SAP2000v21ToIOM();
			var open = new SyneLin.OpenModel.OpenModel();
			var results = new SyneLin.OpenModel.Result.OpenModelResult();
			cPluginCallback callback = null;
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { FileName = sap.GetModelFilename() }, ref sap, ref open);
			importer.AddSMemberToOpenModel(ref sap, ref callback, open, null, new List<string> { "B1" });
			importer.GetLoadCases(ref sap, open);
			importer.CreateIDEAOpenModelResults(ref sap, open, ref results);

			var section = (SyneLin.OpenModel.Result.ResultOnSection)results.ResultOnMembers.Single().Members.Single().Results.Single();
			Assert.Equal(1.0, section.Position);
			var all = section.Results.Cast<SyneLin.OpenModel.Result.ResultOfInternalForces>().ToList();
			Assert.Equal(new[] { ("DEAD", -10.0), ("LIVE", -20.0) }, all.Select(f => (open.LoadCase.Single(l => l.Id == f.Loading.Id).Name, f.N)));
			var forces = all[0];
			Assert.Equal((-10.0, 1.0, -20.0, 0.5, -30.0, -2.0), (forces.N, forces.Qy, forces.Qz, forces.Mx, forces.My, forces.Mz));
		}

		// An American project's model holds its steel as the American code's material (the checker
		// reads a project's materials by its code), with SAP2000's strengths and mass (it had none).
		[Fact]
		public void SteelOfAnAmericanProjectIsTheAmericanCodesSteel()
		{
			cSapModel sap = Corner(TempDir());
			var importer = new SAP2000ToIDEAOpenModelBase.SAP2000v21ToIOM();
			var open = new SyneLin.OpenModel.OpenModel();
			cPluginCallback callback = null;
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { FileName = sap.GetModelFilename(), CountryCode = SyneLin.OpenModel.CountryCode.American }, ref sap, ref open);
			importer.AddSMemberToOpenModel(ref sap, ref callback, open, null, new List<string> { "B1" });

			var steel = Assert.IsType<SyneLin.OpenModel.Material.MatSteelAISC>(open.MatSteel.Single());
			Assert.Equal((355e6, 7850.0, 0.3), (steel.fy, steel.UnitMass, steel.Poisson));
			Assert.Equal(210e9 / 2.6, steel.G, 3);

			// A Russian project's steel has the fixed gamma M 1.03 that the other links give it.
			sap = Corner(TempDir());
			open = new SyneLin.OpenModel.OpenModel();
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { FileName = sap.GetModelFilename(), CountryCode = SyneLin.OpenModel.CountryCode.RUS }, ref sap, ref open);
			importer.AddSMemberToOpenModel(ref sap, ref callback, open, null, new List<string> { "B1" });
			Assert.Equal(1.03, Assert.IsType<SyneLin.OpenModel.Material.MatSteelRUS>(open.MatSteel.Single()).GammaM);
		}

		// A concrete frame's material is a concrete of the project's code with SAP2000's fc, as the
		// other links hand theirs on (it came as a steel with fy 0).
		[Fact]
		public void ConcreteFrameComesWithTheCodesConcrete()
		{
			var model = Corner(TempDir());
			model.AddConcrete("C30/37", 33e9, 0.2, 1e-5, 30e6, 2500);
			model.AddSection("R400", "C30/37", 0.4, 0.4);
			model.AddFrame("C2", "N3", "N1", "R400");
			cSapModel sap = model;
			var importer = new SAP2000ToIDEAOpenModelBase.SAP2000v21ToIOM();
			var open = new SyneLin.OpenModel.OpenModel();
			cPluginCallback callback = null;
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { FileName = sap.GetModelFilename() }, ref sap, ref open);
			importer.AddSMemberToOpenModel(ref sap, ref callback, open, null, new List<string> { "C2" });

			var concrete = Assert.IsType<SyneLin.OpenModel.Material.MatConcreteEc2>(open.MatConcrete.Single());
			Assert.Equal((30e6, 33e9, 2500.0), (concrete.Fck, concrete.E, concrete.UnitMass));
			Assert.Empty(open.MatSteel);
		}

		// A combination holds load cases and other combinations with their factors; one that holds
		// itself is not followed round again. An envelope (SAP2000's kind 1) stays an envelope.
		[Fact]
		public void CombinationsKeepTheirFactorsAndNestedCombinations()
		{
			var model = Corner(TempDir());
			model.SetTypeOAPI("ULS2", 1);
			cSapModel sap = model;
			var importer = new SAP2000ToIDEAOpenModelBase.SAP2000v21ToIOM();
			var open = new SyneLin.OpenModel.OpenModel();
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { FileName = sap.GetModelFilename() }, ref sap, ref open);
			importer.GetLoadCases(ref sap, open);
			importer.GetCombination(ref sap, open);

			CombiInput uls1 = open.CombiInput.Single(c => c.Name == "ULS1");
			Assert.Equal(new[] { 1.35, 1.5 }, uls1.Items.Select(i => i.Coeff));
			Assert.Equal("LIVE", ((LoadCase)uls1.Items[1].LoadCase.Element).Name);
			CombiItem nested = open.CombiInput.Single(c => c.Name == "ULS2").Items.Single();
			Assert.Same(uls1, nested.Combination.Element);
			Assert.Equal(new[] { TypeCalculationCombiEC.Linear, TypeCalculationCombiEC.Envelope }, open.CombiInput.Cast<CombiInputEC>().OrderBy(c => c.Name).Select(c => c.TypeCalculationCombi).ToArray());
			Assert.Equal(LoadGroupType.Permanent, ((LoadGroup)open.LoadCase[0].LoadGroup.Element).GroupType);
			Assert.Equal(LoadGroupType.Variable, ((LoadGroup)open.LoadCase[1].LoadGroup.Element).GroupType);
			var live = (LoadGroupEC)open.LoadCase[1].LoadGroup.Element;
			Assert.Equal(new[] { 0.7, 0.5, 0.3 }, new[] { live.Psi0, live.Psi1, live.Psi2 });
		}

		// The checkbot hands back the ids it was given: the link selects those frames in SAP2000
		// (and nothing else) and exports them as members, under the same ids.
		[Fact]
		public void SelectionByIdsSelectsTheFramesInSapAndExportsThemAsMembers()
		{
			var model = Corner(TempDir());
			model.FrameObj.SetSelected("B1", true);
			IApplicationBIM link = new PrideZaClient.PluginFactory(model, null).Create();
			((SAP_PrideZa)link).IxvolixRun = true;
			List<BIMItemId> ids = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Members)).Single().Items;
			model.PointObj.SetSelected("N1", true);
			model.FrameObj.SetSelected("C1", true);

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetModelForSelectionXML(SyneLin.OpenModel.CountryCode.ECEN,
				new List<BIMItemsGroup> { new BIMItemsGroup { Type = RequestedItemsType.Members, Items = ids } })).Single();

			Assert.Equal(ids.Single().Id, bim.Model.Member1D.Single().Id);
			Assert.Equal("B1", bim.Model.Member1D.Single().Name);
			bool selected = true;
			model.PointObj.GetSelected("N1", ref selected);
			Assert.False(selected);
			Assert.Equal(1, model.RefreshCount);
		}
		// ETABS's link reads its model through the same importer: the selected corner becomes a
		// connection, with ids from ETABS's own conversion table, saved beside the model.
		[Fact]
		public void EtabsActiveSelectionExportsTheSelectedCornerAsAConnection()
		{
			string dir = TempDir();
			var model = new ETABSv1.StandInModel(Path.Combine(dir, "Tower.edb"));
			model.AddPoint("1", 0, 0, 0);
			model.AddPoint("2", 0, 0, 3.5);
			model.AddPoint("3", 6, 0, 3.5);
			model.AddSteel("A992Fy50", 199.9e9, 0.3, 1.17e-5, 345e6, 448e6);
			model.AddSection("W14X90", "A992Fy50");
			model.AddFrame("C1", "1", "2", "W14X90");
			model.AddFrame("B1", "2", "3", "W14X90");
			model.AddLoadPattern("Dead", ETABSv1.eLoadPatternType.Dead);
			model.PointObj.SetSelected("2", true);
			model.FrameObj.SetSelected("C1", true);
			model.FrameObj.SetSelected("B1", true);
			var link = (PrileNor.ETABS_PrideZa)new PrileNor.PrideZaClient.PluginFactory(model, null).Create();
			link.IxvolixRun = true;

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single();

			Assert.Equal(2, bim.Model.ConnectionPoint.Single().ConnectedMembers.Count);
			Assert.Equal("W14X90", bim.Model.CrossSection.Single().Name);
			Assert.Equal((345e6, 448e6), (bim.Model.MatSteel.Single().fy, bim.Model.MatSteel.Single().fu));
			var far = bim.Model.Point3D.Single(p => p.Name == "3");
			Assert.Equal((6.0, 0.0, 3.5), (far.X, far.Y, far.Z));
			Assert.Equal("Dead", bim.Model.LoadCase.Single().Name);
			var table = PrileNor.ETABSv18ToIOM.GetConversiontTables(Path.Combine(dir, "PrideZa_Tower"));
			Assert.Equal("C1", table.TableMembers.GetSaveKey(bim.Model.Member1D.Single(m => m.Name == "C1").Id));
			// The checkbot's request for members gets the selected frames as members.
			ModelBIM members = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Members)).Single();
			Assert.Equal(new[] { "B1", "C1" }, members.Model.Member1D.Select(m => m.Name).OrderBy(n => n));
			// The link reports the selected joint as a node, as the other links and the checkbot
			// name it, and selects the connection's node again when the checkbot hands it back.
			Assert.Contains(link.GetActiveSelection(), i => i.Type == BIMItemType.Node);
			ModelBIM again = BimConvert.ConvertBimModel19(link.GetModelForSelectionXML(SyneLin.OpenModel.CountryCode.ECEN,
				new List<BIMItemsGroup> { new BIMItemsGroup { Type = RequestedItemsType.Connections, Items = bim.Items } })).Single();
			Assert.Equal("Con 2", again.Model.ConnectionPoint.Single().Name);
		}

		// ETABS waits for its plug-in's Finish: a checkbot that can't be started (here the .exe beside
		// the plug-in is no program this machine runs) still ends the plug-in's run (the link's Closed case).
		[Fact]
		public void EtabsPlugInFinishesWhenTheCheckbotCannotStart()
		{
			ETABSv1.cSapModel model = new ETABSv1.StandInModel(Path.Combine(TempDir(), "Tower.edb"));
			var host = new EtabsCallback();
			ETABSv1.cPluginCallback callback = host;
			new PrileNor.cPlugin().Main(ref model, ref callback);
			Assert.True(host.Finished.Wait(10000));
		}

		private class EtabsCallback : ETABSv1.cPluginCallback
		{
			public readonly System.Threading.ManualResetEventSlim Finished = new System.Threading.ManualResetEventSlim();

			public void Finish(int iVal) => Finished.Set();
		}

		// The checkbot asks the STAAD.Pro link (062, 117) for the selected corner of a Z-up model
		// as a connection: the nodes keep their coordinates, the solid rectangle is read from the
		// program's dimensions, the rolled section (not a solid rectangle) goes by its name, and the
		// program's steel comes in Pa, as the steel of the project's (American) code, which the model
		// carries as the other links' models do.
		[Fact]
		public void StaadProActiveSelectionExportsTheSelectedCornerAsAConnection()
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			string file = Path.Combine(TempDir(), "Frame.std");
			File.WriteAllLines(file, new[] { "STAAD SPACE", "SET Z UP", "FINISH" });
			var staad = new StaadPublicNS.StandInOpenSTAAD(file);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 0, 0, 3);
			staad.AddNode(3, 4, 0, 3);
			staad.AddMaterial("STEEL", 2.05e8, 76.8195, 0.3, 1.2e-5);
			staad.AddSection("R300X200", 0.2, 0.3, 0.06);
			staad.AddSection("IPE300", 0.15, 0.3, 0.00538);
			staad.AddMember(1, 1, 2, "R300X200", "STEEL");
			staad.AddMember(2, 2, 3, "IPE300", "STEEL");
			staad.Geometry.SelectNode(2);
			staad.Geometry.SelectBeam(1);
			staad.Geometry.SelectBeam(2);
			var link = (EvlaNex.StaadPro_PrideZa)new EvlaNex.PluginFactory(staad).Create();
			link.IxvolixRun = true;

			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.American, RequestedItemsType.Connections)).Single();

			Assert.Equal(new[] { 1, 2 }, bim.Model.ConnectionPoint.Single().ConnectedMembers.Select(m => m.Id).OrderBy(i => i));
			var corner = bim.Model.Point3D.Single(p => p.Id == 3);
			Assert.Equal((4.0, 0.0, 3.0), (corner.X, corner.Y, corner.Z));
			var beamLine = (SyneLin.OpenModel.Geometry3D.LineSegment3D)bim.Model.GetObject(bim.Model.Element1D.Single(e => e.Id == 2).Segment);
			Assert.Equal((2, 3), (beamLine.StartPoint.Id, beamLine.EndPoint.Id));
			var sections = bim.Model.CrossSection.Cast<CrossSectionParameter>().ToDictionary(c => c.Name);
			Assert.Equal(CrossSectionType.Rect, sections["R300X200"].CrossSectionType);
			Assert.Equal(new[] { 0.2, 0.3 }, sections["R300X200"].Parameters.OfType<ParameterDouble>().Select(p => p.Value));
			Assert.Equal(CrossSectionType.FromUniqueName, sections["IPE300"].CrossSectionType);
			Assert.Equal(2.05e11, Assert.IsType<SyneLin.OpenModel.Material.MatSteelAISC>(bim.Model.MatSteel.Single()).E, 3);
			Assert.Equal(SyneLin.OpenModel.CountryCode.American, bim.Model.OriginSettings.CountryCode);
			// The checkbot's request for members gets the selected beams as members, as from SAP2000 and ETABS.
			ModelBIM members = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.American, RequestedItemsType.Members)).Single();
			Assert.Equal(new[] { 1, 2 }, members.Model.Member1D.Select(m => m.Id).OrderBy(i => i));
		}

		// A STAAD.Pro model that has been run: every member carries a torque of 2 kNm and a
		// compression of 5 kN (STAAD.Pro's end forces act on the member: +2 and +5 at its start,
		// -2 and -5 at its end).
		public class RunStaad : StaadPublicNS.StandInOpenSTAAD
		{
			public RunStaad(string file) : base(file) { }
			public RunStaad Output => this;
			public void GetMemberEndForces(int member, int end, int loadCase, ref double[] results) { results[0] = end == 0 ? 5 : -5; results[3] = end == 0 ? 2 : -2; }
		}

		// A member's torque (about its own x) is turned alike whether the model has Y or Z up; the forces
		// are a 1D member's results, as SAP2000's and Robot's are: the results' reader takes only those as
		// the member's (they came as no type, and were left out). Both ends take the start's signs.
		[Fact]
		public void StaadProTorqueHasOneSignWithYOrZUpOnA1DMember()
		{
			Assert.Equal((-2000.0, -2000.0), (StaadStartTorque(false), StaadStartTorque(true)));
			var ends = StaadResult(false).Results.Cast<SyneLin.OpenModel.Result.ResultOnSection>().Select(s => (SyneLin.OpenModel.Result.ResultOfInternalForces)s.Results.Single());
			Assert.Equal(new[] { (-5000.0, -2000.0), (-5000.0, -2000.0) }, ends.Select(f => (f.N, f.Mx)));
			Assert.Equal(SyneLin.OpenModel.Result.MemberType.Member1D, StaadResult(false).Member.MemberType);
		}

		static double StaadStartTorque(bool zUp)
		{
			var start = (SyneLin.OpenModel.Result.ResultOnSection)StaadResult(zUp).Results[0];
			return ((SyneLin.OpenModel.Result.ResultOfInternalForces)start.Results.Single()).Mx;
		}

		static SyneLin.OpenModel.Result.ResultOnMember StaadResult(bool zUp)
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			string file = Path.Combine(TempDir(), "Beam.std");
			File.WriteAllLines(file, zUp ? new[] { "SET Z UP" } : new string[0]);
			File.WriteAllText(Path.ChangeExtension(file, "scn"), string.Empty);
			var staad = new RunStaad(file);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 4, 0, 0);
			staad.AddMaterial("STEEL", 2.05e8, 76.8195, 0.3, 1.2e-5);
			staad.AddSection("R300X200", 0.2, 0.3, 0.06);
			staad.AddMember(1, 1, 2, "R300X200", "STEEL");
			staad.AddLoadCase(1, "DEAD", 0);
			var importer = new WelleNex.StaadProToIOM(staad) { myConversionTable = WelleNex.StaadProToIOM.GetConversionTable(TempDir()) };
			var model = new SyneLin.OpenModel.OpenModel();
			var messages = new SyneLin.OpenModel.Message.OpenMessages();
			var results = new SyneLin.OpenModel.Result.OpenModelResult();
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { CountryCode = SyneLin.OpenModel.CountryCode.ECEN }, ref model, ref messages);
			importer.AddBeamsToOpenModel(model, messages, new List<int> { 1 });
			importer.GetLoadCases(model);
			importer.CreateIDEAOpenModelResults(model, ref results);
			return results.ResultOnMembers.Single().Members.Single();
		}

		// A STAAD.Pro combination (3) that refers to a later one (4) builds 4 as its item; the
		// model then holds each combination once, as when 4 refers to 3.
		[Fact]
		public void StaadProCombinationOfALaterCombinationStandsOnce()
		{
			var staad = new StaadPublicNS.StandInOpenSTAAD(Path.Combine(TempDir(), "Beam.std"));
			staad.AddLoadCase(1, "DEAD", 0);
			staad.AddLoadCase(2, "LIVE", 1);
			staad.AddCombination(3, "ALL", (4, 1.0), (2, 1.5));
			staad.AddCombination(4, "ULS", (1, 1.35), (2, 1.5));
			var importer = new WelleNex.StaadProToIOM(staad);
			var model = new SyneLin.OpenModel.OpenModel();
			importer.GetLoadCases(model);
			importer.GetCombination(model);

			Assert.Equal(new[] { 3, 4 }, model.CombiInput.Select(c => c.Id).OrderBy(i => i));
			Assert.Same(model.CombiInput.Single(c => c.Id == 4), model.CombiInput.Single(c => c.Id == 3).Items[0].Combination.Element);
			Assert.Equal(new[] { 1.35, 1.5 }, model.CombiInput.Single(c => c.Id == 4).Items.Select(i => i.Coeff));
			Assert.Equal(new[] { "Permanent", "Variable" }, model.LoadCase.OrderBy(c => c.Id).Select(c => ((LoadGroup)model.GetObject(c.LoadGroup)).GroupType.ToString()));
		}

		// An English (kip, inch) model's steel: E of 29000 ksi, a weight density of 0.000283
		// kip/in3 and an expansion of 6.5e-6 per °F come in Pa, kg/m3 and per K (29000 * 6.8948e6 =
		// 1.9995e11 Pa, 7833 kg/m3 and 1.17e-5 /K), as a metric model's do.
		[Fact]
		public void StaadProEnglishSteelComesInPaAndKgPerCubicMetre()
		{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			var staad = new StaadPublicNS.StandInOpenSTAAD(Path.Combine(TempDir(), "Beam.std"), 1);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 120, 0, 0);
			staad.AddMaterial("STEEL", 29000, 0.000283, 0.3, 6.5e-6);
			staad.AddSection("R12X8", 8, 12, 96);
			staad.AddMember(1, 1, 2, "R12X8", "STEEL");
			var importer = new WelleNex.StaadProToIOM(staad) { myConversionTable = WelleNex.StaadProToIOM.GetConversionTable(TempDir()) };
			var model = new SyneLin.OpenModel.OpenModel();
			var messages = new SyneLin.OpenModel.Message.OpenMessages();
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { CountryCode = SyneLin.OpenModel.CountryCode.ECEN }, ref model, ref messages);
			importer.AddBeamsToOpenModel(model, messages, new List<int> { 1 });

			var steel = model.MatSteel.Single();
			Assert.Equal(1.9995, steel.E / 1e11, 4);
			Assert.Equal(7833, steel.UnitMass, 0);
			Assert.Equal(1.17e-5, steel.ThermalExpansion, 10);

			// A Russian project's steel has the fixed gamma M 1.03 that the other links give it.
			importer = new WelleNex.StaadProToIOM(staad) { myConversionTable = WelleNex.StaadProToIOM.GetConversionTable(TempDir()) };
			model = new SyneLin.OpenModel.OpenModel();
			importer.CreateIDEAOpenModel(new SyneLin.OpenModel.Message.IOMSettings { CountryCode = SyneLin.OpenModel.CountryCode.RUS }, ref model, ref messages);
			importer.AddBeamsToOpenModel(model, messages, new List<int> { 1 });
			Assert.Equal(1.03, Assert.IsType<SyneLin.OpenModel.Material.MatSteelRUS>(model.MatSteel.Single()).GammaM);
		}
	}
}
