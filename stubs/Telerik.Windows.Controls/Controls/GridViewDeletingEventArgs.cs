// Stand-in for Telerik UI for WPF: rows of a grid view are about to be deleted.
namespace Telerik.Windows.Controls
{
    public class GridViewDeletingEventArgs : RadRoutedEventArgs
    {
    }
}
