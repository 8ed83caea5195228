// Stand-in for the Fluent ribbon library's MenuItem: a WPF menu item.
namespace Fluent
{
    public class MenuItem : System.Windows.Controls.MenuItem
    {
    }
}
