// Stand-in for Telerik UI for WPF: a button (WPF's own, drawn by WPF).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }
}
