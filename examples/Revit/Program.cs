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
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using Autodesk.Revit.DB.Structure;

namespace Examples.Revit
{
	/// <summary>
	/// Does Revit's part and no more: the results builder is created by its full class name, as its
	/// add-in manifest names it, and started; a document with one beam and one load case gets a
	/// static package of the beam's axial force, and a new access reads it back. Then the steel link's
	/// command (138) is run as Revit runs it, and a joint of the steel fabrication model (a column and a
	/// beam, each on a Revit element) is handed to the link's open model event as RevitPrideZa raises
	/// it, and run as Revit runs a raised external event.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			var application = (IExternalDBApplication)typeof(ResultsAccess).Assembly.CreateInstance("Autodesk.Revit.DB.ResultsBuilder.ResultsBuilderApplication");
			Console.WriteLine($"OnStartup: {application.OnStartup(new Autodesk.Revit.ApplicationServices.ControlledApplication(new AddInId(Guid.NewGuid())))}");

			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"));
			var beam = new FamilyInstance(doc);
			var loadCase = new LoadCase(doc, "LC1", ElementId.InvalidElementId);
			var guid = Guid.NewGuid();

			ResultsPackageBuilder builder = ResultsAccess.CreateResultsAccess(doc).CreateResultsPackage(guid, "Static", UnitsSystem.Metric, ResultsPackageTypes.Static);
			builder.AddMeasurement(nameof(DomainResultType.X), MeasurementResultType.Domain, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.AddMeasurement(nameof(LinearResultType.Fx), MeasurementResultType.Bar, UnitType.UT_Custom, DisplayUnitType.DUT_CUSTOM, MeasurementDependencyType.LoadCaseDependent);
			builder.SetBarResult(beam.Id, loadCase.Id, DomainResultType.X, new[] { 0.0, 0.5, 1.0 });
			builder.SetBarResult(beam.Id, loadCase.Id, LinearResultType.Fx, new[] { 10.0, 20.0, 30.0 });
			builder.Finish();

			ResultsPackage package = ResultsAccess.CreateResultsAccess(doc).GetResultsPackage(guid);
			LineGraph graph = package.GetLineGraphs(new[] { beam.Id }, new[] { loadCase.Id }, new[] { LinearResultType.Fx }).Single();
			Console.WriteLine($"Package '{package.Name}', beam {beam.Id}, {loadCase.Name}: Fx " + string.Join(", ", graph.Points.Select(p => $"({p.U}; {p.V})")));

			ImportJoint();
			return 0;
		}

		private static void ImportJoint()
		{
			var deadLoads = new Category(new ElementId(-3000), "Dead Loads");
			var doc = new Document(new Autodesk.Revit.ApplicationServices.Application("Revit 2021"), false,
				new Dictionary<BuiltInCategory, Category> { [BuiltInCategory.OST_LoadCases] = new Category(new ElementId(-2000), "Load Cases", new[] { deadLoads }) });
			new LoadCase(doc, "Self weight", deadLoads.Id);
			Profile("HEA200", 200, 190, 6.5, 10, 18);
			Profile("IPE300", 150, 300, 7.1, 10.7, 15);
			Steel("S235", 235, 360);
			var column = new Autodesk.AdvanceSteel.Modelling.StraightBeam("HEA200", new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0), new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 3000), new Autodesk.AdvanceSteel.Geometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var rafter = new Autodesk.AdvanceSteel.Modelling.StraightBeam("IPE300", new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 3000), new Autodesk.AdvanceSteel.Geometry.Point3d(5000, 0, 3000), new Autodesk.AdvanceSteel.Geometry.Vector3d(0, 0, 1)) { Material = "S235" };
			column.WriteToDb();
			rafter.WriteToDb();
			Element revitColumn = OnRevitElement(doc, column, new XYZ(0, 0, 0), new XYZ(0, 0, 3000 / 304.8));
			Element revitRafter = OnRevitElement(doc, rafter, new XYZ(0, 0, 3000 / 304.8), new XYZ(5000 / 304.8, 0, 3000 / 304.8));
			doc.PathName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Frame.rvt");
			var app = new UIApplication(doc.Application, new UIDocument(doc, new Autodesk.Revit.UI.Selection.Selection(new IList<Reference>[0])), IntPtr.Zero);

			// Revit runs the link's command as its add-in manifest names it; the command starts the
			// connection application over the plug-in hosting, which asks the link for its selection.
			string message = "";
			var command = (IExternalCommand)typeof(RevitPrideZaCommand).Assembly.CreateInstance("PrideZa.Revit.RevitPrideZaCommand");
			Console.WriteLine($"RevitPrideZaCommand: {command.Execute(new ExternalCommandData(app), ref message, new ElementSet())}");
			// 036's external command (Info), created by its class name as Revit creates one.
			var info = (IExternalCommand)typeof(PrideZa.RevitPlugin.Info).Assembly.CreateInstance("PrideZa.RevitPlugin.Info");
			Console.WriteLine($"Info: {info.Execute(new ExternalCommandData(app), ref message, new ElementSet())}");

			var selection = new SelectionDescriptorRevit
			{
				ConnectionPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { column.ObjectId, rafter.ObjectId },
				SelectedBeams = new List<Autodesk.AdvanceSteel.Modelling.Beam> { column, rafter },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
				SelectedRevitBeams = new List<Tuple<ElementId, long, Element>> { Tuple.Create(revitColumn.Id, column.ASId, revitColumn), Tuple.Create(revitRafter.Id, rafter.ASId, revitRafter) },
			};

			var openModelEvent = new GetOpenModelEvent();
			openModelEvent.Raise(Tuple.Create(CountryCode.ECEN, new ConversionIdTable(), Tuple.Create(new ConversionIdTable(), new ConversionIdTable()), selection,
				Tuple.Create(new List<ProjectItem>(), new List<ProjectItem>(), (ConversionDictionaryString)null, (ConversionDictionaryString)null),
				new List<PrideZa.Services.PersistentConversion>(), (OpenModelContainer)null));
			((IExternalEventHandler)openModelEvent).Execute(app);
			OpenModel model = openModelEvent.GetResuls().Item1.OpenModel;

			Console.WriteLine("Nodes: " + string.Join(", ", model.Point3D.Select(p => $"{p.Id} ({p.X}; {p.Y}; {p.Z})")));
			Console.WriteLine("Members: " + string.Join(", ", model.Member1D.Select(m => m.Id)));
			Console.WriteLine("Sections: " + string.Join(", ", model.CrossSection.Select(c => c.Name)) + "; steel: " + string.Join(", ", model.MatSteel.Select(m => m.Name)));
			Console.WriteLine("Connections: " + string.Join(", ", model.ConnectionPoint.Select(c => $"{c.Name} at node {c.Node.Id}")));
			Console.WriteLine("Load cases: " + string.Join(", ", model.LoadCase.Select(l => l.Name)));
		}

		private static Element OnRevitElement(Document doc, Autodesk.AdvanceSteel.Modelling.Beam beam, XYZ start, XYZ end)
		{
			var element = new FamilyInstance(doc) { Location = new LocationCurve(new Line(start, end)) };
			new SteelElementProperties(element, beam.GetUniqueId());
			return element;
		}

		/// <summary>A rolled I profile of the steel model's profile library (sizes in mm), as the host's library holds it.</summary>
		private static void Profile(string name, double width, double height, double web, double flange, double radius)
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName(name));
			profile.SectionClass = "I";
			profile.IsSymmetric = true;
			profile.Values[ProfileType.eCommonData.kWidth] = width;
			profile.Values[ProfileType.eCommonData.kHeight] = height;
			profile.Values[ProfileType.eCommonData.kWebThickness] = web;
			profile.Values[ProfileType.eCommonData.kFlangeThickness] = flange;
			profile.Values[ProfileType.eCommonData.kFilletRadius] = radius;
		}

		/// <summary>A steel grade of the steel model's material table, as the host ships it (E, fy and fu in N/mm², weight in kg/mm³).</summary>
		private static void Steel(string name, double fy, double fu)
		{
			ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Add(new ASDataObjects.AstorBase.Material() { Key = name, Name = name, RunName = name, E = 210000, Fy = fy, Fu = fu, weight = 7.85e-6 });
		}
	}
}
