// Stand-in for the Fluent ribbon library's BackstageTabControl: a WPF tab control.
namespace Fluent
{
    public class BackstageTabControl : System.Windows.Controls.TabControl
    {
    }
}
