/*
 * Builds the editing view for a cross-section's tendon, duct and debonding-tube layers by filling
 * twelve DataGrids from a CssTendonLayersVMCollection taken from the DataContext. Each DataContext
 * change runs LoadControls, which binds every grid to its collection, adds that grid's generated
 * columns when the collection has data, and marks the editable columns read-only when the project
 * flag is set. LoadControls also rebuilds the tendon-area model from the reinforced section and
 * binds the area list to it. CheckVisibility, called at the end of LoadControls and on every
 * layout pass, collapses each grid's stack when its collection is empty and shows the duct
 * description only when some duct or tube collection has items. A single-row selection in a grid
 * is passed back to the view model.
 */
using GALVENO.Concrete.BasicTypes;
using GALVENO.Concrete.ReinforcedSection.EditorPresentation;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Concrete.Controls.CrossSection.Reinforcement.TendonPresenter;
using GALVENO.UI.Concrete.Controls.Main;
using GALVENO.UI.Concrete.Controls.Properties;
using GALVENO.UI.Concrete.Presenters.CommonData;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Main;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for CssTendonLayersVMPresenter.xaml
    /// </summary>
    public partial class CssTendonLayersVMPresenter : System.Windows.Controls.UserControl
    {
         #region Constructor
        /// <summary>
        /// InitializeComponent must run first so that the named grids and stacks exist before any
        /// DataContext change reaches LoadControls.
        /// </summary>
        public CssTendonLayersVMPresenter()
        {
            InitializeComponent();
            // Setup is driven by DataContext changes rather than by Loaded, so each new view model
            // assigned to the control builds its grids again.
            DataContextChanged += OnDataContextChanged;

        }
        #endregion

        #region Events 

        /// <summary>
        /// Only a non-null DataContext is acted on; clearing the DataContext leaves the grids bound
        /// to the previous collections.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is CssTendonLayersVMPresenter && (sender as CssTendonLayersVMPresenter).DataContext != null)
            {           
                // A DataContext of any other type gives null here, and LoadControls then returns
                // at once without touching the grids.
                var vmData = (sender as CssTendonLayersVMPresenter).DataContext as CssTendonLayersVMCollection;
                LoadControls(vmData);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Every grid follows the same steps: bind ItemsSource, read the current column count, then
        /// append that grid's column set when the collection has items. Single grids hold one
        /// position, uniform grids add a second position set with the End columns, and the on-edge
        /// grids use cover columns instead of position input.
        /// </summary>
        private void LoadControls(CssTendonLayersVMCollection vm)
        {
            // A null view model leaves every grid, the tendon-area list and the stack visibility
            // as they were.
            if (vm == null)
            {
                return;
            }

            // When the functionality list contains RCS_EDITCSS_TE the whole control is disabled;
            // otherwise IsEnabled is not set here, so an earlier false value stays.
            if (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.RCS_EDITCSS_TE))
            {
                this.IsEnabled = false;
            }
            // The flag reaches only the columns passed through AddColumn; the other columns keep
            // whatever IsReadOnly value CssTendonLayerColumns gives them.
            var isReadOnly = vm.ProjectFromTD;
            //single tendon
            SingleTendonBarGrid.ItemsSource = vm.SingleTendonData;
            // The count is read after ItemsSource is set and before any column is added in this
            // call, so it counts only the columns the grid already holds.
            var count = this.SingleTendonBarGrid.Columns.Count();
            // Columns are appended only while the grid holds at most one column, so a later call
            // that finds them already added does not append a second set. An empty collection
            // leaves the grid without them until a later call sees data.
            if (!vm.SingleTendonData.IsEmpty && count <= 1)
            {
                // A new CssTendonLayerColumns is created for each column added here and in every
                // grid below, so each column object comes from its own instance.
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().AsLayer); 
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                // The prestressing order, both inclinations and the two position inputs are the
                // editable columns of this grid; the other columns are added without the read-only
                // flag.
                this.SingleTendonBarGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly)); 
                this.SingleTendonBarGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.SingleTendonBarGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.SingleTendonBarGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.SingleTendonBarGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.SingleTendonBarGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
            }
            //single tendon and duct
            SingleTendonAndDuctDataGrid.ItemsSource = vm.SingleTendonAndDuctData;
            count = this.SingleTendonAndDuctDataGrid.Columns.Count();
            // The tendon-and-duct grid adds strand count and duct diameter in front of the tendon
            // columns, and adds duct material and fatigue type after the tendon material.
            if (!vm.SingleTendonAndDuctData.IsEmpty && count <= 1)
            {
                // Strand count and duct diameter are editable and so pass through AddColumn.
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numStrandsInTendon, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameterDuct, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayer);
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().fatiguePrestressReinforcementType);
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.SingleTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
            }
            //single tendon duct
            SingleTendonDuctDataGrid.ItemsSource = vm.SingleTendonDuctData;
            count = this.SingleTendonDuctDataGrid.Columns.Count();
            // The duct-only grid takes diameter and AsLayerDuct in place of the tendon-area and
            // prestressing columns.
            if (!vm.SingleTendonDuctData.IsEmpty && count <= 1)
            {
                // Diameter, duct material and the two position inputs are the editable columns
                // here.
                this.SingleTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.SingleTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                this.SingleTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                this.SingleTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.SingleTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.SingleTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.SingleTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.SingleTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
            }
            //  single Debonding Tube data
            this.SingleDebondingTubeDataGrid.ItemsSource = vm.SingleDebondingTubeData;
            count = this.SingleDebondingTubeDataGrid.Columns.Count();
            // The single debonding-tube grid has the same columns as the single duct grid minus
            // the duct material.
            if (!vm.SingleDebondingTubeData.IsEmpty && count <= 1)
            {
                // Only diameter and the two position inputs can be edited in this grid.
                this.SingleDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.SingleDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                this.SingleDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.SingleDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.SingleDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.SingleDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.SingleDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
            }
            //uniform tendon
            UniformTendonGrid.ItemsSource = vm.UniformTendonData;
            count = this.UniformTendonGrid.Columns.Count();
            // The uniform tendon grid starts with the bar count and follows the single tendon
            // columns with a second position set for the layer end.
            if (!vm.UniformTendonData.IsEmpty && count <= 1)
            {
                // The count column is editable, so it follows the project read-only flag like the
                // positions.
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numBar, isReadOnly)); 
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().AsLayer);
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly));
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
                // The End columns repeat the start position set: input type, two editable
                // coordinates and two centre values.
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPosEnd);
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosXEnd, isReadOnly));
                this.UniformTendonGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosYEnd, isReadOnly));
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().CentreXEnd);
                this.UniformTendonGrid.Columns.Add(new CssTendonLayerColumns().CentreYEnd);
            }
            //uniform tendon and duct
            UniformTendonAndDuctDataGrid.ItemsSource = vm.UniformTendonAndDuctData;
            count = this.UniformTendonAndDuctDataGrid.Columns.Count();
            // The uniform tendon-and-duct grid merges the strand count, bar count and duct
            // diameter with the tendon columns and both position sets, which gives it the most
            // columns of any grid here.
            if (!vm.UniformTendonAndDuctData.IsEmpty && count <= 1)
            {
                // Strand count, bar count and duct diameter are the first three columns and all
                // are editable.
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numStrandsInTendon, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numBar, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameterDuct, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayer);
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().fatiguePrestressReinforcementType);
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPosEnd);
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosXEnd, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosYEnd, isReadOnly));
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreXEnd);
                this.UniformTendonAndDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreYEnd);
            }
            //uniform tendon duct
            UniformTendonDuctDataGrid.ItemsSource = vm.UniformTendonDuctData;
            count = this.UniformTendonDuctDataGrid.Columns.Count();
            // The uniform duct grid starts with the duct count, then the single duct columns and
            // the end position set.
            if (!vm.UniformTendonDuctData.IsEmpty && count <= 1)
            {
                // Duct count and diameter are editable and open the column list.
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numDuct, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPosEnd);
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosXEnd, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosYEnd, isReadOnly));
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreXEnd);
                this.UniformTendonDuctDataGrid.Columns.Add(new CssTendonLayerColumns().CentreYEnd);
            }
            //  uniform Debonding Tube data
            this.UniformDebondingTubeDataGrid.ItemsSource = vm.UniformDebondingTubeData;
            count = this.UniformDebondingTubeDataGrid.Columns.Count();
            // The uniform debonding-tube grid matches the uniform duct grid without the duct
            // material column.
            if (!vm.UniformDebondingTubeData.IsEmpty && count <= 1)
            {
                // Duct count, diameter and the four position inputs are the only columns taking
                // the read-only flag here.
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numDuct, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPos);
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosX, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosY, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreX);
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreY);
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().TypeInputPosEnd);
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosXEnd, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InputPosYEnd, isReadOnly));
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreXEnd);
                this.UniformDebondingTubeDataGrid.Columns.Add(new CssTendonLayerColumns().CentreYEnd);
            }
            //Tendon layer on edge 
            UniformTendonOnEdgeGrid.ItemsSource = vm.UniformTendonOnEdgeData;
            count = this.UniformTendonOnEdgeGrid.Columns.Count();
            // On-edge grids place layers by edge and covers, so they carry no position or centre
            // columns.
            if (!vm.UniformTendonOnEdgeData.IsEmpty && count <= 1)
            {
                // The bar count is the only leading column before the tendon area and prestressing
                // columns.
                this.UniformTendonOnEdgeGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numBar, isReadOnly));                
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().AsLayer);
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                this.UniformTendonOnEdgeGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly));
                this.UniformTendonOnEdgeGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.UniformTendonOnEdgeGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                // The edge index column is added only when MoreComponentCss is false; with two
                // components, for example, it returns true and the column is left out.
                if (!MoreComponentCss(vm))
                {
                    this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().ComponentEdgeIndex);
                }
                // The three cover columns are added with no read-only flag, whatever ProjectFromTD
                // holds.
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().EdgeCover);
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().LeftCover);
                this.UniformTendonOnEdgeGrid.Columns.Add(new CssTendonLayerColumns().RightCover);
            }
            //Tendon with duct layer on edge
            UniformTendonAndDuctOnEdgeDataGrid.ItemsSource = vm.UniformTendonAndDuctOnEdgeData;
            count = this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Count();
            // The tendon-and-duct on-edge grid combines the strand, bar and duct columns with the
            // tendon columns and ends with the same edge and cover columns.
            if (!vm.UniformTendonAndDuctOnEdgeData.IsEmpty && count <= 1)
            {
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numStrandsInTendon, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numBar, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameterDuct, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayer);
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().TypeOfPrestressing);
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().prestressingOrder, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXZ, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().InclinationXY, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().materialTendon);
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().fatiguePrestressReinforcementType);
                // The same component test decides the edge index column here as in the tendon
                // on-edge grid.
                if (!MoreComponentCss(vm))
                {
                    this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().ComponentEdgeIndex);
                }
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().EdgeCover);
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().LeftCover);
                this.UniformTendonAndDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().RightCover);
            }
            //Tendon  duct layer on edge
            UniformTendonDuctOnEdgeDataGrid.ItemsSource = vm.UniformTendonDuctOnEdgeData;
            count = this.UniformTendonDuctOnEdgeDataGrid.Columns.Count();
            // The duct on-edge grid keeps the duct count, diameter, area and material columns,
            // then the edge and cover columns.
            if (!vm.UniformTendonDuctOnEdgeData.IsEmpty && count <= 1)
            {
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numDuct, isReadOnly));
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().materialDuct, isReadOnly));
                // With a null section or cross-section MoreComponentCss is false, so the edge
                // index column is added in that case too.
                if (!MoreComponentCss(vm))
                {
                    this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().ComponentEdgeIndex);
                }
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().EdgeCover);
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().LeftCover);
                this.UniformTendonDuctOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().RightCover);
            }
            //  Debonding Tube layer on edge
            UniformDebondingTubeOnEdgeDataGrid.ItemsSource = vm.UniformDebondingTubeOnEdgeData;
            count = this.UniformDebondingTubeOnEdgeDataGrid.Columns.Count();
            // The debonding-tube on-edge grid is the duct on-edge grid without the duct material
            // column.
            if (!vm.UniformDebondingTubeOnEdgeData.IsEmpty && count <= 1)
            {
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().numDuct, isReadOnly));
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(this.AddColumn(new CssTendonLayerColumns().diameter, isReadOnly));
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().AsLayerDuct);
                // Same component test as the other on-edge grids.
                if (!MoreComponentCss(vm))
                {
                    this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().ComponentEdgeIndex);
                }
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().EdgeCover);
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().LeftCover);
                this.UniformDebondingTubeOnEdgeDataGrid.Columns.Add(new CssTendonLayerColumns().RightCover);
            }

            // A new tendon-area model is built from the reinforced section on every call,
            // replacing the one stored before.
            vm.TendonAreaInCssVM = new TendonAreaInCssVM(vm.ReinfSection);
            // The area list is bound to the new model's TendonsArea, so it follows the section of
            // the current view model.
            tendonAreaInCssView.tendonArea.ItemsSource = vm.TendonAreaInCssVM.TendonsArea;
            vm.ShowTendonAreaInCss = vm.TendonAreaInCssVM != null && vm.TendonAreaInCssVM.TendonsArea != null && vm.TendonAreaInCssVM.TendonsArea.Count > 0;
            vm.ShowTendonAreaInCss = false;

            // Visibility is updated now so the stacks match the freshly bound data without waiting
            // for the next layout pass.
            CheckVisibility();
        }

        /// <summary>
        /// Returns true only when the reinforced section, its cross-section and more than one
        /// component all exist; a null at any step gives false.
        /// </summary>
        private bool MoreComponentCss(CssTendonLayersVMCollection vm)
        {
            return vm.ReinfSection != null && vm.ReinfSection.CrossSection != null && vm.ReinfSection.CrossSection.Components.Items.Count > 1;
        }

        /// <summary>
        /// Sets the read-only flag on a text column and returns the same column, so it can be
        /// passed straight to Columns.Add.
        /// </summary>
        private DataGridTextColumn AddColumn(DataGridTextColumn column, bool isReadOnly)
        {
            column.IsReadOnly = isReadOnly;
            return column;
        }

        /// <summary>
        /// Same as the text column overload, for template columns.
        /// </summary>
        private DataGridTemplateColumn AddColumn(DataGridTemplateColumn column, bool isReadOnly)
        {
            column.IsReadOnly = isReadOnly;
            return column;
        }

        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void SingleTendonBarGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
           
        }

        private void SingleTendonDuctGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
        }

        /// <summary>
        /// The view model is told of a selection only when exactly one row is added and it is a
        /// CssReinfLayerVMDataBase; selections of several rows or of other items are ignored.
        /// </summary>
        private void SingleTendonBarGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The collection records the selected object before the layer is asked to change the
            // actual layer, keeping that order.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] is CssReinfLayerVMDataBase)
            {
                (this.DataContext as CssTendonLayersVMCollection).UpdateSelectedObject(e.AddedItems[0] as CssReinfLayerVMDataBase);
                (e.AddedItems[0] as CssReinfLayerVMDataBase).ChangeActualLayer();
            }
        }

        /// <summary>
        /// LayoutUpdated fires often, so visibility is recomputed on each layout pass and follows
        /// collections that become empty or gain items after loading.
        /// </summary>
        private void UserControl_LayoutUpdated(object sender, EventArgs e)
        {
            CheckVisibility();
        }

        /// <summary>
        /// Each stack is collapsed when its collection is empty and visible otherwise; with no
        /// usable DataContext nothing changes.
        /// </summary>
        private void CheckVisibility()
        {
            // The view model is read again from DataContext, so this also works when called from
            // the layout handler.
            var vm = this.DataContext as CssTendonLayersVMCollection;
            if (vm != null)
            {
                // The first three stacks cover the single tendon, single duct and single
                // debonding-tube collections.
                SingleTendonBarStack.Visibility = vm.SingleTendonData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                SingleTendonDuctStack.Visibility = vm.SingleTendonDuctData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                SingleDebondingTubeStack.Visibility = vm.SingleDebondingTubeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;

                // This stack belongs to the single tendon-and-duct collection; the stacks after it
                // map to the uniform and on-edge collections in the same order as in LoadControls.
                SingleTendonAdnDuctBarStack.Visibility = vm.SingleTendonAndDuctData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                TendonLayerStack.Visibility = vm.UniformTendonData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                TendonAndDuctLayerStack.Visibility = vm.UniformTendonAndDuctData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                DuctLayerStack.Visibility = vm.UniformTendonDuctData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                DebondingTubeLayerStack.Visibility = vm.UniformDebondingTubeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                TendonLayerOnEdgeStack.Visibility = vm.UniformTendonOnEdgeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                TendonAndDuctLayerOnEdgeStack.Visibility = vm.UniformTendonAndDuctOnEdgeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                DuctLayerOnEdgeStack.Visibility = vm.UniformTendonDuctOnEdgeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
                DebondingTubeLayerOnEdgeStack.Visibility = vm.UniformDebondingTubeOnEdgeData.IsEmpty ? Visibility.Collapsed : Visibility.Visible;

                // The flag is true when any single, uniform or on-edge collection holding ducts
                // has items; a plain tendon collection does not set it.
                var duct = !vm.SingleTendonDuctData.IsEmpty || !vm.SingleTendonAndDuctData.IsEmpty ||
                        !vm.UniformTendonAndDuctData.IsEmpty || !vm.UniformTendonDuctData.IsEmpty ||
                        !vm.UniformTendonAndDuctOnEdgeData.IsEmpty || !vm.UniformTendonDuctOnEdgeData.IsEmpty;
                // When no duct collection has items, the three debonding-tube collections decide
                // the flag. With only uniform tendons present, for example, both checks are false
                // and the description stays collapsed.
                duct = duct ? true : !vm.SingleDebondingTubeData.IsEmpty || !vm.UniformDebondingTubeData.IsEmpty 
                    || !vm.UniformDebondingTubeOnEdgeData.IsEmpty;
                // The duct description is shown only when the flag is true and collapsed
                // otherwise.
                this.tendonDuctUsingDesc.Visibility = duct ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion
    }
}
