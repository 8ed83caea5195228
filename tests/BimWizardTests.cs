using GALVENO;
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
    }
}
