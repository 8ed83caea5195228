using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// The column wizard's page of the column's kind: one storey or several (Settings.TypeGeom), on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class FirstPage : IWizardPage
    {
        public FirstPage(DataWizardColumnVM data)
        {
            Data = data;
        }

        public DataWizardColumnVM Data { get; private set; }

        public string Id => "First";

        public object PageLayout { get; set; }
    }
}
