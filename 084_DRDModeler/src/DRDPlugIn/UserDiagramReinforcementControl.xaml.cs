/*
 * Code-behind for the reinforcement diagram's segment grid. It works like the polyline controls,
 * but it holds a UserDiagramReinforcementVM and treats rows as UserDiagramReinforcementSegmentVM
 * items. Broken segments get an editable X cell showing an arrow TextBlock. The segment of the
 * current row becomes SelectedViewSegment. Deletes and pastes are bracketed by RemoveDummyItems
 * before and AddDummyItemsSel after. BeginEdit and EndEdit mark the event handled and pass the
 * view model to EmulatorController.SetMode and ProcessTablePoints.
 */
using SyneLin.GeometricItems;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for UserDiagramReinforcementControl.xaml
    /// </summary>
    public partial class UserDiagramReinforcementControl : UserControl
    {
        /// <summary>
        /// Null until the DataContext is a UserDiagramReinforcementVM.
        /// </summary>
        UserDiagramReinforcementVM viewModel;
        public UserDiagramReinforcementControl()
        {
            InitializeComponent();

            this.DataContextChanged += PolylineControl_DataContextChanged;

            // Hooked after InitializeComponent, because that call creates gridView.
            gridView.RowLoaded += gridView_RowLoaded;
            gridView.InitGridEditor();
        }

        private void PolylineControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.viewModel = e.NewValue as UserDiagramReinforcementVM;
        }

        /// <summary>
        /// Every row item is cast to UserDiagramReinforcementSegmentVM. For a Broken segment, the X
        /// cell is set editable and its content is replaced with an arrow TextBlock.
        /// </summary>
        private void gridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;
            if (row != null)
            {
                if ((row.Item as UserDiagramReinforcementSegmentVM).SegmentType == SegmentType.Broken)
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
            // Marked handled even when NewCell is null.
            e.Handled = true;
            var cell = e.NewCell;
            if (cell != null)
            {
                var selSeg = cell.ParentRow.Item as UserDiagramReinforcementSegmentVM;
                viewModel.SelectedViewSegment = selSeg;
            }
        }

        /// <summary>
        /// RemoveDummyItems runs before a delete or paste changes the rows, and AddDummyItemsSel
        /// runs in the matching Deleted or Pasted handler afterwards.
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
        /// The edit hooks take the current viewModel field, which is the UserDiagramReinforcementVM
        /// from the last DataContext change.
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
