using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's page of a one-storey column's geometry, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class SingleColumnPage : IWizardPage
    {
        public SingleColumnPage(DataWizardColumnVM data)
        {
            Data = data;
        }

        public DataWizardColumnVM Data { get; private set; }

        public string Id => "Single";

        public object PageLayout { get; set; }
    }
}
