/*
 * Rebuilds the initial-load grids each time the DataContext changes. Given an
 * InputLoadsActionStagesControlVM, it takes that object's initial-loads view model and shows
 * either the internal-force grid or the deformation-plane grid for the cross-section loads,
 * depending on the effect type. It also builds one stress column per time for the reinforcement
 * grid. All three grids share the same edit handlers, which forward to the view model and raise
 * LoadsChanged when CanDeleteResults is true. A change of initials type re-assigns the DataContext
 * so the whole layout is built again.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;


namespace GALVENO.ConcServicePresentation.Presenters
{

  public partial class InitialsControl : UserControl
  {
    /// <summary>
    /// Assigned in LoadDataContextChanged and used by every grid handler; it keeps its last value
    /// when the DataContext becomes null.
    /// </summary>
    InitialsControlVM viewModel;

    /// <summary>
    /// Raised only after a single edit or the end of a multi-edit, and only when the view model
    /// reports CanDeleteResults.
    /// </summary>
    public event EventHandler LoadsChanged;

    public InitialsControl()
    {
      InitializeComponent();
      // All layout work happens in the DataContextChanged handler, so the grids stay empty until a
      // suitable DataContext arrives.
      DataContextChanged += LoadDataContextChanged;
      cssInternalForcesGrid.ValueChanged += GridEdit;
      cssInternalForcesGrid.MultiEditing += GridBeginMultiEdit;
      cssInternalForcesGrid.MultiEdited += GridEndMultiEdit;
      cssDeformationPlanesGrid.ValueChanged += GridEdit;
      cssDeformationPlanesGrid.MultiEditing += GridBeginMultiEdit;
      cssDeformationPlanesGrid.MultiEdited += GridEndMultiEdit;
      reinfGrid.ValueChanged += GridEdit;
      reinfGrid.MultiEditing += GridBeginMultiEdit;
      reinfGrid.MultiEdited += GridEndMultiEdit;
    }

    private void LoadDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      // Null or any other DataContext type goes to the else branch, which hides both parts and
      // clears every grid.
      InputLoadsActionStagesControlVM ilvm = e.NewValue as InputLoadsActionStagesControlVM;
      if (ilvm != null)
      {
        viewModel = ilvm.InitialLoadsVM;

        #region cross section initials
        object[] loads = viewModel.CssInitialsVM.Loads;
        // A null or empty load array hides the cross-section part and clears both grids, so no
        // stale rows from a previous view model remain.
        if (loads == null || !loads.Any())
        {
          cssInitialsPart.Visibility = System.Windows.Visibility.Collapsed;
          cssInternalForcesGrid.Content = null;
          cssDeformationPlanesGrid.Content = null;
        }
        else
        {
          cssInitialsPart.Visibility = System.Windows.Visibility.Visible;
          int i;
          // Only ConstantForce and RotationKinematic are handled; any other value leaves both
          // grids' visibility and content as they were.
          switch (ilvm.CssEffectType)
          {
            case GALVENO.Concrete.SingleCheckProject.CssEffectType.ConstantForce: // check force
              cssInternalForcesGrid.Visibility = System.Windows.Visibility.Visible;
              cssDeformationPlanesGrid.Visibility = System.Windows.Visibility.Collapsed;

              cssInternalForcesGrid.RowHeaders = new List<object>();
              cssInternalForcesGrid.ReadOnlyRows = new List<int>();
              // Column 0 of the force grid is always read-only.
              cssInternalForcesGrid.ReadOnlyColumns = new List<int>() { 0 };
              // A row header shows the time only when it differs, per Extension.IsEqual, from the
              // previous header's time; otherwise the row gets an empty TextBlock. For times 0, 0,
              // 28, only rows 0 and 2 get a label.
              double prevLoadTime = double.NaN;

              for (i = 0; i < loads.Length; i++)
              {
                TextBlock tb = new TextBlock();
                // Every load must be an InputLoadCssInternalForceVM here; any other type makes the
                // `as` cast return null and the property access throw.
                if (!Extension.IsEqual(prevLoadTime, (loads[i] as InputLoadCssInternalForceVM).Time))
                {
                  prevLoadTime = (loads[i] as InputLoadCssInternalForceVM).Time;
                  tb.Text = ((StraightConverter)new TimeConverter()).Convert((loads[i] as InputLoadCssInternalForceVM).Time, typeof(double), null, null).ToString();
                }
                cssInternalForcesGrid.RowHeaders.Add(tb);

                // The flag does not depend on the row, so when it is false every row becomes
                // read-only.
                if (!viewModel.CssInitialsVM.EnableForceTable)
                {
                  cssInternalForcesGrid.ReadOnlyRows.Add(i);
                }
              }
              cssInternalForcesGrid.Content = loads;
              break;
            // Mirrors the force branch for deformation-plane items, including the column 0 lock,
            // the time de-duplication and the same CssInitialsVM.EnableForceTable flag.
            case GALVENO.Concrete.SingleCheckProject.CssEffectType.RotationKinematic: // check strain
              cssInternalForcesGrid.Visibility = System.Windows.Visibility.Collapsed;
              cssDeformationPlanesGrid.Visibility = System.Windows.Visibility.Visible;

              cssDeformationPlanesGrid.RowHeaders = new List<object>();
              cssDeformationPlanesGrid.ReadOnlyRows = new List<int>();
              cssDeformationPlanesGrid.ReadOnlyColumns = new List<int>() { 0 };
              double prevLoadTime2 = double.NaN;

              for (i = 0; i < loads.Length; i++)
              {
                TextBlock tb = new TextBlock();
                if (!Extension.IsEqual(prevLoadTime2, (loads[i] as InputLoadCssDeformationPlaneVM).Time))
                {
                  prevLoadTime2 = (loads[i] as InputLoadCssDeformationPlaneVM).Time;
                  tb.Text = ((StraightConverter)new TimeConverter()).Convert((loads[i] as InputLoadCssDeformationPlaneVM).Time, typeof(double), null, null).ToString();
                }
                cssDeformationPlanesGrid.RowHeaders.Add(tb);

                if (!viewModel.CssInitialsVM.EnableForceTable)
                {
                  cssDeformationPlanesGrid.ReadOnlyRows.Add(i);
                }
              }
              cssDeformationPlanesGrid.Content = loads;
              break;
          }
        }
        #endregion

        #region reinforcement initials
        object[] reinfLoads = viewModel.ReinfInitialsVM.Loads;
        // The same null-or-empty rule applies to reinforcement loads.
        if (reinfLoads == null || !reinfLoads.Any())
        {
          reinfInitialsPart.Visibility = System.Windows.Visibility.Collapsed;
          reinfGrid.Content = null;
        }
        else
        {
          reinfInitialsPart.Visibility = System.Windows.Visibility.Visible;
          // This return leaves the whole method, which works only because the reinforcement
          // section is the last step.
          if (viewModel.ReinfInitialType == GALVENO.Concrete.SingleCheckProject.ReinfInitialType.NoPrestressLongTermLosses)
          {
            reinfGridBorder.Visibility = System.Windows.Visibility.Collapsed;
            reinfGrid.Content = null;
            return;
          }
          reinfGridBorder.Visibility = System.Windows.Visibility.Visible;

          // Columns are cleared and rebuilt, one per entry in Times, with column i bound to
          // Item[i].Stress. Three times give bindings to Item[0].Stress, Item[1].Stress and
          // Item[2].Stress.
          reinfGrid.ColumnDefinitions.Clear();
          int count = viewModel.ReinfInitialsVM.Times.Count;
          for (int i = 0; i < count; i++)
          {
            String nameProp = string.Format("Item[{0}].Stress", i);
            StackPanel headerPanel = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
            TextBlock sigmaText = new TextBlock();
            sigmaText.Inlines.Add(new Run() { Text = "σ" });
            sigmaText.Inlines.Add(new Run() { Text = "s ", BaselineAlignment = System.Windows.BaselineAlignment.Subscript });
            // The header reads σ, then a subscript "s " followed by the converted time in a
            // smaller font.
            sigmaText.Inlines.Add(new Run() { Text = ((StraightConverter)new TimeConverter()).Convert(viewModel.ReinfInitialsVM.Times[i], typeof(double), null, null).ToString(), BaselineAlignment = System.Windows.BaselineAlignment.Subscript, FontSize = 10 });
            headerPanel.Children.Add(sigmaText);
            // The unit label comes from StressConverter with the "signOnly" parameter applied to
            // the time value, wrapped in square brackets.
            UnitTextBlock unitTextBlock = new UnitTextBlock() { TextFormat = " [" + ((StraightConverter)new StressConverter()).Convert(viewModel.ReinfInitialsVM.Times[i], typeof(double), "signOnly", null).ToString() + "]" };
            headerPanel.Children.Add(unitTextBlock);
            reinfGrid.ColumnDefinitions.Add(new GALVENO.UI.Common.Controls.ColumnDefinition() { DataField = nameProp, Header = headerPanel, Converter = new StressConverter(), HorizontalAlignment = System.Windows.HorizontalAlignment.Right });
          }
          reinfGrid.RowHeaders = new List<object>();
          reinfGrid.ReadOnlyRows = new List<int>();
          for (int i = 0; i < reinfLoads.Length; i++)
          {
            // Row headers use each load's Component text, so every load must be an
            // InputLoadPrestressLongTermVM.
            TextBlock tb = new TextBlock() { Text = (reinfLoads[i] as InputLoadPrestressLongTermVM).Component };
            reinfGrid.RowHeaders.Add(tb);

            if (!viewModel.ReinfInitialsVM.EnableForceTable)
            {
              reinfGrid.ReadOnlyRows.Add(i);
            }
          }

          // A cell is locked when its stress has no value, addressed as (load index, time index).
          // If load 1 has no stress at time 2, CellRef(1, 2) is added. Stresses positions are
          // taken to match the column order built from Times.
          reinfGrid.ReadOnlyCells = new List<CellRef>();
          for (int itemIdx = 0; itemIdx < reinfLoads.Length; ++itemIdx)
          {
            InputLoadPrestressLongTermVM item = reinfLoads[itemIdx] as InputLoadPrestressLongTermVM;
            for (int timeIdx = 0; timeIdx < item.Stresses.Count; ++timeIdx)
            {
              if (!item.Stresses[timeIdx].Stress.HasValue)
              {
                reinfGrid.ReadOnlyCells.Add(new CellRef(itemIdx, timeIdx));
              }
            }
          }

          reinfGrid.Content = reinfLoads;
        }
        #endregion
      }
      else
      {
        // The viewModel field is not cleared here, so later grid events still reach the previous
        // view model.
        cssInitialsPart.Visibility = System.Windows.Visibility.Collapsed;
        cssInternalForcesGrid.Content = null;
        cssDeformationPlanesGrid.Content = null;
        reinfInitialsPart.Visibility = System.Windows.Visibility.Collapsed;
        reinfGrid.Content = null;
      }
    }

    private void GridEdit(object sender, EventArgs e)
    {
      // Edit runs for every value change; listeners are notified only when CanDeleteResults allows
      // it.
      viewModel.Edit();
      if (viewModel.CanDeleteResults)
      {
        NotifyLoadsChanged();
      }
    }

    private void GridBeginMultiEdit(object sender, EventArgs e)
    {
      // Opens a multi-cell edit on the view model; no notification is raised until it ends.
      viewModel.BeginMultiEdit();
    }

    private void GridEndMultiEdit(object sender, EventArgs e)
    {
      // Closes the multi-edit and then notifies listeners once, under the same CanDeleteResults
      // condition as a single edit.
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

    private void InitialsTypeChanged(object sender, EventArgs e)
    {
      // Assigning the same object again would not raise DataContextChanged. Setting null first
      // fires it twice: once to clear everything and once to rebuild with the current effect and
      // reinforcement types.
      var dc = DataContext;
      DataContext = null;
      DataContext = dc;
    }

    private void Initials_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Reacts only when one item replaces another, not to an initial selection or a cleared
      // selection.
      if (sender is DataModelComboBox && e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
      {
        InitialsTypeChanged(null, null);
      }
    }
  }
}
