/*
 * WPF user control code-behind whose constructor loads the XAML layout and which keeps no state of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditView
{
    /// <summary>
    /// Interaction logic for LTBRestraintPointNewEditView
    /// </summary>
    public partial class LTBRestraintPointNewEditView : UserControl
    {
        public LTBRestraintPointNewEditView()
        {
            // Builds the element tree from the XAML, so named elements exist only after this call.
            InitializeComponent();
        }

        private void Repeated_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
