/*
 * Hosts the grid of user-entered column forces. When its data context becomes a
 * ColumnLoadUserValuesControlVM, it builds a row header for each row and passes the rows to
 * loadGrid. After loading, it routes the grid's single and multi-edit events to the view model
 * given to the constructor. Rows of load type Combination get a blank header, and EnableForceTable
 * decides whether only the first column or every row is read-only.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SIA;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for ColumnLoadUserValuesControl.xaml
    /// </summary>
    public partial class ColumnLoadUserValuesControl : ObjectPresentationControl
    {
        /// <summary>
        /// Receives the edit calls and supplies EnableForceTable; the rows themselves are read from
        /// the new data context.
        /// </summary>
        private ColumnLoadUserValuesControlVM viewModel;
        
        /// <summary>
        /// Inicializes a new instance of the ColumnLoadUserValuesControl
        /// </summary>
        public ColumnLoadUserValuesControl(ColumnLoadUserValuesControlVM viewModel)
        {
            this.InitializeComponent();
            this.viewModel = viewModel;
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ColumnLoadUserValuesBasicControl_DataContextChanged);
        }

        private void ColumnLoadUserValuesBasicControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColumnLoadUserValuesControlVM viewModel = e.NewValue as ColumnLoadUserValuesControlVM;
            if (viewModel != null)
            {
                object[] loads = viewModel.Loads;

                List<object> rowHeader = new List<object>();
                // The foreach casts every element to InputLoadColumnUserValuesVM, so Loads must
                // hold only that type.
                foreach (InputLoadColumnUserValuesVM load in loads)
                {
                    TextBlock block = new TextBlock();
                    // A row of load type Combination keeps an empty TextBlock, so only the other
                    // rows show the combination label and tooltip.
                    if (load.LoadType != LoadType.Combination)
                    {
                        block.Text = InputLoadConverter.GetCombiType(load.CombiType);
                        block.ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType);
                    }

                    rowHeader.Add(block);
                }

                // Enabled locks column 0 alone. Disabled locks every row index, so four rows give
                // the list 0, 1, 2, 3 and no cell can be edited.
                if (this.viewModel.EnableForceTable)
                {
                    this.loadGrid.ReadOnlyColumns = new List<int>() { 0 };
                }
                else
                {
                    List<int> rows = new List<int>();
                    for (int i = 0; i < rowHeader.Count; i++)
                    {
                        rows.Add(i);
                    }

                    this.loadGrid.ReadOnlyRows = rows;
                }

                // Headers match the rows by index, since both come from the same array in the same
                // order.
                this.loadGrid.RowHeaders = rowHeader;
                this.loadGrid.Content = loads;
            }
        }           

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Detached and subscribed again on each Loaded event, so a second load keeps one
            // subscription and marks results stale once per edit.
            this.loadGrid.ValueChanged -= new EventHandler(GridEdit);
            this.loadGrid.MultiEditing -= new EventHandler(GridBeginMultiEdit);
            this.loadGrid.MultiEdited -= new EventHandler(GridEndMultiEdit);
            this.loadGrid.ValueChanged += new EventHandler(GridEdit);
            this.loadGrid.MultiEditing += new EventHandler(GridBeginMultiEdit);
            this.loadGrid.MultiEdited += new EventHandler(GridEndMultiEdit);
            
        }
        
        /// <summary>
        /// Each single-cell change asks the view model to notify; it has no effect during a
        /// multi-edit.
        /// </summary>
        private void GridEdit(object sender, EventArgs e)
        {
            this.viewModel.Edit();
        }

        /// <summary>
        /// MultiEditing and MultiEdited bracket a multi-cell edit, so the view model notifies once
        /// at the end instead of once per cell.
        /// </summary>
        private void GridBeginMultiEdit(object sender, EventArgs e)
        {
            this.viewModel.BeginMultiEdit();
        }

        private void GridEndMultiEdit(object sender, EventArgs e)
        {
            this.viewModel.EndMultiEdit();
        }
        #endregion
    }
}
