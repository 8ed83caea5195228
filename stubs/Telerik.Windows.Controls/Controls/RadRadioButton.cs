// Stand-in for Telerik UI for WPF: a radio button (WPF's own).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRadioButton : RadioButton
    {
    }
}
