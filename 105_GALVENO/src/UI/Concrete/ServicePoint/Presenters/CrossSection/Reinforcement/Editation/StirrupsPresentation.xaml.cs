/*
 * Handles clicks, edits and selection in the stirrup editing grid and its two detail tables. A
 * left click on an editable cell focuses it and selects the cell or its row, so a single click
 * starts interaction. Beginning an edit is refused for edge length cells that have no value and
 * for the mandrel diameter of stirrups placed around bars. Selecting one stirrup shows only the
 * detail tables it has data for. On load, each edge length column is hidden when no stirrup has a
 * value for it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for StirrupsPresentation.xaml
    /// </summary>
    public partial class StirrupsPresentation : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StirrupsPresentation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when any mouse button is pushed down in the StirrupsPresentation.DataGridCell table
        /// </summary>
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            DataGrid dataGrid = null;

            // Cells that are already editing or read-only keep the grid's default click handling.
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
            {
                // Cells whose template column has the same header text as the material column are
                // skipped before focusing, so that column keeps its default click behaviour; the
                // match is by text, so both headers must stay TextBlocks.
                if (cell.Column is DataGridTemplateColumn && cell.Column.Header is TextBlock header && header.Text == (materialCol.Header as TextBlock).Text)
                {
                    return;
                }
                if (!cell.IsFocused)
                {
                    // Focusing the cell on mouse down lets a single click reach the cell instead
                    // of only selecting the row.
                    cell.Focus();
                }
                // Template and checkbox columns get focus but no explicit selection, so their
                // inner controls handle the click themselves.
                if (cell.Column is DataGridTemplateColumn || cell.Column is DataGridCheckBoxColumn)
                {
                    return;
                }
                if (dataGrid is null)
                {
                    dataGrid = DataGridHelper.FindVisualParent<DataGrid>(cell);
                    if (dataGrid is not null)
                    {
                        // With cell-based selection units only the clicked cell is selected; with
                        // FullRow the enclosing row is selected instead.
                        if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                        {
                            if (!cell.IsSelected)
                            {
                                cell.IsSelected = true;
                            }
                        }
                        else
                        {
                            DataGridRow row = DataGridHelper.FindVisualParent<DataGridRow>(cell);
                            if (row is not null && !row.IsSelected)
                            {
                                row.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when a current selection in the stirrup grid is changed
        /// </summary>
        private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a selection that adds exactly one stirrup updates the detail tables;
            // multi-selection and deselection leave them as they are.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] is StirrupVMData)
            {
                (e.AddedItems[0] as StirrupVMData).ChangeActualStirrup();
                // A stirrup with no vertex list collapses the vertex table, and one with no
                // polygon points collapses the point table.
                InputVertexTable.Visibility = (e.AddedItems[0] as StirrupVMData).Vertexes is null ? Visibility.Collapsed : Visibility.Visible;
                PolyPointsTable.Visibility = (e.AddedItems[0] as StirrupVMData).InputPointPoly is null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Occurs when a cell in the stirrup grid is about to go into edit mode
        /// </summary>
        private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            StirrupVMData created = e.Row.Item as StirrupVMData;
            if (created is not null)
            {
                // stirrups around bars can't be edited
                if (e.Column.SortMemberPath == "StirrupEdgeLength")
                {
                    // Columns are matched by SortMemberPath text, so these strings must match the
                    // column bindings; a null length cancels editing that cell.
                    if (!created.StirrupEdgeLength.HasValue)
                    {
                        e.Cancel = true;
                    }
                }
                if (e.Column.SortMemberPath == "FirstEdgeLength")
                {
                    if (!created.FirstEdgeLength.HasValue)
                    {
                        e.Cancel = true;
                    }
                }
                if (e.Column.SortMemberPath == "LastEdgeLength")
                {
                    if (!created.LastEdgeLength.HasValue)
                    {
                        e.Cancel = true;
                    }
                }

                // For stirrups around bars, the mandrel diameter cell never enters edit mode.
                if (e.Column.SortMemberPath == "DiameterOfMandrel" && created.Type == StirrupType.AroundBars)
                {
                    e.Cancel = true;
                }

                // The input event that triggered editing is marked handled for every stirrup row,
                // including rows whose edit was cancelled above.
                e.EditingEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Occurs when the StirrupsPresentation control is loaded and ready for user interaction
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext must already be an initialized StirrupsVMCollection; otherwise
            // reading PresentedData below throws.
            StirrupsVMCollection data = this.DataContext as StirrupsVMCollection;
            bool hasFirstEdge = false;
            bool hasLastEdge = false;
            bool hasStirrupEdge = false;
            foreach (StirrupVMData item in data.PresentedData.SourceCollection)
            {
                // Once a flag becomes true it stays true, so each flag ends as "any stirrup has
                // this length"; for first edge lengths of null, 5 and null it turns true at the
                // second item.
                hasFirstEdge = !hasFirstEdge ? item.FirstEdgeLength.HasValue : hasFirstEdge;
                hasLastEdge = !hasLastEdge ? item.LastEdgeLength.HasValue : hasLastEdge;
                hasStirrupEdge = !hasStirrupEdge ? item.StirrupEdgeLength.HasValue : hasStirrupEdge;
            }
            // Visibility is set once per Loaded event from the data present at that time.
            FirstEdgeLength.Visibility = hasFirstEdge ? Visibility.Visible : Visibility.Collapsed;
            LastEdgeLength.Visibility = hasLastEdge ? Visibility.Visible : Visibility.Collapsed;
            StirrupEdgeLength.Visibility = hasStirrupEdge ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
