// Stand-in for Telerik UI for WPF: the selected cells of a grid view have changed.
namespace Telerik.Windows.Controls
{
    public class GridViewSelectedCellsChangedEventArgs : RadRoutedEventArgs
    {
    }
}
