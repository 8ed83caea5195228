// Stand-in for the Fluent ribbon library's Backstage: the ribbon's file menu, a WPF content control.
namespace Fluent
{
    public class Backstage : System.Windows.Controls.ContentControl
    {
    }
}
