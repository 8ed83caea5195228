/*
 * Code-behind for the XAML stack panel that holds the radio buttons.
 */
using System.Windows.Controls;

namespace PrideZa.SMember.PropertyGrid
{
    public partial class PanelForRadioButtons : StackPanel
    {
        public PanelForRadioButtons()
        {
            this.InitializeComponent();
        }
    }
}
