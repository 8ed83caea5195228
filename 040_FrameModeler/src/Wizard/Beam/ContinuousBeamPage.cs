using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of a continuous beam's spans, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class ContinuousBeamPage : IWizardPage
    {
        public ContinuousBeamPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "Continuous";

        public object PageLayout { get; set; }
    }
}
