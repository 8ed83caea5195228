/*
 * A window whose DataContext is the graph view model, while its shape control is bound to the
 * result of ToGraphDataForCss.
 */
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for UserDiagramWindow.xaml
    /// </summary>
    public partial class UserDiagramWindow : SimpleWindow
    {
        public UserDiagramWindow(GraphDataVM vm)
        {
            this.DataContext = vm;
            InitializeComponent();

            // Assigned after InitializeComponent, because generalShapeControl exists only once the
            // XAML has loaded.
            this.generalShapeControl.DataContext = vm.ToGraphDataForCss();
        }
    }
}
