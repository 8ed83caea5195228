/*
 * Code-behind for a grid of polyline segments. It keeps the PolylineViewModel taken from the
 * DataContext, marks broken segments in the X column, and passes the segment of the current row to
 * the view model as the selected one. Each delete and paste in the grid runs RemoveDummyItems
 * before the change and AddDummyItemsSel after it. BeginEdit and EndEdit mark the routed event
 * handled and pass the view model to EmulatorController: SetMode at the start and
 * ProcessTablePoints at the end.
 */
using SyneLin.GeometricItems;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for SofteningGraphControl.xaml
    /// </summary>
    public partial class SofteningGraphControl : UserControl
    {        
        /// <summary>
        /// Null until the DataContext is a PolylineViewModel, because the as cast yields null for
        /// any other type; the selection and edit handlers read it.
        /// </summary>
        PolylineViewModel viewModel;
        public SofteningGraphControl()
        {            
            InitializeComponent();

            this.DataContextChanged += PolylineControl_DataContextChanged;

            // Hooked after InitializeComponent, because gridView exists only once the XAML has
            // been loaded.
            gridView.RowLoaded += gridView_RowLoaded;
            gridView.InitGridEditor();
        }

        private void PolylineControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.viewModel = e.NewValue as PolylineViewModel;
        }

        /// <summary>
        /// Expects every row item to be a SegmentViewModel. For a Broken segment, the X cell is
        /// made editable and its content is replaced by a TextBlock showing arrows.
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
            // Marked handled whether or not there is a new cell.
            e.Handled = true;
            var cell = e.NewCell;
            if (cell != null)
            {
                var selSeg = cell.ParentRow.Item as SegmentViewModel;
                viewModel.SelectedViewSegment = selSeg;                                
            }
        }

        /// <summary>
        /// RemoveDummyItems runs before the grid deletes or pastes rows, and the matching Deleted
        /// and Pasted handlers run AddDummyItemsSel afterwards, so the two calls sit on either side
        /// of one operation.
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
        /// Both edit hooks pass the current viewModel field, so they act on whichever
        /// PolylineViewModel the DataContext last supplied.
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
