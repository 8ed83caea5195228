using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using Autodesk.Revit.DB.Structure;
using Xunit;

namespace Tests
{
	public class HostsBTests
	{
		/// <summary>
		/// Revit starts the results builder as its manifest names it; the builder then writes a
		/// package into the document's extensible storage, and a new access to the same document
		/// finds it there and reads the bar's graph back.
		/// </summary>
		[Fact]
		public void ResultsBuilderKeepsBarResultsInTheDocument()
		{
			var application = (IExternalDBApplication)Activator.CreateInstance(
				typeof(ResultsAccess).Assembly.GetType("Autodesk.Revit.DB.ResultsBuilder.ResultsBuilderApplication"), true);
			application.OnStartup(new Autodesk.Revit.ApplicationServices.ControlledApplication(new AddInId(Guid.NewGuid())));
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
		}
	}
}
