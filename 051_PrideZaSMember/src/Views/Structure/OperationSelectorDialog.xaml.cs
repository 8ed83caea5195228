/*
 * Code-behind for the operation selector dialog; it only loads the markup defined in XAML.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OperationSelectorDialog.xaml
    /// </summary>
    public partial class OperationSelectorDialog : UserControl
    {
        public OperationSelectorDialog()
        {
            this.InitializeComponent();
        }
    }
}
