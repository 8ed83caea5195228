using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's page of the column's load combinations, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class CombiColumnPage : IWizardPage
    {
        public CombiColumnPage(DataWizardColumnVM data)
        {
            Data = data;
        }

        public DataWizardColumnVM Data { get; private set; }

        public string Id => "Combi";

        public object PageLayout { get; set; }
    }
}
