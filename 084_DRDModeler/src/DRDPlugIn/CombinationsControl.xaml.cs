/*
 * Shows the combinations of a CombinationsDataVM in a grid with one extra column per calculation
 * case, rebuilt whenever the data context changes. Each case column binds two-way to a row
 * property named CC plus the case's position, so column order follows CalcCases order. The add,
 * remove, copy and clear buttons forward to the view model and then rebind the grid. Pasting first
 * grows the view model so every clipboard row has a target row.
 */
namespace DRDModeler.DRDPlugIn {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using GALVENO.UI.Common;

    using SyneLin.Controls;
    using SyneLin.Controls.DataForms;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;


    public partial class CombinationsControl : UserControl {
        public CombinationsControl() {
            this.InitializeComponent();
            // Case columns depend on the view model, so they are built in the DataContextChanged
            // handler rather than here.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.Combinations_DataContextChanged);
            this.grid.AddHeaderMenu();
        }

        /// <summary>
        /// Null when the data context is not a CombinationsDataVM; every handler checks it before
        /// use.
        /// </summary>
        private CombinationsDataVM viewModel;
        /// <summary>
        /// Tracks only the generated case columns, so a context change removes them without
        /// touching other grid columns.
        /// </summary>
        private readonly List<SyneLin.Controls.GridViewDataColumn> caseColumns = new List<SyneLin.Controls.GridViewDataColumn>();
        private void Combinations_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            this.viewModel = e.NewValue as CombinationsDataVM;
            // Case columns from a previous data context are removed before new ones are added.
            foreach (SyneLin.Controls.GridViewDataColumn oldColumn in this.caseColumns) {
                this.grid.Columns.Remove(oldColumn);
            }
            this.caseColumns.Clear();
            if (this.viewModel != null) {
                // Position within CalcCases; the third case, for example, binds to CC2.
                int index = 0;
                foreach (CalcCaseDataVM calcCase in this.viewModel.CalcCases) {
                    // The header stacks the case short name over a UnitTextBlock using the
                    // SectionAreaCm2_m2 metric; the value block gets no text here.
                    StackPanel panel = new StackPanel();
                    panel.Orientation = Orientation.Vertical;
                    panel.HorizontalAlignment = HorizontalAlignment.Center;

                    var nameTb = new TextBlock();
                    nameTb.Text = calcCase.LoadCaseShortName;
                    panel.Children.Add(nameTb);

                    var valueTb = new UnitTextBlock();
                    valueTb.Metric = UnitsManager.UnitsManagerConfigurator.SectionAreaCm2_m2;
                    panel.Children.Add(valueTb);

                    SyneLin.Controls.GridViewDataColumn patchColumn = new SyneLin.Controls.GridViewDataColumn();
                    patchColumn.Header = panel;
                    // Auto width, never narrower than 50.
                    patchColumn.Width = new GridViewLength(50, GridViewLengthUnitType.Auto);
                    patchColumn.MinWidth = 50;
                    Binding bName = new Binding("CC" + index);
                    bName.Mode = BindingMode.TwoWay;
                    patchColumn.DataMemberBinding = bName;
                    patchColumn.IsCurrent = false;
                    grid.Columns.Add(patchColumn);
                    this.caseColumns.Add(patchColumn);

                    index++;
                }
                // After the columns are rebuilt, selection returns to the view model's current
                // combination.
                this.grid.SelectedItem = this.viewModel.CurrentCombination;
                return;
            }
        }

        private void RadGridView_Deleting(object sender, GridViewDeletingEventArgs e) {
            this.BeginEdit(e);
        }

        private void RadGridView_Deleted(object sender, GridViewDeletedEventArgs e) {
            this.EndEdit(e);
        }

        private void RadGridView_Pasting(object sender, GridViewClipboardEventArgs e) {
            this.BeginEdit(e);
            // if we will pasting on top of old items read how much mut be added into vm
            if (this.viewModel != null) {
                CombinationRuleVM first = this.viewModel.CurrentCombination;

                // A negative index is clamped to 0, so the paste is counted from the first row.
                int firstItemIndex = Math.Max(this.viewModel.IndexOf(first), 0);

                // amount of items in clipboard needed to add
                List<string[]> clipData = ClipboardHelper.GetClipboardRows();
                // With no clipboard rows, nothing needs to be added.
                int clipRows = clipData != null ? clipData.Count : 0;

                if (firstItemIndex + clipRows >= this.viewModel.Count) {
                    // Example: pasting 5 rows at index 3 into 6 combinations needs 3 + 5 - 6 = 2
                    // new combinations; when the sum equals Count, missing is 0 and nothing is
                    // added.
                    int missing = firstItemIndex + clipRows - this.viewModel.Count;
                    if (missing > 0) {
                        for (int i = 0; i < missing; i++) {
                            this.viewModel.AddCombination();
                        }
                    }
                }
            }
        }

        private void RadGridView_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e) {
            this.EndEdit(e);
        }

        /// <summary>
        /// Marks the routed event handled so it stops routing to further handlers; used for both
        /// the deleting and pasting events.
        /// </summary>
        private void BeginEdit(RoutedEventArgs e) {
            e.Handled = true;
        }

        /// <summary>
        /// Same handling for the completed delete and paste events.
        /// </summary>
        private void EndEdit(RoutedEventArgs e) {
            e.Handled = true;
        }

        private void addButton_Click(object sender, RoutedEventArgs e) {
            if (this.viewModel != null) {
                this.viewModel.AddCombination();
                // Rebind after each view model change so the grid re-reads the collection.
                this.grid.Rebind();
            }
        }

        private void delButton_Click(object sender, RoutedEventArgs eC) {
            if (this.viewModel != null) {
                this.viewModel.RemoveCurrentCombination();
                this.grid.Rebind();
            }
        }

        private void copyButton_Click(object sender, RoutedEventArgs e) {
            if (this.viewModel != null) {
                this.viewModel.CopyCurrentCombination();
                this.grid.Rebind();
            }
        }

        private void delAllButton_Click(object sender, RoutedEventArgs eC) {
            if (this.viewModel != null) {
                this.viewModel.RemoveAllCombination();
                this.grid.Rebind();
            }
        }

        /// <summary>
        /// Marking the event handled keeps the grid's context menu from opening.
        /// </summary>
        private void grid_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            e.Handled = true;
        }
    }
}
