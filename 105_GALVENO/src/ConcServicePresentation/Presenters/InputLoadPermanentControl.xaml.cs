/*
 * Fills one load grid from the permanent-loads view model whenever the DataContext becomes an
 * InputLoadsActionStagesControlVM, with one row per load headed by its converted time. Grid edits
 * go to the view model's Edit or multi-edit methods and raise LoadsChanged when CanDeleteResults
 * is true.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.Presenters
{
  public partial class InputLoadPermanentControl : UserControl
  {
    InputLoadPermanentControlVM viewModel;

    public event EventHandler LoadsChanged;

    public InputLoadPermanentControl()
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
        viewModel = ilvm.PermanentLoadsVM;
        // Loads is not checked for null, so the loop needs a non-null array.
        object[] loads = viewModel.Loads;

        TimeConverter conv = new TimeConverter();
        loadGrid.RowHeaders = new List<object>();
        loadGrid.ReadOnlyRows = new List<int>();

        for (int i = 0; i < loads.Length; i++)
        {
          // Every row shows its time, even when consecutive loads share one. The direct string
          // cast requires Convert to return a string or null.
          TextBlock tb = new TextBlock() { Text = (string)conv.Convert((loads[i] as InputLoadPermanentVM).Time, typeof(double), null, null) };
          loadGrid.RowHeaders.Add(tb);

          // With the flag false, every row is read-only.
          if (!viewModel.EnableForceTable)
          {
            loadGrid.ReadOnlyRows.Add(i);
          }
        }
        loadGrid.Content = loads;
        #endregion
      }
      else
      {
        // Only the content is cleared; viewModel keeps the previous instance.
        loadGrid.Content = null;
      }
    }

    private void GridEdit(object sender, EventArgs e)
    {
      // Edit always runs; listeners hear about it only when CanDeleteResults is true.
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
      // A multi-cell edit ends with a single notification, under the same condition.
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
  }
}
