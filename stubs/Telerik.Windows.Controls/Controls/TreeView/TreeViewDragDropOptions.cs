// Stand-in for Telerik UI for WPF: the state of a drag in a tree view: the dragged items, the item
// they come from, the item they are over, where they would land and what the drop would do.
using System.Collections.Generic;

namespace Telerik.Windows.Controls.TreeView
{
    public class TreeViewDragDropOptions
    {
        public const string Key = "TreeViewDragDropOptions";

        public IEnumerable<object> DraggedItems { get; set; }

        public RadTreeViewItem DragSourceItem { get; set; }

        public RadTreeViewItem DropTargetItem { get; set; }

        public DropPosition DropPosition { get; set; }

        public DropAction DropAction { get; set; } = DropAction.Move;
    }
}
