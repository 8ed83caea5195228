// Stand-in for Telerik UI for WPF: rows of a grid view have been deleted.
namespace Telerik.Windows.Controls
{
    public class GridViewDeletedEventArgs : RadRoutedEventArgs
    {
    }
}
