/*
 * Code-behind for a grid of polyline segments that keeps a typed reference to its view model and
 * passes grid events on to it. A DataContext change refreshes the cached view model, and loading a
 * row disables and blanks the X cell of circle segments. Moving the current cell sets the selected
 * segment. Deletes and pastes are bracketed by BeginEdit and EndEdit calls on the view model. Each
 * handler marks its routed event as handled, so ancestor elements do not act on it.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls.CssLib.Editors;
    using SyneLin.Controls.GridLib;
    using SyneLin.Controls.PropertyGrid.Editors;
    using SyneLin.GeometricItems;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for BarPolyline3DControl.xaml
    /// </summary>
    public partial class BarPolyline3DControl : UserControl
    {
        /// <summary>
        /// Cached DataContext cast to BarPolyline3DVM; it is null while the DataContext is of any
        /// other type.
        /// </summary>
        private BarPolyline3DVM viewModel;

        public BarPolyline3DControl()
        {
            this.InitializeComponent();
            // Subscribing in the constructor means a DataContext assigned later, as
            // BarGeneralShapeWindow does, still reaches the cached field.
            this.DataContextChanged += this.BarPolyline3DControl_DataContextChanged;
            this.gridView.RowLoaded += this.gridView_RowLoaded;
        }

        private void BarPolyline3DControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.viewModel = e.NewValue as BarPolyline3DVM;
        }

        private void gridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            if (e.Row is GridViewRow row)
            {
                // Only circle segments are changed; rows of other segment types keep their X cell
                // as the grid built it.
                if ((row.Item as BarSegmentVM).Type == SegmentType.Circle)
                {
                    // In the circle case the cell in this column is not editable.
                    foreach (var cell in row.Cells)
                    {
                        if (cell.ColumnInfo.UniqueName == "X")
                        {
                            cell.IsEnabled = false;
                            // The dash replaces the cell's content, so a circle row shows no X
                            // value and, being disabled, cannot be edited there.
                            cell.Content = new TextBlock() { Text = "-" };
                        }
                    }
                }
            }
        }

        private void gridView_CurrentCellChanged(object sender, Telerik.Windows.Controls.GridViewCurrentCellChangedEventArgs e)
        {
            e.Handled = true; // Don't bubble up, no command there is used! (and VM is new one and not GridPropertyGrid!!!)
            var cell = e.NewCell;
            if (cell != null)
            {
                var item = cell.ParentRow.Item as BarSegmentVM;
                // The view model learns the selection from the row of the new current cell; a null
                // new cell leaves the previous selection in place.
                this.viewModel.SelectedSegment = item;
            }
        }

        private void RadGridView_Deleting(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            // Deleting fires before the rows go and Deleted after, so the view model gets one
            // BeginEdit before a delete of any number of rows and one EndEdit after it.
            this.BeginEdit(e);
        }

        private void RadGridView_Deleted(object sender, Telerik.Windows.Controls.GridViewDeletedEventArgs e)
        {
            this.EndEdit(e);
        }

        private void RadGridView_Pasting(object sender, Telerik.Windows.Controls.GridViewClipboardEventArgs e)
        {
            // Pasting and Pasted bracket a paste the same way deletes are bracketed, so pasted
            // rows arrive between BeginEdit and EndEdit.
            this.BeginEdit(e);
        }

        private void RadGridView_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            this.EndEdit(e);
        }

        private void BeginEdit(RoutedEventArgs e)
        {
            // Handling the event keeps it from bubbling past this control before the view model is
            // told that an edit starts.
            e.Handled = true;
            this.viewModel.BeginEdit();
        }

        private void EndEdit(RoutedEventArgs e)
        {
            e.Handled = true;
            this.viewModel.EndEdit();
        }
    }
}
