// Stand-in for Telerik UI for WPF: a paste into a grid view.
namespace Telerik.Windows.Controls
{
    public class GridViewClipboardEventArgs : RadRoutedEventArgs
    {
    }
}
