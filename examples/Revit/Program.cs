using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using Autodesk.Revit.DB.Structure;

namespace Examples.Revit
{
	/// <summary>
	/// Does Revit's part and no more: the results builder is created by its full class name, as its
	/// add-in manifest names it, and started; a document with one beam and one load case gets a
	/// static package of the beam's axial force, and a new access reads it back.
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
			return 0;
		}
	}
}
