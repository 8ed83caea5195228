/*
 * Code-behind for a WPF user control that only loads its XAML layout and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for BlockPreviewHelper.xaml
    /// </summary>
    public partial class BlockPreviewHelper : UserControl
    {
        public BlockPreviewHelper()
        {
            InitializeComponent();
        }
    }
}
