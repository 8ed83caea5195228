using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's data: its settings in the library's units. The finished wizard writes
    /// it into the new project's data.
    /// </summary>
    public class DataWizardColumnVM
    {
        public DataWizardColumnVM(IDictionary<int, IUnitData> units)
        {
            Units = units;
            Settings = new WizardColumnSettings();
        }

        public IDictionary<int, IUnitData> Units { get; private set; }

        public WizardColumnSettings Settings { get; private set; }

        /// <summary>Writes the wizard's column into the project's data: a column project.</summary>
        public void UpdateTo(FrameData modelerData)
        {
            modelerData.SubApp = TypeSubApp.Column;
        }
    }
}
