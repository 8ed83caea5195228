/*
 * Code-behind for a control built around simpleGrid. The constructor loads the XAML and hooks the
 * grid's ValueChanged, MultiEditing and MultiEdited events to handlers that walk the selected
 * cells. GridSelectedChanged gathers the distinct row indices of the selected cells and reads the
 * first one and the grid's data context. It then walks the selected items when they form a
 * sequence of CellRef values.
 */
using GALVENO.UI.Common.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for SingleBarsLayerControl.xaml
    /// </summary>
    public partial class SingleBarsLayerControl
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="SingleBarsLayerControl"/> class.
        /// </summary>
        public SingleBarsLayerControl()
        {
            this.InitializeComponent();

            // Hooked after InitializeComponent, since simpleGrid exists only once the XAML is
            // loaded.
            this.simpleGrid.ValueChanged += GridEdit;
            this.simpleGrid.MultiEditing += GridBeginMultiEdit;
            this.simpleGrid.MultiEdited += GridEndMultiEdit;
        }

        private void ContainerBoundComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A data context of another type gives null here.
            var source = this.DataContext as CssLongReinfLayersVMCollection;

        }

        private void GridEdit(object sender, EventArgs e)
        {
            foreach (var cell in this.simpleGrid.SelectedCells)
            {
            }

        }
        private void GridBeginMultiEdit(object sender, EventArgs e)
        {
            foreach (var cell in this.simpleGrid.SelectedCells)
            {
            }

        }
        private void GridEndMultiEdit(object sender, EventArgs e)
        {
            foreach (var cell in this.simpleGrid.SelectedCells)
            {
            }

        }

        private void GridSelectedChanged(object sender, EventArgs e)
        {
            IEnumerable<CellRef> selectedCells = this.simpleGrid.SelectedCells;

            List<int> rowSelected = new List<int>();

            foreach (var cell in selectedCells)
            {
                // Keeps each row once, in order of first appearance: cells in rows 3, 3 and 1 give
                // [3, 1], so FirstOrDefault below yields 3, not the lowest row.
                if (rowSelected.Count < 1 || !rowSelected.Any(s => s == cell.Row))
                {
                    rowSelected.Add(cell.Row);
                }
            }
            if (rowSelected.Count > 0)
            {
                var selectedRow = rowSelected.FirstOrDefault();
                var selectedCellContext = ((System.Windows.FrameworkElement)this.simpleGrid).DataContext;
            }


            // If SelectedItems is not a sequence of CellRef, the as-cast gives null and the loop
            // is skipped.
            var selectedItems = this.simpleGrid.SelectedItems as IEnumerable<CellRef>;
            if (selectedItems != null)
            {
                foreach (var cell in selectedItems)
                {

                }
            }
        }
    }
}
