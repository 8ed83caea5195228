/*
 * Ribbon for the tendon designer; its view tab gets a dock controller built from the Prism region
 * manager.
 */
using Fluent;
using Prism.Regions;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for RibbonControl.xaml
    /// </summary>
    public partial class RibbonControl : Fluent.Ribbon
    {
        public RibbonControl(IRegionManager manager)
        {
            InitializeComponent();

            TendonDesignerDockController controller = new TendonDesignerDockController(manager);
            viewTab.DockController = controller;
           
        }

    }
}
