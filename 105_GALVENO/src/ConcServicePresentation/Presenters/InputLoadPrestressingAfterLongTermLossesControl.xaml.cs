/*
 * Builds the prestress-after-long-term-losses grid when the DataContext becomes an
 * InputLoadsActionStagesControlVM. It creates one stress column per time, with a σp header, and
 * one row per load named by its Component. It locks rows when force editing is disabled and locks
 * individual cells whose stress has no value. Edits flow to the view model as in the other load
 * controls. The LimitProviderStress property supplies a provider with a minimum of zero.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace GALVENO.ConcServicePresentation.Presenters
{
  public partial class InputLoadPrestressingAfterLongTermLossesControl : UserControl
  {
    InputLoadPrestressingAfterLongTermLossesControlVM viewModel;

    public event EventHandler LoadsChanged;

    public InputLoadPrestressingAfterLongTermLossesControl()
    {
      InitializeComponent();
      DataContextChanged += LoadDataContextChanged;
      loadGrid.ValueChanged += GridEdit;
      loadGrid.MultiEditing += GridBeginMultiEdit;
      loadGrid.MultiEdited += GridEndMultiEdit;
    }

    private void LoadDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      InputLoadsActionStagesControlVM ilvm = e.NewValue as InputLoadsActionStagesControlVM;
      if (ilvm != null)
      {
        #region grid
        viewModel = ilvm.PrestressAfterLongTermLossesVM;
        object[] loads = viewModel.Loads;
        // A null load array clears the grid; an empty array still rebuilds the columns and leaves
        // the grid with no rows.
        if (loads != null)
        {
          // Columns are rebuilt on every context change; when Times is null, the grid is left with
          // no columns but still receives the rows.
          loadGrid.ColumnDefinitions.Clear();

          var times = viewModel.Times;
          if (times != null)
          {
            int count = times.Count;
            for (int i = 0; i < count; i++)
            {
              // Column i binds to Item[i].Stress, so two times give columns bound to
              // Item[0].Stress and Item[1].Stress.
              String nameProp = string.Format("Item[{0}].Stress", i);
              StackPanel headerPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
              TextBlock sigmaText = new TextBlock();
              sigmaText.Inlines.Add(new Run() { Text = "σ" });
              sigmaText.Inlines.Add(new Run() { Text = "p ", BaselineAlignment = System.Windows.BaselineAlignment.Subscript });
              sigmaText.Inlines.Add(new Run() { Text = ((StraightConverter)new TimeConverter()).Convert(times[i], typeof(double), null, null).ToString(), BaselineAlignment = System.Windows.BaselineAlignment.Subscript, FontSize = 10 });
              headerPanel.Children.Add(sigmaText);
              // The unit label comes from StressConverter with the "signOnly" parameter applied to
              // the time value, shown in square brackets.
              UnitTextBlock unitTextBlock = new UnitTextBlock() { TextFormat = " [" + ((StraightConverter)new StressConverter()).Convert(times[i], typeof(double), "signOnly", null).ToString() + "]" };
              headerPanel.Children.Add(unitTextBlock);
              loadGrid.ColumnDefinitions.Add(new GALVENO.UI.Common.Controls.ColumnDefinition() { DataField = nameProp, Header = headerPanel, Converter = new StressConverter(), HorizontalAlignment = System.Windows.HorizontalAlignment.Right});
            }
          }

          loadGrid.RowHeaders = new List<object>();
          loadGrid.ReadOnlyRows = new List<int>();
          for (int i = 0; i < loads.Length; i++)
          {
            // Every load must be an InputLoadPrestressLongTermVM; any other type makes the cast
            // return null and Component throw.
            TextBlock tb = new TextBlock() { Text = (loads[i] as InputLoadPrestressLongTermVM).Component };
            loadGrid.RowHeaders.Add(tb);

            if (!viewModel.EnableForceTable)
            {
              loadGrid.ReadOnlyRows.Add(i);
            }
          }

          // A cell (load index, time index) is read-only when that stress has no value. If load 0
          // lacks a stress at time 1, CellRef(0, 1) is added. Stress positions are taken to follow
          // the column order.
          loadGrid.ReadOnlyCells = new List<CellRef>();
          for (int itemIdx = 0; itemIdx < loads.Length; ++itemIdx)
          {
            InputLoadPrestressLongTermVM item = loads[itemIdx] as InputLoadPrestressLongTermVM;
            for (int timeIdx = 0; timeIdx < item.Stresses.Count; ++timeIdx)
            {
              if (!item.Stresses[timeIdx].Stress.HasValue)
              {
                loadGrid.ReadOnlyCells.Add(new CellRef(itemIdx, timeIdx));
              }
            }
          }

          loadGrid.Content = loads;
        }
        else
        {
          loadGrid.Content = null;
        }
        #endregion
      }
      else
      {
        // viewModel keeps its previous value, so later grid events still reach it.
        loadGrid.Content = null;
      }
    }

    private void GridEdit(object sender, EventArgs e)
    {
      // Each single edit goes to the view model; listeners are notified only when CanDeleteResults
      // is true.
      viewModel.Edit();
      if (viewModel.CanDeleteResults)
      {
        NotifyLoadsChanged();
      }
    }

    private void GridBeginMultiEdit(object sender, EventArgs e)
    {
      viewModel.BeginMultiEdit();
    }

    private void GridEndMultiEdit(object sender, EventArgs e)
    {
      // One notification follows the end of a multi-cell edit, under the same condition as a
      // single edit.
      viewModel.EndMultiEdit();
      if (viewModel.CanDeleteResults)
      {
        NotifyLoadsChanged();
      }
    }

    private void NotifyLoadsChanged()
    {
      if (LoadsChanged != null)
      {
        LoadsChanged(this, EventArgs.Empty);
      }
    }

    public ILimitValueProvider LimitProviderStress
    {
      // Each read returns a new provider whose only set bound is a minimum of 0.
      get { return new LimitValueProvider() { MinValue = 0 }; }
    }
  }
}
