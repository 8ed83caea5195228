// Stand-in for Telerik UI for WPF: the current cell of a grid view has moved.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewCurrentCellChangedEventArgs : RadRoutedEventArgs
    {
        public GridViewCurrentCellChangedEventArgs(GridViewCell oldCell, GridViewCell newCell)
        {
            OldCell = oldCell;
            NewCell = newCell;
        }

        public GridViewCell OldCell { get; }

        public GridViewCell NewCell { get; }
    }
}
