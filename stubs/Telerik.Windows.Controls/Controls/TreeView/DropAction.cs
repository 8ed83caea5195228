// Stand-in for Telerik UI for WPF: what a tree view does with dropped items.
namespace Telerik.Windows.Controls.TreeView
{
    public enum DropAction
    {
        None,
        Move,
        Copy,
    }
}
