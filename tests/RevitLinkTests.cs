using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Steel;
using Autodesk.Revit.UI;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Revit;
using SyneLin.OpenModel;
using Xunit;
using AsGeometry = Autodesk.AdvanceSteel.Geometry;
using AsModelling = Autodesk.AdvanceSteel.Modelling;
using RB = Autodesk.Revit.DB.ResultsBuilder;

namespace Tests
{
	public class RevitLinkTests
	{
		/// <summary>
		/// The Revit link's open model event (what RevitPrideZa raises and Revit runs on its thread)
		/// turns a selected joint of the steel fabrication model (a column and a beam meeting at its
		/// top, each standing on a Revit element) into an open model: the joint's node, the two members
		/// with their sections and steel, one connection point at the node, and the document's load case.
		/// </summary>
		[Fact]
		public void SelectedJointBecomesAnOpenModelConnection()
		{
			OpenModel model = ImportJoint(rafterAgainstRevitLine: false, unsymmetricRafter: false);

			var point = model.ConnectionPoint.Single();
			var node = model.Point3D.Single(p => p.Id == point.Node.Id);
			Assert.Equal((0.0, 0.0, 3.0), (node.X, node.Y, node.Z));
			Assert.Equal(2, model.Member1D.Count);
			Assert.Equal(new[] { "HEA200", "IPE300" }, model.CrossSection.Select(c => c.Name).OrderBy(n => n));
			Assert.Equal("S235", model.MatSteel.Single().Name);
			Assert.Equal((275e6, 430e6), (model.MatSteel.Single().fy, model.MatSteel.Single().fu));
			Assert.Equal("Self weight", model.LoadCase.Single().Name);
			Assert.Equal(0.0, RafterStart(model).X);
			// The column is drawn along its Revit line, so it keeps its steel axes: x runs up it.
			var column = model.LineSegment3D.Single(s => model.Point3D.Single(p => p.Id == s.StartPoint.Id).Z == 0.0);
			var axes = (SyneLin.OpenModel.Geometry3D.CoordSystemByVector)column.LocalCoordinateSystem;
			Assert.Equal((0.0, 0.0, 1.0), (axes.VecX.X, axes.VecX.Y, axes.VecX.Z));
		}

		/// <summary>
		/// A beam of an unsymmetric section whose Revit line runs against its steel x axis keeps its
		/// axes: its segment is turned round instead, so it starts at the beam's far end.
		/// </summary>
		[Fact]
		public void UnsymmetricBeamAgainstItsRevitLineIsTurnedRound()
		{
			OpenModel model = ImportJoint(rafterAgainstRevitLine: true, unsymmetricRafter: true);

			Assert.Equal((5.0, 0.0, 3.0), (RafterStart(model).X, RafterStart(model).Y, RafterStart(model).Z));
		}

		/// <summary>
		/// A beam among the joint's other objects (an added member) takes its section's reference-axis
		/// offset beside its own offset from the system line, as the joint's members and the Advance
		/// Steel link's added beams do: 50 mm up with the reference axis 150 mm above the centroid is
		/// an eccentricity of 100 mm down (the reference offset took the place of the beam's own).
		/// </summary>
		[Fact]
		public void AddedBeamKeepsItsOffsetBesideItsReferenceAxis()
		{
			RolledI("HEA100", 100, 96, true);
			ProfilesManager.GetProfileType(new ProfileName("HEA100")).ReferenceAxisOffsets[default(AsModelling.Beam.eRefAxis)] = new AsGeometry.Vector3d(0, 150, 0);
			var added = new AsModelling.StraightBeam("HEA100", new AsGeometry.Point3d(0, 0, 2000), new AsGeometry.Point3d(1000, 0, 2000), new AsGeometry.Vector3d(0, 0, 1))
				{ Material = "S235", Offsets = new AsGeometry.Vector2d(0, 50) };

			added.WriteToDb();
			OpenModel model = ImportJoint(false, false, false, CountryCode.ECEN, false, false, added);

			int addedId = model.Connections.Last().Beams.Single(b => b.IsAdded).Id;
			var element = model.Element1D.Single(e => e.Id == addedId);
			Assert.Equal((-0.1, -0.1), (Math.Round(element.EccentricityBeginZ, 9), Math.Round(element.EccentricityEndZ, 9)));
		}

		/// <summary>
		/// A joint's bolt sets of every grid shape become the connection's bolt grids, and its anchor
		/// an anchor grid on the concrete of the footing that drives it; under an American project's
		/// code (as the application hands it over) the steel and concrete are of that code.
		/// </summary>
		[Fact]
		public void JointBoltSetsAnchorFootingAndCodeMaterialsAreImported()
		{
			var footing = new AsModelling.FootingIsolated { Material = "C25/30", Thickness = 600, Length = 1000, Width = 1000 };
			footing.WriteToDb();
			ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Add(new ASDataObjects.AstorBase.Material() { Key = "C25/30", Name = "C25/30", RunName = "C25/30", E = 31000, weight = 2.5e-6 });
			var anchor = new AsModelling.AnchorPattern { DrivingPassiveConstructionObject = new Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject { Drivers = { footing.ObjectId } } };
			var sets = new AsModelling.ScrewBoltPattern[] { new AsModelling.ScrewBoltPattern(), new AsModelling.FinitRectScrewBoltPattern(),
				new AsModelling.InfinitRectScrewBoltPattern(), new AsModelling.InfinitMidScrewBoltPattern(), new AsModelling.CircleScrewBoltPattern(), anchor };
			Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstorJointsCalculation.Instance.TensileStressAreas[("", 20)] = 245;
			foreach (var set in sets)
			{
				set.ScrewDiameter = 20;
				set.WriteToDb();
			}

			OpenModel model = ImportJoint(false, false, false, CountryCode.American, false, false, sets);

			Assert.Equal(Enumerable.Repeat(0.02, 5), model.Connections.Single().BoltGrids.Select(grid => grid.Diameter));
			var anchorGrid = model.Connections.Single().AnchorGrids.Single();
			Assert.Equal(("C25/30", 0.02), (anchorGrid.ConcreteBlock.Material, anchorGrid.Diameter));
			Assert.IsType<SyneLin.OpenModel.Material.MatSteelAISC>(model.MatSteel.Single());
			var concrete = Assert.IsType<SyneLin.OpenModel.Material.MatConcreteACI>(model.MatConcrete.Single());
			Assert.Equal((3.1e10, 2500.0), (concrete.E, concrete.UnitMass));
		}

		/// <summary>
		/// A compound beam of the joint gets the section of its element beam's outline, in place of
		/// its own profile, which the profile library does not hold.
		/// </summary>
		[Fact]
		public void CompoundBeamGetsItsElementsOutline()
		{
			OpenModel model = ImportJoint(false, false, compoundRafter: true);

			var compound = Assert.IsType<SyneLin.OpenModel.CrossSection.CrossSectionComponent>(model.CrossSection.Single(c => c.Name == "2IPE300"));
			// The outline is the IPE300's, 150 mm wide and 300 mm deep, in metres.
			SyneLin.OpenModel.Geometry2D.PolyLine2D outline = Assert.Single(compound.Components).Geometry.Outline;
			var corners = outline.Segments.Select(s => s.EndPoint).Append(outline.StartPoint).ToList();
			Assert.Equal((0.15, 0.3), (Math.Round(corners.Max(p => p.X) - corners.Min(p => p.X), 9), Math.Round(corners.Max(p => p.Y) - corners.Min(p => p.Y), 9)));
		}

		/// <summary>
		/// A connection picked in Revit gives the link the steel beams it joins (the selection event
		/// that RevitPrideZa raises for a single connection, as Revit runs it).
		/// </summary>
		[Fact]
		public void PickedConnectionSelectsTheBeamsItJoins()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0));
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1));
			column.WriteToDb();
			beam.WriteToDb();
			var handler = new Autodesk.Revit.DB.Structure.StructuralConnectionHandler(doc) { Origin = new XYZ(0, 0, 3000 / 304.8) };
			handler.ConnectedElementIds.Add(RevitElement(doc, column, XYZ.Zero, handler.Origin).Id);
			handler.ConnectedElementIds.Add(RevitElement(doc, beam, handler.Origin, new XYZ(5000 / 304.8, 0, 3000 / 304.8)).Id);
			var picks = new IList<Reference>[] { new[] { new Reference(handler) }, new Reference[0] };
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(picks)), IntPtr.Zero);

			var selection = new GetSelectionEvent().Execute(app, RequestedItemsType.SINGLESELECTION).Single();

			Assert.Equal(new[] { column.ASId, beam.ASId }, selection.SelectedBeams.Select(b => b.ASId));
		}

		/// <summary>
		/// The checkbot's catch-all group (Substructure, id -1: the members no joint holds, by the ids
		/// the link handed out) is re-imported as those members without connection points, as the
		/// Advance Steel link answers it; the Revit link gave no model for it.
		/// </summary>
		[Fact]
		public void CatchAllGroupIsReimportedAsItsMembers()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"), false,
				new Dictionary<BuiltInCategory, Category> { [BuiltInCategory.OST_LoadCases] = new Category(new ElementId(-2000), "Load Cases", new Category[0]) });
			RolledI("HEA200", 200, 190, true);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			column.WriteToDb();
			RevitElement(doc, column, XYZ.Zero, new XYZ(0, 0, 3000 / 304.8));
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RevitCatchAll" + Guid.NewGuid());
			System.IO.Directory.CreateDirectory(dir);
			doc.PathName = System.IO.Path.Combine(dir, "Frame.rvt");
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);
			var load = new FullyLoadSelectionEvent();
			var openModel = new GetOpenModelEvent();
			var link = new RevitPrideZa(new ExternalCommandData(app), load, new GetSelectionEvent(), openModel, new HighLightConnectionEvent(), new GetSerializableSelectionEvent());
			var group = new BIMItemsGroup { Id = -1, Type = RequestedItemsType.Substructure, Items = new List<BIMItemId> { new BIMItemId { Id = (int)column.ASId, Type = BIMItemType.Member } } };

			var import = System.Threading.Tasks.Task.Run(() => link.GetModelForSelectionXML(CountryCode.ECEN, new List<BIMItemsGroup> { group }));
			RunWhenRaised(import, app, load);
			RunWhenRaised(import, app, openModel);

			OpenModel model = BimConvert.ConvertBimModel19(import.Result).Single()?.Model;
			Assert.NotNull(model);
			Assert.Equal((1, 0), (model.Member1D.Count, model.ConnectionPoint.Count));
		}

		/// <summary>
		/// A pick that the user cancels throws on Revit's thread, where Revit takes the exception; the
		/// link's import comes back with no model (the selection's error case) and the next request can
		/// raise the event again. The waiting import hung: the event's slot was never released. The
		/// document is not saved yet (Revit's path name is empty): the link starts on the back-up
		/// folder; it threw ArgumentException from Path.GetDirectoryName("") while being created.
		/// </summary>
		[Fact]
		public void CancelledPickEndsTheImportWithoutAModel()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);
			var pick = new GetSelectionEvent();
			var link = new RevitPrideZa(new ExternalCommandData(app), new FullyLoadSelectionEvent(), pick, new GetOpenModelEvent(), new HighLightConnectionEvent(), new GetSerializableSelectionEvent());

			var import = System.Threading.Tasks.Task.Run(() => link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.SINGLESELECTION));
			Assert.Throws<Autodesk.Revit.Exceptions.OperationCanceledException>(() => RunWhenRaised(import, app, pick));

			Assert.True(import.Wait(5000));
			Assert.Null(BimConvert.ConvertBimModel19(import.Result).Single()?.Model);
		}

		/// <summary>Runs a raised event on "Revit's thread" (this one), as Revit runs it once it is raised.</summary>
		private static void RunWhenRaised<T, R>(System.Threading.Tasks.Task import, UIApplication app, RevitEventWrapper<T, R> revitEvent)
		{
			for (; !import.IsCompleted; System.Threading.Thread.Sleep(10))
			{
				if (!revitEvent.resutSemapfore.WaitOne(0))
				{
					((IExternalEventHandler)revitEvent).Execute(app);
					return;
				}
				revitEvent.resutSemapfore.Release();
			}
		}

		/// <summary>
		/// A load combination that holds another combination (ULS+ = 1.0 ULS + 0.2 self weight) keeps
		/// that item as a combination item; it was dropped, leaving ULS+ as 0.2 self weight alone. A Revit
		/// envelope (ULS+) is handed on as an envelope of its items, a plain combination (ULS) as before;
		/// every combination went as the same kind, so an envelope came in as the sum of its items.
		/// </summary>
		[Fact]
		public void CombinationOfCombinationsKeepsItsInnerCombinationAndItsKind()
		{
			OpenModel model = ImportJoint(false, false, nestedCombination: true);

			var inner = model.CombiInput.Single(c => c.Name == "ULS");
			var item = model.CombiInput.Single(c => c.Name == "ULS+").Items.Single(i => i.Combination != null);
			Assert.Equal((inner.Id, 1.0), (item.Combination.Id, item.Coeff));
			Assert.Equal((1.35, 0.2), (inner.Items.Single().Coeff, model.CombiInput.Single(c => c.Name == "ULS+").Items.Single(i => i.LoadCase != null).Coeff));
			var kinds = model.CombiInput.Cast<SyneLin.OpenModel.Loading.CombiInputEC>().ToDictionary(c => c.Name, c => c.TypeCalculationCombi);
			Assert.Equal(SyneLin.OpenModel.Loading.TypeCalculationCombiEC.Envelope, kinds["ULS+"]);
			Assert.NotEqual(SyneLin.OpenModel.Loading.TypeCalculationCombiEC.Envelope, kinds["ULS"]);
		}

		/// <summary>
		/// A bulk pick of two joints into one model: the rafter is an added beam of the far joint
		/// (taken first) and a member of the corner joint. It stays one member, the corner joint's own
		/// (drawn from the corner), where the far joint's copy (drawn end to start) had the same id and
		/// a reader of the model took whichever came first.
		/// </summary>
		[Fact]
		public void BeamOfTwoJointsOfABulkPickIsOneMember()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"), false,
				new Dictionary<BuiltInCategory, Category> { [BuiltInCategory.OST_LoadCases] = new Category(new ElementId(-2000), "Load Cases", new Category[0]) });
			RolledI("HEA200", 200, 190, true);
			RolledI("IPE300", 150, 300, true);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var farColumn = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(5000, 0, 0), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var rafter = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			new[] { column, farColumn, rafter }.ToList().ForEach(b => b.WriteToDb());
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);
			var tables = Tuple.Create(new ConversionIdTable(), Tuple.Create(new ConversionIdTable(), new ConversionIdTable()));
			OpenModelContainer container = null;
			foreach (var joint in new[] { (farColumn, (AsModelling.Beam)null, 5000.0), (column, (AsModelling.Beam)rafter, 0.0) })
			{
				var members = new[] { joint.Item1, joint.Item2 }.Where(b => b != null).ToList();
				var selection = new SelectionDescriptorRevit
				{
					ConnectionPoint = new AsGeometry.Point3d(joint.Item3, 0, 3000),
					Beams = members.Select(b => b.ObjectId).ToList(),
					SelectedBeams = members,
					ConectedObjects = joint.Item2 == null ? new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { rafter.ObjectId } : new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
					SelectedRevitBeams = members.Select(b => Tuple.Create(new ElementId((int)b.ASId), b.ASId, (Element)null)).ToList(),
				};
				container = new GetOpenModelEvent().Execute(app, Tuple.Create(CountryCode.ECEN, tables.Item1, tables.Item2, selection,
					Tuple.Create(new List<ProjectItem>(), new List<ProjectItem>(), (ConversionDictionaryString)null, (ConversionDictionaryString)null),
					new List<PrideZa.Services.PersistentConversion>(), container)).Item1;
			}
			OpenModel model = BimConvert.ConvertBimModel19(BimConvert.ToXml(new List<ModelBIM> { new ModelBIM { Model = container.OpenModel } })).Single().Model;

			Assert.Equal(3, model.Member1D.Count);
			Assert.Equal(0.0, RafterStart(model).X);
			// Each joint's section (HEA200 of both columns, IPE300 of the rafter) stands once under its id.
			Assert.Equal(2, model.CrossSection.Count);
		}

		/// <summary>
		/// A bulk pick whose first joint holds the rafter as a member (with its Revit forces) and whose
		/// second holds it as an added beam: the added copy puts no zero forces after the member's own,
		/// which the results' reader (the last entry of a member wins) took as the rafter's forces.
		/// </summary>
		[Fact]
		public void BulkPickKeepsTheForcesOfAMemberThatALaterJointAdds()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HostsBTests).TypeHandle);
			var deadLoads = new Category(new ElementId(-3000), "Dead Loads");
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"), false,
				new Dictionary<BuiltInCategory, Category> { [BuiltInCategory.OST_LoadCases] = new Category(new ElementId(-2000), "Load Cases", new[] { deadLoads }) });
			var selfWeight = new Autodesk.Revit.DB.Structure.LoadCase(doc, "Self weight", deadLoads.Id);
			RolledI("HEA200", 200, 190, true);
			RolledI("IPE300", 150, 300, true);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var farColumn = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(5000, 0, 0), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var rafter = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			new[] { column, farColumn, rafter }.ToList().ForEach(b => b.WriteToDb());
			var onRevit = new[] { column, farColumn, rafter }.ToDictionary(b => b.ASId, b => RevitElement(doc, b, new XYZ(b.StartPoint.x / 304.8, 0, b.StartPoint.z / 304.8), new XYZ(b.EndPoint.x / 304.8, 0, b.EndPoint.z / 304.8)));
			var builder = RB.ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(Guid.NewGuid(), "Static", RB.UnitsSystem.Metric, RB.ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(RB.DomainResultType.X), RB.MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, RB.MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(RB.LinearResultType.Fx), RB.MeasurementResultType.Bar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, RB.MeasurementDependencyType.LoadCaseDependent);
			foreach (var b in new[] { column, farColumn, rafter })
			{
				builder.SetBarResult(onRevit[b.ASId].Id, selfWeight.Id, RB.DomainResultType.X, new[] { 0.0, 5.0 });
				builder.SetBarResult(onRevit[b.ASId].Id, selfWeight.Id, RB.LinearResultType.Fx, new[] { 7.0, 7.0 });
			}
			builder.Finish();
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);
			var tables = Tuple.Create(new ConversionIdTable(), Tuple.Create(new ConversionIdTable(), new ConversionIdTable()));
			OpenModelContainer container = null;
			foreach (var joint in new[] { (column, (AsModelling.Beam)rafter, 0.0), (farColumn, (AsModelling.Beam)null, 5000.0) })
			{
				var members = new[] { joint.Item1, joint.Item2 }.Where(b => b != null).ToList();
				var selection = new SelectionDescriptorRevit
				{
					ConnectionPoint = new AsGeometry.Point3d(joint.Item3, 0, 3000),
					Beams = members.Select(b => b.ObjectId).ToList(),
					SelectedBeams = members,
					ConectedObjects = joint.Item2 == null ? new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { rafter.ObjectId } : new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
					SelectedRevitBeams = members.Select(b => Tuple.Create(onRevit[b.ASId].Id, b.ASId, onRevit[b.ASId])).ToList(),
				};
				container = new GetOpenModelEvent().Execute(app, Tuple.Create(CountryCode.ECEN, tables.Item1, tables.Item2, selection,
					Tuple.Create(new List<ProjectItem>(), new List<ProjectItem>(), (ConversionDictionaryString)null, (ConversionDictionaryString)null),
					new List<PrideZa.Services.PersistentConversion>(), container)).Item1;
			}
			int rafterId = container.OpenModel.Connections[0].Beams.Single(b => b.OriginalModelId == rafter.ASId.ToString()).Id;
			var forces = container.OpenModelResult.ResultOnMembers.SelectMany(r => r.Members).Last(m => m.Member.Id == rafterId);

			Assert.Equal(-7.0, ((SyneLin.OpenModel.Result.ResultOfInternalForces)((SyneLin.OpenModel.Result.ResultOnSection)forces.Results[0]).Results[0]).N);
		}

		/// <summary>
		/// A rolled section whose run name carries the library's space token keeps the id the
		/// checkbot project gives its handed-on name ("HEA 240"), as the Advance Steel link keys it;
		/// the raw run name was keyed, so a section of the project came back under a new id.
		/// </summary>
		[Fact]
		public void RolledSectionKeepsTheProjectIdOfItsName()
		{
			RolledI("HEA#@§@#240", 240, 230, true);
			var link = new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN);
			link.TableCrossSection.InitMerge(new List<ProjectItem> { new ProjectItem { Identifier = 7, Name = "HEA 240" } });

			var css = link.GetCrossSection(new OpenModel(), new AsModelling.StraightBeam("HEA#@§@#240", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(1000, 0, 0), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" });

			Assert.Equal(("HEA 240", 7), (css.Name, css.Id));
		}

		/// <summary>
		/// A rafter that the column notches twice at the joint (both flanges) is cut by the column once, a
		/// welded cut as no weld of its own joins them: the check for a cut already made looked for the
		/// weld flag the other way round from the one the cut is made with, so it never found it and the
		/// rafter was cut, and welded, twice.
		/// </summary>
		[Fact]
		public void RafterNotchedTwiceByTheColumnIsCutOnce()
		{
			OpenModel model = ImportJoint(false, false, notchedRafter: true);

			Assert.True(model.Connections.Single().CutBeamByBeams.Single().IsWeld);
		}

		private static SyneLin.OpenModel.Geometry3D.Point3D RafterStart(OpenModel model)
		{
			var rafter = model.LineSegment3D.Single(s => s.StartPoint.Id != s.EndPoint.Id
				&& model.Point3D.Single(p => p.Id == s.StartPoint.Id).Z == 3.0 && model.Point3D.Single(p => p.Id == s.EndPoint.Id).Z == 3.0);
			return model.Point3D.Single(p => p.Id == rafter.StartPoint.Id);
		}

		private static OpenModel ImportJoint(bool rafterAgainstRevitLine, bool unsymmetricRafter, bool compoundRafter = false, CountryCode code = CountryCode.ECEN, bool nestedCombination = false, bool notchedRafter = false, params Autodesk.AdvanceSteel.CADAccess.FilerObject[] connected)
		{
			var deadLoads = new Category(new ElementId(-3000), "Dead Loads");
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"), false,
				new Dictionary<BuiltInCategory, Category> { [BuiltInCategory.OST_LoadCases] = new Category(new ElementId(-2000), "Load Cases", new[] { deadLoads }) });
			var selfWeight = new Autodesk.Revit.DB.Structure.LoadCase(doc, "Self weight", deadLoads.Id);
			if (nestedCombination)
			{
				var uls = new Autodesk.Revit.DB.Structure.LoadCombination(doc, "ULS", default, new[] { new Autodesk.Revit.DB.Structure.LoadComponent(selfWeight.Id, 1.35) });
				new Autodesk.Revit.DB.Structure.LoadCombination(doc, "ULS+", Autodesk.Revit.DB.Structure.LoadCombinationType.Envelope, new[] { new Autodesk.Revit.DB.Structure.LoadComponent(uls.Id, 1.0), new Autodesk.Revit.DB.Structure.LoadComponent(selfWeight.Id, 0.2) });
			}
			string rafterSection = unsymmetricRafter ? "UPE300" : "IPE300";
			RolledI("HEA200", 200, 190, true);
			RolledI(rafterSection, 150, 300, !unsymmetricRafter);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			AsModelling.Beam beam = new AsModelling.StraightBeam(rafterSection, new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			if (compoundRafter)
			{
				var compound = new AsModelling.CompoundStraightBeam("2" + rafterSection, beam.StartPoint, beam.EndPoint, new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
				compound.Elements.Add((AsModelling.StraightBeam)beam);
				beam = compound;
			}
			column.WriteToDb();
			beam.WriteToDb();
			// The column's joint copes the rafter's two flanges at the corner: two notches, both driven by the column.
			for (int i = 0; notchedRafter && i < 2; i++)
			{
				var notch = new AsModelling.BeamMultiContourNotch { DrivingPassiveConstructionObject = new Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject { Drivers = { column.ObjectId } } };
				notch.WriteToDb();
				beam.Features.Add(notch.ObjectId);
			}
			XYZ top = new XYZ(0, 0, 3000 / 304.8), far = new XYZ(5000 / 304.8, 0, 3000 / 304.8);
			Element revitColumn = RevitElement(doc, column, new XYZ(0, 0, 0), top);
			Element revitBeam = rafterAgainstRevitLine ? RevitElement(doc, beam, far, top) : RevitElement(doc, beam, top, far);
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);

			var selection = new SelectionDescriptorRevit
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { column.ObjectId, beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { column, beam },
				ConectedObjects = connected.Select(o => o.ObjectId).ToList(),
				SelectedRevitBeams = new List<Tuple<ElementId, long, Element>>
				{
					Tuple.Create(revitColumn.Id, column.ASId, revitColumn),
					Tuple.Create(revitBeam.Id, beam.ASId, revitBeam),
				},
			};

			var result = new GetOpenModelEvent().Execute(app, Tuple.Create(code, new ConversionIdTable(),
				Tuple.Create(new ConversionIdTable(), new ConversionIdTable()), selection,
				Tuple.Create(new List<ProjectItem>(), new List<ProjectItem>(), (ConversionDictionaryString)null, (ConversionDictionaryString)null),
				new List<PrideZa.Services.PersistentConversion>(), (OpenModelContainer)null));
			return result.Item1.OpenModel;
		}

		private static Element RevitElement(Document doc, AsModelling.Beam beam, XYZ start, XYZ end)
		{
			var element = new FamilyInstance(doc) { Location = new LocationCurve(new Line(start, end)) };
			new SteelElementProperties(element, beam.GetUniqueId());
			return element;
		}

		private static void RolledI(string name, double width, double height, bool symmetric)
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName(name));
			profile.SectionClass = "I";
			profile.IsSymmetric = symmetric;
			profile.Values[ProfileType.eCommonData.kWidth] = width;
			profile.Values[ProfileType.eCommonData.kHeight] = height;
			profile.Values[ProfileType.eCommonData.kThick1] = 7;
			profile.Values[ProfileType.eCommonData.kThick2] = 10;
			profile.Values[ProfileType.eCommonData.kRad1] = 15;
		}
	}
}
