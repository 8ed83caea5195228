using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of the beam's material and cross-section, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class MaterialPage : IWizardPage
    {
        public MaterialPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "Material";

        public object PageLayout { get; set; }
    }
}
