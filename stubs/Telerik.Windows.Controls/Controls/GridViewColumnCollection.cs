// Stand-in for Telerik UI for WPF: the columns of a grid view.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls
{
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }
}
