using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's page of the column's material and cross-section, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class MaterialPage : IWizardPage
    {
        public MaterialPage(DataWizardColumnVM data)
        {
            Data = data;
        }

        public DataWizardColumnVM Data { get; private set; }

        public string Id => "Material";

        public object PageLayout { get; set; }
    }
}
