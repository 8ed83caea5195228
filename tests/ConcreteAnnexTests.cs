using System;
using System.IO;
using CI.ProjectData;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using Xunit;

namespace Tests
{
	public class ConcreteAnnexTests
	{
		// The German annex chosen in a new single-check project's data is taken by its concrete
		// setup (as the program does when the project's annex changes), saved and opened again:
		// the opened setup holds it, and its NCI to 3.1.2 (6), which only the German annex gives,
		// now answers true.
		[Fact]
		public void ChosenAnnexIsKeptSavedAndReadBack()
		{
			var factory = new SingleCheckModelFactory(null);
			var project = (SingleCheckProject)factory.CreateNewModel(null);
			((IProjectDataEc)project.ProjectData.CodeDependentData).AnnexCode = NationalAnnexCode.Germany;
			project.ConcreteSetup.UpdateConcreteSetup(project.ProjectData, project.ProjectDataConcrete);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".norrivio");
			try
			{
				project.SaveProject(file, true, true);
				var opened = (SingleCheckProject)factory.ReadModelFromFile(file);

				var setup = (IConcSetupECEN)opened.ConcreteSetup;
				Assert.Equal(NationalAnnexCode.Germany, setup.AnnexCode);
				Assert.True(setup.NA_3_1_2_6_NCI_HighStrengthConcrete());
				Assert.Equal(NationalAnnexCode.Germany, ((IProjectDataEc)opened.ProjectData.CodeDependentData).AnnexCode);
			}
			finally
			{
				File.Delete(file);
			}
		}

		// Where the licence's entry 1004 gives no annex right (0), the annex the project asks for
		// is refused: the setup stays on the recommended values.
		[Fact]
		public void AnnexWithoutItsLicenceIsRefused()
		{
			var shared = CI.Common.DE.Instance.Data;
			bool had = shared.TryGetValue(1004, out object before);
			shared[1004] = 0u;
			try
			{
				var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
				((IProjectDataEc)project.ProjectData.CodeDependentData).AnnexCode = NationalAnnexCode.Germany;
				project.ConcreteSetup.UpdateConcreteSetup(project.ProjectData, project.ProjectDataConcrete);

				var setup = (IConcSetupECEN)project.ConcreteSetup;
				Assert.Equal(NationalAnnexCode.BSP, setup.AnnexCode);
				Assert.False(setup.NA_3_1_2_6_NCI_HighStrengthConcrete());
			}
			finally
			{
				if (had) shared[1004] = before; else shared.Remove(1004);
			}
		}

		// The class the project's concrete filter takes is the one asking the strongest concrete
		// (EN 1992-1-1 Table E.1N), not the last in the table's order: XD3 (C35/45) over XF1 (C30/37),
		// XC4 (C30/37) over XF4 (none given); for GFRP and SIA concrete XD3 (C35/45) over XS1 (C30/37).
		[Fact]
		public void GravestExposureClassIsTheOneAskingTheStrongestConcrete()
		{
			Assert.Equal(ExposureClassEc2.XD3, new ExposureClassesDataEc2(ExposureClassEc2.XD3, ExposureClassEc2.XF1).MaxExposureClass(true, true));
			Assert.Equal(ExposureClassEc2.XC4, new ExposureClassesDataEc2(ExposureClassEc2.XC4, ExposureClassEc2.XF4).MaxExposureClass(true, true));
			Assert.Equal(ExposureClassEc2.XD3, new GALVENO.Services.Concrete.GFRP.ExposureClassesDataGFRP(ExposureClassEc2.XD3, ExposureClassEc2.XS1).MaxExposureClass());
			Assert.Equal(GALVENO.Services.Setup.Concrete.SIA.ExposureClassSIA.XD3, new GALVENO.Services.Concrete.SIA.ExposureClassesDataSIA(GALVENO.Services.Setup.Concrete.SIA.ExposureClassSIA.XD3, GALVENO.Services.Setup.Concrete.SIA.ExposureClassSIA.XS1).MaxExposureClass());
		}

		// The project data page (105's view model, a WPF view model that doesn't run here) edits a
		// copy: its copy constructor clones the project data. An annex chosen in the copy leaves the
		// source's project data on the recommended values until the copy is taken.
		[Fact]
		public void AnnexChosenInACopyOfTheProjectDataLeavesTheSourceAlone()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var copy = (IProjectData)project.ProjectData.Clone();

			((IProjectDataEc)copy.CodeDependentData).AnnexCode = NationalAnnexCode.Germany;

			Assert.Equal(NationalAnnexCode.Germany, ((IProjectDataEc)copy.CodeDependentData).AnnexCode);
			Assert.Equal(NationalAnnexCode.EN, ((IProjectDataEc)project.ProjectData.CodeDependentData).AnnexCode);
		}
	}
}
