// Stand-in for the Fluent ribbon library's RibbonWindow: a plain WPF window that hosts a ribbon.
using System.Windows;

namespace Fluent
{
    public class RibbonWindow : Window
    {
    }
}
