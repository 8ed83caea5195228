using System;
using System.IO;
using System.Linq;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.StructModel.Loading;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using CI.Common.CalculationControl;
using GALVENO.StructModel.Libraries.Material.ECEN;
using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using Xunit;
using CalculationType = GALVENO.Results.Checks.CalculationType;

namespace Tests
{
	public class ConcreteSectionCheckTests
	{
		// A new single-check project (the stand-alone program's model factory) with its section's
		// loads set is saved to its file and opened again: the same section, concrete, bars (and
		// the stirrups' given spacing), covers of its component (by its id), the checks its member's
		// setup runs, the parts of EN 1992 applied, the fire and fatigue checks the project data asks,
		// and loads come back, and the file
		// becomes the project's. The quasi-permanent combination left unchecked stays so, and the
		// calculation checks no crack width for it.
		[Fact]
		public void SingleCheckProjectIsMadeSavedAndOpenedAgain()
		{
			var factory = new SingleCheckModelFactory(null);
			var project = (SingleCheckProject)factory.CreateNewModel(null);
			Ulsload(project).SetInternalForce(new InternalForce(-200e3, 0, 0, 0, 120e3, 0));
			((ISectionBase)project.Sections.Single()).Extremes.OfType<StandardSectionExtreme>().Single().Setup.SetCombinationSLSQuasiPermament(false);
			var concrete = (MatConcreteECEN)project.ProjectDataConcrete.DefaultConcreteMaterial;
			concrete.StoneDiameter = 0.016;
			concrete.CementClass = GALVENO.StructModel.Libraries.Material.ConcCementClass.R;
			((IProjectDataConcreteEc2)project.ProjectDataConcrete).DesignWorkingLife = 100;
			((IProjectDataConcreteEc2)project.ProjectDataConcrete).CodeEN1992_2 = true;
			project.ProjectData.FireResistanceCheck = true;
			((GALVENO.Services.MemberData.Concrete.MemberDataCalculationSetup)project.Sections.Single().CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup()).ULSdiagram = true;
			((CI.ProjectData.IProjectDataEc)project.ProjectData.CodeDependentData).FatigueCheck = true;
			((GALVENO.StructModel.Libraries.CrossSection.CssComponent)project.Sections.Single().ReinfSection.CrossSection.Components.Single()).Id = 3;
			foreach (ICssEdgeCover cover in project.Sections.Single().ReinfSection.ShearReinf.Covers.Covers)
			{
				cover.IdCss = 3;
			}

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".norrivio");
			try
			{
				project.SaveProject(file, true, true);
				var opened = (SingleCheckProject)factory.ReadModelFromFile(file);

				Assert.Equal(file, project.ProjectPathName);
				ISingleCheckSection section = opened.Sections.Single();
				Assert.Equal("S 1", section.Description);
				Assert.Equal("R 1", section.ReinfSection.Name);
				Assert.Equal(5, section.ReinfSection.LongReinf.Groups.Sum(g => g.NumberOfBars));
				Assert.Equal(project.Sections.Single().ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Sum(b => b.As), section.ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Sum(b => b.As), 12);
				var openedConcrete = (MatConcreteECEN)section.ReinfSection.CrossSection.Components.Single().Material;
				Assert.Equal(30e6, openedConcrete.Fck);
				Assert.Equal(0.016, openedConcrete.StoneDiameter);
				Assert.Equal(concrete.CementClass, openedConcrete.CementClass);
				Assert.Equal(0.2, section.ReinfSection.ShearReinf.Stirrups.Single().BaseDistance);
				Assert.Equal(100, ((IProjectDataConcreteEc2)opened.ProjectDataConcrete).DesignWorkingLife);
				Assert.True(((IProjectDataConcreteEc2)opened.ProjectDataConcrete).CodeEN1992_2);
				Assert.True(opened.ProjectData.FireResistanceCheck);
				var checks = section.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup();
				Assert.True(checks.ULSdiagram);
				Assert.False(checks.SLScrack);
				Assert.True(((CI.ProjectData.IProjectDataEc)opened.ProjectData.CodeDependentData).FatigueCheck);
				Assert.True(((GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2)opened.ConcreteSetup).FireResistanceCheck);
				Assert.NotEmpty(section.ReinfSection.ShearReinf.Covers.Covers);
				Assert.All(section.ReinfSection.ShearReinf.Covers.Covers, c => Assert.Equal(section.ReinfSection.CrossSection.Components.Single().Id, c.IdCss));
				var force = (InternalForce)Ulsload(opened).LoadImpulse;
				Assert.Equal(-200e3, force.N);
				Assert.Equal(120e3, force.My);
				var extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
				Assert.True(extreme.Setup.IsChecked(CombinationType.ULS));
				Assert.False(extreme.Setup.IsChecked(CombinationType.SLS_QUASI_PERMANENT));
				Calculate(opened);
				Assert.Single(opened.ProjectResults.GetResultsInSection(extreme).OfType<IResULSResponseEC2>());
				Assert.Empty(opened.ProjectResults.GetResultsInSection(extreme).OfType<ResSLSCrackWidthEC2>());
			}
			finally
			{
				File.Delete(file);
			}
		}

		// A 0.3 x 0.5 m beam of C30/37 with three 16 mm bars of B 500B at 454 mm (no upper bars)
		// under a sagging 80 kNm: the bars' results carry their bars' ids (20000 + id, as the response
		// table names its extreme bar), the strains lie in one plane, the bars' stress is their strain's
		// under Hooke's law below fyd, the top face is the most compressed, and the capacity is the hand
		// value of EN 1992-1-1 (parabola-rectangle, εcu2 = 3.5‰: x = 54 mm, MRd = 113.1 kNm); the EC2
		// capacity's first resisting forces (Fu1, which the section capacity tables read) are those on the ray,
		// and the capacity summary's row names that path (N, My, Mz grow together). The check is met up to
		// the setup's limit check value.
		[Fact]
		public void RectangularSectionUnderOneLoadIsCalculated()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			Ulsload(project).SetInternalForce(new InternalForce(0, 0, 0, 0, 80e3, 0));
			Calculate(project);

			IResultInSectionProvider results = project.ProjectResults.GetResultsInSection(extreme);
			// The new project's load is the row the load views edit: no second, empty ULS combination.
			Assert.Single(results.OfType<IResULSResponseEC2>().Single().CombiResults);
			var response = (ResULSCheckResponseOneCombi)results.OfType<IResULSResponseEC2>().Single().GetCombiResultAccAngle(null);
			var bars = response.ComponentResults.OfType<IResultReinforcementComponent>().ToList();
			Assert.Equal(3, bars.Count);
			Assert.Equal(project.Sections.Single().ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Select(b => 20000 + b.Id).OrderBy(i => i), bars.Select(b => b.Id).OrderBy(i => i));
			foreach (var bar in bars)
			{
				Assert.Equal(response.PlaneDeformation.EpsX + response.PlaneDeformation.EpsZ * bar.Point2D.Y, bar.Strain, 12);
				Assert.Equal(200e9 * bar.Strain, bar.Stress, 0);
			}

			Assert.All(bars, b => Assert.InRange(b.Stress, 0.0, 500e6 / 1.15));
			Assert.InRange(response.Epscc.Strain, -3.5e-3, 0.0);
			Assert.Equal(0.25, response.Epscc.Point2D.Y, 12);
			Assert.Same(response.Epscc, response.Extremes.ResultComponentWithEpscc);
			Assert.Equal(response.Epscc.PointIndex - 1, response.ResultComponentWithEpscc.IndexOfExtremeFiberWithMinStrain);
			Assert.False(response.DoesTheCrossSectionContainMoreThanOneConcreteComponent);
			Assert.Equal(CheckResult.OK, response.Result);

			var capacity = Assert.IsType<ResULSDiagramCapacityOneCombiEC2>(results.OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi);
			Assert.Equal(113.1e3, capacity.Fu.My, 113.1e3 * 0.015);
			Assert.Equal(capacity.Fu.My, capacity.Fu1.My);
			Assert.Equal(GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.NuMxMy, new GALVENO.ConcServicePresentation.Presenters.SummaryCapacityVM(capacity).CheckMethod);
			Assert.Equal(80e3 / 113.1e3, capacity.CheckValue, 0.015);
			Assert.Equal(CheckResult.OK, capacity.Result);

			// A limit check value of 0.7 set on the values page: the utilisation 0.707 exceeds it.
			((GALVENO.Services.Setup.SetupValueBaseEc)((ConcSetupEc2)project.ConcreteSetup).ValuesArray[(int)ConcSetupEc2.SetupValue.LimitCheckValue]).GeneralValueObject = 0.7;
			Calculate(project);
			capacity = (ResULSDiagramCapacityOneCombiEC2)project.ProjectResults.GetResultsInSection(extreme).OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi;
			Assert.Equal(0.7, capacity.LimitCheckValue);
			Assert.Equal(CheckResult.NotOk, capacity.Result);
		}

		// The report's bar row (the bars' detailed table lists the extreme bar in its ShowExtremes
		// mode) is the most strained of the calculated bars, and a code's additional strain, where
		// the check stores one, is shown before the bar's own.
		[Fact]
		public void TheBarsTableRowIsTheMostStrainedBar()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			Ulsload(project).SetInternalForce(new InternalForce(0, 0, 0, 0, 80e3, 0));
			Calculate(project);

			var response = (ResULSCheckResponseOneCombi)project.ProjectResults.GetResultsInSection(extreme).OfType<IResULSResponseEC2>().Single().GetCombiResultAccAngle(null);
			var row = new GALVENO.ConcServicePresentation.Presenters.ReinforcementResultCheckPointVM(response.ResultComponentWithEpsr);
			Assert.Equal(response.ComponentResults.OfType<IResultReinforcementComponent>().Max(b => b.Strain), row.Strain);
			Assert.Equal(response.ResultComponentWithEpsr.Point2D.Y, row.Zi);
			Assert.Null(response.ResultComponentWithEpstt);

			((ResultReinforcementComponent)response.ResultComponentWithEpsr).AdditionalValues = new System.Collections.Generic.Dictionary<string, double> { { "AddStrain", 1e-3 } };
			Assert.Equal(1e-3, row.AddStrain);
		}

		// The same beam under a quasi-permanent 50 kNm cracks (σct 4 MPa > fctm 2.9 MPa); EN 1992-1-1
		// 7.3.4 by hand: x = 93.9 mm, σs = 196 MPa, hc,eff = 115 mm, ρp,eff = 1.75 %,
		// εsm − εcm = 0.614 ‰, sr,max = 285 mm, wk = 0.175 mm against 0.4 mm for XC1. The long-term
		// part is a crack width check of its own, as the crack width chapter reads it.
		[Fact]
		public void CrackWidthOfTheSectionUnderServiceLoad()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			extreme.LoadingInSection.QuasiPermanentLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, 50e3, 0));
			Calculate(project);

			var crackWidth = project.ProjectResults.GetResultsInSection(extreme).OfType<ResSLSCrackWidthEC2>().Single();
			var one = (ResSLSCrackWidthOneCombiEC2)crackWidth.GetCombiResultAccAngle(null, CalculationType.CrackWidthQuasiPer);
			Assert.Same(one, Assert.IsType<ResSLSCrackWidthEC2>(crackWidth.LongCrackWidth).ExtremeCombi);
			Assert.True(one.CrackedCrossSection);
			Assert.Equal(0.0939, one.Xu, 0.002);
			Assert.Equal(196.1e6, one.Sigmas_max, 3e6);
			Assert.Equal(0.115, one.Hceff, 0.001);
			Assert.Equal(0.2848, one.Sr_max, 0.004);
			Assert.Equal(0.175e-3, one.ResultValue, 0.005e-3);
			Assert.Equal(0.4e-3, one.LimResultValue);
			Assert.Equal(CheckResult.OK, crackWidth.Result);
		}

		// The EC2 crack width chapter reads the decisive combination of the calculated check: its
		// forces, its strain plane, and the formula its sr,max is by (the bars of the beam lie closer
		// than 5(c + φ/2), so (7.11) and the three 7.11 tables).
		[Fact]
		public void CrackWidthCheckKeepsTheDecisiveCombinationsPlaneAndSpacingFormula()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			extreme.LoadingInSection.QuasiPermanentLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, 50e3, 0));
			Calculate(project);

			var crackWidth = project.ProjectResults.GetResultsInSection(extreme).OfType<ResSLSCrackWidthEC2>().Single();
			ResSLSCrackWidthOneCombiEC2 one = crackWidth.CrackWidthExtremeCombi;
			Assert.Same(crackWidth.ExtremeCombi, one);
			Assert.Equal(50e3, crackWidth.Fd.My);
			Assert.True(one.SrMaxAcc_7_11);
			Assert.NotNull(one.Plane);
		}

		// The results view asks for CrackWidthTotal when it shows long-term values and for
		// CrackWidthQuasiPer when it shows short-term ones (as the EN protocol pairs them with the long
		// and short crack widths); the EC2 result hands back the matching part.
		[Fact]
		public void CrackWidthLongAndShortViewsReadTheirOwnParts()
		{
			var shortTerm = new ResSLSCrackWidthOneCombiEC2 { CheckValue = 0.3 };
			var longTerm = new ResSLSCrackWidthOneCombiEC2 { CheckValue = 0.6 };
			var crackWidth = new ResSLSCrackWidthEC2 { ShortCrackWidth = new ResSLSCrackWidthEC2(), LongCrackWidth = new ResSLSCrackWidthEC2() };
			crackWidth.ShortCrackWidth.CombiResults.Add(shortTerm);
			crackWidth.LongCrackWidth.CombiResults.Add(longTerm);
			Assert.Same(longTerm, crackWidth.GetCombiResultAccAngle(null, CalculationType.CrackWidthTotal));
			Assert.Same(shortTerm, crackWidth.GetCombiResultAccAngle(null, CalculationType.CrackWidthQuasiPer));
		}

		// A tie (three 16 mm bars at each face) under a quasi-permanent 500 kN cracks; each face
		// has its own effective area (EN 1992-1-1 Figure 7.1 c): hc,eff = 2.5 (h - d) = 115 mm from
		// its bars, not h/2 from the centroid of all bars. By hand: σs = 415 MPa, ρp,eff = 1.75 %,
		// εsm − εcm = 1.71 ‰, sr,max = 440 mm, wk = 0.75 mm (1.06 mm with h/2).
		[Fact]
		public void CrackWidthOfATie()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 3, UpperBarsDiameter = 0.016, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			var extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
			extreme.LoadingInSection.QuasiPermanentLoad.SetInternalForce(new InternalForce(500e3, 0, 0, 0, 0, 0));
			Calculate(project);

			var one = project.ProjectResults.GetResultsInSection(extreme).OfType<ResSLSCrackWidthEC2>().Single().CombiResults.OfType<ResSLSCrackWidthOneCombiEC2>().Single();
			Assert.Equal(0.115, one.Hceff, 0.001);
			Assert.Equal(0.75e-3, one.ResultValue, 0.02e-3);
		}

		// Under 150 kNm the beam (MRd 113 kNm) fails: the capacity check is not met by its
		// utilisation, and the response finds the section's limit strains exceeded.
		[Fact]
		public void SectionFailsItsCheck()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			Ulsload(project).SetInternalForce(new InternalForce(0, 0, 0, 0, 150e3, 0));
			Calculate(project);

			IResultInSectionProvider results = project.ProjectResults.GetResultsInSection(extreme);
			var capacity = results.OfType<ResULSDiagramCapacityEC2>().Single();
			Assert.Equal(CheckResult.NotOk, capacity.Result);
			Assert.Equal(150e3 / 113.1e3, capacity.CheckValue, 0.02);
			Assert.Equal(CheckResult.NotOk, results.OfType<IResULSResponseEC2>().Single().Result);
		}

		// Under a concentric force on a symmetric section the strain is held to εc2 (EN 1992-1-1 6.1 (6),
		// Figure 6.1), so the bars reach 0.002 · 200 GPa = 400 MPa, not fyd:
		// NRd = 20 MPa · 0.15 m² + 6 · 201 mm² · 400 MPa = 3483 kN (3524 kN with fyd). 3500 kN strains
		// the section by 2.07 ‰, within εcu2 but beyond εc2.
		[Fact]
		public void ConcentricCompressionIsHeldToEpsC2()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 3, UpperBarsDiameter = 0.016, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			Ulsload(project).SetInternalForce(new InternalForce(-3500e3, 0, 0, 0, 0, 0));
			Calculate(project);

			var extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
			var capacity = (ResultDiagramCapacityOneCombi)project.ProjectResults.GetResultsInSection(extreme).OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi;
			Assert.Equal(-(3000e3 + 6 * Math.PI * 0.008 * 0.008 * 400e6), capacity.Fu.N, 5e3);
			Assert.Equal(CheckResult.NotOk, project.ProjectResults.GetResultsInSection(extreme).OfType<IResULSResponseEC2>().Single().Result);
		}

		// Tension with bending (N = 150 kN, My = 40 kNm) on the beam with three 16 mm bars at each
		// face is carried. By hand on its ray the section fails with εcu2 at the top, x = 34 mm: lower
		// bars at fyd 262 kN, upper ones in tension 140 kN, concrete 168 kN, NRd = 240 kN (MRd = 64 kNm),
		// a check value of 0.63; the response passes (the plane's search from an unstrained section
		// found no plane: both failed, the capacity's check value 2·10⁶). With the setup's method that
		// keeps N (NMuMu) the moment alone grows: by hand x = 38.9 mm, upper bars in tension 77 kN,
		// concrete 189 kN, MRd = 44.2 − 15.7 + 53.5 = 82.0 kNm at N = 150 kN, a check value of 0.488.
		[Fact]
		public void TensionWithBendingIsCarried()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 3, UpperBarsDiameter = 0.016, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			Ulsload(project).SetInternalForce(new InternalForce(150e3, 0, 0, 0, 40e3, 0));
			Calculate(project);

			IResultInSectionProvider results = project.ProjectResults.GetResultsInSection(((ISectionBase)section).Extremes.Single());
			Assert.Equal(0.63, results.OfType<ResULSDiagramCapacityEC2>().Single().CheckValue, 0.01);
			Assert.Equal(CheckResult.OK, results.OfType<IResULSResponseEC2>().Single().Result);

			((ConcSetupEc2)project.ConcreteSetup).InteractionDiagramCheckType = GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.NMuMu;
			Calculate(project);
			var capacity = (ResULSDiagramCapacityOneCombiEC2)project.ProjectResults.GetResultsInSection(((ISectionBase)section).Extremes.Single()).OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi;
			Assert.Equal(40e3 / 82.0e3, capacity.CheckValue, 0.01);
			Assert.Equal(150e3, capacity.Fu1.N);
			Assert.Equal(GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.NMuMuConst, capacity.CheckMethod);
		}

		// The loads view's fundamental row is checked, not a zero imperfection part that a column's
		// view made beside it first; a row the view makes acts at 28 days, as a section's new loads do.
		[Fact]
		public void TheCombinationRowIsCheckedNotAPartBesideIt()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			extreme.Setup.InputLoads.Clear();
			Assert.NotNull(extreme.LoadingInSection.FundamentalImperfections);
			extreme.LoadingInSection.ULSLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, 80e3, 0));
			Assert.Equal(CI.Mathematics.Conversions.DaysToSystem(28), extreme.LoadingInSection.ULSLoad.Time, 6);
			Calculate(project);

			var capacity = (ResultDiagramCapacityOneCombi)project.ProjectResults.GetResultsInSection(extreme).OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi;
			Assert.Equal(80e3, capacity.Fd.My);
		}

		// The loads view's two fatigue rows share one flag: after the fatigue row clears it, checking
		// the cyclic fatigue row checks the fatigue combinations again.
		[Fact]
		public void TheCyclicFatigueRowChecksFatigueAgain()
		{
			var loads = new InputLoads { UseFatigue = true };
			var fatigue = new GALVENO.ConcServicePresentation.InputLoadVM(loads, CombinationType.FatigueLoadCombination, GALVENO.Analysis.LoadType.None);
			var cyclic = new GALVENO.ConcServicePresentation.InputLoadVM(loads, CombinationType.FatigueCyclicLoadCombination, GALVENO.Analysis.LoadType.None);
			fatigue.Use = false;
			cyclic.Use = true;

			Assert.True(loads.UseFatigue);
		}

		// An extreme added after one was removed takes the next free id, not one another extreme
		// holds (the section's views key the extremes by their ids).
		[Fact]
		public void AnExtremeAddedAfterARemovalTakesAFreeId()
		{
			var section = (StandardSection)((SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null)).Sections.Single();
			section.CreateSectionExtreme();
			section.CreateSectionExtreme();
			section.SectionExtremes.RemoveAt(1);
			section.CreateSectionExtreme();

			Assert.Equal(3, section.SectionExtremes.Select(e => e.Id).Distinct().Count());
		}

		// A member's section takes one extreme for each n-th combination of its limit states: two ULS
		// combinations and one quasi-permanent one make two extremes, the first with both limit
		// states' forces and its description from the combinations, the second with the second ULS
		// combination only. The built extremes are then checked by the section calculation.
		[Fact]
		public void SectionExtremesOfAMemberAreBuilt()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var section = (StandardSection)project.Sections.Single();
			section.Extremes.Clear();
			var builder = new SectionExtremeBuilder1D(section, new[] { Combination("CO1", 100e3), Combination("CO2", 60e3) }, null, null, null, null, new[] { Combination("QP1", 40e3) }, null);
			builder.Build();

			Assert.Equal(2, section.Extremes.Count);
			var first = (StandardSectionExtreme)section.Extremes[0];
			var second = (StandardSectionExtreme)section.Extremes[1];
			Assert.Equal(100e3, ((InternalForce)first.Setup.InputLoads.Single(l => l.CombiType == CombinationType.ULS).LoadImpulse).My);
			Assert.Equal(40e3, ((InternalForce)first.Setup.InputLoads.Single(l => l.CombiType == CombinationType.SLS_QUASI_PERMANENT).LoadImpulse).My);
			Assert.True(first.Setup.IsChecked(CombinationType.SLS_QUASI_PERMANENT));
			Assert.Contains("G CO1", first.Description);
			Assert.Contains("G QP1", first.Description);
			Assert.Equal(60e3, ((InternalForce)second.Setup.InputLoads.Single().LoadImpulse).My);
			Assert.False(second.Setup.IsChecked(CombinationType.SLS_QUASI_PERMANENT));

			Calculate(project);
			Assert.Equal(60e3, ((ResOneCombiBase)project.ProjectResults.GetResultsInSection(second).OfType<IResULSResponseEC2>().Single().ExtremeCombi).Fd.My);
			Assert.Empty(project.ProjectResults.GetResultsInSection(second).OfType<ResSLSCrackWidthEC2>());
		}

		// An extreme keeps, for each limit state, the combination its forces came from: its name, its
		// rule's description and its id, as the report's combination table reads them.
		[Fact]
		public void ExtremeKeepsItsCombinations()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var section = (StandardSection)project.Sections.Single();
			section.Extremes.Clear();
			var uls = Combination("CO7", 80e3);
			((CombiDescription)uls.Combi.CombiItem).Id = 7;
			((CombiDescription)uls.Combi.CombiItem).Description = "1.35 G + 1.5 Q";
			new SectionExtremeBuilder1D(section, new[] { uls }, null, null, null, null, new[] { Combination("QP1", 40e3) }, null).Build();

			var attribute = ((GALVENO.StructModel.StructuralElements.ElementWithAttributes)section.Extremes.Single()).GetAttribute<ISectionExtremeAttribute>();
			ISectionExtremeAttributeCombi combi = attribute.CombinationAttr[CombinationType.ULS];
			Assert.Equal("CO7", combi.CombiName);
			Assert.Equal("1.35 G + 1.5 Q", combi.CombiDescription);
			Assert.Equal(7, combi.CombiDescriptionId);
			Assert.Equal("QP1", attribute.CombinationAttr[CombinationType.SLS_QUASI_PERMANENT].CombiName);
		}

		// The interaction diagram's points that the single check exports (SingleCheckViewModel's
		// ExportId): each point of the N-My plane lies on the section's capacity, its forces giving
		// a check value of 1 on their ray; the accidental design values (γc 1.2, γs 1.0) resist more.
		// The setup's export step (SetPropertiesForIDExport stores it in N) sets the normal forces of
		// the points.
		[Fact]
		public void InteractionDiagramPointsLieOnTheCapacity()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			ISingleCheckSection section = project.Sections.Single();
			var calculator = new CalculateDiagramPointsEC2(project.ConcreteSetup as IConcSetupECEN, project.ProjectDataConcrete as IProjectDataConcreteEc2, project.ProjectData, null);
			var param = new CalculationInputParam(section.ReinfSection, null, null, 0, 0, 0, TypeOfSLSCalculation.Everything);

			var points = (ResDiagramPoints)calculator.Calculate(param);

			Assert.True(param.AllowFindOnly2D);
			Assert.InRange(points.PermanentForces.Count, 15, 21);
			ResultDiagramCapacityUltimaLimitMoments nearZero = points.PermanentForces.OrderBy(p => Math.Abs(p.Fu.N)).First();
			Ulsload(project).SetInternalForce(new InternalForce(nearZero.Fu.N, 0, 0, 0, nearZero.Fu.My, 0));
			Assert.Equal(1.0, ConcSectionCalcServiceEc2.UltimateCheckValues(section.ReinfSection, extreme, project.ConcreteSetup).Single(), 3);
			Assert.Equal(nearZero.Fu.My, nearZero.Fu1.My);
			ResultDiagramCapacityUltimaLimitMoments accidental = points.AccidentalForces.OrderBy(p => Math.Abs(p.Fu.N)).First();
			Assert.True(accidental.Fu.My > nearZero.Fu.My);

			var setup = (IConcSetupECEN)project.ConcreteSetup;
			setup.InteractionDiagramDivision = 250e3;
			points = (ResDiagramPoints)new CalculateDiagramPointsEC2(setup, null, null, null).Calculate(new CalculationInputParam(section.ReinfSection, null, null, 0, 0, 0));

			var n = points.PermanentForces.Select(p => p.Fu.N).ToList();
			Assert.True(n.Count > 1);
			Assert.All(n.Skip(1).Zip(n, (b, a) => b - a), d => Assert.Equal(250e3, d, 3));
		}

		// A member's zone reads its overall check: the zone takes the kind of the governing single
		// check (here the EC2 capacity, as the section calculation names it) and its utilisation; a
		// zone with no result still names the concrete section check.
		[Fact]
		public void MemberZoneNamesTheKindOfItsGoverningCheck()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			Ulsload(project).SetInternalForce(new InternalForce(0, 0, 0, 0, 80e3, 0));
			Calculate(project);

			var capacity = project.ProjectResults.GetResultsInSection(extreme).OfType<ResULSDiagramCapacityEC2>().Single();
			var overall = new ResOverallCheck();
			overall.AddResults(new IResultCheckBase[] { capacity });
			var zone = new PrideZa.Structure.Results.ConcreteZoneCheckResult(0.0, 2.0, overall, 1, new System.Collections.Generic.Dictionary<IResultCheckBase, int>());

			Assert.Equal(CalculationType.Capacity, zone.Check);
			Assert.Equal(capacity.CheckValue, zone.CheckValue);
			Assert.Equal(CalculationType.ConcreteCSS, new PrideZa.Structure.Results.ConcreteZoneCheckResult(0.0, 2.0, null, 1, null).Check);
		}

		// An extreme's row of the section list shows its overall check: the checks the member's
		// calculation setup runs (a capacity switched off after the calculation no longer counts).
		[Fact]
		public void ExtremeRowShowsTheChecksItsMemberRuns()
		{
			SingleCheckProject project = SinglyReinforcedBeam(out StandardSectionExtreme extreme);
			Ulsload(project).SetInternalForce(new InternalForce(0, 0, 0, 0, 80e3, 0));
			extreme.LoadingInSection.QuasiPermanentLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, 50e3, 0));
			Calculate(project);
			var setup = (GALVENO.Services.MemberData.Concrete.MemberDataCalculationSetup)extreme.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup();
			setup.ULSresponse = setup.ULSdiagram = setup.SLScrack = true;
			Func<GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.SectionExtremeViewModel> row = () => new GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.SectionExtremeViewModel(
				extreme, project.ProjectData, project.ProjectDataConcrete, project.ProjectResults.GetResultsInSection(extreme, false), true, project.ConcreteSetup);

			var all = row();
			Assert.Equal(3, all.CheckResults.Cast<IResultCheckBase>().Count());
			Assert.Contains(all.CheckResults.Cast<IResultCheckBase>(), r => r is ResULSDiagramCapacityEC2);

			setup.ULSdiagram = false;
			var withoutCapacity = row();
			Assert.Equal(2, withoutCapacity.CheckResults.Cast<IResultCheckBase>().Count());
			Assert.DoesNotContain(withoutCapacity.CheckResults.Cast<IResultCheckBase>(), r => r is ResULSDiagramCapacityEC2);
			Assert.True(withoutCapacity.IsCalculated);
		}

		private static CheckCombiInternalForces1D Combination(string name, double my)
		{
			var description = new CombiDescription { Name = name, CombinationInput = new CombiDescription { Name = name }, CalculationGroup = "G " + name };
			return new CheckCombiInternalForces1D(new CheckCombi(description), null, 0, 0, 0, 0, my, 0, null);
		}

		private static InputLoad Ulsload(SingleCheckProject project)
		{
			return ((ISectionBase)project.Sections.Single()).Extremes.OfType<StandardSectionExtreme>().Single().LoadingInSection.ULSLoad;
		}

		private static SingleCheckProject SinglyReinforcedBeam(out StandardSectionExtreme extreme)
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 0, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
			return project;
		}

		private static void Calculate(SingleCheckProject project)
		{
			var manager = new CalculatorManager(project.ConcreteSetup, project.ProjectDataConcrete, project.ProjectData, null);
			new ConcSectionCalcServiceEc2().Run(new CalulationStatusImpl(), manager, new SectionSelection(project.Sections, null), project.ProjectResults).Wait();
		}
	}
}
