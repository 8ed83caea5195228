/*
 * Shows a collection of looped-bar layers in a DataGrid and adds the columns that fit the layer
 * kind. When the data context becomes a LoopedBarLayersVMCollection, its Links2D flag picks one of
 * two column sets, taken from LoopedBarLayersColumns instances. Selecting a single row tells that
 * layer's view-model to notify its layer. Editing the first-bar edge distance is blocked unless
 * the row's distance type allows it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for LoopedBarLayersPresentation.xaml
    /// </summary>
    public partial class LoopedBarLayersPresentation : UserControl
    {
        public LoopedBarLayersPresentation()
        {
            this.InitializeComponent();
            // The columns depend on the view-model, so they are added when the data context
            // arrives rather than in the constructor.
            this.DataContextChanged += OnDataContextChanged;
        }

        private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a selection that adds exactly one layer item triggers the call; adding several
            // rows at once, or a non-layer item, does nothing.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] is LoopedBarLayersVM)
            {
                (e.AddedItems[0] as LoopedBarLayersVM).ChangeActualLoopedBarLayer();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is LoopedBarLayersPresentation && (sender as LoopedBarLayersPresentation).DataContext != null)
            {
                LoopedBarLayersVMCollection vm = (sender as LoopedBarLayersPresentation).DataContext as LoopedBarLayersVMCollection;
                LoadControls(vm);
            }
        }
        private void LoadControls(LoopedBarLayersVMCollection vm)
        {
            // A data context of another type arrives here as null and adds no columns.
            if (vm == null) return;
            // Once the extra columns are in, the count exceeds two and later data-context changes
            // add nothing, so the set chosen by the first Links2D value stays.
            if (grid.Columns.Count() <= 2)
            {
                // Nine columns for 2D links, eleven otherwise; each is taken from a newly built
                // LoopedBarLayersColumns instance.
                if (vm.Links2D)
                {
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarsDistanceBars2D);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarDistance2D);
                    grid.Columns.Add(new LoopedBarLayersColumns().layerAngle);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarArea2D);
                    grid.Columns.Add(new LoopedBarLayersColumns().upperCover);
                    grid.Columns.Add(new LoopedBarLayersColumns().lowerCover);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarMandrelByCode);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarAchorage);
                    grid.Columns.Add(new LoopedBarLayersColumns().materialCol);
                }
                else
                {
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarsDistanceBars);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarsNumberBars);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarArea);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarDistance);
                    grid.Columns.Add(new LoopedBarLayersColumns().typeFirstBarEdgeDist);
                    grid.Columns.Add(new LoopedBarLayersColumns().FirstBarEdgeDist);
                    grid.Columns.Add(new LoopedBarLayersColumns().upperCover);
                    grid.Columns.Add(new LoopedBarLayersColumns().lowerCover);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarMandrelByCode);
                    grid.Columns.Add(new LoopedBarLayersColumns().loopedBarAchorage);
                    grid.Columns.Add(new LoopedBarLayersColumns().materialCol);

                }
            }

        }

        private void grid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            LoopedBarLayersVM vmData = e.Row.Item as LoopedBarLayersVM;
            if (vmData != null)
            {
                // The column is matched by its sort member path; its edit is cancelled for every
                // distance type except uncuttedLoopedBarsStirupсontr.
                if (e.Column.SortMemberPath == "FirstBarEdgeDist" && vmData.TypeFirstBarEdgeDist != GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist.uncuttedLoopedBarsStirupсontr)
                {
                    e.Cancel = true;
                }
                // Set for each layer row, whether or not the edit was cancelled.
                e.EditingEventArgs.Handled = true;
            }
        }
    }
}
