// Stand-in for Telerik UI for WPF: a combo box (WPF's own).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : ComboBox
    {
    }
}
