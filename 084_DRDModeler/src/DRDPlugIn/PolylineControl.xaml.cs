/*
 * Polyline segment grid editor that works with a PolylineViewModel taken from DataContext. When a
 * row loads, it disables the IsCenter cell for arc segments. When the current cell changes, it
 * moves the view model's selected segment. Delete and paste operations are bracketed by the view
 * model's BeginEdit and EndEdit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SyneLin.GeometricItems;
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
  /// <summary> 
  /// Interaction logic for PolylineControl.xaml 
  /// </summary> 
  public partial class PolylineControl : UserControl
  {
    /// <summary>
    /// Stays null until the DataContext is a PolylineViewModel, and the selection and edit handlers
    /// dereference it.
    /// </summary>
    private PolylineViewModel viewModel;

    public PolylineControl()
    {
      this.InitializeComponent();

      DataContextChanged += new DependencyPropertyChangedEventHandler(PolylineControl_DataContextChanged);
      gridView.RowLoaded += new EventHandler<RowLoadedEventArgs>(gridView_RowLoaded);
      gridView.InitializeEditor();
    }

    void PolylineControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Any other DataContext type resets this to null.
      viewModel = e.NewValue as PolylineViewModel;
    }

    void gridView_RowLoaded(object sender, RowLoadedEventArgs e)
    {
      var row = e.Row;
      if (row != null)
      {
        // The row item is assumed to be a SegmentViewModel, because the result of the as-cast is
        // used without a null check.
        if ((row.Item as SegmentViewModel).SegmentType == SegmentType.Arc)
        {
          var cells = row.Cells;
          foreach (var c in cells)
          {
            if (c.Column.UniqueName == "IsCenter")
            {
              // For arcs, the IsCenter cell cannot be edited, and its content is replaced by fixed
              // text from QuotePlugin.
              c.IsEnabled = false;

              var textBlock = new TextBlock();
              textBlock.Text = DRDModeler.OutlineTree.QuotePlugin(23345);
              c.Content = textBlock;
            }
          }
        }
      }
    }

    void gridView_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
    {
      // Marking the event handled keeps it from being routed further.
      e.Handled = true;
      var gvc = e.NewCell;
      if (gvc != null)
      {
        var segmentViewModel = gvc.ParentRow.Item as SegmentViewModel;
        // A row whose item is not a SegmentViewModel sets the selection to null.
        viewModel.SelectedSegment = segmentViewModel;
      }
    }

    #region Delete event specific

    /// <summary>
    /// Deleting and Deleted form a pair, as do Pasting and Pasted, so the view model sees one edit
    /// bracket around each grid operation.
    /// </summary>
    private void RadGridView_Deleting(object sender, GridViewDeletingEventArgs e)
    {
      this.BeginEdit(e);
    }

    void RadGridView_Deleted(object sender, GridViewDeletedEventArgs e)
    {
      this.EndEdit(e);
    }

    private void RadGridView_Pasting(object sender, GridViewClipboardEventArgs e)
    {
      this.BeginEdit(e);
    }

    void RadGridView_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e)
    {
      this.EndEdit(e);
    }

    private void BeginEdit(RoutedEventArgs e)
    {
      // Handling the event stops further routing before the view model starts its edit.
      e.Handled = true;
      viewModel.BeginEdit();
    }

    private void EndEdit(RoutedEventArgs e)
    {
      e.Handled = true;
      viewModel.EndEdit();
    }
    #endregion
  }
}
