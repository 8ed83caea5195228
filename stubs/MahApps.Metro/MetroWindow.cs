// Stand-in for the MahApps.Metro library's MetroWindow: a plain WPF window.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : System.Windows.Window
    {
    }
}
