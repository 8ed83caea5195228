/*
 * Code-behind for a WPF status bar whose content is defined in its XAML and loaded by
 * InitializeComponent.
 */
namespace GALVENO.UI.Services.Prestress.StatusBar
{
    /// <summary>
    /// Interaction logic for StatusBarControl.xaml
    /// </summary>
    public partial class StatusBarControl : System.Windows.Controls.Primitives.StatusBar
    {

        public StatusBarControl()
        {
            InitializeComponent();
        }
    }
}
