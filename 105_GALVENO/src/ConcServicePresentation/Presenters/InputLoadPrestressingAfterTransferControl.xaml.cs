/*
 * Shows the after-transfer prestressing loads of an InputLoadsActionStagesControlVM in an editable
 * grid, with one row per load labelled by its tendon. When the data context changes, the control
 * takes the after-transfer child view model, rebuilds the row headers and the read-only row list,
 * then hands the loads to the grid. Grid edits are passed to that view model, either as a single
 * Edit or as a BeginMultiEdit/EndMultiEdit pair. LoadsChanged is raised after an edit only when
 * the view model reports CanDeleteResults.
 */
using GALVENO.ConcServicePresentation;
using CI.DataModel;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for inputloadprestressingaftertransfercontrol.xaml
    /// </summary>
    public partial class InputLoadPrestressingAfterTransferControl : UserControl
    {

        /// <summary>
        /// Assigned only from the data context; every grid edit handler calls through it.
        /// </summary>
        InputLoadPrestressingAfterTransferControlVM viewModel;

        public InputLoadPrestressingAfterTransferControl()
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
                viewModel = loadsActionControlVM.PrestressAfterTransferVM;
                object[] loads = viewModel.Loads;
                // New lists replace any headers and read-only rows left from an earlier context,
                // and index i in both lists matches load i.
                loadGrid.RowHeaders = new List<object>();
                loadGrid.ReadOnlyRows = new List<int>();
                for (int i = 0; i < loads.Length; i++)
                {
                    TextBlock headerRow = new TextBlock()
                    {
                        Text = (loads[i] as InputLoadPrestressAfterTransferVM).Tendon,
                    };
                    loadGrid.RowHeaders.Add(headerRow);
                    // When the force table is disabled every row is locked; otherwise this loop
                    // locks none.
                    if (!viewModel.EnableForceTable)
                    {
                        loadGrid.ReadOnlyRows.Add(i);
                    }
                }
                // The first column is read-only whatever EnableForceTable says.
                loadGrid.ReadOnlyColumns = new List<int>() { 0 };
                loadGrid.Content = loads;
            }
            else
            {
                // Any other data context, null included, leaves the grid empty.
                loadGrid.Content = null;
            }
        }

        void GridEdit(object sender, EventArgs e)
        {
            viewModel.Edit();
            // An edit is always forwarded, but listeners hear of it only when results can be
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
            // A bulk edit notifies once, here at its end, never at its start.
            viewModel.EndMultiEdit();
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        public event EventHandler LoadsChanged;

        void NotifyLoadsChanged()
        {
            // With no subscribers nothing is raised.
            if (LoadsChanged != null)
            {
                LoadsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new provider is built on each read, with a lower bound of 0 and no upper bound set
        /// here.
        /// </summary>
        public ILimitValueProvider LimitProviderStress
        {
            get { return new LimitValueProvider() { MinValue = 0 }; }
        }
    }
}
