// Stand-in for Telerik UI for WPF: a grid view column that shows a member of each row's item.
namespace Telerik.Windows.Controls
{
    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }
}
