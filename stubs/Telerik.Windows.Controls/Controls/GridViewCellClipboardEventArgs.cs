// Stand-in for Telerik UI for WPF: a value pasted into one cell of a grid view.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewCellClipboardEventArgs : RadRoutedEventArgs
    {
        public GridViewCellClipboardEventArgs(GridViewCell cell, object value)
        {
            Cell = cell;
            Value = value;
        }

        public GridViewCell Cell { get; }

        public object Value { get; set; }
    }
}
