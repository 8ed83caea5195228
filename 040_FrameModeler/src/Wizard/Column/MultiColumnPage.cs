using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's page of a multi-storey column's storeys, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class MultiColumnPage : IWizardPage
    {
        public MultiColumnPage(DataWizardColumnVM data)
        {
            Data = data;
        }

        public DataWizardColumnVM Data { get; private set; }

        public string Id => "Multi";

        public object PageLayout { get; set; }
    }
}
