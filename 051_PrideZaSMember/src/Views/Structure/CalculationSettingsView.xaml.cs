/*
 * Code-behind for the calculation settings view: its OK button marks the Prism Confirmation held
 * in the DataContext as confirmed and closes the hosting window.
 */
namespace PrideZa.SMember.Views.Structure
{
    using Prism.Interactivity.InteractionRequest;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CalculationSettingsView.xaml
    /// </summary>
    public partial class CalculationSettingsView : UserControl
    {
        public CalculationSettingsView()
        {
            this.InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is Confirmation confirmation)
            {
                confirmation.Confirmed = true;
            }

            // The window closes only when this view is its direct content; if the view sits inside
            // another element, Parent is not a Window and nothing closes.
            if (this.Parent is Window window)
            {
                window.Close();
            }
        }
    }
}
