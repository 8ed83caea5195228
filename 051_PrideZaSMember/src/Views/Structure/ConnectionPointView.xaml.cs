/*
 * Code-behind for the connection point view; it only loads the markup defined in XAML.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ConnectionPointView.xaml
    /// </summary>
    public partial class ConnectionPointView : UserControl
    {
        public ConnectionPointView()
        {
            this.InitializeComponent();
        }
    }
}
