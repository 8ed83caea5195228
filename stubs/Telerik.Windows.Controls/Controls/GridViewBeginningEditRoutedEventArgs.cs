// Stand-in for Telerik UI for WPF: a cell of a grid view is about to be edited; Cancel keeps it as it is.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewBeginningEditRoutedEventArgs(GridViewCell cell) { Cell = cell; }

        public GridViewCell Cell { get; }

        public GridViewRow Row => Cell?.ParentRow;

        public bool? Cancel { get; set; }
    }
}
