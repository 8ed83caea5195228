// Stand-in for Telerik UI for WPF: a grid view column bound to a member of each row's item.
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
    }
}
