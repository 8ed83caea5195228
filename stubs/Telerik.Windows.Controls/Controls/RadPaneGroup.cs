// Stand-in for Telerik UI for WPF: a group of panes of RadDocking, shown as tabs.
namespace Telerik.Windows.Controls
{
    public class RadPaneGroup : System.Windows.Controls.TabControl
    {
    }
}
