using GALVENO;
using GALVENO.Imports;
using GALVENO.Services.Common;
using GALVENO.StructModel;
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
