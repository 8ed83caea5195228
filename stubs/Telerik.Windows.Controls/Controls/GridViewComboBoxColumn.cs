// Stand-in for Telerik UI for WPF: a grid view column whose value is picked from a list.
using System.Collections;

namespace Telerik.Windows.Controls
{
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public IEnumerable ItemsSource { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedValueMemberPath { get; set; }
    }
}
