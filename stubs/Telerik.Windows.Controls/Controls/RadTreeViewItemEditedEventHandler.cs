// Stand-in for Telerik UI for WPF: handles the start or end of editing a tree item.
namespace Telerik.Windows.Controls
{
    public delegate void RadTreeViewItemEditedEventHandler(object sender, RadTreeViewItemEditedEventArgs e);
}
