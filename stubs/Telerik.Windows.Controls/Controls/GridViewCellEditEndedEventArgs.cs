// Stand-in for Telerik UI for WPF: the edit of a grid view's cell has ended.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewCellEditEndedEventArgs(GridViewCell cell) { Cell = cell; }

        public GridViewCell Cell { get; }
    }
}
