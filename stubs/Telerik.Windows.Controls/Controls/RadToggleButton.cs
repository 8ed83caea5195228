// Stand-in for Telerik UI for WPF: a toggle button (WPF's own).
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadToggleButton : ToggleButton
    {
    }
}
