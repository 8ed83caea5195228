// Stand-in for Telerik UI for WPF: a list box (WPF's own).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadListBox : ListBox
    {
    }
}
