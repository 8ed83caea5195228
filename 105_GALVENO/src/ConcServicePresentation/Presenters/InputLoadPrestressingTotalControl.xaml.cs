/*
 * Shows the total prestressing loads of an InputLoadsActionStagesControlVM in an editable grid,
 * one row per load. Consecutive loads that share a time sit under a single time label. When the
 * data context changes, it takes the total child view model, builds a header per row and the list
 * of locked rows, and then assigns the loads to the grid. Edits reach the view model as Edit or as
 * a BeginMultiEdit/EndMultiEdit pair, and LoadsChanged follows an edit only when CanDeleteResults
 * holds.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation;
using CI.DataModel;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for inputloadprestressingtotalcontrol.xaml
    /// </summary>
    public partial class InputLoadPrestressingTotalControl : ObjectPresentationControl
    {

        /// <summary>
        /// Set only from the data context; the grid edit handlers call through it.
        /// </summary>
        InputLoadPrestressingTotalControlVM viewModel;

        public InputLoadPrestressingTotalControl()
        {
            InitializeComponent();
            DataContextChanged += LoadDataContextChanged;
            loadGrid.ValueChanged += GridEdit;
            loadGrid.MultiEditing += GridBeginMultiEdit;
            loadGrid.MultiEdited += GridEndMultiEdit;
        }

        void LoadDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            InputLoadsActionStagesControlVM loadsActionControlVM = e.NewValue as InputLoadsActionStagesControlVM;
            if (loadsActionControlVM != null)//prestressing changed
            {
                viewModel = loadsActionControlVM.PrestressTotalVM;
                object[] loads = viewModel.Loads;
                // New lists replace earlier headers and locked rows, and position i in each refers
                // to load i.
                loadGrid.RowHeaders = new List<object>();
                loadGrid.ReadOnlyRows = new List<int>();
                // Time of the most recent labelled row, NaN before any row has been read.
                double time = double.NaN;
                for (int i = 0; i < loads.Length; i++)
                {
                    InputLoadPrestressVM p = loads[i] as InputLoadPrestressVM;
                    TextBlock headerRow = new TextBlock();
                    // A label is written only when the time changes from the row before. Times 3,
                    // 3, 3, 10 give the converted 3, two blanks, then the converted 10.
                    if(!Extension.IsEqual(time, p.Time))
                    {
                        time = p.Time;
                        // The converted time is turned into a string to become the header text.
                        headerRow.Text = new CI.Common.UnitConverters.TimeConverter().Convert(p.Time, typeof(double), null, null).ToString();
                    }
                    loadGrid.RowHeaders.Add(headerRow);
                    // Every row is locked when the force table is disabled; otherwise only rows
                    // with LoadType X are locked.
                    if (!viewModel.EnableForceTable)
                    {
                        loadGrid.ReadOnlyRows.Add(i);
                    }
                    else if (p.LoadType == LoadType.X)
                    {
                        loadGrid.ReadOnlyRows.Add(i);
                    }
                }
                // The first column is never editable.
                loadGrid.ReadOnlyColumns = new List<int>() { 0 };
                loadGrid.Content = loads;
            }
            else
            {
                // A null or unrelated data context empties the grid.
                loadGrid.Content = null;
            }
        }

        void GridEdit(object sender, EventArgs e)
        {
            viewModel.Edit();
            // Listeners are told of the edit only when the view model allows results to be
            // deleted.
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        void GridBeginMultiEdit(object sender, EventArgs e)
        {
            viewModel.BeginMultiEdit();
        }

        void GridEndMultiEdit(object sender, EventArgs e)
        {
            // A bulk edit raises at most one LoadsChanged, here at its end.
            viewModel.EndMultiEdit();
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        public event EventHandler LoadsChanged;

        void NotifyLoadsChanged()
        {
            // Skipped when nobody has subscribed.
            if (LoadsChanged != null)
            {
                LoadsChanged(this, EventArgs.Empty);
            }
        }
    }
}
