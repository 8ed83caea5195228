/*
 * Shows connection check results as one tab per table and keeps the selected tab matched to the
 * view model's SelectedTable in both directions. The constructor subscribes to the view model's
 * PropertyChanged, so a change to SelectedTable selects the matching tab. When the user picks a
 * tab, the selection handler writes SelectedTable and ActualItemTable back, gives the tab's grid
 * its data list, and shows or hides grid columns by their binding path. Dispose removes the
 * subscription. A sorting handler recolours symbol headers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace ConModeler.ConnectionPlugIn.View.HK
{
	/// <summary>
	/// Interaction logic for CheckViewHK.xaml
	/// </summary>
    public partial class CheckViewHK : UserControl, IDisposable
    {
        #region private member fields
        /// <summary>
        /// The view model shared with the XAML through DataContext; the view reads its result lists
        /// and visibility flags and writes SelectedTable and ActualItemTable.
        /// </summary>
        private TaskCheckVM myVm;
        /// <summary>
        /// Checked by Dispose(bool) before it removes the PropertyChanged subscription.
        /// </summary>
        private bool disposed;
        #endregion

        #region constructors and destructors
        /// <summary>
        /// Initializes a new instance of the CheckViewHK class.
        /// </summary>
        public CheckViewHK(TaskCheckVM vm)
        {
            // The handler is attached to the view model passed in here, and Dispose later detaches
            // it from this same instance.
            this.myVm = vm;
            this.myVm.PropertyChanged += myVm_PropertyChanged;
            // DataContext is set before InitializeComponent, so bindings created while the XAML
            // loads resolve against vm from the start.
            this.DataContext = vm;
            this.InitializeComponent();
        }

        /// <summary>
        /// Reacts only to SelectedTable changes; every other property name is ignored. Plates2 maps
        /// to the plate deformation tab, not to a second plates tab. A table value with no case
        /// below leaves the current tab as it is.
        /// </summary>
        private void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                switch (myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Stiffnesses:
                        myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessesAxial:
                        myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bucklings:
                        myBucklingTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plates:
                        myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bolts:
                        myBoltsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltsTimber:
                        myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltsAnchor:
                        myBoltsTab_anchors.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PreBolts:
                        myBoltsTab_pretension.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Welds:
                        myWeldsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.ConcreteBlocks:
                        myCBlocksTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plates2:
                        myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacity:
                        myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Fatigues:
                        myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSections:
                        myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolt:
                        myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeld:
                        myFatigueWeldsTab.IsSelected = true;
                        break;
                }
            }

        }
        #endregion
        /// <summary>
        /// Maps the newly selected tab to its table type. It uses the first added item, cast to
        /// RadTabItem. Each branch acts only when its result list exists; if the list is null,
        /// SelectedTable and ActualItemTable keep their previous values. A tab matches only one
        /// branch, so only one branch does any work.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {

            // Plates is a separate if, so after it runs the chain still tests the deformation tab
            // and the else-if branches, but none of them match the plates tab.
            if ((RadTabItem)e.AddedItems[0] == myPlatesTab)
            {
                if (myVm.Plates != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.Plates;
                    myVm.ActualItemTable = myVm.Plates.ActualId;
                    // MaterialFy is shown only when the gamma columns are hidden. For example,
                    // PlatesMaterialGamaVisible = true shows MaterialFyGammaOv and Gammash and
                    // hides MaterialFy. LimitCheckStatus appears only while the fatigue table is
                    // visible.
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialVisible, "MaterialName");
                    this.SetColumnVisibility(this.myPlatesGrid, !this.myVm.PlatesMaterialGamaVisible, "MaterialFy");
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, "Gammash");
                    this.SetColumnVisibility(this.myPlatesGrid, this.myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            // Only SelectedTable is set here; ActualItemTable and the grid columns are left
            // unchanged for the deformation table.
            if ((RadTabItem)e.AddedItems[0] == myPlatesDeformationTab)
            {
                if (myVm.PlatesDeformation != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.Plates2;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myBoltsTab)
            {
                if (myVm.Bolts != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.Bolts;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    // The grid lists are reassigned on every visit, so the grids show whatever
                    // lists the view model holds when the tab opens.
                    myBoltsGrid.DiViewModelList = myVm.Bolts;
                    myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myBoltTimberTab)
            {
                if (myVm.BoltsTimber != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltsTimber;
                    myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_anchors)
            {
                // Either list can enable this tab. The item id comes from BoltsAnchor when it
                // exists; otherwise it comes from BoltsAnchorCompression, which the guard ensures
                // is non-null.
                if (myVm.BoltsAnchor != null || myVm.BoltsAnchorCompression != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltsAnchor;
                    myVm.ActualItemTable = myVm.BoltsAnchor != null ? myVm.BoltsAnchor.ActualId : myVm.BoltsAnchorCompression.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_pretension)
            {
                if (myVm.PreBolts != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.PreBolts;
                    myVm.ActualItemTable = myVm.PreBolts.ActualId;
                    myPreBoltsGrid.DiViewModelList = myVm.PreBolts;
                    // The Detailing toggle also updates the main bolts grid, not only the
                    // pretensioned one.
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myWeldsTab)
            {
                if (myVm.Welds != null)
                {
                    // ActualItemTable is set to 0 before the table type changes and to the new
                    // table's id afterwards. As a result, anything reacting to the SelectedTable
                    // change sees 0 rather than the id left over from the previous table.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Welds;
                    myVm.ActualItemTable = myVm.Welds.ActualId;
                    myWeldsGrid.DiViewModelList = myVm.Welds;
                    this.SetColumnVisibility_Welds();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myCBlocksTab)
            {
                if (myVm.ConcreteBlocks != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlocks;
                    myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
                    myConcreteBlockGrid.DiViewModelList = myVm.ConcreteBlocks;
                    // AeffNet and Aeff are mutually exclusive: a reinforced pad shows AeffNet and
                    // hides Aeff, and an unreinforced pad does the opposite.
                    this.SetColumnVisibility(this.myConcreteBlockGrid, this.myVm.ReinforcedConcretePad, "AeffNet");
                    this.SetColumnVisibility(this.myConcreteBlockGrid, !this.myVm.ReinforcedConcretePad, "Aeff");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myAnalysisTab)
            {
                if (myVm.Analysis != null)
                {
                    // The analysis table sets no ActualItemTable, so it keeps whatever value the
                    // previous table left.
                    myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                    myAnalysisGrid.DiViewModelList = myVm.Analysis;
                    // The solver Message column follows SolverMessageVisible; the same flag
                    // controls the Message column on the total capacity grid.
                    this.SetColumnVisibility(this.myAnalysisGrid, this.myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myStiffnessTab)
            {
                if (myVm.Stiffnesess != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Stiffnesses;
                    myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
                    // Both stiffness grids receive their lists here and in the axial branch, so
                    // opening either tab refreshes both grids.
                    myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;

                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myStiffnessAxialTab)
            {
                if (myVm.StiffnesessAxial != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessesAxial;
                    myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
                    myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myBucklingTab)
            {
                if (myVm.Bucklings != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Bucklings;
                    myVm.ActualItemTable = myVm.Bucklings.ActualId;
                    this.myBucklingGrid.DiViewModelList = myVm.Bucklings;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myTotalCapacityTab)
            {
                if (myVm.TotalCapacity != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                    myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
                    this.myTotalCapacityGrid.DiViewModelList = myVm.TotalCapacity;
                    this.SetColumnVisibility(this.myTotalCapacityGrid, this.myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myFatigueWeldsTab)
            {
                if (myVm.FatigueWelds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeld;
                    myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
                    // For fatigue welds, MaterialName follows WeldMaterialVisible, and both
                    // plastic columns follow WeldStrainVisible together.
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldMaterialVisible, "MaterialName");
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
                    this.SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myFatigueTab)
            {
                if (myVm.Fatigues != null)
                {
                    // The fatigue, fatigue section and fatigue bolt tabs set only the table type
                    // and the item id; they assign no grid list and change no columns.
                    myVm.SelectedTable = CheckSetupData.TypeTable.Fatigues;
                    myVm.ActualItemTable = myVm.Fatigues.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myFatigueSectionTab)
            {
                if (myVm.FatigueSections != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
                    myVm.ActualItemTable = myVm.FatigueSections.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myFatigueBoltTab)
            {
                if (myVm.FatigueBolts != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
                    myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
                }
            }

        }

        /// <summary>
        /// Applies the IsDetailing flag to the Detailing column of both bolt grids, whichever bolt
        /// tab triggered the call.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            this.SetColumnVisibility(this.myBoltsGrid, this.myVm.IsDetailing, "Detailing");
            this.SetColumnVisibility(this.myPreBoltsGrid, this.myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Switches the welds grid between two column sets based on the weld calculation method.
        /// Simplified (true) shows Fn and Rnd and hides the four longitudinal and transverse force
        /// and resistance columns; false does the reverse. The plastic strain and capacity columns
        /// follow WeldStrainVisible, and Detailing follows IsDetailing.
        /// </summary>
        private void SetColumnVisibility_Welds()
        {
            this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
            this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
            this.SetColumnVisibility(this.myWeldsGrid, this.myVm.IsDetailing, "Detailing");
            this.SetColumnVisibility(this.myWeldsGrid, this.myVm.IsWeldCalcualtionMethodHKSimplified, "Fn");
            this.SetColumnVisibility(this.myWeldsGrid, this.myVm.IsWeldCalcualtionMethodHKSimplified, "Rnd");
            this.SetColumnVisibility(this.myWeldsGrid, !this.myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalForce");
            this.SetColumnVisibility(this.myWeldsGrid, !this.myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransversalForce");
            this.SetColumnVisibility(this.myWeldsGrid, !this.myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalResistance");
            this.SetColumnVisibility(this.myWeldsGrid, !this.myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransverseResistance");
        }

        /// <summary>
        /// Finds columns by comparing the exact path string of their DataMemberBinding with
        /// itemName. Every matching column gets isvisible, so duplicates all change together; if
        /// none match, nothing changes. Columns without a binding or path, and columns of types
        /// other than the three handled below, are skipped. The three branches do the same work and
        /// differ only in the column type they cast to.
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            // The grid is cast to GridViewDataControl to reach its Columns collection.
            foreach (GridViewColumn column in ((GridViewDataControl)radGridView).Columns)
            {
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    SyneLin.Controls.GridViewDataColumn dgC = column as SyneLin.Controls.GridViewDataColumn;

                    if (dgC.DataMemberBinding != null && dgC.DataMemberBinding.Path != null)
                    {
                        if (dgC.DataMemberBinding.Path.Path == itemName)
                        {
                            column.IsVisible = isvisible;
                        }
                    }
                }
                else if (column is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    SyneLin.Controls.GridViewConvertDataColumn dgC = column as SyneLin.Controls.GridViewConvertDataColumn;

                    if (dgC.DataMemberBinding != null && dgC.DataMemberBinding.Path != null)
                    {
                        if (dgC.DataMemberBinding.Path.Path == itemName)
                        {
                            column.IsVisible = isvisible;
                        }
                    }
                }
                else if (column is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    Telerik.Windows.Controls.GridViewDataColumn dgC = column as Telerik.Windows.Controls.GridViewDataColumn;

                    if (dgC.DataMemberBinding != null && dgC.DataMemberBinding.Path != null)
                    {
                        if (dgC.DataMemberBinding.Path.Path == itemName)
                        {
                            column.IsVisible = isvisible;
                        }
                    }
                }
            }
        }

        #region IDisposable
        /// <summary>
        /// Follows the usual dispose pattern: managed cleanup runs through Dispose(true), and
        /// finalization is suppressed because the work is already done.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removing the handler stops the view model from holding a reference to this view through
        /// its event and from calling into it after disposal. When disposing is false, no cleanup
        /// is done.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    this.myVm.PropertyChanged -= myVm_PropertyChanged;
                }
            }
        }
        #endregion

        /// <summary>
        /// Recolours a column's symbol header when its sort state changes: one colour when unsorted
        /// and another when sorted in either direction. The sender is cast directly to the Telerik
        /// data column, so any other sender type throws. Headers that are not a
        /// ComplexSymbolControl are left unchanged.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
        {
            Telerik.Windows.Controls.GridViewDataColumn column = (Telerik.Windows.Controls.GridViewDataColumn)sender;
            var bc = new BrushConverter();
            // If e.NewValue matches none of the cases below, this default brush is the one applied
            // to the header.
            SolidColorBrush _headerColor = new SolidColorBrush();

            if (column.Header is SyneLin.Controls.ComplexSymbolControl)
            {
                SyneLin.Controls.ComplexSymbolControl dgH = column.Header as SyneLin.Controls.ComplexSymbolControl;


                if (dgH != null)
                {
                    switch (e.NewValue)
                    {
                        // Ascending and Descending share a case, so the header colour shows only
                        // whether the column is sorted, not the sort direction.
                        case SortingState.None:
                            _headerColor = (SolidColorBrush)bc.ConvertFrom("#444444");
                            break;
                        case SortingState.Ascending:
                        case SortingState.Descending:
                            _headerColor = (SolidColorBrush)bc.ConvertFrom("#F9F9F9");
                            break;
                    }

                    dgH.Foreground = _headerColor;
                }
            }
        }

    }
}
