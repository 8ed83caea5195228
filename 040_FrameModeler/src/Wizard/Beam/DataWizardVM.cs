using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's data: its settings in the library's units, started empty for a new beam
    /// or on the frame data of an imported open model. The finished wizard writes it into the new
    /// project's data.
    /// </summary>
    public class DataWizardVM
    {
        public DataWizardVM(IDictionary<int, IUnitData> units)
        {
            Units = units;
            Settings = new WizardSettings();
        }

        public DataWizardVM(FrameData frameData, IDictionary<int, IUnitData> units)
            : this(units)
        {
            FrameDataFromIOP = frameData;
        }

        public IDictionary<int, IUnitData> Units { get; private set; }

        public WizardSettings Settings { get; private set; }

        /// <summary>The frame data of the imported open model the wizard goes on from (null: a new beam).</summary>
        public FrameData FrameDataFromIOP { get; private set; }

        /// <summary>
        /// Writes the wizard's beam into the project's data: a beam project, with the imported
        /// model's data when the wizard was started on one.
        /// </summary>
        public void UpdateTo(FrameData modelerData)
        {
            if (FrameDataFromIOP != null && FrameDataFromIOP != modelerData)
                FrameData.ShallowCopy(FrameDataFromIOP, modelerData);
            modelerData.SubApp = TypeSubApp.Beam;
        }
    }
}
