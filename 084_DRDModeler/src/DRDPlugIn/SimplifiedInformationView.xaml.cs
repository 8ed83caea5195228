/*
 * Code-behind for a user control whose content comes from its XAML.
 */
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class SimpleInfoView : UserControl
    {
        public SimpleInfoView()
        {
            InitializeComponent();
        }
    }
}
