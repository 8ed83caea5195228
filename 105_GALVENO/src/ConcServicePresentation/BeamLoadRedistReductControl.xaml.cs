/*
 * Code-behind for a grid of beam load reduction and redistribution values. When the DataContext
 * changes, it builds row headers that label each run of loads sharing a combination type.
 * Depending on EnableForceTable, it then makes either the first column or every row read-only.
 * Grid edit events are subscribed on Loaded and forwarded to the view model passed to the
 * constructor, not to the DataContext.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation;

namespace GALVENO.ConcServicePresentation {
    /// <summary>
    /// Interaction logic for BeamLoadRedistReductControl.xaml
    /// </summary>
    public partial class BeamLoadRedistReductControl : ObjectPresentationControl {
        /// <summary>
        /// Kept apart from DataContext, and EnableForceTable and every edit call go to this
        /// instance.
        /// </summary>
        private BeamLoadRedistReductControlVM viewModel;

        public BeamLoadRedistReductControl(BeamLoadRedistReductControlVM viewModel) : base() {
            this.InitializeComponent();
            this.viewModel = viewModel;
            this.DataContextChanged += BeamLoadRedistReductControl_DataContextChanged;
        }

        private void BeamLoadRedistReductControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var vm = e.NewValue as BeamLoadRedistReductControlVM;
            if (vm != null) {
                var loads = vm.Loads;
                List<object> rowNames = new List<object>();

                CombinationType lastCombiType = CombinationType.Undefined;
                // Only the first load in each run of equal CombiType gets a label, so types A, A,
                // B give the headers "A", empty, "B". Starting from Undefined labels the first row
                // unless its own type is Undefined. If the loads are not grouped by type, a label
                // appears again at every change.
                foreach (InputLoadReductRedistValuesVM load in loads) {
                    TextBlock block = new TextBlock();
                    if (load.CombiType != lastCombiType) {
                        block.Text = InputLoadConverter.GetCombiType(load.CombiType);
                        block.ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType);
                    }

                    lastCombiType = load.CombiType;
                    rowNames.Add(block);
                }

                if (viewModel.EnableForceTable) {
                    loadGrid.ReadOnlyColumns = new List<int>() { 0 };
                } else {
                    var list = new List<int>();
                    // Adds one index per load, so with the force table disabled no row can be
                    // edited.
                    for (int x = 0; x < rowNames.Count; x++) {
                        list.Add(x);
                    }
                    loadGrid.ReadOnlyRows = list;
                }

                loadGrid.RowHeaders = rowNames;
                loadGrid.Content = loads;
            }
        }

        /// <summary>
        /// Handlers are detached and attached again on every Loaded, so a reloaded control keeps
        /// a single subscription per grid event.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            loadGrid.ValueChanged -= GridEdit;
            loadGrid.ValueChanged += GridEdit;

            loadGrid.MultiEditing -= GridBeginMultiEdit;
            loadGrid.MultiEditing += GridBeginMultiEdit;
            loadGrid.MultiEdited -= GridEndMultiEdit;
            loadGrid.MultiEdited += GridEndMultiEdit;
        }

        private void GridEdit(object sender, System.EventArgs e) {
            viewModel.Edit();
        }

        private void GridBeginMultiEdit(object sender, System.EventArgs e) {
            viewModel.BeginMultiEdit();
        }

        private void GridEndMultiEdit(object sender, System.EventArgs e) {
            viewModel.EndMultiEdit();
        }
    }
}
