/*
 * A window whose DataContext is the reinforcement graph view model, while its shape control is
 * bound to whatever GetAsXmlFile returns.
 */
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for UserDiagramReinforcementWindow.xaml
    /// </summary>
    public partial class UserDiagramReinforcementWindow : SimpleWindow
    {
        public UserDiagramReinforcementWindow(UserDiagramReinforcementGraphVM vm)
        {
            this.DataContext = vm;
            InitializeComponent();

            // Set after InitializeComponent, because generalShapeControl exists only once the XAML
            // has loaded.
            this.generalShapeControl.DataContext = vm.GetAsXmlFile();
        }
    }
}
