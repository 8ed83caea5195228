// Stand-in for the Fluent ribbon library's InRibbonGallery: a gallery shown in the ribbon group, a WPF list box.
namespace Fluent
{
    public class InRibbonGallery : System.Windows.Controls.ListBox
    {
    }
}
