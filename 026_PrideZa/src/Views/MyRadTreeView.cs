/*
 * RadTreeView subclass that registers handlers for drag initialize, drag over and drop, including
 * events already marked handled. While items are dragged, it replaces the default drag visual with
 * a short text block that shows how many items are being moved.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using DragEventHandler = Telerik.Windows.DragDrop.DragEventHandler;

namespace PrideZa.Views
{
  public partial class MyRadTreeView : RadTreeView
  {
    public MyRadTreeView()
    {
      this.AddHandler(DragDropManager.DragInitializeEvent, new DragInitializeEventHandler(this.OnDragInitialize), true);
      this.AddHandler(DragDropManager.DragOverEvent, new DragEventHandler(OnDragOver), true);
      // Passing true makes these handlers run even when the base tree view has already handled the
      // drag events.
      this.AddHandler(DragDropManager.DropEvent, new DragEventHandler(OnDrop), true);
    }

    /// <summary>
    /// Handles a drop onto the tree.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnDrop(object sender, DragEventArgs args)
    {
      var dDrTreeViewOptions = DragDropPayloadManager.GetDataFromObject(args.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
    }

    /// <summary>
    /// Creates the visual shown while items are dragged.
    /// </summary>
    /// <param name="draggedItems"></param>
    /// <returns></returns>
    protected override object CreateDragVisualContent(IList<object> draggedItems)
    {
      var txt = "Table: {0}, {1}";
      int tmp = draggedItems.Count;
      // For three dragged items the text reads "Table: 3, Item". The word Item is fixed and does
      // not change with the count.
      string fnc = string.Format(txt, tmp, "Item");
      var tb = new TextBlock();
      tb.Text = fnc;
      // The margin of 5 on every side keeps the text from touching the edges of the drag cue.
      tb.Margin = new Thickness(5);
      return tb;
    }
  }
}
