using SyneLin.Controls;

namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The beam wizard's page of the beam's kind (Settings.TypeBeamModel) and its geometry's (Settings.TypeGeom), on the wizard's data. The page's view (PageLayout)
    /// is in no file.
    /// </summary>
    public class FirstPage : IWizardPage
    {
        public FirstPage(DataWizardVM data)
        {
            Data = data;
        }

        public DataWizardVM Data { get; private set; }

        public string Id => "First";

        public object PageLayout { get; set; }
    }
}
