/*
 * Fills the load grid of a slab load view: when the DataContext becomes an
 * InputLoadTwoWaySlabControlVM, it builds a header text block per load row, works out which cells
 * or rows are locked, and hands headers, locks and loads to loadGrid. SetReadOnlyCells is internal
 * so the hosting control can run the same locking again after each edit. With EnableForceTable
 * set, single force cells are locked; otherwise whole rows are.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Interactions;
using GALVENO.UI.RC;
using Prism.Modularity;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
    public partial class InputLoadTwoWaySlabBaseLoad : ObjectPresentationControl
    {
        public InputLoadTwoWaySlabBaseLoad()
        {
            InitializeComponent();

            // The grid is built on each DataContext change, so assigning a new view model rebuilds
            // headers and locks.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(InputLoadControl_DataContextChanged);
        }

        public GALVENO.StructModel.Structure.TwoWaySlabType TwoWaySlabType { get; set; }

        private void InputLoadControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext value leaves the grid as it was.
            if (e.NewValue is InputLoadTwoWaySlabControlVM)
            {
                List<object> rowHeader = new List<object>();
                // Both lists start null and are created on first use, so the grid gets null for a
                // kind with no entries, such as ReadOnlyRows when EnableForceTable is true.
                List<CellRef> readOnlyCells = null;
                List<int> readOnlyRows = null;
                foreach (InputLoadSlabVM load in (e.NewValue as InputLoadTwoWaySlabControlVM).Loads)
                {
                    TextBlock text = new TextBlock()
                    {
                        Text = InputLoadConverter.GetCombiType(load.CombiType),
                        ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType)
                    };
                    rowHeader.Add(text);

                    // rowHeader.Count - 1 is the index of the header just added, so lock positions
                    // line up with the order of Loads.
                    SetReadOnlyCells(e.NewValue as InputLoadTwoWaySlabControlVM, load.CombiType, rowHeader.Count - 1, load.Use, ref readOnlyCells, ref readOnlyRows);
                }

                this.loadGrid.RowHeaders = rowHeader;
                this.loadGrid.ReadOnlyCells = readOnlyCells;
                this.loadGrid.ReadOnlyRows = readOnlyRows;
                this.loadGrid.Content = (e.NewValue as InputLoadTwoWaySlabControlVM).Loads;
            }
        }

        /// <summary>
        /// Appends to the lists passed by ref, so callers start each pass with null lists. Without
        /// EnableForceTable every row is locked whatever its combination or Use; five loads give
        /// rows 0 to 4.
        /// </summary>
        internal void SetReadOnlyCells(InputLoadTwoWaySlabControlVM loadsVM, CombinationType combinationType, int lineIndex, bool use, ref List<CellRef> readOnlyCells, ref List<int> readOnlyRows)
        {
            if (loadsVM.EnableForceTable)
            {
                if (readOnlyCells == null)
                {
                    readOnlyCells = new List<CellRef>();
                }
                List<int> cellIndexes = GetCellIndexes(loadsVM, combinationType, use);
                foreach (int cellIndex in cellIndexes)
                {
                    readOnlyCells.Add(new CellRef(lineIndex, cellIndex));
                }
            }
            else
            {
                if (readOnlyRows == null)
                {
                    readOnlyRows = new List<int>();
                }
                readOnlyRows.Add(lineIndex);
            }
        }

        /// <summary>
        /// A row not in use locks all eight force columns. For a row in use, the Q columns are
        /// locked except for fundamental, accidental and both fatigue rows; a OneWay slab also
        /// locks the N columns; TwoWay or Punching lock the M and Q columns. Example: a
        /// characteristic row in use on a TwoWay slab adds Qx, Qy, then Mx, My, Mxy, Qx, Qy,
        /// leaving only Nx, Ny, Nxy editable; the repeated Q indexes become repeated CellRef
        /// entries.
        /// </summary>
        private List<int> GetCellIndexes(InputLoadTwoWaySlabControlVM loadsVM, CombinationType combinationType, bool use)
        {
            List<int> cellIndexes = new List<int>();
            if (!use)
            {
                cellIndexes.Add((int)InputLoadCellIndexes.Mx);
                cellIndexes.Add((int)InputLoadCellIndexes.My);
                cellIndexes.Add((int)InputLoadCellIndexes.Mxy);
                cellIndexes.Add((int)InputLoadCellIndexes.Nx);
                cellIndexes.Add((int)InputLoadCellIndexes.Ny);
                cellIndexes.Add((int)InputLoadCellIndexes.Nxy);
                cellIndexes.Add((int)InputLoadCellIndexes.Qx);
                cellIndexes.Add((int)InputLoadCellIndexes.Qy);
                return cellIndexes;
            }

            if (combinationType != CombinationType.FundamentalCombination && combinationType != CombinationType.AccidentalCombination
                && combinationType != CombinationType.FatigueLoadCombination && combinationType != CombinationType.FatigueCyclicLoadCombination)
            {
                cellIndexes.Add((int)InputLoadCellIndexes.Qx);
                cellIndexes.Add((int)InputLoadCellIndexes.Qy);
            }
            if (loadsVM.TwoWaySlabType == StructModel.Structure.TwoWaySlabType.OneWay)
            {
                cellIndexes.Add((int)InputLoadCellIndexes.Nx);
                cellIndexes.Add((int)InputLoadCellIndexes.Ny);
                cellIndexes.Add((int)InputLoadCellIndexes.Nxy);
            }
            if (loadsVM.TwoWaySlabType == StructModel.Structure.TwoWaySlabType.TwoWay
                || loadsVM.TwoWaySlabType == StructModel.Structure.TwoWaySlabType.Punching)
            {
                cellIndexes.Add((int)InputLoadCellIndexes.Mx);
                cellIndexes.Add((int)InputLoadCellIndexes.My);
                cellIndexes.Add((int)InputLoadCellIndexes.Mxy);
                cellIndexes.Add((int)InputLoadCellIndexes.Qx);
                cellIndexes.Add((int)InputLoadCellIndexes.Qy);
            }
            return cellIndexes;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
