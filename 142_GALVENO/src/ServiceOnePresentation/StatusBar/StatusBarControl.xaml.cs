/*
 * Code-behind for a WPF control derived from StatusBar; its constructor only loads the
 * XAML-declared content via InitializeComponent.
 */
using GALVENO.UI.Services;
using System.Windows.Controls.Primitives;

namespace GALVENO.ServiceOnePresentation.StatusBar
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
