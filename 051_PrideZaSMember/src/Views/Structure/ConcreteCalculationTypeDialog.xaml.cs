/*
 * Code-behind for the concrete calculation type dialog; it only loads the markup defined in XAML.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConcreteCalculationTypeDialog.xaml
    /// </summary>
    public partial class ConcreteCalculationTypeDialog : UserControl
    {
        public ConcreteCalculationTypeDialog()
        {
            this.InitializeComponent();
        }
    }
}
