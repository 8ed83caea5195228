// Stand-in for Telerik UI for WPF: a cell of a grid view named by its row's item and its column.
namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }

        public GridViewColumn Column { get; }
    }
}
