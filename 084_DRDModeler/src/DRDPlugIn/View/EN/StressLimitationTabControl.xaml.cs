/*
 * Hosts the stress check grid and hands its TaskCheckVM to each StressLimitationDetail that is
 * created for a row's details.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for StressLimitationTabControl.xaml
    /// </summary>
    public partial class StressLimitationTabControl : UserControl {

        public StressLimitationTabControl() {
          InitializeComponent();
        }

        /// <summary>
        /// Runs each time the grid loads a row's details, so every detail control gets the task
        /// before the user changes a selection in it.
        /// </summary>
        private void StressCheckEditor_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e) {
            StressLimitationDetail stressLimitationDetail = e.DetailsElement as StressLimitationDetail;
            if (stressLimitationDetail != null ) {
                // A DataContext of another type passes null, and the detail then writes no
                // selection back.
                var taskCheckVM = this.DataContext as TaskCheckVM;
                stressLimitationDetail.SetTaskCheckVM(taskCheckVM);
            }
        }
    }
}
