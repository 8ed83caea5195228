/*
 * Shows the user-entered prestressing loads of an InputLoadsActionStagesControlVM in an editable
 * grid, with one row per load labelled by its tendon. On a data context change it takes the
 * user-input child view model, rebuilds the headers and the read-only rows, and then assigns the
 * loads to the grid. Edits go to the view model as Edit or as a BeginMultiEdit/EndMultiEdit pair,
 * and LoadsChanged follows only when CanDeleteResults is true. It also exposes bound providers for
 * coefficient and stress values.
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
    /// Interaction logic for inputloadprestressinguserinputcontrol.xaml
    /// </summary>
    public partial class InputLoadPrestressingUserInputControl : UserControl
    {

        /// <summary>
        /// Assigned only from the data context and used by every edit handler.
        /// </summary>
        InputLoadPrestressingUserInputControlVM viewModel;

        public InputLoadPrestressingUserInputControl()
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
                viewModel = loadsActionControlVM.PrestressUserInputVM;
                object[] loads = viewModel.Loads;
                // Fresh lists drop state from an earlier context; index i in each matches load i.
                loadGrid.RowHeaders = new List<object>();
				loadGrid.ReadOnlyRows = new List<int>();
				for (int i = 0; i < loads.Length; i++)
                {
                    TextBlock headerRow = new TextBlock()
                    {
                        Text = (loads[ i] as InputLoadPrestressUserVM).Tendon,
                    };
                    loadGrid.RowHeaders.Add(headerRow);
					// Either every row is locked, when the force table is disabled, or none is.
					if (!viewModel.EnableForceTable)
					{
						loadGrid.ReadOnlyRows.Add(i);
					}
				}
				// Column 0 is read-only regardless of EnableForceTable.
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
            // The edit is always forwarded, but the event fires only when results can be deleted.
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        void GridBeginMultiEdit(object sender, EventArgs e)
        {
            viewModel.BeginMultiEdit();
        }

        void GridEndMultiEdit(object sender, EventArgs e)
        {
            // A bulk edit notifies once, at its end.
            viewModel.EndMultiEdit();
            if (viewModel.CanDeleteResults)
                NotifyLoadsChanged();
        }


        public event EventHandler LoadsChanged;

        void NotifyLoadsChanged()
        {
            if (LoadsChanged != null)
            {
                LoadsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new provider on each read, bounded by 0 below and 1 above.
        /// </summary>
        public ILimitValueProvider LimitProviderCoeff
        {
            get { return new LimitValueProvider() { MinValue = 0, MaxValue = 1 }; }
        }

        /// <summary>
        /// A new provider on each read, with only a lower bound of 0.
        /// </summary>
        public ILimitValueProvider LimitProviderStress
        {
            get { return new LimitValueProvider() { MinValue = 0 }; }
        }
    }
}
