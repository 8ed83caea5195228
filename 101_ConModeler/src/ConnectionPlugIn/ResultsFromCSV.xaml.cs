/*
 * Edits load-effect rows in a modal dialog: a grid bound to the Loads of an
 * InternalForcesCSVDataVM DataContext, next to `listNames`, whose items are LoadEffectCSVDataVM
 * entries for beams. Pasting runs in two steps that share AddedLoads. Before the paste, the
 * Pasting handler appends empty rows so the pasted block fits. After the paste, the Pasted handler
 * gives those rows beam names and combination names, so Pasting must run first. The Up and Down
 * buttons swap the six force values between adjacent rows for the selected beam, then move the
 * cell selection with SetSelectedCell. Every handler casts DataContext with `as`, so the dialog
 * expects that view model to be set.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Common;
using SyneLin.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ConModeler.ConnectionPlugIn
{
    public partial class ResultsFromCSV : ModalDialogBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds only the rows appended by the most recent paste. It is cleared when each paste
        /// starts and read by internalForcesGrid_Pasted.
        /// </summary>
        public List<LoadEffectCSVDataVM> AddedLoads = new List<LoadEffectCSVDataVM>();

        public ResultsFromCSV()
        {
            this.InitializeComponent();
            // Starts with no selected cell or row, so a paste or a list click does not act on a
            // default selection.
            this.internalForcesGrid.SelectedCells.Clear();
            this.internalForcesGrid.SelectedItem = null;
        }

        /// <summary>
        /// Keeps SelectedItem on the data item of the current cell's row and deselects the cell
        /// that was left. internalForcesGrid_Pasted later uses SelectedItem to locate the paste
        /// row.
        /// </summary>
        private void internalForcesGrid_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            if (e.NewCell == null)
                return;

            if (e.OldCell != null)
                e.OldCell.IsSelected = false;

            internalForcesGrid.SelectedItem = e.NewCell.DataContext;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            }
        }

        #endregion

        private void InternalForcesGridEditor_Pasting(object sender, GridViewClipboardEventArgs e)
        {
            AddedLoads.Clear();
            // counter is the number of clipboard rows, or 0 when the parser returns null.
            int counter = GALVENO.UI.Common.ClipboardHelper.ParseClipboardData()?.Count ?? 0; //row to insert
            // index becomes the first grid row that has a selected cell among its first nine
            // columns. It stays -1 when no cell is selected or when no matching row has a realised
            // container, because ContainerFromItem returns null for rows not generated.
            int index = -1;
            for (int i = 0; i < this.internalForcesGrid.Items.Count; i++)
            {
                object item = this.internalForcesGrid.Items[i];
                // Gets the row that is associated with the data item
                GridViewRow _row = this.internalForcesGrid.ItemContainerGenerator.ContainerFromItem(item) as GridViewRow;

                if (_row != null)
                {
                    // Only cells 0 to 8 are checked, so the row needs at least nine cells.
                    for (int j = 0; j < 9; j++)
                    {
                        if ((_row.Cells[j] as GridViewCell).IsSelected)
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index >= 0)
                        break;
                }
            }

            // Stays 0 when no i in the loop satisfies the condition, and then no rows are
            // appended.
            int _missingGridRow = 0;

            // Rows are added in whole multiples of Beams.Count, so each added block holds one row
            // per beam. The result is (i-1)*Beams.Count for the smallest i with Loads.Count +
            // (i-1)*Beams.Count >= index+counter. Example: 3 beams, 4 rows, index 2, counter 5:
            // 4+3 >= 7 at i=2, so 3 rows are added.
            for (int i = 1; i < counter + (this.DataContext as InternalForcesCSVDataVM).Beams.Count; i++)
            {
                if ((this.DataContext as InternalForcesCSVDataVM).Loads.Count + (i - 1) * (this.DataContext as InternalForcesCSVDataVM).Beams.Count >= index + counter)
                {
                    _missingGridRow = (i * (this.DataContext as InternalForcesCSVDataVM).Beams.Count) - (index + counter);

                    _missingGridRow = (i - 1) * (this.DataContext as InternalForcesCSVDataVM).Beams.Count;

                    break; 
                }
            }

            // New rows go at the end of Loads before the grid pastes into them.
            for (int i = 0; i < _missingGridRow; i++)
            {
                LoadEffectCSVDataVM item = new LoadEffectCSVDataVM();
                // IndexRow is the position the row is about to take. Example: with 4 rows present,
                // three new rows get 4, 5 and 6.
                item.IndexRow = (this.DataContext as InternalForcesCSVDataVM).Loads.Count; 

                (this.DataContext as InternalForcesCSVDataVM).Loads.Add(item);

                AddedLoads.Add(item);
            }

        }

        /// <summary>
        /// Assigns the rows appended by the paste to beams in turn: Beams[0], Beams[1] and so on,
        /// wrapping back to Beams[0]. A row gets a new "LE" name, taken from NextId and then
        /// incremented, only when the current beam has the same hash as the beam of Loads[0].
        /// Example: with 3 beams, 6 added rows and Loads[0] on Beams[0], rows 0 and 3 get LE{n} and
        /// LE{n+1}, and the other rows keep their CombiName.
        /// </summary>
        private void internalForcesGrid_Pasted(object sender, RadRoutedEventArgs e)
        {
            int _beamIndex = 0; 

            int _index = (this.DataContext as InternalForcesCSVDataVM).Loads.IndexOf(this.internalForcesGrid.SelectedItem as LoadEffectCSVDataVM);

            // Loads[0] requires at least one row in Loads.
            string _beamVM = (this.DataContext as InternalForcesCSVDataVM).Loads[0].BeamNameHash; 
            
            _beamIndex = 0; 
            for (int i = 0; i < AddedLoads.Count; i++)
            {
                if (_beamVM == (this.DataContext as InternalForcesCSVDataVM).Beams[_beamIndex].BeamNameHash)
                {
                    AddedLoads[i].CombiName = "LE" + (this.DataContext as InternalForcesCSVDataVM).NextId++; 
                }

                AddedLoads[i].BeamName = (this.DataContext as InternalForcesCSVDataVM).Beams[_beamIndex].BeamName;
                AddedLoads[i].BeamBegEnd = (this.DataContext as InternalForcesCSVDataVM).Beams[_beamIndex].BeamBegEnd;

                _beamIndex =_beamIndex + 1;

                // Wraps the beam cursor so the next block starts again at the first beam.
                if (_beamIndex == (this.DataContext as InternalForcesCSVDataVM).Beams.Count)
                    _beamIndex = 0; 
            }
        }

        /// <summary>
        /// Needs a selected beam in `listNames` that is not at index 0. Every row from index 1 on
        /// whose BeamNameHash matches the selected beam has its N, Vy, Vz, Mx, My and Mz swapped
        /// with the row above. Beam names and hashes stay on their rows. Example: if rows 3 and 7
        /// match, the values of rows 2↔3 and 6↔7 are exchanged.
        /// </summary>
        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            var _loadItem = this.internalForcesGrid.SelectedItem;

            if (this.listNames.SelectedItem == null)
                return;

            int _index = this.listNames.SelectedIndex;

            if (_index <= 0)
                return; 

            for (int i = 1; i < (this.DataContext as InternalForcesCSVDataVM).Loads.Count; i++)
            {
                if ((this.listNames.SelectedItem as LoadEffectCSVDataVM).BeamNameHash == (this.DataContext as InternalForcesCSVDataVM).Loads[i].BeamNameHash)
                {
                    double _n = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].N;

                    double _vy = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Vy;

                    double _vz = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Vz;

                    double _mx = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Mx;

                    double _my = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].My;

                    double _mz = (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Mz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].N = (this.DataContext as InternalForcesCSVDataVM).Loads[i].N;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Vy = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vy;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Vz = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Mx = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mx;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].My = (this.DataContext as InternalForcesCSVDataVM).Loads[i].My;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i - 1].Mz = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].N = _n;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vy = _vy;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vz = _vz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mx = _mx;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].My = _my;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mz = _mz;
                }
            }

            // Clears columns 3 to 8 on the grid row at the list index, then selects them on the
            // row above. Changing listNames.SelectedIndex afterwards raises
            // listNames_SelectionChanged, which redoes the grid selection for the new index.
            SetSelectedCell(this.internalForcesGrid, _index, 3, 9, false);
            SetSelectedCell(this.internalForcesGrid, _index - 1, 3, 9, true);
            this.listNames.SelectedIndex = _index - 1; 
        }
        /// <summary>
        /// Looks up the grid row by its position in Items and returns quietly if its container is
        /// not realised. Columns before columnfrom are always deselected. Columns from columnfrom
        /// up to, but not including, columnTo are selected or deselected according to sel. When
        /// selecting, each cell is focused in turn, so the last cell in the range keeps focus.
        /// </summary>
        public void SetSelectedCell(RadGridView gridView, int row, int columnfrom, int columnTo, bool sel)
        {
            object item = gridView.Items[row];
            // Gets the row that is associated with the data item
            Telerik.Windows.Controls.GridView.GridViewRow _row = gridView.ItemContainerGenerator.ContainerFromItem(item) as Telerik.Windows.Controls.GridView.GridViewRow;

            if (_row == null)
                return; 

            for (int i = 0; i < columnfrom; i++)
            {
                (_row.Cells[i] as GridViewCell).IsSelected = false;
            }

            for (int i = columnfrom; i < columnTo; i++)
            {
                GridViewCell c = _row.Cells[i] as GridViewCell;
                if (sel)
                {
                    c.IsSelected = true;
                    c.Focus();
                }
                else c.IsSelected = false;
            }
        }

        /// <summary>
        /// The mirror of UpButton_Click: it stops at the last list entry. For each row from 0 up to
        /// the second-to-last that matches the selected beam's hash, it swaps the six force values
        /// with the row below.
        /// </summary>
        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            int _index = this.listNames.SelectedIndex;

            if (_index == this.listNames.Items.Count - 1)
                return;

            if (this.listNames.SelectedItem == null)
                return;

            // The bound Loads.Count - 1 keeps Loads[i + 1] in range.
            for (int i = 0; i < (this.DataContext as InternalForcesCSVDataVM).Loads.Count - 1; i++)
            {
                if ((this.listNames.SelectedItem as LoadEffectCSVDataVM).BeamNameHash == (this.DataContext as InternalForcesCSVDataVM).Loads[i].BeamNameHash)
                {
                    double _n = (this.DataContext as InternalForcesCSVDataVM).Loads[i].N;

                    double _vy = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vy;

                    double _vz = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vz;

                    double _mx = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mx;

                    double _my = (this.DataContext as InternalForcesCSVDataVM).Loads[i].My;

                    double _mz = (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].N = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].N;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vy = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Vy;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Vz = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Vz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mx = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Mx;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].My = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].My;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i].Mz = (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Mz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].N = _n;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Vy = _vy;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Vz = _vz;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Mx = _mx;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].My = _my;

                    (this.DataContext as InternalForcesCSVDataVM).Loads[i + 1].Mz = _mz;
                }
            }

            // Moves the selected columns 3 to 8 from the old grid row to the row below, matching
            // the new list index.
            SetSelectedCell(this.internalForcesGrid, _index, 3, 9, false);
            SetSelectedCell(this.internalForcesGrid, _index + 1, 3, 9, true);

            if (this.listNames.SelectedIndex != _index + 1)
                this.listNames.SelectedIndex = _index + 1; 
        }

        private void internalForcesGrid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // IndexOf returns -1 when SelectedItem is null or not in Loads, and the handler then
            // stops.
            int _index = (this.DataContext as InternalForcesCSVDataVM).Loads.IndexOf(this.internalForcesGrid.SelectedItem as LoadEffectCSVDataVM);

            if (_index < 0)
                return; 

            int _selectBeam = _index % (this.listNames.Items.Count); 
        }

        /// <summary>
        /// Maps the list position directly to a grid row. It first clears the grid's selection and
        /// deselects the first nine cells of every realised row. It then selects columns 3 to 8 of
        /// the grid row whose index equals listNames.SelectedIndex.
        /// </summary>
        private void listNames_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.internalForcesGrid.SelectedCells.Clear(); 

            // Uses Loads.Count as the bound while indexing the grid's Items, which relies on the
            // grid showing one item per load in the same order.
            for (int i = 0; i < (this.DataContext as InternalForcesCSVDataVM).Loads.Count; i++)
            {
                object item = this.internalForcesGrid.Items[i];
                // Gets the row that is associated with the data item
                GridViewRow _row = this.internalForcesGrid.ItemContainerGenerator.ContainerFromItem(item) as GridViewRow;

                if (_row == null)
                    continue;

                for (int j = 0; j <9; j++)
                {
                    (_row.Cells[j] as GridViewCell).IsSelected = false;
                }
            }

            int _index = this.listNames.SelectedIndex;

            SetSelectedCell(this.internalForcesGrid, _index, 3, 9, true);
        }

        private void internalForcesGrid_PastingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            if (e.Cell.Column.UniqueName == "N")
            {
                string _value = (e.Value).ToString();

                
            }
        }
    }
}
