// Stand-in for Telerik UI for WPF: a titled group of ribbon controls.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonGroup : HeaderedItemsControl
    {
    }
}
