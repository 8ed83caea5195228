// Stand-in for Telerik UI for WPF: the state of a drag that a drag-drop behaviour judges.
using System.Collections;

namespace Telerik.Windows.DragDrop.Behaviors
{
    public class DragDropState
    {
        public bool IsSameControl { get; set; }

        public IList DraggedItems { get; set; }

        public int InsertIndex { get; set; }
    }
}
