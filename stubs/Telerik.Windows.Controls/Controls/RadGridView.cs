// Stand-in for Telerik UI for WPF: a grid view (see GridViewDataControl).
namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl
    {
    }
}
