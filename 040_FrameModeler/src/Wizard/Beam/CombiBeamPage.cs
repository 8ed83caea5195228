using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of the beam's load combinations, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class CombiBeamPage : IWizardPage
    {
        public CombiBeamPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "Combi";

        public object PageLayout { get; set; }
    }
}
