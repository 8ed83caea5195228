/*
 * A WPF user control lays out check result tables as tabs and keeps the selected tab in step with
 * the view model's SelectedTable. When the view model reports a SelectedTable change, the matching
 * tab is selected. When the user picks a tab, the handler writes SelectedTable and ActualItemTable
 * back and recomputes which grid columns are visible from view model flags, all through
 * SetColumnVisibility. The view model subscription is made in the constructor and removed only in
 * Dispose, so the control must be disposed to detach from the view model. A sorting handler
 * recolours complex symbol column headers.
 */
using ConModeler.ConnectionPlugIn._04_Check.View;
using SyneLin.Connections;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ConModeler.ConnectionPlugIn.View.RUS
{
    public partial class CheckViewRUS : UserControl, IDisposable
    {
        // DataContext
        private TaskCheckVM myVm;

        // Flag: Has Dispose already been called?
        bool disposed = false;


        /// <summary>
        /// The view model is stored, subscribed to and set as DataContext before
        /// InitializeComponent, so XAML bindings resolve against it from the moment the tabs and
        /// grids are built; a null vm throws at the subscription.
        /// </summary>
        public CheckViewRUS(TaskCheckVM vm)
        {
            this.myVm = vm;
            // This handler is removed only in Dispose(bool); until then the view model holds a
            // reference to this control.
            this.myVm.PropertyChanged += myVm_PropertyChanged;
            this.DataContext = vm;

            InitializeComponent();
        }


        /// <summary>
        /// Reacts only when the property name string equals "SelectedTable" exactly and maps each
        /// TypeTable value to its tab. Any TypeTable value without a case reaches the default and
        /// throws NotImplementedException, so a new enum member needs a case here.
        /// </summary>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                switch (myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacity:
                        myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plates:
                        myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateLd:
                        myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bolts:
                        myBoltsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltAnchor:
                        myBoltsTab_anchors.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltsTimber:
                        myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltsPretension:
                        myBoltsTab_pretension.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Welds:
                        myWeldsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.ConcreteBlocks:
                        myCBlocksTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Stiffness:
                        myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessAxial:
                        myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Buckling:
                        myBucklingTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Fatigue:
                        myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSection:
                        myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolt:
                        myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueAnchor:
                        myFatigueAnchorTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWelds:
                        myFatigueWeldsTab.IsSelected = true;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }


        /// <summary>
        /// Finds which tab was added to the selection and, if that tab's data list on the view
        /// model is non-null, sets SelectedTable, usually ActualItemTable from that list's
        /// ActualId, and the column visibility of that tab's grids. A null list returns early and
        /// leaves SelectedTable and ActualItemTable as they were, although the tab itself is still
        /// shown.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Only the first added item is used, and it must be a RadTabItem for the cast to
            // succeed.
            var tabItem = (RadTabItem)e.AddedItems[0];


            if (tabItem == myPlatesTab)
            {
                if (myVm.Plates == null) return;
                // SelectedTable is set before ActualItemTable, so the row id is assigned while the
                // new table is already current.
                myVm.SelectedTable = CheckSetupData.TypeTable.Plates;
                myVm.ActualItemTable = myVm.Plates.ActualId;

                // Column visibility is recomputed each time the tab is entered, so a flag that
                // changed while another tab was shown takes effect on the next visit.
                SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");

                SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
                SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");

                // The limit check status column follows whether the fatigue tables are visible,
                // not a plates-specific flag.
                SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");

            }
            else if (tabItem == myPlatesDeformationTab)
            {
                if (myVm.PlatesDeformation == null) return;
                // No ActualItemTable is set for this table, so it keeps the value left by the
                // previously selected tab.
                myVm.SelectedTable = CheckSetupData.TypeTable.PlateLd;
            }
            else if (tabItem == myBoltsTab)
            {
                if (myVm.Bolts == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.Bolts;
                myVm.ActualItemTable = myVm.Bolts.ActualId;

                // The bolts and pretension tabs share SetColumnVisibility_Bolts, which updates
                // both the bolts grids and the pretension grid.
                SetColumnVisibility_Bolts();
            }
            else if (tabItem == myBoltTimberTab)
            {
                if (myVm.BoltsTimber == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.BoltsTimber;
                myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
            }
            else if (tabItem == myBoltsTab_pretension)
            {
                if (myVm.PreBolts == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.BoltsPretension;
                myVm.ActualItemTable = myVm.PreBolts.ActualId;

                SetColumnVisibility_Bolts();
            }
            else if (tabItem == myBoltsTab_anchors)
            {
                if (myVm.BoltsAnchor == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.BoltAnchor;
                myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;

                SetColumnVisibility_Anchors();

            }
            else if (tabItem == myWeldsTab)
            {
                if (myVm.Welds == null) return;
                // Resetting to 0 before the switch means the final assignment always changes the
                // value, e.g. an old id of 3 and a welds ActualId of 3 go 3 → 0 → 3. The Plates,
                // Bolts and Fatigue branches skip this reset.
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.Welds;
                myVm.ActualItemTable = myVm.Welds.ActualId;

                // The plastic strain and plastic capacity columns share the single
                // WeldStrainVisible flag.
                SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");

                SetColumnVisibility_Welds();
            }
            else if (tabItem == myCBlocksTab)
            {
                if (myVm.ConcreteBlocks == null)
                    return;
            
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlocks;
                myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
            }
            else if (tabItem == myAnalysisTab)
            {
                if (myVm.Analysis == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;

                // The solver message column is shown only when the view model's
                // SolverMessageVisible is true.
                SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
            }
            else if (tabItem == myStiffnessTab)
            {
                if (myVm.Stiffnesess == null) return;
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.Stiffness;                
                myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
            }
            else if (tabItem == myStiffnessAxialTab)
            {
                if (myVm.StiffnesessAxial == null) return;
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
            }
            else if (tabItem == myBucklingTab)
            {
                if (myVm.Bucklings == null) return;
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                myVm.ActualItemTable = myVm.Bucklings.ActualId;
            }
            else if (tabItem == myTotalCapacityTab)
            {
                if (myVm.TotalCapacity == null) return;
                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
            }
            else if (tabItem == myFatigueWeldsTab)
            {
                if (myVm.FatigueWelds == null)
                    return;

                myVm.ActualItemTable = 0;
                myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
                myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
                // The fatigue welds grid uses WeldMaterialVisible for its material column, unlike
                // the plates grid, which uses PlatesMaterialVisible.
                SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");

                SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
            }
            else if (tabItem == myFatigueTab)
            {
                if (myVm.Fatigues == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.Fatigue;
                myVm.ActualItemTable = myVm.Fatigues.ActualId;
            }
            else if (tabItem == myFatigueSectionTab)
            {
                if (myVm.FatigueSections == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSection;
                myVm.ActualItemTable = myVm.FatigueSections.ActualId;
            }
            else if (tabItem == myFatigueBoltTab)
            {
                if (myVm.FatigueBolts == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
                myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
            }
            else if (tabItem == myFatigueAnchorTab)
            {
                if (myVm.FatigueAnchors == null) return;
                myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchor;
                myVm.ActualItemTable = myVm.FatigueAnchors.ActualId;
            }

        }

        #region helpers
        /// <summary>
        /// Sets columns on myBoltsGrid, myBoltsGridInfo and myPreBoltsGrid. Cone breakout needs
        /// both IsBp and IsConeBreakout. Shear columns follow IsBoltShearAvailable, and the
        /// anchor-specific shear columns additionally need IsBp.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            SetColumnVisibility(myBoltsGrid, myVm.IsBp && myVm.IsConeBreakout, "ConeBreakoutResistance");
            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, "BoltShearForceString");
            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, "UnityCheckShear");
            SetColumnVisibility(myBoltsGrid, myVm.IsBolts, "InteractionTensionShear");

            SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");

            //BOLTS anhor

            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable && myVm.IsBp, "InteractionTensionShearAnchor");
            // BoltShearResistanceAnchor can be shown only in the info grid. In the main bolts grid
            // the next call always hides it, whatever the flags.
            SetColumnVisibility(myBoltsGridInfo, myVm.IsBoltShearAvailable && myVm.IsBp, "BoltShearResistanceAnchor");

            SetColumnVisibility(myBoltsGrid, false, "BoltShearResistanceAnchor");

            //PRETENSION

            SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");
        }


        private void SetColumnVisibility_Welds()
        {
            SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Gathers the view property names of both the tension and the compression anchor lists
        /// into one list and passes it to VisibilityManager for the three anchor grids. The calls
        /// after it run last, so for BoltShearResistanceAnchor and Detailing the flags here decide
        /// the final visibility.
        /// </summary>
        private void SetColumnVisibility_Anchors()
        {
            var viewProperties = new List<string>();

            // BoltsAnchor was checked for null by the caller, while BoltsAnchorCompression is
            // passed on as it is.
            AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
            AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);

            VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(viewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

            SetColumnVisibility(myBoltsAnchorGridInfo, myVm.AreStandoffAnchors || myVm.AreAnchorsStraight, "BoltShearResistanceAnchor");

            SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Appends, for each result in the list, the property names of its anchorage type that are
        /// not already in viewProperties. The list therefore grows in first-seen order: results
        /// giving [A,B] then [B,C] yield [A,B,C]. A null or empty List adds nothing. Repeats within
        /// one result's own names are not filtered, because the filter is materialised before
        /// AddRange.
        /// </summary>
        private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
        {
            if (boltAnchor.List != null && boltAnchor.List.Count > 0)
            {
                foreach (var boltAnchorCheckRes in boltAnchor.List)
                {
                    // The cloned source must be an IAnchorCheckResData or the cast throws
                    // InvalidCastException; the factory picks the anchorage type from that data.
                    var anchType = PrideZa.ConnectionBasicTypes.AnchorageTypeFactory.GetAnchorageType((PrideZa.ConnectionBasicTypes.IAnchorCheckResData)boltAnchorCheckRes.Wrapper.CloneSource());
                    var anchorViewProperties = anchType.GetViewProperties().Where(p => !viewProperties.Any(v => v.Equals(p))).ToList();
                    viewProperties.AddRange(anchorViewProperties);
                }
            }
        }

        /// <summary>
        /// Sets IsVisible on every column of the three handled types whose DataMemberBinding path
        /// equals itemName by exact, case-sensitive string comparison. Columns of other types or
        /// without a binding path are untouched. A name matching no column changes nothing and
        /// raises no error, and several columns bound to the same path all change.
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            foreach (var column in radGridView.Columns)
            {
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    var dataColumn = column as SyneLin.Controls.GridViewDataColumn;
                    if (dataColumn.DataMemberBinding != null && dataColumn.DataMemberBinding.Path != null && dataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
                else if (column is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    var dataColumn = column as SyneLin.Controls.GridViewConvertDataColumn;
                    if (dataColumn.DataMemberBinding != null && dataColumn.DataMemberBinding.Path != null && dataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
                else if (column is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    var dataColumn = column as Telerik.Windows.Controls.GridViewDataColumn;
                    if (dataColumn.DataMemberBinding != null && dataColumn.DataMemberBinding.Path != null && dataColumn.DataMemberBinding.Path.Path == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
            }
        }
        #endregion

        #region IDisposable Support 
        /// <summary>
        /// Calls Dispose(true) to detach from the view model, then suppresses finalization for this
        /// instance.
        /// </summary>
        public void Dispose()
        {

            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }



        // This code added to correctly implement the disposable pattern.
        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The disposed flag makes a second Dispose call a no-op, so the handler is removed at
            // most once.
            if (!disposed)
            {
                if (disposing)
                {
                    // After this the control no longer follows SelectedTable changes from the view
                    // model.
                    this.myVm.PropertyChanged -= myVm_PropertyChanged;
                }
                disposed = true;
            }

        }

        #endregion



        // Arrow highlighted to descending order and number to ascending order
        private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
        {
            // GridViewDataColumn here resolves through the Telerik using directive, so the sender
            // must be a Telerik data column or the cast throws.
            var column = (GridViewDataColumn)sender;
            var brush = new SolidColorBrush();
            // Only headers that are ComplexSymbolControl instances are recoloured; any other
            // header keeps its foreground.
            if (column.Header is SyneLin.Controls.ComplexSymbolControl)
            {
                var complexSymbolControl = column.Header as SyneLin.Controls.ComplexSymbolControl;
                // None and Ascending share one brush and Descending gets another. Any other state
                // leaves the brush as the freshly constructed SolidColorBrush.
                switch (e.NewValue)
                {
                    case Telerik.Windows.Controls.SortingState.None:
                    case Telerik.Windows.Controls.SortingState.Ascending: brush =
                                (SolidColorBrush)new BrushConverter().ConvertFrom("#F9F9F9"); break;
                    case Telerik.Windows.Controls.SortingState.Descending: brush =
                                (SolidColorBrush)new BrushConverter().ConvertFrom("#444444"); break;
                }
                // A new brush replaces the header foreground on every sorting state change, so the
                // colour always reflects the latest state.
                complexSymbolControl.Foreground = brush;
            }
        }

    }
}
