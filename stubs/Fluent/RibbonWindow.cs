// Stand-in for the Fluent ribbon library's RibbonWindow: a WPF window.
namespace Fluent
{
    public class RibbonWindow : System.Windows.Window
    {
    }
}
