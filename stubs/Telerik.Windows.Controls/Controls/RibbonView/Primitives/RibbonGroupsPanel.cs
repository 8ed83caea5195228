// Stand-in for Telerik UI for WPF: the panel that lays a ribbon tab's groups out in a row.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    public class RibbonGroupsPanel : StackPanel
    {
        public RibbonGroupsPanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
