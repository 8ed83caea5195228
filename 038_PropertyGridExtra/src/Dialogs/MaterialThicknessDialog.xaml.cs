/*
 * Lets the user edit a list of thickness ranges as rows of MaterialStrengthInternal, each row with
 * its own yield and ultimate strength. Each row's BeforeThickness should equal the previous row's
 * MaxThickness, and only the last row cannot be edited. Plus_Click and Minus_Click insert or
 * remove rows and patch the neighbouring bounds. Item_ThicknessUpdated carries a changed upper
 * bound of the selected row into the next row's lower bound. After each structural change
 * UpdateItems recomputes every row's NextItemMaxThickness and CanEdit, and DataSource is announced
 * as changed.
 */
using SyneLin.MprlModel.Material;
using MahApps.Metro.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace PropertyGrid.Extra.Dialogs
{
    /// <summary>
    /// Interaction logic for MaterialThicknessDialog.xaml
    /// </summary>
    public partial class MaterialThicknessDialog : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Working copy of the rows. The list passed to the constructor is copied, so adding or
        /// removing rows here leaves that list as it was, but the row objects themselves are
        /// shared.
        /// </summary>
        public ObservableCollection<MaterialStrengthInternal> DataSource { get; set; }

        public string ThicknessHeader { get; set; }

        public string FyHeader { get; set; }

        public string FuHeader { get; set; }

        public MaterialThicknessDialog(List<MaterialStrengthInternal> materialStrengths, string thicknessHeader, string fyHeader, string fuHeader)
        {
            ThicknessHeader = thicknessHeader;
            FyHeader = fyHeader;
            FuHeader = fuHeader;
            DataSource = new ObservableCollection<MaterialStrengthInternal>(materialStrengths);

            // Rows are subscribed before UpdateItems and InitializeComponent, so bound edits made
            // once the window is live reach Item_ThicknessUpdated.
            foreach (var mat in DataSource)
            {
                mat.ThicknessUpdated += Item_ThicknessUpdated;
            }

            UpdateItems();

            InitializeComponent();
        }

        /// <summary>
        /// For correct validation on 0 index
        /// </summary>
        private void UpdateItems()
        {
            // NextItemMaxThickness and CanEdit are stored rather than computed on read, so this
            // must rerun after any insert, removal or bound change. With MaxThickness values 16,
            // 40 and infinity, the rows get NextItemMaxThickness 40, infinity, infinity and
            // CanEdit true, true, false.
            for (int i = 0; i < DataSource.Count; i++)
            {
                DataSource[i].NextItemMaxThickness = i < DataSource.Count - 1 ?
                    DataSource[i + 1].MaxThickness : double.PositiveInfinity;
                DataSource[i].CanEdit = !(i == DataSource.Count - 1);
            }
        }

        /// <summary>
        /// Excecutes when MaxThickness of some item updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_ThicknessUpdated(object sender, CollectionChangeEventArgs e)
        {
            // Monitor locks are reentrant, so a nested call raised on the same thread from inside
            // this block is not blocked.
            lock (this)
            {
                // MaterialStrengthInternal raises the event with itself as both the sender and the
                // element.
                var material = (MaterialStrengthInternal)e.Element;

                // With no selection, or with the last row selected, there is no following row to
                // adjust, so only the derived fields are refreshed.
                if (temp.SelectedIndex + 1 >= DataSource.Count ||
                temp.SelectedIndex == -1)
                {
                    UpdateItems();
                    return;
                }

                var nextItem = DataSource[(temp.SelectedIndex + 1)];

                // Stops when the next row already starts at the new bound. BeforeThickness does
                // not raise ThicknessUpdated, so the assignment below does not re-enter this
                // handler either.
                if (nextItem.BeforeThickness == material.MaxThickness)
                {
                    return;
                }

                var currentItemThickness = DataSource.IndexOf((MaterialStrengthInternal)sender);

                // Only an edit to the selected row moves its neighbour. For example, if selected
                // row 1 changes from 40 to 50, row 2 then starts at 50.
                if (temp.SelectedIndex == currentItemThickness)
                {
                    nextItem.BeforeThickness = material.MaxThickness;
                    // Assigning the same row back to its slot makes the ObservableCollection raise
                    // a Replace notification for that index.
                    DataSource[temp.SelectedIndex + 1] = nextItem;
                    UpdateItems();
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSource)));
                }
            }
        }
        #region Methods

        public event PropertyChangedEventHandler PropertyChanged;

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it, and ShowDialog
            // returns this value.
            DialogResult = false;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Add element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Plus_Click(object sender, RoutedEventArgs e)
        {
            //Last string
            if (temp.SelectedIndex == DataSource.Count - 1 ||
                temp.SelectedIndex == -1)
            {
                // Append case: with no selection or with the last row selected, the new row goes
                // after the last row and copies that row's strengths.
                var lastElement = DataSource.Last();
                // Closing the open range raises ThicknessUpdated, so Item_ThicknessUpdated runs
                // before the new row exists.
                if (lastElement.MaxThickness == double.PositiveInfinity)
                {
                    // The open last range is first closed at the previous row's limit, or at its
                    // own start when it is the only row, so the appended row can take over the open end.
                    lastElement.MaxThickness = DataSource.Count > 1 ?
                        DataSource[DataSource.Count - 2].MaxThickness : lastElement.BeforeThickness;
                }

                // The new row starts where the last row now ends. For example, with rows (0,16]
                // and (16,∞), the last row is set to 16 and the new row covers 16 to infinity.
                var newMaterial = new MaterialStrengthInternal()
                {
                    Fu = lastElement.Fu,
                    FuHeader = lastElement.FuHeader,
                    Fy = lastElement.Fy,
                    FyHeader = lastElement.FyHeader,
                    Strength = new MaterialStrength()
                    {
                        Fu = lastElement.Fu,
                        Fy = lastElement.Fy,
                        F = lastElement.Strength.F,
                        MaxThickness = double.PositiveInfinity,
                    },
                    BeforeThickness = lastElement.MaxThickness,
                    MaxThickness = double.PositiveInfinity,
                    NextItemMaxThickness = double.PositiveInfinity
                };
                DataSource.Add(newMaterial);
                // Subscribing the appended row lets later edits to its bound reach the handler.
                DataSource[DataSource.Count - 1].ThicknessUpdated += Item_ThicknessUpdated;
            }
            else
            {
                // Insert case: a copy of the selected row goes right after it, starting and ending
                // at the selected row's MaxThickness. Selecting (16,40] therefore inserts (40,40]
                // ahead of the following row.
                var newMaterial = DataSource[temp.SelectedIndex];

                var material = new MaterialStrengthInternal()
                {
                    Fu = newMaterial.Fu,
                    FuHeader = newMaterial.FuHeader,
                    Fy = newMaterial.Fy,
                    FyHeader = newMaterial.FyHeader,
                    Strength = new MaterialStrength()
                    {
                        Fu = newMaterial.Fu,
                        Fy = newMaterial.Fy,
                        F = newMaterial.Strength.F,
                        MaxThickness = newMaterial.MaxThickness,
                    },
                    BeforeThickness = newMaterial.MaxThickness,
                    MaxThickness = newMaterial.MaxThickness,
                    NextItemMaxThickness = newMaterial.NextItemMaxThickness
                };
                DataSource.Insert(temp.SelectedIndex + 1, material);
                DataSource[temp.SelectedIndex + 1].ThicknessUpdated += Item_ThicknessUpdated;
            }

            // The insert shifted every later index, so the neighbour bounds are recomputed.
            UpdateItems();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSource)));
        }

        /// <summary>
        /// Remove element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Minus_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is removed without a selection, and a lone remaining row is never removed.
            if (temp.SelectedIndex == -1)
            {
                return;
            }
            if (DataSource.Count == 1)
            {
                return;
            }

            //first
            if (DataSource.Count > 1 &&
                temp.SelectedIndex == 0)
            {
                // Removing the first row makes the second row start at zero.
                DataSource[1].BeforeThickness = 0;
            }
            else if (temp.SelectedIndex == DataSource.Count - 1)
            {
                // Removing the last row hands its upper bound to the row before it, which becomes
                // the new last row.
                DataSource[DataSource.Count - 2].MaxThickness = DataSource[DataSource.Count - 1].MaxThickness;
            }
            else
            {
                // Removing a middle row closes the gap. With (0,16], (16,40], (40,∞) and the
                // middle row selected, the third row becomes 16 to infinity.
                DataSource[temp.SelectedIndex + 1].BeforeThickness = DataSource[temp.SelectedIndex - 1].MaxThickness;
            }
            // Removal comes after the bound patching, because the patching reads the neighbours by
            // their indexes before removal.
            DataSource.RemoveAt(temp.SelectedIndex - 0);

            UpdateItems();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSource)));
        }

        #endregion
    }
}
