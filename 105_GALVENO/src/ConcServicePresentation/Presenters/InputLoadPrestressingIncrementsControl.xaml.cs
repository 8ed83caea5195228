/*
 * Shows the incremental prestressing loads of an InputLoadsActionStagesControlVM in an editable
 * grid, one row per load, with consecutive rows at the same time grouped under one time label. On
 * a data context change it takes the increments child view model, builds one header per row and
 * the list of locked rows, then gives the loads to the grid. Edits go to the view model as Edit or
 * as a BeginMultiEdit/EndMultiEdit pair. LoadsChanged fires after an edit only when
 * CanDeleteResults is true.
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
    /// Interaction logic for inputloadprestressingincrementscontrol.xaml
    /// </summary>
    public partial class InputLoadPrestressingIncrementsControl : ObjectPresentationControl
    {

        /// <summary>
        /// Assigned only from the data context and used by all three grid handlers.
        /// </summary>
        InputLoadPrestressingIncrementsControlVM viewModel;

        public InputLoadPrestressingIncrementsControl()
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
                viewModel = loadsActionControlVM.PrestressIncrementsVM;
                object[] loads = viewModel.Loads;
                // Fresh lists drop headers and locked rows from an earlier context; index i in
                // each lines up with load i.
                loadGrid.RowHeaders = new List<object>();
                loadGrid.ReadOnlyRows = new List<int>();
                // Holds the time of the last labelled row, seeded with NaN before the first row is
                // seen.
                double time = double.NaN;
                for (int i = 0; i < loads.Length; i++)
                {
                    InputLoadPrestressVM p = loads[i] as InputLoadPrestressVM;
                    TextBlock headerRow = new TextBlock();
                    // A header gets text only when its time differs from the previous row's. For
                    // times 0, 0 and 7 the headers read the converted 0, blank, then the converted
                    // 7.
                    if (!Extension.IsEqual(time, p.Time))
                    {
                        time = p.Time;
                        // The time goes through TimeConverter, and the result is turned into a
                        // string for the header.
                        headerRow.Text = new CI.Common.UnitConverters.TimeConverter().Convert(p.Time, typeof(double), null, null).ToString();
                    }
                    loadGrid.RowHeaders.Add(headerRow);
                    // A disabled force table locks every row; an enabled one locks only rows whose
                    // LoadType is X.
                    if (!viewModel.EnableForceTable)
                    {
                        loadGrid.ReadOnlyRows.Add(i);
                    }
                    else if (p.LoadType == LoadType.X)
                    {
                        loadGrid.ReadOnlyRows.Add(i);
                    }
                }
                // Column 0 stays read-only in every case.
                loadGrid.ReadOnlyColumns = new List<int>() { 0 };
                loadGrid.Content = loads;
            }
            else
            {
                // Any other data context, null included, clears the grid.
                loadGrid.Content = null;
            }
        }

        void GridEdit(object sender, EventArgs e)
        {
            viewModel.Edit();
            // The edit reaches the view model either way; listeners are told only when results can
            // be deleted.
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        void GridBeginMultiEdit(object sender, EventArgs e)
        {
            viewModel.BeginMultiEdit();
        }

        void GridEndMultiEdit(object sender, EventArgs e)
        {
            // A bulk edit raises LoadsChanged once, at its end.
            viewModel.EndMultiEdit();
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        public event EventHandler LoadsChanged;

        void NotifyLoadsChanged()
        {
            // Nothing is raised when no handler is attached.
            if (LoadsChanged != null)
            {
                LoadsChanged(this, EventArgs.Empty);
            }
        }
    }
}
