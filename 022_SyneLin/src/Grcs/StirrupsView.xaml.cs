/*
 * Shows a task's stirrups in a grid and, for the selected stirrup, one of three vertex grids
 * chosen by stirrup type (Rectangle, Circle, any other), along with a property grid and a detail
 * panel. The TaskReinforcementVM passed to the constructor is kept in myVM, and the stirrup grid
 * is bound to its Stirrups on load. Selection changes and button clicks hand the real edits to
 * that view model (add, delete, merge, copy, catalog, from bar, change type). Afterwards they
 * rebind the vertex grid through FillVertexesList and recompute what is shown through
 * UpdataVisibility. Pasting into the rectangle vertex grid first appends vertices so the pasted
 * rows have targets.
 */
using System;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using SyneLin.WsBase;
using SyneLin.WsBase.Translation;
using SyneLin.WsBase.Controls;
using SyneLin.WsLibCssService.Grcs;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.MprlManager;

namespace SyneLin.Grcs
{
    /// <summary>
    /// Interaction logic for StirrupsView.xaml
    /// </summary>
    public partial class StirrupsView : UserControl
    {
        #region data

        /// <summary>
        /// Most handlers call this view model directly, while the selection handlers and
        /// AddButton_Click test or use DataContext instead.
        /// </summary>
        TaskReinforcementVM myVM;
        #endregion

        #region constructor

        public StirrupsView(TaskReinforcementVM vm)
        {
            this.myVM = vm;
            InitializeComponent();

            this.Loaded += StirrupsView_Loaded;
            this.Unloaded += StirrupsView_Unloaded;
        }

        #endregion

        /// <summary>
        /// true if is Loaded
        /// </summary>
        private bool bLoaded = false;
        /// <summary>
        /// The bLoaded guard makes a repeated Loaded without an Unloaded in between skip the
        /// binding and the Update call, while UpdataVisibility still runs on every Loaded.
        /// </summary>
        private void StirrupsView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!bLoaded)
            {
                this.stirrupGrid.DataSource = this.myVM.Stirrups;
                myVM.Reinforcement.Update();

                bLoaded = true;

                if (!myVM.DesignerMode)
                    headerTable.DesignerPanel.Visibility = Visibility.Collapsed;

                if (!myVM.IsStirrupButtonsVisible)
                    headerTable.ButtonsPanel.Visibility = Visibility.Collapsed;
            }
            UpdataVisibility();
        }

        /// <summary>
        /// Resetting the flag means the next Loaded binds the grid and calls Reinforcement.Update
        /// again.
        /// </summary>
        private void StirrupsView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                bLoaded = false;
            }
        }

        private void stirrupGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Does nothing unless DataContext is a TaskReinforcementVM, so the vertex grids keep
            // their previous state in that case.
            if (this.DataContext is TaskReinforcementVM)
            {
                FillVertexesList();
                UpdataVisibility();
            }
        }

        /// <summary>
        /// fill the vertexesGrid
        /// </summary>
        private void FillVertexesList()
        {
            // Only the grid that matches the selected stirrup's type is rebound; the other two
            // keep their old source but are collapsed by UpdataVisibility.
            var vm = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            if (null != vm)
            {
                if (vm.Stirrup.Type == GrcsStirrupType.Rectangle)
                {
                    // Clearing ItemsSource before assigning it again makes the grid rebind even
                    // when vm.Vertexes is the same collection instance, since assigning an
                    // unchanged value raises no change.
                    vertexesGrid.ItemsSource = null;
                    vertexesGrid.ItemsSource = vm.Vertexes;
                }
                else if (vm.Stirrup.Type == GrcsStirrupType.Circle)
                {
                    vertexesGridAroundBar.ItemsSource = null;
                    vertexesGridAroundBar.ItemsSource = vm.Vertexes;
                }
                else
                {
                    vertexesGridNoButtons.ItemsSource = null;
                    vertexesGridNoButtons.ItemsSource = vm.Vertexes;
                }
            }
        }

        /// <summary>
        /// update the Visibility
        /// </summary>
        private void UpdataVisibility()
        {
            var vm = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            if (null != vm)
            {
                // With a stirrup selected, exactly one of the three vertex grids is visible:
                // Rectangle, Circle, or the button-less grid for every other type.
                vertexesGrid.Visibility = vm.Stirrup.Type == GrcsStirrupType.Rectangle ? Visibility.Visible : Visibility.Collapsed;
                vertexesGridAroundBar.Visibility = vm.Stirrup.Type == GrcsStirrupType.Circle ? Visibility.Visible : Visibility.Collapsed;
                vertexesGridNoButtons.Visibility = vm.Stirrup.Type == GrcsStirrupType.Rectangle || vm.Stirrup.Type == GrcsStirrupType.Circle ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                vertexesGrid.Visibility = Visibility.Collapsed;
                vertexesGridAroundBar.Visibility = Visibility.Collapsed;
                vertexesGridNoButtons.Visibility = Visibility.Collapsed;
            }

            // The property grid is hidden when nothing is selected, or when a non-rectangle,
            // non-parametric stirrup passes IsStirrupParametersVisible for all three of PosSide,
            // AnchFirOpt and AnchSecOpt. For example, a non-parametric Circle whose AnchFirOpt
            // fails the test keeps the grid visible.
            Visibility sPgV = Visibility.Visible;

            if (null == vm)
                sPgV = Visibility.Collapsed;
            else
            if (vm.Type != GrcsStirrupType.Rectangle)
            {
                if (!vm.Stirrup.IsParametric)
                {
                    if (TaskReinforcementVM.IsStirrupParametersVisible(vm.Stirrup.PosSide))
                    {
                        if (TaskReinforcementVM.IsStirrupParametersVisible(vm.Stirrup.AnchFirOpt))
                        {
                            if (TaskReinforcementVM.IsStirrupParametersVisible(vm.Stirrup.AnchSecOpt))
                            {
                                sPgV = Visibility.Collapsed;
                            }
                        }
                    }
                }
            }
            myPropertyGrid.Visibility = sPgV;
            
            // The detail panel is shown for any selected stirrup except a Circle.
            stirrupDetail.Visibility = null != vm && vm.Stirrup.Type != GrcsStirrupType.Circle ? Visibility.Visible : Visibility.Collapsed;

            // The header reports items from StirrupList and is enabled only while a stirrup is
            // selected in the grid.
            headerTable.HasItems = null != myVM.StirrupList && myVM.StirrupList.Items.Count > 0;
            headerTable.IsEnabled = null != vm;

        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            var border = e.OriginalSource as FrameworkElement;

            // The clicked element's DataContext is expected to be the row's stirrup view model,
            // whose index is passed to EditStirrups.
            var vm = border.DataContext as GrcsStirrupVM;
            int index = vm.Stirrup.ToIndex();
            myVM.EditStirrups(index);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var vm = (e.OriginalSource as FrameworkElement).DataContext as GrcsStirrupVM;
            var tsVm = this.DataContext as TaskReinforcementVM;
            if (null != tsVm && null != vm)
            {
                // Only a positive result from AddStirrups is passed on to RefreshVertexes; zero or
                // less leaves the row's vertices as they are.
                int result = tsVm.AddStirrups(vm.Stirrup.ToIndex());
                if (result > 0)
                {
                    vm.RefreshVertexes(result);
                }
            }
        }
        private void OnDeleteVertexButtonClick(object sender, RoutedEventArgs e)
        {
            var vm = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            if (null != vm)
            {
                if (vm.Stirrup.Type == GrcsStirrupType.Rectangle)
                {
                    // Deleting works only on a Rectangle stirrup that has more than two vertices,
                    // so a rectangle never drops below two; the grid is not rebound here.
                    if (vm.Vertexes.ToList().Count > 2)
                    {
                        var viewModel = (e.OriginalSource as FrameworkElement).DataContext as IDiViewModel;
                        if (null != viewModel)
                        {
                            myVM.DeleteVertex((viewModel as GrcsStirrupVertexVM).Vertex);
                        }
                    }
                }
            }
        }

        private void OnAddVertexButtonClick(object sender, RoutedEventArgs e)
        {
            var vm = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            if (null != vm && vm.Stirrup.Type == GrcsStirrupType.Rectangle)
            {
                var viewModel = (e.OriginalSource as FrameworkElement).DataContext as IDiViewModel;
                if (null != viewModel)
                {
                    // The clicked row's vertex is passed to AddedVertex, then the rectangle grid
                    // is rebound so the new vertex appears.
                    myVM.AddedVertex((viewModel as GrcsStirrupVertexVM).Vertex);

                    vertexesGrid.ItemsSource = null;
                    vertexesGrid.ItemsSource = vm.Vertexes;
                }
            }
        }

        #region Edit/Paste
        private void BeginEdit(RoutedEventArgs e)
        {
            // Marking the event handled stops it from travelling further up the element tree.
            e.Handled = true;
        }

        private void EndEdit(RoutedEventArgs e)
        {
            e.Handled = true;
        }

        private  void RadGridView_Pasting(object sender, GridViewClipboardEventArgs e)
        {
            // CreateVMs fills GridClipboardHelper.ClipboardData, which Pasting reads to work out
            // how many rows the paste needs.
            GridClipboardHelper.CreateVMs(this, e);
            Pasting(vertexesGrid.SelectedItem as GrcsStirrupVertexVM);
        }

        private void Pasting(GrcsStirrupVertexVM selected)
        {
            var stirrup = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            if (null != stirrup)
            {
                // IndexOf returns -1 when no vertex is selected or the selection is not in this
                // stirrup's list.
                var currentIndex = stirrup.Vertexes.ToList().IndexOf(selected);
                var pasteValues = GridClipboardHelper.ClipboardData;
                var pVL = pasteValues?.Count() ?? 0;

                vertexesGrid.SelectedItems.Clear();

                // Example: with 4 vertices, a selected index of 2 and 3 pasted rows, 2+3=5 ≥ 4 and
                // one vertex is appended; with index 1, 1+3=4 ≥ 4 but iNewRows is 0, so nothing is
                // added; with no selection, -1+3=2 < 4.
                if (currentIndex + pVL >= stirrup.Vertexes.ToList().Count())
                {
                    // new rows are needed
                    GrcsStirrupVertexVM lastVM = stirrup.Vertexes.ToList().LastOrDefault();
                    int iNewRows = currentIndex + pVL - stirrup.Vertexes.ToList().Count();
                    if (iNewRows > 0)
                    {
                        for (int i = 0; i < iNewRows; i++)
                        {
                            // Every appended vertex is based on the vertex that was last before
                            // the loop, not on the ones just added.
                            myVM.AddedVertex(lastVM.Vertex);
                        }

                        // Rebinds so the appended vertices receive the pasted rows.
                        vertexesGrid.ItemsSource = null;
                        vertexesGrid.ItemsSource = stirrup.Vertexes;
                    }
                }
            }

        }

        private void RadGridView_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // PastedAction runs only when the pastedAction flag is set; the Pasted event is marked
            // handled either way.
            if (pastedAction)
            {
               PastedAction();
            }

            e.Handled = true;
        }

        private void PastedAction()
        {
        }

        private void VertexesGrid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        { }
        #endregion

        private void OnTwoClick(object sender, RoutedEventArgs e)
        {
            var vmStirrup = this.stirrupGrid.SelectedItem as GrcsStirrupVM;
            // Passes null when no stirrup is selected, then refreshes visibility because the type
            // decides which vertex grid and panels are shown.
            myVM.ChangedType(vmStirrup?.Stirrup);
            UpdataVisibility();
        }

        private void OnDeleteStirrupButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.stirrupGrid.SelectedItem is GrcsStirrupVM)
            {
                // The selection only gates the delete; the stirrup removed is the one bound to the
                // clicked row.
                var viewModel = (e.OriginalSource as FrameworkElement).DataContext as IDiViewModel;
                if (null != viewModel)
                {
                    myVM.DeleteStirrup((viewModel as GrcsStirrupVM).Stirrup);
                    UpdataVisibility();
                }
            }
        }

        private void OnThreeClick(object sender, RoutedEventArgs e)
        {
            // Merge and copy work on the view model's own state, so only visibility is recomputed
            // here.
            myVM.MergeStirrup();
            UpdataVisibility();
        }

        private void OnFourClick(object sender, RoutedEventArgs e)
        {
            myVM.CopyStirrup();
            UpdataVisibility();
        }

        private void OnFiveClick(object sender, RoutedEventArgs e)
        {
            // Unlike merge and copy, the catalog and from-bar actions rebind the vertex grid
            // before recomputing visibility.
            myVM.OpenStirrupCatalog();
            FillVertexesList();
            UpdataVisibility();
        }

        private void OnSixClick(object sender, RoutedEventArgs e)
        {
            myVM.StirrupFromBar();
            FillVertexesList();
            UpdataVisibility();
        }

        private void stirrupDetail_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Reacts the same way as a selection change in the stirrup grid, again only when
            // DataContext is a TaskReinforcementVM.
            if (this.DataContext is TaskReinforcementVM)
            {
                FillVertexesList();
                UpdataVisibility();
            }
        }

        #region data
        private bool pastedAction = false;
        #endregion
    }

    /// <summary>
    /// A non-generic subclass with no members of its own, so that a grid of stirrup view models can
    /// be named by a plain type.
    /// </summary>
    public class StirrupGridView : DiGridView<GrcsStirrupVM>
    {
    }

    /// <summary>
    /// Likewise names the grid editor for stirrup vertex view models as a non-generic type.
    /// </summary>
    public class StirrupVertexesGridEditor : DiGridEditor<GrcsStirrupVertexVM>
    {
    }
}
