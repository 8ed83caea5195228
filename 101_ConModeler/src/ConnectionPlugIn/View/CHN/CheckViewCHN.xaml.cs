/*
 * Shows connection check results as tabs and keeps the selected tab in step with the SelectedTable
 * property of a TaskCheckVM, in both directions. When the view model raises PropertyChanged for
 * SelectedTable, the matching tab is selected. When the user selects a tab, the selection handler
 * writes SelectedTable and usually ActualItemTable back, gives some grids their data lists, and
 * shows or hides grid columns by their binding path. The view model subscription is made in the
 * constructor and removed only through Dispose, so the owner should dispose the view when it is
 * discarded. A sorting handler recolours complex column headers by sort state.
 */
using ConModeler.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using SyneLin.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
// using PrideZa.ConDesignBrowserUI.ViewModel.CHN;
// using PrideZa.Public.CheckSetupData;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    public partial class CheckViewCHN : System.Windows.Controls.UserControl, IDisposable
    {

        /// <summary>
        /// View model given to the constructor; it is the DataContext and is both read and written
        /// on every tab change.
        /// </summary>
        TaskCheckVM myVm;
        public CheckViewCHN(TaskCheckVM vm)
        {
            myVm = vm;
            // The event subscription makes the view model hold a reference to this view until
            // Dispose removes it.
            myVm.PropertyChanged += myVm_PropertyChanged;
            // DataContext is set before InitializeComponent, so bindings declared in the XAML
            // resolve against vm as soon as they are created.
            this.DataContext = vm;
            this.InitializeComponent();
        }

        /// <summary>
        /// Reacts only to a SelectedTable change and ignores every other property name; each
        /// TypeTable value maps to exactly one tab, which is selected by setting IsSelected.
        /// </summary>
        void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                switch (myVm.SelectedTable) {
                    case TypeTable.Analysis:
                        myAnalysisTab.IsSelected = true;
                        break;
                    case TypeTable.TotalCapacity:
                        myTotalCapacityTab.IsSelected = true; 
                        break;
                    case TypeTable.PlateDeformation:
                        myPlatesDeformationTab.IsSelected = true;
                        break;
                    case TypeTable.Plates:
                        myPlatesTab.IsSelected = true;
                        break;
                    case TypeTable.Bolt:
                        myBoltsTab.IsSelected = true;
                        break;
                    case TypeTable.BoltTimber:
                        myBoltTimberTab.IsSelected = true;
                        break;
                    case TypeTable.BoltAnchor:
                        myBoltsTab_anchors.IsSelected = true;
                        break;
                    case TypeTable.BoltPreload:
                        myBoltsTab_pretension.IsSelected = true;
                        break;
                    case TypeTable.Weld:
                        myWeldsTab.IsSelected = true;
                        break;
                    case TypeTable.Block:
                        myCBlocksTab.IsSelected = true;
                        break;
                    case TypeTable.ShearResistance:
                        myShearResistanceTab.IsSelected = true;
                        break;
                    case TypeTable.Stiffness:
                        myStiffnessTab.IsSelected = true;
                        break;
                    case TypeTable.StiffnessAxial:
                        myStiffnessAxialTab.IsSelected = true;
                        break;
                    case TypeTable.Buckling:
                        myBucklingTab.IsSelected = true;
                        break;
                    case TypeTable.Fatigue:
                        myFatigueTab.IsSelected = true;
                        break;
                    case TypeTable.FatigueSection:
                        myFatigueSectionTab.IsSelected = true;
                        break;
                    case TypeTable.FatigueBolt:
                        myFatigueBoltTab.IsSelected = true;
                        break;
                    case TypeTable.FatigueWeldSection:
                        myFatigueWeldsTab.IsSelected = true;
                        break;
                    // A TypeTable value without a case here throws, so a new enum member needs its
                    // own tab and case added together.
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Handles a tab change by comparing the first added item with each named tab. For the
        /// matched tab nothing happens unless its list in the view model is non-null; then it
        /// records the table type, and the list's ActualId in ActualItemTable for every tab except
        /// analysis and plate deformation (the anchor tab only when BoltsAnchor exists). Some
        /// branches then hand lists to grids and set column visibility, so a grid picks up whatever
        /// list the view model holds at selection time.
        /// </summary>
        void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // Tabs are compared by reference; the first match wins and later branches are not
            // tested.
            if (e.AddedItems[0] == myPlatesTab)
            {

                if (myVm.Plates != null)
                {
                    myVm.SelectedTable = TypeTable.Plates;
                    myVm.ActualItemTable = myVm.Plates.ActualId;

                    // Exactly one fy column is visible: MaterialFy when the gamma columns are
                    // hidden, MaterialFyGammaOv and Gammash when they are shown. LimitCheckStatus
                    // follows whether the fatigue tables are visible.
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(myPlatesGrid, !myVm.PlatesMaterialGamaVisible, "MaterialFy");
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "Gammash");
                    SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if (e.AddedItems[0] == myPlatesDeformationTab)
            {
                if (myVm.PlatesDeformation != null)
                {
                    myVm.SelectedTable = TypeTable.PlateDeformation;
                }
            }
            else if (e.AddedItems[0] == myBoltsTab)
            {
                if (myVm.Bolts != null)
                {
                    myVm.SelectedTable = TypeTable.Bolt;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    myBoltsGrid.DiViewModelList = myVm.Bolts;
                    myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;

                    // Sets columns on both the bolt grid and the preload bolt grid, whichever bolt
                    // tab was chosen.
                    SetColumnVisibility_Bolts();
                }
            }
            else if (e.AddedItems[0] == myBoltTimberTab)
            {
                if (myVm.BoltsTimber != null)
                {
                    myVm.SelectedTable = TypeTable.BoltTimber;
                    myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
                }
            }
            else if (e.AddedItems[0] == myBoltsTab_anchors)
            {
                // The anchor tab is accepted when either anchor list exists; ActualItemTable comes
                // only from BoltsAnchor, so with only compression results it keeps its previous
                // value.
                if (myVm.BoltsAnchor != null || myVm.BoltsAnchorCompression != null)
                {
                    myVm.SelectedTable = TypeTable.BoltAnchor;
                    if (myVm.BoltsAnchor != null)
                    {
                        myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
                    }

                }
            }
            else if (e.AddedItems[0] == myBoltsTab_pretension)
            {
                if (myVm.PreBolts != null)
                {
                    myVm.SelectedTable = TypeTable.BoltPreload;
                    myVm.ActualItemTable = myVm.PreBolts.ActualId;
                    myPreBoltsGrid.DiViewModelList = myVm.PreBolts;

                    // Same helper as the bolts tab, so the Detailing column of both bolt grids
                    // follows IsDetailing.
                    SetColumnVisibility_Bolts();
                }
            }
            else if (e.AddedItems[0] == myWeldsTab)
            {
                if (myVm.Welds != null)
                {
                    // ActualItemTable is set to 0 before the table type changes and to the list's
                    // ActualId after it. Example: moving from bolts with ActualId 3 to welds with
                    // ActualId 5 writes 0, then Weld, then 5.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.Weld;
                    myVm.ActualItemTable = myVm.Welds.ActualId;
                    myWeldsGrid.DiViewModelList = myVm.Welds;

                    // PlasticStrain and PlasticCapacity share the WeldStrainVisible flag, so they
                    // are shown or hidden together.
                    SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
                    SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");
                }
            }
            else if (e.AddedItems[0] == myCBlocksTab)
            {
                if (myVm.ConcreteBlocks != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.Block;
                    myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
                    myConcreteBlockGrid.DiViewModelList = myVm.ConcreteBlocks;
                    // Exactly one of AeffNet and Aeff is visible, chosen by ReinforcedConcretePad.
                    SetColumnVisibility(myConcreteBlockGrid, myVm.ReinforcedConcretePad, "AeffNet");
                    SetColumnVisibility(myConcreteBlockGrid, !myVm.ReinforcedConcretePad, "Aeff");
                }
            }
            else if (e.AddedItems[0] == myAnalysisTab)
            {

                // The analysis branch records only the table type and leaves ActualItemTable as it
                // was.
                if (myVm.Analysis != null)
                {
                    myVm.SelectedTable = TypeTable.Analysis;
                    myAnalysisGrid.DiViewModelList = myVm.Analysis;
                    // The Message column follows SolverMessageVisible here and on the total
                    // capacity grid.
                    SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
                }
            }

            else if (e.AddedItems[0] == myStiffnessTab)
            {

                if (myVm.Stiffnesess != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.Stiffness;
                    myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
                    // Both stiffness grids receive their lists from either stiffness tab, so
                    // switching between the two tabs leaves both grids bound.
                    myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if (e.AddedItems[0] == myStiffnessAxialTab)
            {

                if (myVm.StiffnesessAxial != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.StiffnessAxial;
                    myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
                    myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if (e.AddedItems[0] == myBucklingTab)
            {

                if (myVm.Bucklings != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.Buckling;
                    myVm.ActualItemTable = myVm.Bucklings.ActualId;
                    myBucklingGrid.DiViewModelList = myVm.Bucklings;
                }
            }

            else if (e.AddedItems[0] == myTotalCapacityTab)
            {

                if (myVm.TotalCapacity != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.TotalCapacity;
                    myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
                    myTotalCapacityGrid.DiViewModelList = myVm.TotalCapacity;
                    SetColumnVisibility(myTotalCapacityGrid, myVm.SolverMessageVisible, "Message");
                }
            }
            else if (e.AddedItems[0] == myFatigueWeldsTab)
            {

                if (myVm.FatigueWelds != null)
                {
                    // This grid gets no list here, only column visibility, so its data comes from
                    // elsewhere.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = TypeTable.FatigueWeldSection;
                    myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if (e.AddedItems[0] == myFatigueTab)
            {

                if (myVm.Fatigues != null)
                {
                    // The three fatigue tabs below only record the table type and ActualId; they
                    // bind no grid and change no columns.
                    myVm.SelectedTable = TypeTable.Fatigue;
                    myVm.ActualItemTable = myVm.Fatigues.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueSectionTab)
            {

                if (myVm.FatigueSections != null)
                {
                    myVm.SelectedTable = TypeTable.FatigueSection;
                    myVm.ActualItemTable = myVm.FatigueSections.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueBoltTab)
            {

                if (myVm.FatigueBolts != null)
                {
                    myVm.SelectedTable = TypeTable.FatigueBolt;
                    myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
                }
            }

        }

        /// <summary>
        /// Groups the bolt column rules so both bolt tabs apply the same visibility: assembly name
        /// by BoltMaterialVisible and Detailing by IsDetailing.
        /// </summary>
        void SetColumnVisibility_Bolts()
        {
            SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");

            SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Sets IsVisible on every column of the grid whose binding path equals itemName in an
        /// exact, case-sensitive comparison. Columns of other types, and columns with no binding or
        /// no path, are left alone; if nothing matches, nothing changes.
        /// </summary>
        void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
        {
            foreach (var col in radGridView.Columns)
            {
                // The SyneLin column types are tested before the Telerik one, so a column of
                // either SyneLin type is handled by its own branch.
                if (col is SyneLin.Controls.GridViewDataColumn)
                {
                    SyneLin.Controls.GridViewDataColumn colX = col as SyneLin.Controls.GridViewDataColumn;
                    if (colX.DataMemberBinding != null && colX.DataMemberBinding.Path != null && colX.DataMemberBinding.Path.Path == itemName)
                    {
                        col.IsVisible = isvisible;
                    }
                }
                else if (col is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    SyneLin.Controls.GridViewConvertDataColumn colX = col as SyneLin.Controls.GridViewConvertDataColumn;
                    if (colX.DataMemberBinding != null && colX.DataMemberBinding.Path != null && colX.DataMemberBinding.Path.Path == itemName)
                    {
                        col.IsVisible = isvisible;
                    }
                }
                else if (col is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    Telerik.Windows.Controls.GridViewDataColumn colX = col as Telerik.Windows.Controls.GridViewDataColumn;
                    if (colX.DataMemberBinding != null && colX.DataMemberBinding.Path != null && colX.DataMemberBinding.Path.Path == itemName)
                    {
                        col.IsVisible = isvisible;
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Runs the managed cleanup and then tells the garbage collector no finalizer call is
        /// needed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Flag tested by Dispose(bool) before it unsubscribes.
        /// </summary>
        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Removing the handler stops view model changes from reaching this view and
                    // drops the view model's reference to it; removing a handler that is no longer
                    // attached has no effect, so a repeated call does not throw.
                    myVm.PropertyChanged -= myVm_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Recolours a column header by sort state when the header is a ComplexSymbolControl; any
        /// other header returns early. The sender is cast directly to the Telerik
        /// GridViewDataColumn, so the handler belongs only on such columns, and the cast throws for
        /// any other sender.
        /// </summary>
        private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
        {
            var colu = (Telerik.Windows.Controls.GridViewDataColumn)sender;
            SolidColorBrush c = new SolidColorBrush();
            var grid = colu.Header as SyneLin.Controls.ComplexSymbolControl;
            if (grid == null) { return; }
            // None and Ascending parse the same colour string and Descending a different one; any
            // other state keeps the new brush created above.
            switch (e.NewValue)
            {
                case Telerik.Windows.Controls.SortingState.None:
                    c = (SolidColorBrush)new BrushConverter().ConvertFrom("#F9F9F9");
                    break;
                case Telerik.Windows.Controls.SortingState.Ascending:
                    c = (SolidColorBrush)new BrushConverter().ConvertFrom("#F9F9F9");
                    break;
                case Telerik.Windows.Controls.SortingState.Descending:
                    c = (SolidColorBrush)new BrushConverter().ConvertFrom("#444444");
                    break;
                default:
                    break;
            }
            // Foreground is set on the header control itself, not on the column.
            grid.Foreground = c;
        }
        #endregion

    }
}
