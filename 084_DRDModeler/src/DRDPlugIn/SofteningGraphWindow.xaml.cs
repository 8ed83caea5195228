/*
 * A window whose DataContext is the graph view model, while its shape control is bound to the
 * graph data that ToGraphDataForCss builds.
 */
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for SofteningGraphWindow.xaml
    /// </summary>
    public partial class SofteningGraphWindow : SimpleWindow
    {
        public SofteningGraphWindow(GraphDataVM vm)
        {
            this.DataContext = vm;
            InitializeComponent();

            // Set after InitializeComponent, because generalShapeControl only exists once the XAML
            // has loaded.
            this.generalShapeControl.DataContext = vm.ToGraphDataForCss();
        }
    }
}
