// Stand-in for Telerik UI for WPF: what a list box allows to be dropped on it (anything, unless a
// derived behaviour says otherwise).
namespace Telerik.Windows.DragDrop.Behaviors
{
    public class ListBoxDragDropBehavior
    {
        public virtual bool CanDrop(DragDropState state) => true;
    }
}
