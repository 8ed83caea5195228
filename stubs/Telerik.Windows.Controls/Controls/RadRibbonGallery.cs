// Stand-in for Telerik UI for WPF: a gallery of items on a ribbon (WPF's list box).
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonGallery : ListBox
    {
    }
}
