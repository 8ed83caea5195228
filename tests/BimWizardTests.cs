using System.Linq;
using GALVENO;
using GALVENO.Imports;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.Wizard;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 093's RunWizardImport: the wizard's data, its controller and the host's IOM creator, run
    /// without a window.
    /// </summary>
    public class BimWizardTests
    {
        [Fact]
        public void RunWizard_StopsWhenTheHostMadeNoIom()
        {
            var vm = new BIMWizardVM(null, null, 0, null, null);
            vm.Workbench.NewProjectFileName = "out.ideaCon";
            bool asked = false;
            var wizard = new BIMWizardController(vm, IDEAStructureType.typeAll, null,
                (settings, progress) => { asked = true; settings.CreatedSuccessfully = false; });
            vm.Wizard = wizard;
            vm.ModifyMemberCountry(CountryCode.ECEN);

            Assert.False(vm.Wizard.RunWizard(vm.Workbench, null));
            Assert.True(asked);
            Assert.Equal(SyneLin.OpenModel.CountryCode.ECEN, vm.IIOMSettings.CountryCode);
            Assert.False(wizard.Finished);
        }

        // 093's silent import of a connection: the host makes the IOM, the generator the model,
        // and the members that the model it replaced lacked go to the import settings.
        [Fact]
        public void SilentImport_GivesTheLinesItMadeToTheImportSettings()
        {
            var before = new StructuralModel();
            before.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "B1" });
            var vm = new BIMWizardVMConnection(new ServiceInputData { StructuralModel = before }, null, 0, new HostModel(), null);
            var wizard = new BIMWizardController(vm, IDEAStructureType.type1D, null,
                (settings, progress) => { settings.FileName = "/tmp/model.xml"; settings.CreatedSuccessfully = true; });
            vm.Controler = wizard;

            Assert.True(wizard.CreateStructuralModel(null));
            vm.LoadMembers();
            Assert.True(wizard.FinishWizard());
            var importSettings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();
            importSettings.CheckCreatedLines((vm as BIMWizardVMConnection).CreatedLines);

            Assert.Equal(new[] { 2, 3 }, importSettings.CreatedLines);
            Assert.Equal(3, vm.Members.Count);
        }

        // 120's connection from RFEM: the wizard's model goes into the project that has none yet,
        // and the members are read from it.
        [Fact]
        public void InitIdeaProject_GivesTheWizardsModelToAnEmptyProject()
        {
            var model = new StructuralModel();
            model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "B1" });
            model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "C1" });
            var input = new ServiceInputData { StructuralModel = model };
            var project = new SyneLin.IdeaProject.IdeaProject(new SyneLin.MprlManager.MprlManager());
            var host = new BIMWizardVMConnection(input, project, 0, null, null);
            host.Controler = new BIMWizardController(host, IDEAStructureType.IDEAConModel, null, null);

            host.InitIdeaProject();

            Assert.Same(input, project.ServiceInputParam);
            Assert.Equal(2, host.Members.Count);
        }

        // 026's DefineLoads: the load wizard reads the load cases of the project's model.
        [Fact]
        public void LoadWizard_ReadsTheLoadCasesOfTheProjectsModel()
        {
            var model = new StructuralModel();
            model.ContainerStorage.GetContainer<ILoadCase>().Add(new LoadCase { Name = "LC1" });
            model.ContainerStorage.GetContainer<ILoadCase>().Add(new LoadCase { Name = "LC2" });
            var project = new SyneLin.IdeaProject.IdeaProject(new SyneLin.MprlManager.MprlManager())
            {
                ServiceInputParam = new ServiceInputData { StructuralModel = model }
            };
            var wizard = new BIMWizardVMLoad(null, null, 0, null, null);
            wizard.SetProject(project);
            wizard.Initialize(project);

            wizard.LoadData();

            Assert.Equal(new[] { "LC1", "LC2" }, wizard.LoadCases.Select(c => c.Name));
        }

        // 093's import over a host's structure service (an IIdeaProject that is no IdeaProject):
        // the wizard lists the host model's members as its beams.
        [Fact]
        public void WizardOverAHostProject_ListsTheHostModelsMembers()
        {
            var model = new StructuralModel();
            model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "B1" });
            model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "C1" });
            SyneLin.IIdeaProject hostProject = new PrideZa.Configurator.FakeData.FakeIdeaProject(new ServiceInputData { StructuralModel = model }, null, null);
            var vm = new BIMWizardVM(null, hostProject, 0, null, null);

            vm.LoadMembers();

            Assert.Equal(new[] { "B1", "C1" }, vm.Members.Select(b => b.Member.Name));
        }

        // What the analysis program's generator makes of its IOM: a model of three members.
        private sealed class HostModel : IStructModelGenerator
        {
            public IImportResult Import(string workingPath, string sourceFilePath, IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam)
            {
                var model = new StructuralModel();
                foreach (string name in new[] { "B1", "B2", "C1" })
                {
                    model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = name });
                }
                serviceInputParam = new ServiceInputData { StructuralModel = model };
                return null;
            }
        }
    }
}
