// Stand-in for Telerik UI for WPF: the sort order shown on a grid view's column.
namespace Telerik.Windows.Controls
{
    public enum SortingState
    {
        None,
        Ascending,
        Descending,
    }
}
