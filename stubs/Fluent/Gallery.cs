// Stand-in for the Fluent ribbon library's Gallery: a WPF list box.
namespace Fluent
{
    public class Gallery : System.Windows.Controls.ListBox
    {
    }
}
