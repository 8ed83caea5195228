using System.Linq;
using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using CI.Common;
using GALVENO.Analysis;
using CI.Common.CalculationControl;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using Xunit;

namespace Tests
{
	public class CrackedSectionFibresTests
	{
		// The cracked beam's points under its quasi-permanent load, as the fibres' export to a
		// workbook reads them (ExcelPointsExport, whose unit converters are WPF's and don't load
		// here): one concrete polygon with a fibre a vertex, the top ones compressed, the bottom ones
		// strained with no stress in the cracked concrete, and the bars in tension by Hooke's law.
		[Fact]
		public void CrackedSectionKeepsItsFibresForTheExport()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 0, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			var extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
			extreme.LoadingInSection.QuasiPermanentLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, 50e3, 0));
			var manager = new CalculatorManager(project.ConcreteSetup, project.ProjectDataConcrete, project.ProjectData, null);
			new ConcSectionCalcServiceEc2().Run(new CalulationStatusImpl(), manager, new SectionSelection(project.Sections, null), project.ProjectResults).Wait();
			var crackWidth = project.ProjectResults.GetResultsInSection(extreme).OfType<ResSLSCrackWidthEC2>().Single();
			var fibres = crackWidth.CombiResults.OfType<ResSLSCrackWidthOneCombiEC2>().Single().Extremes.ComponentResults.OfType<IResultPolygonComponent>().Single().Eps;

			Assert.Equal(4, fibres.Count);
			Assert.Equal(2, fibres.Count(f => f.Strain < 0 && f.Stress < 0));
			Assert.All(fibres.Where(f => f.Strain > 0), f => Assert.Equal(0.0, f.Stress));
			var extremes = crackWidth.CombiResults.OfType<ResSLSCrackWidthOneCombiEC2>().Single().Extremes;
			Assert.Same(fibres.OrderBy(f => f.Strain).First(), extremes.Epscc);
			Assert.Equal(3, extremes.ComponentResults.OfType<IResultReinforcementComponent>().Count());
			Assert.All(extremes.ComponentResults.OfType<IResultReinforcementComponent>(), b => Assert.Equal(200e9, b.Stress / b.Strain, 1e6));
		}
	}
}
