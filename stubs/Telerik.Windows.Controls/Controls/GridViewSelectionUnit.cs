// Stand-in for Telerik UI for WPF: whether a grid view selects rows, cells or both.
namespace Telerik.Windows.Controls
{
    public enum GridViewSelectionUnit
    {
        FullRow,
        Cell,
    }
}
