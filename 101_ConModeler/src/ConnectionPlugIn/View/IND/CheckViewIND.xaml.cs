/*
 * Keeps a tabbed set of check-result grids and a check task view model pointing at the same table.
 * Choosing a tab writes the matching TypeTable to the view model's SelectedTable, usually copies
 * that table's ActualId into ActualItemTable, hands the grid its list and shows or hides columns
 * from view model flags. A PropertyChanged for SelectedTable goes the other way and selects the
 * tab for that value. Columns are found by matching their binding path against a property name,
 * and sortable symbol headers are recoloured by sort direction. Dispose detaches the handler
 * attached in the constructor.
 */
namespace ConModeler.ConnectionPlugIn.View.IND
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    // using Telerik.Windows.Controls.TabControl;

    /// <summary>
    /// Interaction logic for CheckViewIND.xaml
    /// </summary>
    public partial class CheckViewIND : UserControl, IDisposable
    {
        /// <summary>
        /// The view model passed to the constructor: it is the DataContext and the source of every
        /// table list and flag read here. The view listens to its PropertyChanged until Dispose.
        /// </summary>
        private TaskCheckVM myVm;
        /// <summary>
        /// Checked by Dispose(bool); while it is false, disposing detaches the view model handler.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckViewIND"/> class.
        /// </summary>
        /// <param name="vm"> Check Task View Model </param>
        public CheckViewIND(TaskCheckVM vm)
        {
            this.myVm = vm;
            // Attached here and detached only in Dispose; until then the view model's event holds
            // a reference to this view.
            this.myVm.PropertyChanged += this.myVm_PropertyChanged;
            // DataContext is assigned before InitializeComponent so the XAML bindings find the
            // view model as soon as they are created.
            this.DataContext = vm;

            this.InitializeComponent();
        }

        /// <summary>
        /// Maps a SelectedTable change on the view model to the tab that shows that table, the
        /// reverse of radTabControl_SelectionChanged. Changes to other property names are ignored.
        /// A TypeTable value needs both a case here and a tab, or selecting it throws.
        /// </summary>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                switch (this.myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        this.myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacity:
                        this.myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateLD:
                        this.myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plate:
                        this.myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bolt:
                        this.myBoltsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltTimber:
                        this.myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltAnchor:
                        this.myBoltsTab_anchors.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltPre:
                        this.myBoltsTab_pretension.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Weld:
                        this.myWeldsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.ConcreteBlock:
                        this.myCBlocksTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Stiffness:
                        this.myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessAxial:
                        this.myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Buckling:
                        this.myBucklingTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeld:
                        this.myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSection:
                        this.myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolt:
                        this.myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeldSection:
                        this.myFatigueWeldsTab.IsSelected = true;
                        break;
                    // Reached for any TypeTable value without a case above, which throws
                    // NotImplementedException.
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Runs when a tab is chosen. Only the first added item is read; it is cast to RadTabItem
        /// and compared by reference against each named tab. Each branch acts only when that tab's
        /// list on the view model is not null, so a tab whose data is missing changes neither
        /// SelectedTable, the item id nor the grids.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            if ((RadTabItem)e.AddedItems[0] == this.myPlatesTab)
            {
                if (this.myVm.Plates != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                    // ActualItemTable takes the table's own ActualId, so each tab carries its own
                    // current item id into the view model.
                    this.myVm.ActualItemTable = this.myVm.Plates.ActualId;

                    // The design-strength column and the gamma columns are shown in opposition.
                    // With PlatesMaterialGamaVisible true, MaterialDesignFy is hidden and
                    // MaterialFyGammaOv and Gammash are shown; with it false the reverse holds.
                    this.SetColumnVisibility(this.myPlatesGrid, !this.myVm.PlatesMaterialGamaVisible, "MaterialDesignFy");
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, "Gammash");
                    // LimitCheckStatus follows the fatigue tables' visibility rather than a flag
                    // of its own.
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myPlatesDeformationTab)
            {
                if (this.myVm.PlatesDeformation != null)
                {
                    // Only the table is switched; the item id is left as the previous tab set it.
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateLD;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab)
            {
                if (this.myVm.Bolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Bolt;
                    this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;

                    // The grids' lists are reassigned each time this tab is chosen, so they pick
                    // up any list the view model replaced since the last visit.
                    this.myBoltsGrid.DiViewModelList = this.myVm.Bolts;
                    this.myBoltsGridInfo.DiViewModelList = this.myVm.BoltsInfo;
                    // SetColumnVisibility_Bolts also updates the pretension grid, so each bolt tab
                    // refreshes the Detailing column on both bolt grids.
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab_pretension)
            {
                if (this.myVm.PreBolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltPre;
                    this.myVm.ActualItemTable = this.myVm.PreBolts.ActualId;

                    this.myPreBoltsGrid.DiViewModelList = this.myVm.PreBolts;
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab_anchors)
            {
                // The anchor tab is used when either anchor list exists. The id comes from
                // BoltsAnchor when it is present and falls back to BoltsAnchorCompression
                // otherwise.
                if (this.myVm.BoltsAnchor != null || this.myVm.BoltsAnchorCompression != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltAnchor;
                    this.myVm.ActualItemTable = this.myVm.BoltsAnchor != null ? this.myVm.BoltsAnchor.ActualId : this.myVm.BoltsAnchorCompression.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltTimberTab)
            {
                if (this.myVm.BoltsTimber != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                    this.myVm.ActualItemTable = this.myVm.BoltsTimber.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myWeldsTab)
            {
                if (this.myVm.Welds != null)
                {
                    // ActualItemTable is zeroed before SelectedTable changes, so the switch to the
                    // new table happens while the item id is 0 rather than the previous table's
                    // id. The new list's ActualId is applied only afterwards. The same three-step
                    // order is used for concrete blocks, stiffness, buckling, total capacity and
                    // fatigue welds.
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
                    this.myVm.ActualItemTable = this.myVm.Welds.ActualId;

                    this.myWeldsGrid.DiViewModelList = this.myVm.Welds;

                    // Plastic strain and capacity columns are shown together or not at all, both
                    // driven by WeldStrainVisible.
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.IsDetailing, "Detailing");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myCBlocksTab)
            {
                if (this.myVm.ConcreteBlocks != null)
                {
                    // Same zero, switch, set order as the weld tab.
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlock;
                    this.myVm.ActualItemTable = this.myVm.ConcreteBlocks.ActualId;

                    this.myConcreteBlockGrid.DiViewModelList = this.myVm.ConcreteBlocks;
                    // IsIS800 decides which effective-area columns appear; see
                    // SetColumnVisibility_CrtBlock.
                    this.SetColumnVisibility_CrtBlock();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myAnalysisTab)
            {
                if (this.myVm.Analysis != null)
                {
                    // The analysis table sets no ActualItemTable, so it keeps whatever item id the
                    // previous tab left.
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;

                    this.myAnalysisGrid.DiViewModelList = this.myVm.Analysis;
                    // The solver Message column is shown only when SolverMessageVisible is true;
                    // the total capacity tab uses the same flag.
                    this.SetColumnVisibility(this.myAnalysisGrid, this.myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myStiffnessTab)
            {
                if (this.myVm.Stiffnesess != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Stiffness;
                    this.myVm.ActualItemTable = this.myVm.Stiffnesess.ActualId;

                    // Both stiffness tabs assign both stiffness grids, so either tab refreshes the
                    // regular and the axial list together.
                    this.myStiffnessGrid.DiViewModelList = this.myVm.Stiffnesess;
                    this.myStiffnessGridAxial.DiViewModelList = this.myVm.StiffnesessAxial;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myStiffnessAxialTab)
            {
                if (this.myVm.StiffnesessAxial != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                    this.myVm.ActualItemTable = this.myVm.StiffnesessAxial.ActualId;

                    // Same pair of assignments as the stiffness tab, so the two grids never hold
                    // lists from different moments.
                    this.myStiffnessGrid.DiViewModelList = this.myVm.Stiffnesess;
                    this.myStiffnessGridAxial.DiViewModelList = this.myVm.StiffnesessAxial;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBucklingTab)
            {
                if (this.myVm.Bucklings != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                    this.myVm.ActualItemTable = this.myVm.Bucklings.ActualId;

                    // The buckling grid gets its list here; no columns are toggled for it.
                    this.myBucklingGrid.DiViewModelList = this.myVm.Bucklings;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myTotalCapacityTab)
            {
                if (this.myVm.TotalCapacity != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                    this.myVm.ActualItemTable = this.myVm.TotalCapacity.ActualId;

                    this.myTotalCapacityGrid.DiViewModelList = this.myVm.TotalCapacity;
                    this.SetColumnVisibility(this.myTotalCapacityGrid, this.myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueWeldsTab)
            {
                if (this.myVm.FatigueWelds != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
                    this.myVm.ActualItemTable = this.myVm.FatigueWelds.ActualId;
                    // This tab toggles columns on its grid but does not reassign the grid's list.
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldMaterialVisible, "MaterialName");
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueTab)
            {
                if (this.myVm.Fatigues != null)
                {
                    // The three remaining fatigue tabs set only the table and the item id; no grid
                    // list or column is touched.
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeld;
                    this.myVm.ActualItemTable = this.myVm.Fatigues.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueSectionTab)
            {
                if (this.myVm.FatigueSections != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSection;
                    this.myVm.ActualItemTable = this.myVm.FatigueSections.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueBoltTab)
            {
                if (this.myVm.FatigueBolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
                    this.myVm.ActualItemTable = this.myVm.FatigueBolts.ActualId;
                }
            }
        }

        /// <summary>
        /// Column flags shared by the standard and the pretension bolt tabs: the assembly name
        /// column on the standard grid follows BoltMaterialVisible, and Detailing follows
        /// IsDetailing on both grids.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            this.SetColumnVisibility(this.myBoltsGrid, this.myVm.BoltMaterialVisible, "BoltAssemblyName");
            this.SetColumnVisibility(this.myBoltsGrid, this.myVm.IsDetailing, "Detailing");
            this.SetColumnVisibility(this.myPreBoltsGrid, this.myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// IsIS800 picks the concrete block grid's effective-area columns. When it is true,
        /// EffAreaOffset and Aeff are shown and Aeff2 is hidden; when it is false, the first two
        /// are hidden and Aeff2 is shown.
        /// </summary>
        private void SetColumnVisibility_CrtBlock()
        {
            this.SetColumnVisibility(this.myConcreteBlockGrid, this.myVm.IsIS800, "EffAreaOffset");
            this.SetColumnVisibility(this.myConcreteBlockGrid, this.myVm.IsIS800, "Aeff");
            this.SetColumnVisibility(this.myConcreteBlockGrid, !this.myVm.IsIS800, "Aeff2");
        }

        /// <summary>
        /// Sets IsVisible on every column of radGridView whose DataMemberBinding path equals
        /// itemName exactly. Columns with no binding, no path or another path, and columns of none
        /// of the three tested types, are left unchanged. If no column matches, nothing happens.
        /// Example: (myWeldsGrid, false, "Detailing") hides the column bound to Detailing and
        /// leaves all others as they were.
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            foreach (Telerik.Windows.Controls.GridViewColumn gridViewColumn in radGridView.Columns)
            {
                // The SyneLin column types are tested before Telerik's GridViewDataColumn. A
                // column is handled by the first branch it matches and is not tested again.
                if (gridViewColumn is SyneLin.Controls.GridViewDataColumn)
                {
                    SyneLin.Controls.GridViewDataColumn gridViewDataColumn = gridViewColumn as SyneLin.Controls.GridViewDataColumn;
                    // The null checks let unbound columns pass without throwing. The path
                    // comparison is ordinal and case-sensitive, so "detailing" would not match
                    // "Detailing".
                    if (gridViewDataColumn.DataMemberBinding != null && gridViewDataColumn.DataMemberBinding.Path != null && gridViewDataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        gridViewColumn.IsVisible = isvisible;
                    }
                }
                else if (gridViewColumn is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    SyneLin.Controls.GridViewConvertDataColumn gridViewDataColumn = gridViewColumn as SyneLin.Controls.GridViewConvertDataColumn;
                    if (gridViewDataColumn.DataMemberBinding != null && gridViewDataColumn.DataMemberBinding.Path != null && gridViewDataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        gridViewColumn.IsVisible = isvisible;
                    }
                }
                else if (gridViewColumn is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    Telerik.Windows.Controls.GridViewDataColumn gridViewDataColumn = gridViewColumn as Telerik.Windows.Controls.GridViewDataColumn;
                    if (gridViewDataColumn.DataMemberBinding != null && gridViewDataColumn.DataMemberBinding.Path != null && gridViewDataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        gridViewColumn.IsVisible = isvisible;
                    }
                }
            }
        }


        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) detaches from the view model. SuppressFinalize then tells the runtime
            // that no finalizer run is needed for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true and disposed false, this removes the PropertyChanged handler so the
        /// view model no longer calls into this view. With disposing false it does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.myVm.PropertyChanged -= this.myVm_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Recolours a column header's symbol when the column's sort state changes. None and
        /// Ascending share one brush and Descending gets another, so only a descending sort changes
        /// the symbol's colour from its resting one. Headers that are not a ComplexSymbolControl
        /// are untouched. The sender is cast directly, so this handler must be attached only to
        /// GridViewDataColumn instances.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
        {
            var dataColumn = (GridViewDataColumn)sender;
            // A default brush is kept for any SortingState that none of the cases below handles.
            var actualBrush = new SolidColorBrush();

            if (dataColumn.Header is SyneLin.Controls.ComplexSymbolControl symbolcontrol)
            {
                var newShortingState = e.NewValue;

                switch (newShortingState)
                {
                    case SortingState.None:
                    case SortingState.Ascending:
                        // BrushConverter parses the colour string into a new brush on every sort
                        // change; the converted object is cast to SolidColorBrush.
                        actualBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#F9F9F9");
                        break;

                    case SortingState.Descending:
                        actualBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#444444");
                        break;
                }
                symbolcontrol.Foreground = actualBrush;
            }
        }
    }
}
