/*
 * Hosts the reinforcement task view. The constructor sets the task view model as DataContext and
 * connects the header menu items to its command list with their operation ids. On the first Loaded
 * after each unload, the command lists of the view model and its model are refreshed. On Unloaded,
 * WpfEventManager is called on the grid's items source when that source is a ReinforVM.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls.Di.Reinfor;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public partial class ReinforcementView : UserControl
    {
        public ReinforcementView(TaskReinforcementVM inputVM)
        {
            InitializeComponent();

            // DataContext must be set before the menu wiring below, since myVM reads it back
            // through a cast.
            this.DataContext = inputVM;

            this.dataGrid.SelectionChanging += DataGrid_SelectionChanging;

            this.headerTable.SelectAllMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.SelectAllMenuItem.OperationId = DRDRes.Res.ID_COMMAND_SELECT_ALL;
            this.headerTable.CopyMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.CopyMenuItem.OperationId = DRDRes.Res.ID_COMMAND_COPY;
            this.headerTable.ExportReinforcementsMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.ExportReinforcementsMenuItem.OperationId = DRDRes.Res.ID_COMMAND_EXPORT_REINFORCEMENTS;
            this.headerTable.ExportHtmlReportMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.ExportHtmlReportMenuItem.OperationId = DRDRes.Res.ID_COMMAND_EXPORT_HTMLREPORT;
            this.headerTable.UploadToWebCalcMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.UploadToWebCalcMenuItem.OperationId = DRDRes.Res.ID_COMMAND_UPLOAD_TO_WEBCALC;
            this.headerTable.ImportTendonsMenuItem.AddCommandList(this.myVM.CommandList);
            this.headerTable.ImportTendonsMenuItem.OperationId = DRDRes.Res.ID_COMMAND_IMPORT_TENDONS;
        }
        /// <summary>
        /// This cast throws if DataContext is later replaced by an object of another type.
        /// </summary>
        private TaskReinforcementVM myVM { get { return (TaskReinforcementVM)this.DataContext; } }



        private void DataGrid_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            this.dataGrid.Focus();
        }
        /// <summary>
        /// The flag guards against repeated Loaded events so the refresh happens once per load;
        /// Unloaded resets it, so the next load refreshes again.
        /// </summary>
        private bool bLoaded = false;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.bLoaded)
            {
                this.myVM.CommandList.Refresh();
                this.myVM.Model.GetCommandList().Refresh();
                this.bLoaded = true;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.bLoaded)
            {
                var reinforVM = this.dataGrid.ItemsSource as ReinforVM;
                if (reinforVM != null)
                {
                    reinforVM.WpfEventManager();
                }
                this.bLoaded = false;
            }
        }
    }
}
