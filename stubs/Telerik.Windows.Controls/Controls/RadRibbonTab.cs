// Stand-in for Telerik UI for WPF: a tab of RadRibbonView that holds ribbon groups.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonTab : HeaderedItemsControl
    {
    }
}
