/*
 * Shows AISC connection check results as a set of tabs holding result grids, and keeps the
 * selected tab in step with the view model's SelectedTable in both directions. When the view model
 * reports a SelectedTable change, the matching tab is selected. When a tab is picked, the
 * selection handler writes the table type and current item id back to the view model, assigns data
 * lists to some grids, and then shows or hides grid columns from view model flags. Columns are
 * matched by binding path or by header text; for anchors, they are matched against view properties
 * gathered from each anchorage's type. Disposing unsubscribes from the view model and clears the
 * grids' data lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.OpenModel.Results;
using PrideZa.ConnectionBasicTypes;

namespace ConModeler.ConnectionPlugIn.View.AISC
{
    /// <summary>
    /// Interaction logic for CheckViewAISC.xaml
    /// </summary>
    public partial class CheckViewAISC : UserControl, IDisposable
    {
        /// <summary>
        /// View model shared by both directions of the tab sync; every visibility rule below reads
        /// its flags, so it must be set before any tab is selected.
        /// </summary>
        private TaskCheckVM myVm;
        private bool disposed = false;

        /// <summary>
        /// The handler is attached and DataContext is set before InitializeComponent, so XAML
        /// bindings created during initialization resolve against vm. The subscription is removed
        /// again in Dispose.
        /// </summary>
        public CheckViewAISC(TaskCheckVM vm)
        {
            this.myVm = vm;
            this.myVm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(myVm_PropertyChanged);
            this.DataContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// Maps a SelectedTable value from the view model onto the tab that shows that table. Any
        /// value not listed leaves the current tab as it is. Selecting a tab raises the tab
        /// control's selection event, which writes the same table type back to the view model.
        /// </summary>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SelectedTable changes matter here; the handler ignores every other property
            // name.
            if (e.PropertyName == "SelectedTable")
            {
                switch (myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacities:
                        myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlatesDeformation:
                        myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plates:
                        myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltTimbers:
                        myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bolts:
                        myBoltsTab.IsSelected = true;
                        break;
                    // Anchors maps to myBoltsTab_anchors, not to a separate anchors tab field.
                    case CheckSetupData.TypeTable.Anchors:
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
                    case CheckSetupData.TypeTable.BasePlateShear:
                        myShearResistanceTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Stiffnesess:
                        myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnesessAxial:
                        myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Buckling:
                        myBucklingTab.IsSelected = true;
                        break;
                    // The pairing is crossed relative to the names: FatigueWelds selects
                    // myFatigueTab and FatigueWeldsTip selects myFatigueWeldsTab, matching the
                    // selection handler below.
                    case CheckSetupData.TypeTable.FatigueWelds:
                        myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSections:
                        myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolts:
                        myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueAnchors:
                        myFatigueAnchorTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeldsTip:
                        myFatigueWeldsTab.IsSelected = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Reverse direction of the sync. The handler reads only the first added item, so it
        /// expects each selection event to carry one tab. Each branch first checks that the view
        /// model holds data for that tab; with null data, nothing is written and the columns keep
        /// their previous state.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Plates: sets the table and current item, then adjusts the main grid and the info
            // grid.
            if (((RadTabItem)e.AddedItems[0]) == this.myPlatesTab)
            {
                if (this.myVm.Plates != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Plates;
                    this.myVm.ActualItemTable = this.myVm.Plates.ActualId;
                    // Material visibility
                    SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialVisible, "MaterialName");
                    // Gama visibility
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammaov");
                    // The same PlatesMaterialGamaVisible flag drives four info columns, so they
                    // always appear or disappear together.
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammash");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "ResSafetyFactor");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "MaterialFyFEM");

                    // LimitCheckStatus is shown only while the fatigue tables are visible; any
                    // other Visibility value hides it.
                    SetColumnVisibility(this.myPlatesGrid, this.myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");

                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myPlatesDeformationTab)
            {
                // Plate deformation sets only the table type; it writes no current item id and
                // changes no columns.
                if (this.myVm.PlatesDeformation != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PlatesDeformation;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myBoltTimberTab)
            {
                if (this.myVm.BoltsTimber != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimbers;
                    this.myVm.ActualItemTable = this.myVm.BoltsTimber.ActualId;

                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myBoltsTab)
            {
                // The bolt column helper also adjusts the pretensioned bolt grid, so both bolt
                // tabs call the same helper.
                if (this.myVm.Bolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Bolts;
                    this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;
                    // Bolts
                    SetColumnVisibility_Bolts();
                }

            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myBoltsTab_anchors)
            {
                if (this.myVm.BoltsAnchor != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Anchors;
                    this.myVm.ActualItemTable = this.myVm.BoltsAnchor.ActualId;

                    // Anchor grids get their data lists here, before the column pass, because the
                    // anchor column logic reads the anchorage data.
                    this.myBoltsAnchorGrid.DiViewModelList = this.myVm.BoltsAnchor;
                    this.myBoltsAnchorGridInfo.DiViewModelList = this.myVm.BoltsAnchorInfo;
                    // Anchors
                    SetColumnVisibility_Anchors();
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myBoltsTab_pretension)
            {
                if (this.myVm.PreBolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PreBolts;
                    this.myVm.ActualItemTable = this.myVm.PreBolts.ActualId;
                    // Bolts
                    SetColumnVisibility_Bolts();
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myWeldsTab)
            {
                if (this.myVm.Welds != null)
                {
                    // Resetting the item to 0 first means the later assignment of Welds.ActualId
                    // is a change of value whenever that id is nonzero, even if it matches the id
                    // set before. The stiffness, buckling, total capacity and weld fatigue tabs
                    // use the same three-step order.
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Welds;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.Welds.ActualId;
                    // Material
                    bool isPlastic = this.myVm.PlasticWelds();

                    // MaterialName on the weld grid is always shown here. LengthElem follows the
                    // view model's PlasticWelds result.
                    SetColumnVisibility(this.myWeldsGrid, true, "MaterialName");
                    SetColumnVisibility(this.myWeldsGrid, isPlastic, "LengthElem");
                    // Welds
                    SetColumnVisibility_Welds();
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myCBlocksTab)
            {
                if (this.myVm.ConcreteBlocks != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlocks;
                    this.myVm.ActualItemTable = this.myVm.ConcreteBlocks.ActualId;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myAnalysisTab)
            {
                if (this.myVm.Analysis != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                    // The solver Message column follows SolverMessageVisible; the Analysis tab
                    // writes no current item id.
                    SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myShearResistanceTab)
            {
                if (this.myVm.BasePlateShear != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
                    this.myVm.ActualItemTable = this.myVm.BasePlateShear.ActualId;
                    // Shear Resistance
                    SetColumnVisibility_BasePlateShear();
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myStiffnessTab)
            {
                if (this.myVm.Stiffnesess != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Stiffnesess;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.Stiffnesess.ActualId;
                }
            }

            else if (((RadTabItem)e.AddedItems[0]) == this.myStiffnessAxialTab)
            {
                if (this.myVm.StiffnesessAxial != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnesessAxial;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.StiffnesessAxial.ActualId;

                    // The axial stiffness grid receives its data list after the item id is set.
                    // The total capacity branch instead assigns the list before the id.
                    this.myStiffnessGridAxial.DiViewModelList = this.myVm.StiffnesessAxial;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myBucklingTab)
            {
                if (this.myVm.Bucklings != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.Bucklings.ActualId;

                    this.myBucklingGrid.DiViewModelList = this.myVm.Bucklings;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myTotalCapacityTab)
            {
                if (this.myVm.TotalCapacity != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacities;   // refresh columns
                    // Here the data list is assigned between setting the table type and setting
                    // the item id.
                    this.myTotalCapacityGrid.DiViewModelList = this.myVm.TotalCapacity;
                    this.myVm.ActualItemTable = this.myVm.TotalCapacity.ActualId;
                }
            }

            // fatigue
            else if (((RadTabItem)e.AddedItems[0]) == this.myFatigueWeldsTab)
            {
                if (this.myVm.FatigueWelds != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldsTip;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.FatigueWelds.ActualId;
                    // Material
                    SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldMaterialVisible, "MaterialName");
                    // PlasticStrain and PlasticCapacity share WeldStrainVisible, so they toggle as
                    // a pair.
                    SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(this.myFatigueWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myFatigueTab)
            {

                // The other fatigue tabs skip the reset to 0 and set only the table type and item
                // id.
                if (this.myVm.Fatigues != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.Fatigues.ActualId;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myFatigueSectionTab)
            {
                if (this.myVm.FatigueSections != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.FatigueSections.ActualId;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myFatigueBoltTab)
            {
                if (this.myVm.FatigueBolts != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.FatigueBolts.ActualId;
                }
            }
            else if (((RadTabItem)e.AddedItems[0]) == this.myFatigueAnchorTab)
            {
                if (this.myVm.FatigueAnchors != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchors;   // refresh columns
                    this.myVm.ActualItemTable = this.myVm.FatigueAnchors.ActualId;
                }
            }
        }

        /// <summary>
        /// Bolt column rules applied to both the bolt grid and the pretensioned bolt grid at once.
        /// InteractionTensionShear exists only on the bolt grid and follows IsBolts. The Detailing
        /// and DetailingMsg columns both follow IsDetailing.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBolts, "InteractionTensionShear");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsDetailing, "Detailing");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsDetailing, "DetailingMsg");

            SetColumnVisibility(this.myPreBoltsGrid, this.myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(this.myPreBoltsGrid, this.myVm.IsDetailing, "Detailing");
            SetColumnVisibility(this.myPreBoltsGrid, this.myVm.IsDetailing, "DetailingMsg");
        }

        /// <summary>
        /// Builds the anchor column state in two phases. First it gathers the view properties of
        /// all tension and compression anchorages into one list and runs a reset pass over the
        /// three anchor grids. Then it applies flag-based overrides to single columns.
        /// </summary>
        private void SetColumnVisibility_Anchors()
        {
            var visibleViewProperties = new List<string>();
            AnchorageViewPropertiesCollector(visibleViewProperties, myVm.BoltsAnchor);
            AnchorageViewPropertiesCollector(visibleViewProperties, myVm.BoltsAnchorCompression);
            // Reset pass over all three anchor grids. SyneLin data columns are first forced
            // visible, and convert columns are shown only if their binding path is in the
            // collected list. The single-column overrides below must run after this call, or it
            // would overwrite them.
            SetColumnVisibilityByAnchorageCalculationType(visibleViewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

            // BoltShearForceString is hidden when IsAllShearIron is true.
            SetColumnVisibility(this.myBoltsAnchorGrid, !this.myVm.IsAllShearIron, "BoltShearForceString");
            SetColumnVisibility(this.myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(this.myBoltsAnchorCompressionGrid, myVm.IsDetailing, "Detailing");

            // Status is matched by header text, not binding path. It is shown under the LRFD
            // subcode or when there are standoff anchors, and hidden only when both flags are
            // false.
            SetColumnVisbilityByHeader(this.myBoltsAnchorGrid, myVm.IsAISCSubcodeLRFD || myVm.AreStandoffAnchors, "Status");
        }

        /// <summary>
        /// Processes each anchorage from supplied collection and appends their view properties to the visibleViewProperties collection (without duplicities).
        /// </summary>
        private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
        {
            // An anchorage list that is null or empty adds nothing, so the list passed in is left
            // as it is.
            if (boltAnchor.List != null && boltAnchor.List.Any())
            {
                IList<string> viewPropertiesByAnchorageType;
                foreach (var anchorage in boltAnchor.List)
                {
                    //Resolves anchor by type and appends is view properties to the existing list
                    viewPropertiesByAnchorageType = AnchorageTypeFactory.GetAnchorageType((IAnchorCheckResData)anchorage.Wrapper.CloneSource())
                        .GetViewProperties().Where(p => !viewProperties.Any(v => v.Equals(p))).ToList();
                    // Only names not already present are appended. Example: if the list holds "A"
                    // and an anchorage yields "A" and "B", only "B" is added, giving "A","B".
                    // Properties from later anchorages go on top of earlier ones, so the result is
                    // the union across all anchorages in order of first appearance.
                    viewProperties.AddRange(viewPropertiesByAnchorageType);
                }
            }
        }

        /// <summary>
        /// The weld grid's Detailing column follows IsDetailing.
        /// </summary>
        private void SetColumnVisibility_Welds()
        {
            SetColumnVisibility(this.myWeldsGrid, this.myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Shear resistance columns depend on two flags, shear iron presence and the LRFD subcode.
        /// Example: with shear iron present and LRFD false, Pbr, Vcb, UnityCheck and Status are
        /// hidden, while ShearIronCss is shown. With LRFD true, all four of those are shown.
        /// </summary>
        private void SetColumnVisibility_BasePlateShear()
        {
            // Shear Resisatnce
            SetColumnVisibility(this.myShearResistanceGrid, this.myVm.IsAnyBasePlateShearViaFriction, "Vr");
            SetColumnVisibility(this.myShearResistanceGrid, this.myVm.IsAnyShearIron && this.myVm.IsAISCSubcodeLRFD, "Pbr");
            SetColumnVisibility(this.myShearResistanceGrid, this.myVm.IsAnyShearIron && this.myVm.IsAISCSubcodeLRFD, "Vcb");
            // UnityCheck is hidden only in one combination: shear iron present without LRFD. The
            // Status rule below uses the same condition.
            SetColumnVisibility(this.myShearResistanceGrid, !this.myVm.IsAnyShearIron || this.myVm.IsAISCSubcodeLRFD, "UnityCheck");

            SetColumnVisibility(this.myShearResistanceGridInfo, this.myVm.IsAnyShearIron, "ShearIronCss");
            SetColumnVisibility(this.myShearResistanceGridInfo, this.myVm.IsAnyBasePlateShearViaFriction, "FrictionCoefficient");

            SetColumnVisbilityByHeader(this.myShearResistanceGrid, this.myVm.IsAISCSubcodeLRFD || !this.myVm.IsAnyShearIron, "Status");
        }

        /// <summary>
        /// Sets visibility of columns in specified grid views, supplied by radGridViews, to column datamember names, supplied by visiblePropNames collection.
        /// </summary>
        private void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
        {
            // Columns from all passed grids are treated as one sequence; each column's visibility
            // is set by its type.
            foreach (var column in radGridViews.SelectMany(r => r.Columns))
            {
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    // Every SyneLin data column is forced visible, whatever its earlier state. The
                    // one exception is a column with the header "Detailing", which instead follows
                    // IsDetailing.
                    column.IsVisible = true;
                    // If the column has the name "Detailing", the column will be visible by property Detailing.
                    if (column.Header.Equals("Detailing"))
                    {
                        column.IsVisible = myVm.IsDetailing;
                    }
                    continue;
                }

                // A convert column is shown only if its binding path is in the collected list.
                // Example: with the list "A","B", a column bound to "C" is hidden. A convert
                // column with no binding or path keeps its previous visibility, and columns of
                // other types are never touched.
                if (column is GridViewConvertDataColumn)
                {
                    var dc = column as GridViewConvertDataColumn;
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
                    {
                        column.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
                    }
                }
            }
        }

        /// <summary>
        /// Sets visibility of column in raddGridView of name in itemName to value isvisible
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            // Sets every column whose binding path equals itemName exactly, for both SyneLin data
            // columns and convert columns. If no column matches, nothing changes, and if several
            // columns match, all of them get the same value.
            foreach (var column in radGridView.Columns)
            {
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    var dc = column as SyneLin.Controls.GridViewDataColumn;
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
                else if (column is GridViewConvertDataColumn)
                {
                    var dc = column as GridViewConvertDataColumn;
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of SetColumnVisibility that matches on the header's string form instead of
        /// the binding path. Use it for columns whose binding path is not the name being looked
        /// for.
        /// </summary>
        private void SetColumnVisbilityByHeader(RadGridView radGridView, bool isvisible, string itemName)
        {

            foreach (var column in radGridView.Columns)
            {
                // Only SyneLin data columns are checked. Header.ToString throws when a header is
                // null.
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    var dc = column as SyneLin.Controls.GridViewDataColumn;
                    if (dc.Header.ToString() == itemName)
                    {
                        column.IsVisible = isvisible;
                    }
                }
            }
        }

        #region IDisposable

        /// <summary>
        /// Dispose(true) releases the view model link and the grid data; the finalizer is
        /// suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // All work happens only on the explicit path (disposing true); a call with false does
            // nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // Removing a newly built delegate works because delegates compare equal by
                    // target and method, so this removes the handler added in the constructor.
                    // Without this step, the view model would keep this control reachable.
                    myVm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(myVm_PropertyChanged);
                    // Each grid's data list is cleared only when the grid exists and still holds a
                    // list. A grid that was never given data is skipped.
                    if (this.myBoltsGrid != null && this.myBoltsGrid.DiViewModelList != null)
                        this.myBoltsGrid.DiViewModelList = null;
                    if (this.myBoltsGridInfo != null && this.myBoltsGridInfo.DiViewModelList != null)
                        this.myBoltsGridInfo.DiViewModelList = null;
                    if (this.myBoltsAnchorGrid != null && this.myBoltsAnchorGrid.DiViewModelList != null)
                        this.myBoltsAnchorGrid.DiViewModelList = null;
                    if (this.myPreBoltsGrid != null && this.myPreBoltsGrid.DiViewModelList != null)
                        this.myPreBoltsGrid.DiViewModelList = null;
                    if (this.myPlatesGrid != null && this.myPlatesGrid.DiViewModelList != null)
                        this.myPlatesGrid.DiViewModelList = null;
                    if (this.myPlatesGridInfo != null && this.myPlatesGridInfo.DiViewModelList != null)
                        this.myPlatesGridInfo.DiViewModelList = null;
                    if (this.myWeldsGrid != null && this.myWeldsGrid.DiViewModelList != null)
                        this.myWeldsGrid.DiViewModelList = null;
                    if (this.myConcreteBlockGrid != null && this.myConcreteBlockGrid.DiViewModelList != null)
                        this.myConcreteBlockGrid.DiViewModelList = null;
                    if (this.myAnalysisGrid != null && this.myAnalysisGrid.DiViewModelList != null)
                        this.myAnalysisGrid.DiViewModelList = null;
                    if (this.myShearResistanceGrid != null && this.myShearResistanceGrid.DiViewModelList != null)
                        this.myShearResistanceGrid.DiViewModelList = null;
                    if (this.myShearResistanceGridInfo != null && this.myShearResistanceGridInfo.DiViewModelList != null)
                        this.myShearResistanceGridInfo.DiViewModelList = null;
                    if (this.myStiffnessGrid != null && this.myStiffnessGrid.DiViewModelList != null)
                        this.myStiffnessGrid.DiViewModelList = null;
                    if (this.myStiffnessGridAxial != null && this.myStiffnessGridAxial.DiViewModelList != null)
                        this.myStiffnessGridAxial.DiViewModelList = null;
                    if (this.myBucklingGrid != null && this.myBucklingGrid.DiViewModelList != null)
                        this.myBucklingGrid.DiViewModelList = null;
                    if (this.myTotalCapacityGrid != null && this.myTotalCapacityGrid.DiViewModelList != null)
                        this.myTotalCapacityGrid.DiViewModelList = null;

                    if (this.myBoltTimberGrid != null && this.myBoltTimberGrid.DiViewModelList != null)
                        this.myBoltTimberGrid.DiViewModelList = null;
                }

            }
        }



        #endregion

        /// <summary>
        /// Sorting changes are forwarded to the shared VisibilityManager, so sorting behaves the
        /// same way as in other check views.
        /// </summary>
        private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
        {
            ConModeler.ConnectionPlugIn._04_Check.View.VisibilityManager.OnSortingStateChanged(sender, e);
        }
    }
}
