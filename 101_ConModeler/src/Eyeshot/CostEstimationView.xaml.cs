/*
 * Code-behind for a user control; its constructor only loads the layout defined in markup.
 */
using ConModeler.ConnectionPlugIn;
using System.Windows.Controls;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// Interaction logic for CostEstimationView.xaml
    /// </summary>
    public partial class CostEstimationView : UserControl
    {
        public CostEstimationView()
        {
            InitializeComponent();
        }
    }
}
