// Stand-in for Telerik UI for WPF: a panel of ribbon items that may collapse (a horizontal stack here).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadCollapsiblePanel : StackPanel
    {
        public RadCollapsiblePanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
