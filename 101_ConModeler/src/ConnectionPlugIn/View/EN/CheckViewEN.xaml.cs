/*
 * Shows the connection check results as tabs of grids and keeps the selected tab in step with the
 * view model's SelectedTable in both directions. When the view model reports a new SelectedTable,
 * myVm_PropertyChanged selects the matching tab item. When the user picks a tab,
 * radTabControl_SelectionChanged writes SelectedTable and ActualItemTable back to the view model
 * and shows or hides grid columns through VisibilityManager. The view model passed to the
 * constructor is the only shared state; Dispose drops the event subscription and clears the grids'
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SyneLin.OpenModel;
using PrideZa.ConnectionBasicTypes;
using ConModeler.ConnectionPlugIn._04_Check.View;

namespace ConModeler.ConnectionPlugIn.View.EN
{
  /// <summary>
  /// Interaction logic for CheckViewEN.xaml
  /// </summary>
  public partial class CheckViewEN : UserControl, IDisposable
  {
    #region fields

    /// <summary>
    /// View model from the constructor; it supplies the result lists, their ActualId values and
    /// every visibility flag used below.
    /// </summary>
    private TaskCheckVM myVm;

    /// <summary>
    /// Set by Dispose(bool) so that the unsubscribe and the grid clearing run at most once.
    /// </summary>
    private bool disposed;

    #endregion fields

    #region c'tor

    /// <summary>
    /// Subscribes to the view model and sets DataContext before InitializeComponent, so bindings in
    /// the XAML resolve against vm as soon as they are created.
    /// </summary>
    public CheckViewEN(TaskCheckVM vm)
    {
      myVm = vm;
      myVm.PropertyChanged += myVm_PropertyChanged;
      this.DataContext = vm;
      InitializeComponent();
    }

    #endregion c-tor

    #region methods

    /// <summary>
    /// Handles only SelectedTable changes and maps each TypeTable value to its tab item; any value
    /// without a case here reaches the default branch and throws, so a new TypeTable member needs
    /// its own case.
    /// </summary>
    private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(myVm.SelectedTable))
      {
        switch (myVm.SelectedTable)
        {
          case CheckSetupData.TypeTable.Analysis:
            {
              myAnalysisTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.TotalCapacity:
            {
              myTotalCapacityTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.PlatesDeformation:
            {
              myPlatesDeformationTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.Plates:
            {
              myPlatesTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.Bolts:
            {
              myBoltsTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.BoltTimber:
            {
              myBoltTimberTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.BoltsAnchor:
            {
              myBoltsTab_anchors.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.PreBolts:
            {
              myBoltsTab_pretension.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.Welds:
            {
              myWeldsTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.ConcreteBlock:
            {
              myCBlocksTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.BasePlateShear:
            {
              myShearResistanceTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.ColumnStiffness:
            {
              myStiffnessTab.IsSelected = true;
              break;
            }
            case CheckSetupData.TypeTable.ColumnAxialStiffness:
            {
                myStiffnessAxialTab.IsSelected = true;
                break;
            }
            case CheckSetupData.TypeTable.Bucklings:
            {
              myBucklingTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.Fatigue:
            {
              myFatigueTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.FatigueSection:
            {
              myFatigueSectionTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.FatigueBolt:
            {
              myFatigueBoltTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.FatigueAnchor:
            {
              myFatigueAnchorTab.IsSelected = true;
              break;
            }
          case CheckSetupData.TypeTable.FatigueWeld:
            {
              myFatigueWeldsTab.IsSelected = true;
              break;
            }
          // Reached for any TypeTable value not listed above; the exception surfaces to whoever
          // set SelectedTable.
          default:
            {
              throw new NotImplementedException();
            }
        }
      }
    }

    /// <summary>
    /// Takes the first element of e.AddedItems, so it expects at least one added item, and compares
    /// it by reference with each named tab item. Each branch acts only when the view model's list
    /// for that table is not null. Otherwise SelectedTable and ActualItemTable keep their previous
    /// values while the tab still shows as selected.
    /// </summary>
    private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
    {
      if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myPlatesTab)
      {
        //check if null because it is prepared also for Bearings
        if (myVm.Plates != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.Plates;
          // ActualItemTable takes the ActualId of the plates list, so the view model's current row
          // follows the list that belongs to the new table.
          myVm.ActualItemTable = myVm.Plates.ActualId;
          VisibilityManager.SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
          // Both the Gammaov and Gammash columns follow the same PlatesMaterialGamaVisible flag,
          // so they are always shown or hidden together.
          VisibilityManager.SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
          VisibilityManager.SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");
          // LimitCheckStatus is shown only while the fatigue tables are visible.
          VisibilityManager.SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myPlatesDeformationTab)
      {
        // check if null because it is prepared also for Bearings
        if (myVm.PlatesDeformation != null)
        {
          // This branch sets only SelectedTable; ActualItemTable keeps whatever value the
          // previously selected table left.
          myVm.SelectedTable = CheckSetupData.TypeTable.PlatesDeformation;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myBoltsTab)
      {
        // check if null because it is prepared also for Bearings
        if (myVm.Bolts != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.Bolts;
          myVm.ActualItemTable = myVm.Bolts.ActualId;
          // The same column routine serves the pretension tab as well; it updates the bolts,
          // anchor and pretension grids together.
          SetColumnVisibility_Bolts();
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myBoltTimberTab)
      {
        // check if null because it is prepared also for Bearings
        if (myVm.BoltsTimber != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
          // The timber bolts tab changes no column visibility.
          myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myBoltsTab_anchors)
      {
        // The anchors tab is active when either the tension list or the compression list exists.
        if (myVm.BoltsAnchor != null || myVm.BoltsAnchorCompression != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.BoltsAnchor;
          // Prefers the ActualId of BoltsAnchor and uses the compression list's ActualId only when
          // BoltsAnchor is null.
          myVm.ActualItemTable = myVm.BoltsAnchor != null ? myVm.BoltsAnchor.ActualId : myVm.BoltsAnchorCompression.ActualId;
          SetColumnVisibility_Anchors();
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myBoltsTab_pretension)
      {
        if (myVm.PreBolts != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.PreBolts;
          myVm.ActualItemTable = myVm.PreBolts.ActualId;
          SetColumnVisibility_Bolts();
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myWeldsTab)
      {
        if (myVm.Welds != null)
        {
          // ActualItemTable is set to 0 before SelectedTable changes and then to the new list's
          // ActualId. So it holds 0 during the switch and is assigned a different value even when
          // the new id equals the old one, unless that id is itself 0.
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.Welds;
          myVm.ActualItemTable = myVm.Welds.ActualId;
          VisibilityManager.SetColumnVisibility(myWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
          // PlasticStrain and PlasticCapacity both follow WeldStrainVisible, so the two columns
          // are shown or hidden together.
          VisibilityManager.SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
          VisibilityManager.SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myFatigueWeldsTab)
      {
        if (myVm.FatigueWelds != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeld;
          myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
          // The fatigue weld grid reuses the weld flags, so its MaterialName and strain columns
          // match the static weld grid.
          VisibilityManager.SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
          VisibilityManager.SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
          VisibilityManager.SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myFatigueTab)
      {
        if (myVm.Fatigues != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.Fatigue;
          myVm.ActualItemTable = myVm.Fatigues.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myFatigueSectionTab)
      {
        if (myVm.FatigueSections != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSection;
          myVm.ActualItemTable = myVm.FatigueSections.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myFatigueBoltTab)
      {
        if (myVm.FatigueBolts != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
          myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myCBlocksTab)
      {
        if (myVm.ConcreteBlocks != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlock;
          myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myAnalysisTab)
      {
        // The analysis branch sets no ActualItemTable; it only selects the table and shows the
        // Message column when SolverMessageVisible is true.
        if (myVm.Analysis != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
          VisibilityManager.SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myShearResistanceTab)
      {
        if (myVm.BasePlateShear != null)
        {
          myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
          myVm.ActualItemTable = myVm.BasePlateShear.ActualId;
          // One flag controls ShearIronCss in the info grid and BearingResistance in the main
          // grid.
          VisibilityManager.SetColumnVisibility(myShearResistanceGridInfo, myVm.IsShearIronVisible, "ShearIronCss");
          VisibilityManager.SetColumnVisibility(myShearResistanceGrid, myVm.IsShearIronVisible, "BearingResistance");
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myStiffnessTab)
      {
        if (myVm.Stiffnesess != null)
        {
          myVm.ActualItemTable = 0;
                    // Same reset-then-assign order as the weld branch, applied to the list named
                    // Stiffnesess.
                    myVm.SelectedTable = CheckSetupData.TypeTable.ColumnStiffness;
          myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myStiffnessAxialTab)
      {
        if (myVm.StiffnesessAxial != null)
        {
          myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.ColumnAxialStiffness;
          myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myBucklingTab)
      {
        if (myVm.Bucklings != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.Bucklings;
          myVm.ActualItemTable = myVm.Bucklings.ActualId;
        }
      }
      else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myTotalCapacityTab)
      {
        if (myVm.TotalCapacity != null)
        {
          myVm.ActualItemTable = 0;
          myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
          myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
        }
      }
            else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myFatigueAnchorTab)
            {
                if (myVm.FatigueAnchors != null)
                {
                    // Unlike most fatigue branches, this one does not reset ActualItemTable to 0
                    // before switching tables.
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchor;
                    myVm.ActualItemTable = myVm.FatigueAnchors.ActualId;
                }
            }
        }

    /// <summary>
    /// Sets the column visibility for anchor tabs.
    /// </summary>
    private void SetColumnVisibility_Anchors()
    {
      // Gathers the distinct view property names from the tension and compression anchor lists
      // into one list, then passes it to VisibilityManager for the two anchor grids and the anchor
      // info grid.
      List<string> viewProperties = new List<string>();
      AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
      AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);
      VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(viewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);
      // The two lever-arm conditions are opposites, so exactly one of the columns
      // BoltShearResistanceAnchor (info grid) and BoltShearResistanceAnchorLeverArm (main grid) is
      // visible.
      VisibilityManager.SetColumnVisibility(myBoltsAnchorGridInfo, !myVm.IsLeverArm, "BoltShearResistanceAnchor");
      VisibilityManager.SetColumnVisibility(myBoltsAnchorGrid, myVm.IsLeverArm, "BoltShearResistanceAnchorLeverArm");

      // Detailing is set on both anchor grids. SetColumnVisibility_Bolts also sets it on
      // myBoltsAnchorGrid from the same flag.
      VisibilityManager.SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
      VisibilityManager.SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, "Detailing");
    }

    /// <summary>
    /// Collects the anchorage calculation types by anchored bolts.
    /// </summary>
    /// <param name="viewProperties">The anchorage calculation types.</param>
    /// <param name="boltAnchor">The anchor bolt.</param>
    private void AnchorageViewPropertiesCollector(List<string> viewProperties, SyneLin.WsBase.DiViewModelList<BoltCheckResDataVM> boltAnchor)
    {
      // Adds nothing when the wrapper, its List or the list's contents are missing. For each bolt,
      // the object from bolt.Wrapper.CloneSource() is cast to IAnchorCheckResData; a bolt of
      // another type throws InvalidCastException. The factory then gives its anchorage type, and
      // only names not already in viewProperties are appended. Example: with ["A"] collected and a
      // type returning ["A", "B"], only "B" is added. The filter checks the list as it stood
      // before AddRange, so a name repeated within one bolt's result is added each time.
      if (boltAnchor != null && boltAnchor.List != null)
      {
        if (boltAnchor.List.Count > 0)
        {
          foreach (BoltCheckResDataVM bolt in boltAnchor.List)
          {
            IAnchorageType anchorageType = AnchorageTypeFactory.GetAnchorageType((IAnchorCheckResData)bolt.Wrapper.CloneSource());
            IList<string> viewProps = (anchorageType.GetViewProperties()).Where(x => !viewProperties.Any(v => v.Equals(x))).ToList();
            viewProperties.AddRange(viewProps);
          }
        }
      }
    }

    /// <summary>
    /// Sets the column visibility for non-anchor tabs.
    /// </summary>
    private void SetColumnVisibility_Bolts()
    {
      // Sets columns on the bolts, anchor and pretension grids on every call, whichever of the two
      // bolt tabs triggered it.
      VisibilityManager.SetColumnVisibility(myBoltsGrid, myVm.IsBolts, "InteractionTensionShear");
      VisibilityManager.SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
      VisibilityManager.SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");
      VisibilityManager.SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
      VisibilityManager.SetColumnVisibility(myBoltsGrid, myVm.IsDetailingBoltMsg, "DetailingMsg");
      VisibilityManager.SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailingAnchorMsg, "DetailingMsg");

      // InteractionTensionShearAnchor in the main grid and BoltShearResistanceAnchor in the info
      // grid appear only when IsBoltShearAvailable and IsBp are both true.
      VisibilityManager.SetColumnVisibility(myBoltsGrid, (myVm.IsBoltShearAvailable && myVm.IsBp),
        "InteractionTensionShearAnchor");
      VisibilityManager.SetColumnVisibility(myBoltsGridInfo, (myVm.IsBoltShearAvailable && myVm.IsBp),
        "BoltShearResistanceAnchor");
      // The constant false keeps BoltShearResistanceAnchor hidden in the main bolts grid in every
      // case.
      VisibilityManager.SetColumnVisibility(myBoltsGrid, (false),
        "BoltShearResistanceAnchor");

      // The pretension grid's detailing columns use IsDetailing and IsDetailingPBoltMsg, separate
      // from the message flags of the bolts and anchor grids.
      VisibilityManager.SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");
      VisibilityManager.SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailingPBoltMsg, "DetailingMsg");
    }

    #endregion methods

    #region IDisposable Members

    /// <summary>
    /// Runs the managed cleanup and then tells the garbage collector not to call a finalizer for
    /// this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// On the first call with disposing true, unsubscribes from the view model and clears the
    /// grids. With disposing false, only the flag is set. Later calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          // Removing the handler stops the view model's PropertyChanged event from holding a
          // delegate that references this view.
          myVm.PropertyChanged -= myVm_PropertyChanged;

          /*////////// Dispose of data display grids ////////////*/
          myBoltsGrid.DiViewModelList = null;
          // Each grid's DiViewModelList is cleared, so the grids no longer reference the view
          // model's result lists.
          myBoltTimberGrid.DiViewModelList = null;
          myBoltsGridInfo.DiViewModelList = null;
          myBoltsAnchorGrid.DiViewModelList = null;
          myBoltsAnchorGridInfo.DiViewModelList = null;
          myPreBoltsGrid.DiViewModelList = null;
          myPlatesGrid.DiViewModelList = null;
          myPlatesGridInfo.DiViewModelList = null;
          myWeldsGrid.DiViewModelList = null;
          myWeldsGridInfo.DiViewModelList = null;
          myBucklingGrid.DiViewModelList = null;
          myStiffnessGridAxial.DiViewModelList = null;
          myStiffnessGrid.DiViewModelList = null;
          myShearResistanceGrid.DiViewModelList = null;
          myShearResistanceGridInfo.DiViewModelList = null;
          myAnalysisGrid.DiViewModelList = null;
          myConcreteBlockGrid.DiViewModelList = null;
          myBoltsAnchorCompressionGrid.DiViewModelList = null;
          myPlatesDeformationGrid.DiViewModelList = null;

          /*////////// Dispose of grid editors ////////////*/
          myBoltsGrid = null;
          // These fields are nulled only after their DiViewModelList was cleared above, because
          // once a field is null that grid can no longer be reached through it.
          myBoltsGridInfo = null;
          myBoltsAnchorGrid = null;
          myBoltsAnchorGridInfo = null;
          // The total capacity grid's list is cleared here in the same block, while its field
          // stays set.
          myTotalCapacityGrid.DiViewModelList = null;
          myBoltsAnchorCompressionGrid = null;
          myBoltTimberGrid = null;
        }

        // The flag is set on both paths, so even a call with disposing false blocks any later
        // cleanup.
        this.disposed = true;
      }
    }
    #endregion IDisposable Members

    #region EventHandlers

    /// <summary>
    /// Passes the sender and arguments unchanged to VisibilityManager.OnSortingStateChanged.
    /// </summary>
    private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
    {
      VisibilityManager.OnSortingStateChanged(sender, e);
    }

    #endregion EventHandlers
  }
}
