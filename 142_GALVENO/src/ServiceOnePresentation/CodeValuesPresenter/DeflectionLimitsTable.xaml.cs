/*
 * Code-behind for a WPF user control; its constructor only loads the layout declared in the XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace GALVENO.ServiceOnePresentation.CodeValuesPresenter
{
    /// <summary>
    /// Interaction logic for DeflectionLimitsTable.xaml
    /// </summary>
    public partial class DeflectionLimitsTable : UserControl
    {
        public DeflectionLimitsTable()
        {
            InitializeComponent();
        }
    }
}
