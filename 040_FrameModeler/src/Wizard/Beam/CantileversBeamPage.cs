using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of a beam with cantilevers, on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class CantileversBeamPage : IWizardPage
    {
        public CantileversBeamPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "Cantilevers";

        public object PageLayout { get; set; }
    }
}
