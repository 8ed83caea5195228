// Stand-in for Telerik UI for WPF: the row of a grid view that shows one item, with its cells.
using System.Collections.Generic;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : Control
    {
        public object Item => DataContext;

        public IList<GridViewCell> Cells { get; } = new List<GridViewCell>();

        public bool IsSelected { get; set; }

        public bool IsCurrent { get; set; }
    }
}
