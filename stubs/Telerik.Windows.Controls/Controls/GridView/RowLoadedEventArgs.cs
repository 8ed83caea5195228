// Stand-in for Telerik UI for WPF: a row of a grid view has been made for an item.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class RowLoadedEventArgs : EventArgs
    {
        public RowLoadedEventArgs(GridViewRow row) { Row = row; }

        public GridViewRow Row { get; }
    }
}
