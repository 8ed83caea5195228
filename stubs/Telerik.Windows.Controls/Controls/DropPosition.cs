// Stand-in for Telerik UI for WPF: where a dragged tree item lands relative to the target item.
namespace Telerik.Windows.Controls
{
    public enum DropPosition
    {
        Before,
        Inside,
        After,
    }
}
