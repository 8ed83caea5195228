// Stand-in for Telerik UI for WPF: a pane of RadDocking's document host.
namespace Telerik.Windows.Controls
{
    public class RadDocumentPane : RadPane
    {
    }
}
