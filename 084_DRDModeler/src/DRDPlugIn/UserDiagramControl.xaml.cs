/*
 * Code-behind for a user diagram's segment grid. It holds the PolylineViewModel from the
 * DataContext, shows broken segments with an arrow marker in the X column, and sends the segment
 * of the current row to the view model's SelectedViewSegment. Deletes and pastes are each wrapped
 * by RemoveDummyItems beforehand and AddDummyItemsSel afterwards. BeginEdit hands the view model
 * to EmulatorController.SetMode, and EndEdit hands it to ProcessTablePoints; both mark the event
 * handled.
 */
using SyneLin.GeometricItems;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for UserDiagramControl.xaml
    /// </summary>
    public partial class UserDiagramControl : UserControl
    {
        /// <summary>
        /// Stays null while the DataContext is anything other than a PolylineViewModel.
        /// </summary>
        PolylineViewModel viewModel;
        public UserDiagramControl()
        {
            InitializeComponent();

            this.DataContextChanged += PolylineControl_DataContextChanged;

            // Must follow InitializeComponent, since gridView is created by loading the XAML.
            gridView.RowLoaded += gridView_RowLoaded;
            gridView.InitGridEditor();
        }

        private void PolylineControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.viewModel = e.NewValue as PolylineViewModel;
        }

        /// <summary>
        /// Casts each row item to SegmentViewModel without a type check. Only the X cell of a
        /// Broken segment is changed: it becomes editable and shows an arrow TextBlock.
        /// </summary>
        private void gridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;
            if (row != null)
            {
                if ((row.Item as SegmentViewModel).SegmentType == SegmentType.Broken)
                    foreach (var cell in row.Cells)
                    {
                        if (cell.Column.UniqueName == "X")
                        {
                            cell.IsReadOnly = false;
                            TextBlock tb = new TextBlock();
                            tb.Text = "<- -> ";
                            cell.Content = tb;
                        }
                    }
            }
        }

        private void gridView_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            // Handled is set before the null check, so it applies even when no new cell exists.
            e.Handled = true;
            var cell = e.NewCell;
            if (cell != null)
            {
                var selSeg = cell.ParentRow.Item as SegmentViewModel;
                viewModel.SelectedViewSegment = selSeg;
            }
        }

        /// <summary>
        /// The Deleting and Pasting handlers call RemoveDummyItems before the rows change, and
        /// Deleted and Pasted call AddDummyItemsSel once the change is done, pairing the two calls
        /// around each operation.
        /// </summary>
        private void RadGridView_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            this.RemoveDummyItems(e);
        }

        private void RadGridView_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            this.AddDummyItemsSel(e);
        }

        private void RadGridView_Pasting(object sender, GridViewClipboardEventArgs e)
        {
            this.RemoveDummyItems(e);
        }

        private void RadGridView_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            this.AddDummyItemsSel(e);
        }

        /// <summary>
        /// The edit hooks read the viewModel field, so they use the PolylineViewModel from the
        /// latest DataContext change.
        /// </summary>
        private void BeginEdit(RoutedEventArgs e)
        {
            e.Handled = true;
            EmulatorController.SetMode(this.viewModel);
        }

        private void EndEdit(RoutedEventArgs e)
        {
            e.Handled = true;
            EmulatorController.ProcessTablePoints(this.viewModel);
        }
    }
}
