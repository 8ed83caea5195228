// Stand-in for Telerik UI for WPF: a cell of a grid view's row, in one column.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : ContentControl
    {
        public GridViewColumn Column { get; set; }

        /// <summary>The cell's column, under the name some callers give it.</summary>
        public GridViewColumn ColumnInfo => Column;

        public GridViewRow ParentRow { get; set; }

        public bool IsSelected { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsCurrent { get; set; }

        public object Value { get; set; }
    }
}
