using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of a beam of one span, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class SingleBeamPage : IWizardPage
    {
        public SingleBeamPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "Single";

        public object PageLayout { get; set; }
    }
}
