/*
 * Shows check results as tabs, one per result table, and keeps the selected tab in step with the
 * view model passed to the constructor. When the view model reports a change to SelectedTable, the
 * matching tab is selected. When the user picks a tab, SelectedTable and ActualItemTable are
 * written back, and grid columns are shown or hidden from view-model flags read at that moment.
 * Columns are matched by their binding path, either against one property name or against a list of
 * names. Dispose unhooks the view-model event and detaches the grids from their lists.
 */
using System;
using System.Linq;
using System.Windows.Controls;

using ConModeler.ConnectionPlugIn._04_Check.View;
using ConModeler.ConnectionPlugIn.ViewModel;

using SyneLin.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
	public partial class CheckViewCAN : UserControl, IDisposable
	{
		#region Constructors and Destructors

		/// <summary>
		/// DataContext is set before InitializeComponent so bindings resolve as the markup loads.
		/// The PropertyChanged handler uses tab fields that InitializeComponent creates, so
		/// SelectedTable must not change before the constructor returns.
		/// </summary>
		public CheckViewCAN(TaskCheckVM vm)
		{
			myVm = vm;
			myVm.PropertyChanged += myVm_PropertyChanged;
			DataContext = vm;

			InitializeComponent();
		}

        #endregion

        #region EventHandlers

        /// <summary>
        /// Other property names are ignored. A table value with no case here throws
        /// NotImplementedException, so a new table value needs both a case and a tab.
        /// </summary>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(myVm.SelectedTable))
			{
				switch (myVm.SelectedTable)
				{
					case CheckSetupData.TypeTable.Analysis:
						myAnalysisTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.TotalCapacity:
						myTotalCapacityTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.PlateDeformation:
						myPlatesDeformationTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Plate:
						myPlatesTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Bolt:
						myBoltsTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltAnchor:
						myBoltsTab_anchors.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.PreBolt:
						myBoltsTab_pretension.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Weld:
						myWeldsTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.ConcreteBlock:
						myCBlocksTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BasePlateShearResistance:
						myShearResistanceTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Stiffness:
						myStiffnessTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.AxialStiffness:
						myStiffnessAxialTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Buckling:
						myBucklingTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.TimberBolt:
						myBoltTimberTab.IsSelected = true;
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
					case CheckSetupData.TypeTable.FatigueWeld:
						myFatigueWeldsTab.IsSelected = true;
						break;
					default:
						throw new NotImplementedException();
				}
			}
		}


		/// <summary>
		/// Only AddedItems[0] is read, so each change must add at least one item. If a tab's
		/// backing list on the view model is null, the tab still shows but SelectedTable and
		/// ActualItemTable keep their old values. Otherwise the branch sets SelectedTable, then
		/// copies the list's ActualId so the view model knows the current row in that table.
		/// </summary>
		private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
		{
			Telerik.Windows.Controls.RadSelectionChangedEventArgs a = e;
			if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myPlatesTab)
			{
				if (myVm.Plates != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
					myVm.ActualItemTable = myVm.Plates.ActualId;
					// The string names must equal the column binding paths exactly; if none match,
					// SetColumnVisibility changes nothing.
					SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");
					// The limit-status column appears only while the fatigue tables are visible.
					SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, nameof(PlateCheckResDataInfoVM.LimitCheckStatus));
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myPlatesDeformationTab)
			{
				if (myVm.PlatesDeformation != null)
				{
					// This branch sets no ActualItemTable, so it keeps the value left by the
					// previous table.
					myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myBoltsTab)
			{
				if (myVm.Bolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Bolt;
					myVm.ActualItemTable = myVm.Bolts.ActualId;
					SetColumnVisibility_Bolts();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myBoltTimberTab)
			{
				if (myVm.BoltsTimber != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.TimberBolt;
					myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myBoltsTab_anchors)
			{
				if (myVm.BoltsAnchor != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltAnchor;
					myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
					SetColumnVisibility_Anchors();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myBoltsTab_pretension)
			{
				if (myVm.PreBolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.PreBolt;
					myVm.ActualItemTable = myVm.PreBolts.ActualId;
					// Reuses the bolt column setup, which also sets the Detailing column of the
					// pretension grid. Either bolt tab therefore updates both grids.
					SetColumnVisibility_Bolts();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myWeldsTab)
			{
				if (myVm.Welds != null)
				{
					// ActualItemTable is reset to 0 before SelectedTable changes. During the
					// switch it then holds 0 instead of the previous table's id.
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
					myVm.ActualItemTable = myVm.Welds.ActualId;
					SetColumnVisibility(myWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
					SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myFatigueWeldsTab)
			{
				if (myVm.FatigueWelds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeld;
					myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myCBlocksTab)
			{
				if (myVm.ConcreteBlocks != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlock;
					myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myAnalysisTab)
			{
				if (myVm.Analysis != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
					// The analysis table has no current-row id, so only the solver message column
					// is set.
					SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myShearResistanceTab)
			{
				if (myVm.BasePlateShear != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShearResistance;
					myVm.ActualItemTable = myVm.BasePlateShear.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myStiffnessTab)
			{
				if (myVm.Stiffnesess != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Stiffness;
					myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myStiffnessAxialTab)
			{
				if (myVm.StiffnesessAxial != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.AxialStiffness;
					myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myBucklingTab)
			{
				if (myVm.Bucklings != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
					myVm.ActualItemTable = myVm.Bucklings.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myTotalCapacityTab)
			{
				if (myVm.TotalCapacity != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
					myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myFatigueTab)
			{
				if (myVm.Fatigues != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Fatigue;
					myVm.ActualItemTable = myVm.Fatigues.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myFatigueSectionTab)
			{
				if (myVm.FatigueSections != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSection;
					myVm.ActualItemTable = myVm.FatigueSections.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myFatigueBoltTab)
			{
				if (myVm.FatigueBolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
					myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)a.AddedItems[0] == myFatigueAnchorTab)
			{
				if (myVm.FatigueAnchors != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchor;
					myVm.ActualItemTable = myVm.FatigueAnchors.ActualId;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Flags are read from the view model on each call, so changing a flag takes effect the
		/// next time a bolt tab is selected.
		/// </summary>
		private void SetColumnVisibility_Bolts()
		{
			// Cone breakout shows only when both IsBp and IsConeBreakout are true. For example,
			// IsBp true with IsConeBreakout false hides it.
			SetColumnVisibility(myBoltsGrid, myVm.IsBp && myVm.IsConeBreakout, nameof(BoltCheckResDataVM.ConeBreakoutResistance));
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, nameof(BoltCheckResDataVM.BoltShearForceString));
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, nameof(BoltCheckResDataVM.UnityCheckShear));
			SetColumnVisibility(myBoltsGrid, myVm.IsBolts, nameof(BoltCheckResDataVM.InteractionTensionShear));

			SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, nameof(BoltCheckResDataVM.BoltAssemblyName));
			SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			// The anchor form of the interaction and the anchor shear resistance appear only when
			// bolt shear is available and IsBp holds.
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable && myVm.IsBp, nameof(BoltCheckResDataVM.InteractionTensionShearAnchor));
			SetColumnVisibility(myBoltsGridInfo, myVm.IsBoltShearAvailable && myVm.IsBp, nameof(BoltCheckResDataInfoVM.BoltShearResistanceAnchor));
			// The main grid always hides the anchor shear resistance; it shows only in the info
			// grid, under the rule above.
			SetColumnVisibility(myBoltsGrid, false, nameof(BoltCheckResDataVM.BoltShearResistanceAnchor));
			SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Builds in place the union of view property names for every anchor in the list. Names
		/// already present are skipped. For example, anchors giving [A,B] then [B,C] yield [A,B,C].
		/// A null or empty list adds nothing.
		/// </summary>
		private void AnchorageViewPropertiesCollector(System.Collections.Generic.List<string> viewProperties, SyneLin.WsBase.DiViewModelList<BoltCheckResDataVM> boltAnchor)
		{
			if (boltAnchor.List != null && boltAnchor.List.Count > 0)
			{
				foreach (var b in boltAnchor.List)
				{
					var additionalViewProperties = PrideZa.ConnectionBasicTypes.AnchorageTypeFactory.GetAnchorageType(b.Wrapper.CloneSource()).GetViewProperties()
						.Where(a => !viewProperties.Any(v => v.Equals(a))).ToList();
					viewProperties.AddRange(additionalViewProperties);
				}
			}
		}

		private void SetColumnVisibility_Anchors()
		{
			// The names from tension and compression anchors go into one shared list, so both
			// grids get the same column set.
			var viewProperties = new System.Collections.Generic.List<string>();
			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);

			SetColumnVisibilityByAnchorageCalculationType(viewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

			// The Detailing columns are set after the anchorage pass. That pass sets every plain
			// data column visible, so setting Detailing earlier would be overwritten.
			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Plain data columns are always made visible. Converter columns show only if their binding
		/// path is in visiblePropNames. A converter column with no binding or path keeps its
		/// current visibility. Other column kinds are left as they are.
		/// </summary>
		private void SetColumnVisibilityByAnchorageCalculationType(System.Collections.Generic.IList<string> visiblePropNames, params Telerik.Windows.Controls.RadGridView[] radGridViews)
		{
			var allColums = radGridViews.SelectMany(r => r.Columns);
			foreach (var column in allColums)
			{
				if (column is GridViewDataColumn)
				{
					column.IsVisible = true;
				}
				else if (column is GridViewConvertDataColumn)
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
		/// Sets isvisible on every column of the grid whose binding path equals itemName, so
		/// several columns bound to one property all change together. Only plain data and converter
		/// columns are checked.
		/// </summary>
		private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
		{
			foreach (var item in radGridView.Columns)
			{
				if (item is GridViewDataColumn)
				{
					GridViewDataColumn dc = item as GridViewDataColumn;
					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
					{
						item.IsVisible = isvisible;
					}
				}
				else if (item is GridViewConvertDataColumn)
				{
					GridViewConvertDataColumn dc = item as GridViewConvertDataColumn;
					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
					{
						item.IsVisible = isvisible;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// The myVM.
		/// </summary>
		private TaskCheckVM myVm;


		#region IDisposable Support
		private bool disposed = false; // To detect redundant calls

		/// <summary>
		/// This is the standard dispose pattern: managed cleanup runs once, and the finalizer is
		/// suppressed.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// The disposed flag makes a second call do nothing, so the handler is never removed
			// twice.
			if (!disposed)
			{
				if (disposing)
				{
					// Removing the handler stops the view model's event from keeping this control
					// reachable and from selecting tabs on a disposed view.
					myVm.PropertyChanged -= myVm_PropertyChanged;

					// Clearing each grid's list breaks the grid's link to the view-model data it
					// was showing.
					myBoltsGrid.DiViewModelList = null;
					myBoltsGridInfo.DiViewModelList = null;
					myPreBoltsGrid.DiViewModelList = null;

					myPlatesGrid.DiViewModelList = null;
					myPlatesGridInfo.DiViewModelList = null;
					myWeldsGrid.DiViewModelList = null;
					myBucklingGrid.DiViewModelList = null;
					myStiffnessGridAxial.DiViewModelList = null;
					myStiffnessGrid.DiViewModelList = null;
					myAnalysisGrid.DiViewModelList = null;
					myBoltsGrid = null;
					myBoltsGridInfo = null;
					myTotalCapacityGrid.DiViewModelList = null;
				}

				// This is set even when disposing is false, so later calls skip cleanup either
				// way.
				disposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Sorting changes on the grids are passed to the shared VisibilityManager handler
		/// unchanged.
		/// </summary>
		private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
		{
			VisibilityManager.OnSortingStateChanged(sender, e);
		}
	}
}
