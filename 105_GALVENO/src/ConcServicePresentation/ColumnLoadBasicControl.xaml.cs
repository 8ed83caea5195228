/*
 * Hosts the column forces grid. When its data context becomes a ColumnLoadBasicControlVM, it
 * builds one row header per load row and hands the rows to loadGrid. Once loaded, it forwards the
 * grid's edit events to the view model passed to the constructor. Headers label Begin rows with
 * their combination and leave End rows blank, and EnableForceTable decides which cells are
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for ColumnLoadBasicControl.xaml
    /// </summary>
    public partial class ColumnLoadBasicControl : ObjectPresentationControl
    {
        /// <summary>
        /// View model given to the constructor; edit events and EnableForceTable go to it, while
        /// the rows come from the new data context.
        /// </summary>
        private ColumnLoadBasicControlVM viewModel;

        /// <summary>
        /// Initializes a new instance of the ColumnLoadBasicControl
        /// </summary>
        public ColumnLoadBasicControl(ColumnLoadBasicControlVM viewModel)
        {
            this.InitializeComponent();
            this.viewModel = viewModel;

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ColumnLoadBasicControl_DataContextChanged);
        }

        private void ColumnLoadBasicControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColumnLoadBasicControlVM viewModel = e.NewValue as ColumnLoadBasicControlVM;
            if (viewModel != null)
            {
                object[] loads = viewModel.Loads;

                List<object> rowHeader = new List<object>();
                // Each row is a ColumnLoadVM; the foreach casts every element, so the array must
                // hold only that type.
                foreach (ColumnLoadVM load in loads)
                {
                    TextBlock block = new TextBlock();
                    // End rows keep an empty TextBlock, so a Begin/End pair shows its combination
                    // label once: Fundamental Begin is labelled and Fundamental End is blank.
                    if (load.LoadType != LoadType.End)
                    {
                        block.Text = InputLoadConverter.GetCombiType(load.CombiType);
                        block.ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType);
                    }

                    rowHeader.Add(block);
                }

                // With the force table enabled only column 0 is locked; otherwise every row index
                // from 0 to rowHeader.Count - 1 is locked, so no cell can be edited.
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

                // Headers line up with the rows by index, since both come from the same array in
                // the same order.
                this.loadGrid.RowHeaders = rowHeader;
                this.loadGrid.Content = loads;
            }
        }      

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {            
            // Detached and subscribed again on each Loaded event, so a control loaded twice keeps
            // one subscription.
            this.loadGrid.ValueChanged -= new EventHandler(GridEdit);
            this.loadGrid.MultiEditing -= new EventHandler(GridBeginMultiEdit);
            this.loadGrid.MultiEdited -= new EventHandler(GridEndMultiEdit);
            this.loadGrid.ValueChanged += new EventHandler(GridEdit);
            this.loadGrid.MultiEditing += new EventHandler(GridBeginMultiEdit);
            this.loadGrid.MultiEdited += new EventHandler(GridEndMultiEdit);
            
        }
        
        /// <summary>
        /// Each single-cell change asks the view model to notify; the view model ignores it during
        /// a multi-edit.
        /// </summary>
        private void GridEdit(object sender, EventArgs e)
        {
            this.viewModel.Edit();
        }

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
