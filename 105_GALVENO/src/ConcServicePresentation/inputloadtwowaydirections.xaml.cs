/*
 * Shows the per-combination direction table of a two-way slab load view model in a grid. When the
 * data context becomes an InputLoadTwoWaySlabControlVM, each load gets a row header whose text and
 * tooltip come from its combination type. Read-only settings are then worked out row by row: with
 * the force table enabled, single cells are locked depending on Use and the check direction;
 * otherwise whole rows are locked. Changing the direction selection raises ValueChanged for
 * listeners.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
  /// <summary>
  /// Interaction logic for InputLoadTwoWaySlabDirections.xaml
  /// </summary>
  public partial class InputLoadTwoWaySlabDirections : ObjectPresentationControl
  {
    public InputLoadTwoWaySlabDirections()
    {
      InitializeComponent();
      DataContextChanged += this.InputLoadControl_DataContextChanged;
    }

    public event EventHandler ValueChanged;

    public void OnValueChanged()
    {
      if (this.ValueChanged != null)
      {
        this.ValueChanged(this, EventArgs.Empty);
      }
    }


    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private void InputLoadControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.NewValue is InputLoadTwoWaySlabControlVM vM)
      {
        List<object> headerDefinitions = new List<object>();
        // Both lists stay null until a lock of their kind is needed, so the grid receives null
        // rather than an empty list; for example, with the force table enabled, ReadOnlyRows stays
        // null.
        List<CellRef> readOnlyRefs = null;
        List<int> readOnlyRows = null;

        foreach (InputLoadSlabVM loadVM in vM.Loads)
        {
          TextBlock textBlockLoad = new TextBlock
          {
            Text = InputLoadConverter.GetCombiType(loadVM.CombiType),
            ToolTip = InputLoadConverter.GetCombiTypeToolTip(loadVM.CombiType)
          };
          headerDefinitions.Add(textBlockLoad);

          // The row index is the position of the header just added, so locks line up with the
          // order of vM.Loads, which is also the grid content.
          this.SetReadOnlyCells(vM, loadVM.TypeCheckDirection, headerDefinitions.Count - 1, loadVM.Use,
           ref readOnlyRefs, ref readOnlyRows);
        }

        this.directionGrid.RowHeaders = headerDefinitions;
        this.directionGrid.ReadOnlyCells = readOnlyRefs;
        this.directionGrid.ReadOnlyRows = readOnlyRows;

        this.directionGrid.Content = vM.Loads;
      }
    }

    internal void SetReadOnlyCells(InputLoadTwoWaySlabControlVM loadsVM, TypeCheckDirection typeCheckDirection,
      int lineIndex, bool use, ref List<CellRef> readOnlyCells, ref List<int> readOnlyRows)
    {
      // Whole rows are locked when the force table is disabled, which in the matching view models
      // follows whether the check is stand-alone.
      if (loadsVM.EnableForceTable)
      {
        if (readOnlyCells == null)
        {
          readOnlyCells = new List<CellRef>();
        }
        foreach (int index in this.GetCellIndexes(typeCheckDirection, use))
        {
          readOnlyCells.Add(new CellRef(lineIndex, index));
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
    /// Gives the column indexes to lock. If Use is false, columns 0 and 1 are locked; if Use is
    /// true with the perpendicular check direction, only column 1 is locked; if Use is true with
    /// any other direction, nothing is locked. Column 1 is added at most once.
    /// </summary>
    private List<int> GetCellIndexes(TypeCheckDirection typeCheckDirection, bool use)
    {
      List<int> returnCellIndexes = new List<int>();
      if (!use) 
      {
        returnCellIndexes.Add(0);
      }

      if (typeCheckDirection == TypeCheckDirection.TypePerpendicular || !use)
      {
        returnCellIndexes.Add(1);
      }
      return returnCellIndexes;
    }

    private void TypeDir_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // A selection change with nothing deselected, such as the first assignment, does not raise
      // ValueChanged; only a change away from an earlier value does.
      if(e.RemovedItems.Count > 0)
      {
        this.OnValueChanged();
      }
    }
  }
}
