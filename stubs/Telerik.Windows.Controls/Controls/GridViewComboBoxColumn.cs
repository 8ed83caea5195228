// Stand-in for Telerik UI for WPF: a grid view column that picks each row's value from a list.
namespace Telerik.Windows.Controls
{
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
    }
}
