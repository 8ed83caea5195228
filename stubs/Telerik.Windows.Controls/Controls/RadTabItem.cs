// Stand-in for Telerik UI for WPF: a tab of RadTabControl (WPF's own tab item).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabItem : TabItem
    {
    }
}
