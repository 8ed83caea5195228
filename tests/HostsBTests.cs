using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using Autodesk.Revit.DB.Structure;
using PrideZa.CADCommon;
using Xunit;
using AsGeometry = Autodesk.AdvanceSteel.Geometry;
using AsModelling = Autodesk.AdvanceSteel.Modelling;

namespace Tests
{
	public class HostsBTests
	{
		/// <summary>Revit starts the results builder once a session, as an add-in manifest names it.</summary>
		static HostsBTests()
		{
			var application = (IExternalDBApplication)typeof(ResultsAccess).Assembly.CreateInstance("Autodesk.Revit.DB.ResultsBuilder.ResultsBuilderApplication");
			application.OnStartup(new Autodesk.Revit.ApplicationServices.ControlledApplication(new AddInId(Guid.NewGuid())));
		}

		/// <summary>
		/// Revit starts the results builder as an add-in manifest names it (by its full class name,
		/// through its public constructor and IExternalDBApplication); the builder then writes a
		/// package into the document's extensible storage, and a new access to the same document
		/// finds it there and reads the bar's graph back.
		/// </summary>
		[Fact]
		public void ResultsBuilderKeepsBarResultsInTheDocument()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var beam = new FamilyInstance(doc);
			var loadCase = new LoadCase(doc, "LC1", ElementId.InvalidElementId);
			var guid = Guid.NewGuid();

			ResultsPackageBuilder builder = ResultsAccess.CreateResultsAccess(doc)
				.CreateResultsPackage(guid, "Static", UnitsSystem.Metric, ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(DomainResultType.X), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(LinearResultType.Fx), MeasurementResultType.Bar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.SetBarResult(beam.Id, loadCase.Id, DomainResultType.X, new[] { 0.0, 0.5, 1.0 });
			builder.SetBarResult(beam.Id, loadCase.Id, LinearResultType.Fx, new[] { 10.0, 20.0, 30.0 });
			builder.Finish();

			ResultsPackage package = ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid);
			LineGraph graph = package.GetLineGraphs(new[] { beam.Id }, new[] { loadCase.Id }, new[] { LinearResultType.Fx }).Single();

			Assert.Equal("Static", package.Name);
			Assert.Equal(new[] { (0.0, 10.0), (0.5, 20.0), (1.0, 30.0) }, graph.Points.Select(p => (p.U, p.V)));

			// A surface's line results keep where one line ends and the next begins (the latest
			// layout stores the lines' lengths), so a new access reads two lines back as two graphs.
			var slab = new FamilyInstance(doc);
			guid = Guid.NewGuid();
			builder = ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(guid, "Lines", UnitsSystem.Metric, ResultsPackageTypes.Static);
			foreach (var domain in new[] { DomainResultType.XL, DomainResultType.YL, DomainResultType.ZL, DomainResultType.XR, DomainResultType.YR, DomainResultType.ZR })
				builder.AddMeasurement(domain.ToString(), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(SurfaceResultType.LineLoadZ), MeasurementResultType.LineSurface, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.SetSurfaceResults(slab.Id, loadCase.Id, new[]
			{
				new SurfaceLineResults(new[] { new SurfaceLineNodeResults(0, 0, 0) { LoadZ = 1 }, new SurfaceLineNodeResults(1, 0, 0) { LoadZ = 2 } }),
				new SurfaceLineResults(new[] { new SurfaceLineNodeResults(0, 1, 0) { LoadZ = 3 }, new SurfaceLineNodeResults(1, 1, 0) { LoadZ = 4 } }),
			});
			builder.Finish();
			var lines = ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid).GetSurfaceLineGraphs(new[] { slab.Id }, new[] { loadCase.Id }, new[] { SurfaceResultType.LineLoadZ });
			Assert.Equal(new[] { new[] { 1.0, 2.0 }, new[] { 3.0, 4.0 } }, lines.Select(l => l.Values.ToArray()));
		}

		/// <summary>
		/// A bar's node results asked for a linear combination come back as one row a node, the
		/// factored sum of its load cases (1 x LC1 + 2 x LC2), under the combination's id.
		/// </summary>
		[Fact]
		public void ResultsBuilderSumsABarsNodeResultsOverACombination()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var beam = new FamilyInstance(doc);
			var lc1 = new LoadCase(doc, "LC1", ElementId.InvalidElementId);
			var lc2 = new LoadCase(doc, "LC2", ElementId.InvalidElementId);
			var combination = new LoadCombination(doc, "CO1", LoadCombinationType.Linear, new[] { new LoadComponent(lc1.Id, 1.0), new LoadComponent(lc2.Id, 2.0) });
			var guid = Guid.NewGuid();
			ResultsPackageBuilder builder = ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(guid, "Static", UnitsSystem.Metric, ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(DomainResultType.X), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(DomainResultType.XN), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(LinearResultType.Fx), MeasurementResultType.VectorBar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			foreach (var (loadCase, fx) in new[] { (lc1, new[] { 1.0, 2.0 }), (lc2, new[] { 10.0, 20.0 }) })
			{
				builder.SetBarResult(beam.Id, loadCase.Id, DomainResultType.XN, new[] { 0.0, 1.0 });
				builder.SetBarResult(beam.Id, loadCase.Id, LinearResultType.Fx, fx);
			}
			builder.Finish();

			var results = ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid).GetBarNodeResults(new[] { beam.Id }, new[] { combination.Id }, new[] { LinearResultType.Fx }, UnitsSystem.Unknown);
			Assert.Equal(new[] { (0.0, 21.0), (1.0, 42.0) }, results.Select(r => (r.X, r.Value)));
			Assert.All(results, r => Assert.Equal(combination.Id, r.LoadId));
		}

		/// <summary>
		/// A package that holds only a bar's node results, all of them positive (2 to 5), reports
		/// those as its extremes, not a range stretched down to zero.
		/// </summary>
		[Fact]
		public void ResultsBuilderReportsTheExtremesOfPositiveNodeResults()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var beam = new FamilyInstance(doc);
			var loadCase = new LoadCase(doc, "LC1", ElementId.InvalidElementId);
			var guid = Guid.NewGuid();
			ResultsPackageBuilder builder = ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(guid, "Static", UnitsSystem.Metric, ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(DomainResultType.X), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(DomainResultType.XN), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(LinearResultType.Fx), MeasurementResultType.VectorBar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.SetBarResult(beam.Id, loadCase.Id, DomainResultType.XN, new[] { 0.0, 1.0 });
			builder.SetBarResult(beam.Id, loadCase.Id, LinearResultType.Fx, new[] { 2.0, 5.0 });
			builder.Finish();

			bool found = ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid).GetLineGraphsExtremes(new[] { loadCase.Id }, new[] { LinearResultType.Fx }, out double min, out double max);
			Assert.Equal((true, 2.0, 5.0), (found, min, max));
		}

		/// <summary>
		/// The Revit link reads a bar's six internal forces from a package written with the builder:
		/// the shear forces are the package's Fy and Fz (as the axial force is Fx), so a member
		/// with shear comes out with its Qy and Qz, not with zero shear. A Revit bar drawn against
		/// its unsymmetric member runs from the other end: its station 0.5 m of 2 m stands at 1.5 m,
		/// and as the member's x and y axes are the bar's turned round, its Qz and Mz change sign.
		/// </summary>
		[Fact]
		public void RevitLinkReadsTheShearForcesOfABar()
		{
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var column = new FamilyInstance(doc);
			var loadCase = new LoadCase(doc, "LC1", ElementId.InvalidElementId);
			var guid = Guid.NewGuid();
			ResultsPackageBuilder builder = ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(guid, "Static", UnitsSystem.Metric, ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(DomainResultType.X), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.SetBarResult(column.Id, loadCase.Id, DomainResultType.X, new[] { 0.0, 0.5, 2.0 });
			foreach (var type in new[] { LinearResultType.Fx, LinearResultType.Fy, LinearResultType.Fz, LinearResultType.Mx, LinearResultType.My, LinearResultType.Mz })
			{
				builder.AddMeasurement(type.ToString(), MeasurementResultType.Bar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
				builder.SetBarResult(column.Id, loadCase.Id, type, new[] { 0.0, (double)type, 0.0 });
			}
			builder.Finish();

			column.Location = new LocationCurve(new Line(new XYZ(2, 0, 0), new XYZ(0, 0, 0)));
			Autodesk.AdvanceSteel.Profiles.ProfilesManager.GetProfileType(new Autodesk.AdvanceSteel.Profiles.ProfileName("CF-L50x5")).IsSymmetric = false;
			var beam = new AsModelling.StraightBeam("CF-L50x5", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1));
			var link = new PrideZa.RevitPlugin.RevitToIOM { ConversionMemberIdTable = new PrideZa.LinkTools.ConversionIdTable() };
			var selection = new PrideZa.Revit.SelectionDescriptorRevit { SelectedBeams = new System.Collections.Generic.List<AsModelling.Beam> { beam } };
			var forces = new SyneLin.OpenModel.Result.ResultOnMembers();
			typeof(PrideZa.RevitPlugin.RevitToIOM).GetMethod("ReadLinearResults", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[]
			{
				ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid), forces, Tuple.Create(column.Id, beam.ASId, (Element)column), new[] { loadCase.Id }, selection
			});

			var station = (SyneLin.OpenModel.Result.ResultOnSection)forces.Members.Single().Results[1];
			var end = (SyneLin.OpenModel.Result.ResultOfInternalForces)station.Results.Single();
			Assert.Equal(1.5, station.Position);
			Assert.Equal((-1004.0, 1005.0, -1006.0, -1001.0, 1002.0, 1003.0), (end.N, end.Qy, end.Qz, end.Mx, end.My, end.Mz));
			// They are a 1D member's internal forces, as the results' reader takes them (it passed them over as another kind).
			Assert.Equal((SyneLin.OpenModel.Result.ResultType.InternalForces, SyneLin.OpenModel.Result.MemberType.Member1D), (forces.Members.Single().ResultType, forces.Members.Single().Member.MemberType));
		}

		/// <summary>
		/// The Advance Steel link keeps a joint's selection as a ".selection" file in a folder: one
		/// saved with id 3 (the joints before it deleted) keeps it, the next gets one past the
		/// highest id there (not one past their count), and reading the folder finds the members
		/// and connected objects of the drawing again by handle and unique id; a file of the folder
		/// that holds no selection is passed over.
		/// </summary>
		[Fact]
		public void AdvanceSteelSelectionIsSavedAndFoundInTheDrawingAgain()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "broken.selection"), "no selection");
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0));
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1));
			var other = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(5000, 0, 0), new AsGeometry.Vector3d(0, 0, 1));
			column.WriteToDb();
			beam.WriteToDb();
			other.WriteToDb();

			new SelectionDescriptor
			{
				Id = 3,
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new System.Collections.Generic.List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { column.ObjectId, beam.ObjectId },
				SelectedBeams = new System.Collections.Generic.List<AsModelling.Beam> { beam },
				ConectedObjects = new System.Collections.Generic.List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { beam.ObjectId },
			}.Save(folder);
			var second = new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(5000, 0, 0),
				Beams = new System.Collections.Generic.List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { other.ObjectId },
				SelectedBeams = new System.Collections.Generic.List<AsModelling.Beam> { other },
				ConectedObjects = new System.Collections.Generic.List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
			};
			second.Save(folder);

			var read = SelectionDescriptor.ReadSelectionFiles(folder);
			Assert.Equal(4, second.Id);
			Assert.Equal(new[] { 3, 4 }, read.Keys.OrderBy(k => k));
			Assert.Equal(new[] { column.ObjectId, beam.ObjectId }, read[3].Beams);
			Assert.Equal(new[] { beam.ObjectId }, read[3].ConectedObjects);
			Assert.Equal(3000, read[3].ConnectionPoint.z);
			Assert.Equal(new[] { other.ObjectId }, read[4].Beams);
		}
	}
}
