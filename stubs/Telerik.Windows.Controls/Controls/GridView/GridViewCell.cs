// Stand-in for Telerik UI for WPF: a cell of a grid view's row, in one column.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : ContentControl
    {
        public GridViewColumn Column { get; set; }

        public GridViewRow ParentRow { get; set; }

        public bool IsSelected { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsCurrent { get; set; }

        public object Value { get; set; }
    }
}
