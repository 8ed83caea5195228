// Stand-in for Telerik UI for WPF: handles a drag over or a drop.
namespace Telerik.Windows.DragDrop
{
    public delegate void DragEventHandler(object sender, DragEventArgs e);
}
