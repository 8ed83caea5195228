// Stand-in for Telerik UI for WPF: the state of a drag that a drag-drop behaviour judges.
namespace Telerik.Windows.DragDrop.Behaviors
{
    public class DragDropState
    {
        public bool IsSameControl { get; set; }
    }
}
