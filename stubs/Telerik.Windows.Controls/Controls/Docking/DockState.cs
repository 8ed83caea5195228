// Stand-in for Telerik UI for WPF: where a split container of RadDocking is docked.
namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedBottom,
    }
}
