/*
 * Code-behind for the calculation settings dialog; it only loads the markup defined in XAML.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CalculationSettingsDialog.xaml
    /// </summary>
    public partial class CalculationSettingsDialog : UserControl
    {
        public CalculationSettingsDialog()
        {
            this.InitializeComponent();
        }
    }
}
