/*
 * Shows check-result tables as tabs in a WPF control and keeps the selected tab in step with the
 * view model's SelectedTable in both directions. When the view model reports a SelectedTable
 * change, the matching tab is selected. When the user picks a tab, the selection handler writes
 * SelectedTable and ActualItemTable back to the view model. It then shows or hides grid columns
 * using flags read from the view model, matching columns by their binding path. Dispose detaches
 * the view model's PropertyChanged handler, so the view model's event no longer holds a reference
 * to this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using ConModeler.ConnectionPlugIn._04_Check.View;

using SyneLin.Controls;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase;
using PrideZa.ConnectionBasicTypes;
using Telerik.Windows.Controls;
using GridViewDataColumn = SyneLin.Controls.GridViewDataColumn;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace ConModeler.ConnectionPlugIn.View.AUS
{
	/// <summary>
	/// Interaction logic for CheckViewAUS.xaml
	/// </summary>
	public partial class CheckViewAUS : UserControl, IDisposable
	{
		#region Private fields

		/// <summary>
		/// Serves as DataContext, as the target of tab-selection writes and as the source of every
		/// column-visibility flag. Its PropertyChanged handler is removed in Dispose.
		/// </summary>
		private TaskCheckVM myVm;
		/// <summary>
		/// Set once by Dispose(bool), so a second Dispose does not try to unsubscribe again.
		/// </summary>
		private bool disposed = false;


		#endregion  Private fields

		#region Constructor

		/// <summary>
		/// The view model is wired up and set as DataContext before InitializeComponent, so XAML
		/// bindings resolve against it as soon as the elements are built.
		/// </summary>
		public CheckViewAUS(TaskCheckVM vm)
		{
			myVm = vm;
			myVm.PropertyChanged += myVm_PropertyChanged;
			this.DataContext = vm;

			InitializeComponent();
		}

		#endregion Constructor

		#region Eventhandlers

		/// <summary>
		/// Reacts only to the exact property name "SelectedTable" and ignores every other
		/// notification. A TypeTable value with no case leaves the current tab as it is. Setting
		/// IsSelected raises radTabControl_SelectionChanged, which writes the same table type back
		/// to the view model.
		/// </summary>
		private void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedTable")
			{
				switch (myVm.SelectedTable)
				{
					case CheckSetupData.TypeTable.Analysis:
						this.myAnalysisTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Total:
						this.myTotalCapacityTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.DeformationPlat:
						this.myPlatesDeformationTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Plates:
						this.myPlatesTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Bolts:
						this.myBoltsTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltsAnchor:
						this.myBoltsTab_anchors.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltsPreStress:
						this.myBoltsTab_pretension.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Welds:
						this.myWeldsTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.ConcreteBlocks:
						this.myCBlocksTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.ShearResistance:
						this.myShearResistanceTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.StiffnessData:
						this.myStiffnessTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.StiffnessAxial:
						this.myStiffnessAxialTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Buckling:
						this.myBucklingTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltTimber:
						this.myBoltTimberTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Fatigue:
						this.myFatigueTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.FatigueSection:
						this.myFatigueSectionTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.FatigueBolt:
						this.myFatigueBoltTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.FatigueAnchor:
						this.myFatigueAnchorTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.FatigueWelds:
						this.myFatigueWeldsTab.IsSelected = true;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Takes the first added item as a RadTabItem, so each event must carry at least one added
		/// tab item. Each branch acts only when its data list is non-null. If the list is null,
		/// SelectedTable and ActualItemTable stay unchanged. A tab with no branch does nothing.
		/// </summary>
		private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
		{
			var addedSelection = (RadTabItem)e.AddedItems[0];

			if (addedSelection == this.myPlatesTab)
			{
				if (myVm.Plates != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Plates;
					// Copies the plates table's ActualId into the view model's ActualItemTable.
					myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(this.myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
					// Both gamma columns live on the info grid and are driven by the same flag.
					SetColumnVisibility(this.myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
					SetColumnVisibility(this.myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");

					// LimitCheckStatus is visible only when the view model's fatigue tables are
					// visible.
					SetColumnVisibility(this.myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
				}
			}
			else if (addedSelection == this.myPlatesDeformationTab)
			{
				if (myVm.PlatesDeformation != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.DeformationPlat;
				}
			}
			else if (addedSelection == this.myBoltsTab)
			{
				if (myVm.Bolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Bolts;
					myVm.ActualItemTable = myVm.Bolts.ActualId;
					// The bolts and pretension tabs share one helper, which also sets the
					// Detailing column of the anchor and pretension grids.
					SetColumnVisibility_Bolts();
				}
			}
			else if (addedSelection == this.myBoltTimberTab)
			{
				if (myVm.BoltsTimber != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
					myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
				}
			}
			else if (addedSelection == this.myBoltsTab_anchors)
			{
				if (myVm.BoltsAnchor != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltsAnchor;
					myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
					SetColumnVisibility_Anchors();
				}
			}
			else if (addedSelection == this.myBoltsTab_pretension)
			{
				if (myVm.PreBolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltsPreStress;
					myVm.ActualItemTable = myVm.PreBolts.ActualId;
					SetColumnVisibility_Bolts();
				}
			}
			else if (addedSelection == this.myWeldsTab)
			{
				if(myVm.Welds != null)
				{
					// Writing 0 first means the final assignment differs from the previous value
					// whenever ActualId is non-zero. For example, an old value of 3 and an
					// ActualId of 3 still go 3 → 0 → 3. The same reset precedes the stiffness,
					// buckling, total and fatigue-weld branches.
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Welds;
					myVm.ActualItemTable = myVm.Welds.ActualId;
          
					// Turns the material and plastic strain/capacity columns on or off with the
					// view model's weld flags. The Detailing column is set last by
					// SetColumnVisibility_Welds.
					SetColumnVisibility(this.myWeldsGrid,myVm.WeldMaterialVisible, "MaterialName");
					SetColumnVisibility(this.myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(this.myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");

					SetColumnVisibility_Welds();
				}
			}
			else if (addedSelection == this.myCBlocksTab )
			{
				if (myVm.ConcreteBlocks != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.ConcreteBlocks;
					myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
				}
			}
			else if (addedSelection == this.myAnalysisTab)
			{
				if (myVm.Analysis != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
					// Only the Message column of the analysis grid is toggled here; the rest keep
					// their state.
					SetColumnVisibility(this.myAnalysisGrid, myVm.SolverMessageVisible, "Message");
				}
			}
			else if (addedSelection == this.myShearResistanceTab)
			{
				if (myVm.BasePlateShear != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.ShearResistance;
					myVm.ActualItemTable = myVm.BasePlateShear.ActualId;
					// Rebuilds the whole shear grid's column set, unlike the single-column toggles
					// used on other tabs.
					SetColumnVisivility_BasePlateShear();
				}
			}
			else if (addedSelection == this.myStiffnessTab)
			{
				if (myVm.Stiffnesess != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessData;
					myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
				}
			}
			else if (addedSelection == this.myStiffnessAxialTab)
			{
				if (myVm.StiffnesessAxial != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
					myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
				}
			}
			else if (addedSelection == this.myBucklingTab)
			{
				if (myVm.Bucklings != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
					myVm.ActualItemTable = myVm.Bucklings.ActualId;
				}
			}
			else if (addedSelection == this.myTotalCapacityTab)
			{
				if (myVm.TotalCapacity != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Total;
					myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
				}
			}
			else if (addedSelection == this.myFatigueWeldsTab)
			{
				if (myVm.FatigueWelds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
					myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
					// Uses the same weld flags and column names as the ordinary welds tab, but on
					// the fatigue-weld grid.
					SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
					SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
				}
			}
			else if (addedSelection == this.myFatigueTab)
			{
				if (myVm.Fatigues != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Fatigue;
					myVm.ActualItemTable = myVm.Fatigues.ActualId;
				}
			}	
			else if (addedSelection == this.myFatigueSectionTab)
			{
				if (myVm.FatigueSections != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSection;
					myVm.ActualItemTable = myVm.FatigueSections.ActualId;
				}
			}				
			else if (addedSelection == this.myFatigueBoltTab)
			{
				if (myVm.FatigueBolts != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolt;
					myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
				}
			}
			else if (addedSelection == this.myFatigueAnchorTab)
			{
				if (myVm.FatigueAnchors != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchor;
					myVm.ActualItemTable = myVm.FatigueAnchors.ActualId;
				}
			}
		}

		/// <summary>
		/// Each call changes only the column whose binding path matches the name, and leaves every
		/// other column as it is. Example: IsBoltShearAvailable true and IsBp false shows the shear
		/// force and shear unity columns but hides InteractionTensionShearAnchor.
		/// </summary>
		private void SetColumnVisibility_Bolts()
		{
			SetColumnVisibility(this.myBoltsGrid, myVm.IsBp && myVm.IsConeBreakout, "ConeBreakoutResistance");
			SetColumnVisibility(this.myBoltsGrid, myVm.IsBoltShearAvailable, "BoltShearForceString");
			SetColumnVisibility(this.myBoltsGrid, myVm.IsBoltShearAvailable, "UnityCheckShear");
			SetColumnVisibility(this.myBoltsGrid, myVm.IsBolts, "InteractionTensionShear");
			SetColumnVisibility(this.myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
			SetColumnVisibility(this.myBoltsGrid, myVm.IsDetailing, "Detailing");
			SetColumnVisibility(this.myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
			SetColumnVisibility(this.myBoltsGrid, myVm.IsBoltShearAvailable && myVm.IsBp, "InteractionTensionShearAnchor");
			// BoltShearResistanceAnchor can appear in the info grid, while the next line always
			// hides it in the main bolts grid.
			SetColumnVisibility(this.myBoltsGridInfo, myVm.IsBoltShearAvailable && myVm.IsBp, "BoltShearResistanceAnchor");
			SetColumnVisibility(this.myBoltsGrid, false, "BoltShearResistanceAnchor");
			SetColumnVisibility(this.myPreBoltsGrid, myVm.IsDetailing, "Detailing");
		}

		/// <summary>
		/// Builds one shared list of property names from the tension and compression anchor lists.
		/// It then applies that list to three grids at once.
		/// </summary>
		private void SetColumnVisibility_Anchors()
		{
			List<string> viewProperties = new List<string>();

			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);

			SetColumnVisibilityByAnchorageCalculationType(viewProperties, this.myBoltsAnchorGrid, this.myBoltsAnchorCompressionGrid, this.myBoltsAnchorGridInfo);

			// Detailing is set after the type-based pass, because that pass makes every
			// GridViewDataColumn visible. These calls then override it.
			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
			SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, "Detailing");
		}

		/// <summary>
		/// Collect all properties to be shown in the view
		/// </summary>
		/// <param name="viewProperties">the list in which the properties will be collected</param>
		/// <param name="boltAnchor">the collection from which to obtain got information</param>
		private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
		{
			// A null or empty List adds nothing. The boltAnchor argument itself is dereferenced
			// and must not be null.
			if (boltAnchor.List != null && boltAnchor.List.Count > 0)
			{
				foreach (BoltCheckResDataVM bAnchor in boltAnchor.List)
				{
					// Each row's source is cloned and cast to IAnchorCheckResData. The factory
					// picks the anchorage type that supplies the property names to show.
					var dataSource = (IAnchorCheckResData)bAnchor.Wrapper.CloneSource();
					var anchorType = AnchorageTypeFactory.GetAnchorageType(dataSource);

					// Keeps only names not yet collected, so the list stays a union. For example,
					// one anchor giving A,B and another giving B,C yields A,B,C.
					IList<string> viewProps = anchorType.GetViewProperties().Where(a => !viewProperties.Any(v => v.Equals(a))).ToList();
					viewProperties.AddRange(viewProps);
				}
			}
		}

		private void SetColumnVisibility_Welds()
		{
			SetColumnVisibility(this.myWeldsGrid, myVm.IsDetailing, "Detailing");
		}

		/// <summary>
		/// Picks one of two fixed column sets depending on whether any shear iron exists. Every
		/// column not named in the chosen set is hidden.
		/// </summary>
		private void SetColumnVisivility_BasePlateShear()
		{
			if (myVm.IsAnyShearIron)
			{
				var visibleProps = new string[] {
					"Status",
					"Name",
					"LoadCase",
					"ShearLugForce",				 
					"ShearLugProjectionArea",
					"AvcConeBreakoutArea",
					"Pbr",
					"Vcb",
					"UnityCheck"
				};

				SetColumnVisibility(myShearResistanceGrid, visibleProps);
			}
			else
			{
				var visibleProps = new string[] {
					"Status",
					"Name",
					"LoadCase",
					"V",
					"Nsd",
					"FrictionCoefficient",
					"Vr",
					"UnityCheck"
				};

				SetColumnVisibility(myShearResistanceGrid, visibleProps);
			}

		}

		/// <summary>
		/// Set the visibility of the columns of a grid by the analysis type applied
		/// </summary>
		/// <param name="visiblePropNames">list of the property names present in the view model, for which if corresponding they have to be shown</param>
		/// <param name="radGridViews">The grids in which to set the visibility of the columns.</param>
		private void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
		{
			// Columns of the SyneLin GridViewDataColumn type are always made visible, whatever the
			// list holds. A GridViewConvertDataColumn is visible only if its binding path appears
			// in the list. Convert columns without a path, and columns of other types, keep their
			// current visibility.
			foreach (var column in radGridViews.SelectMany(r => r.Columns))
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
		/// Hides each column first and then decides again. Data columns match a name by binding
		/// path, or by header text when they have no path. Convert columns with a binding path
		/// match by that path; those without one stay hidden. Columns of any other type are always
		/// shown. Names are compared case-sensitively with Equals.
		/// </summary>
		private void SetColumnVisibility(RadGridView radGridView, params string[] visiblePropNames)
		{
			foreach (var column in radGridView.Columns)
			{
				column.IsVisible = false;

				if (column is GridViewDataColumn)
				{
					var dc = column as GridViewDataColumn;
					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
					{
						column.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
					}
					else
					{
						// Columns without a binding path are matched by the string form of their
						// header instead.
						column.IsVisible = visiblePropNames.Any(p => p.Equals(((GridViewColumn)dc).Header.ToString()));
					}
				}
				else if (column is GridViewConvertDataColumn)
				{
					var dc = column as GridViewConvertDataColumn;
					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
					{
						column.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
					}
				}
				else
				{
					// Columns that are neither data nor convert columns stay visible regardless of
					// the list.
					column.IsVisible = true;
				}

				
			}
		}

		/// <summary>
		/// Changes only data or convert columns whose binding path equals itemName exactly. Header
		/// text is not consulted. If no column matches, nothing changes, and several matching
		/// columns all get the same value.
		/// </summary>
		private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
		{
			foreach (var column in radGridView.Columns)
			{
				if (column is GridViewDataColumn)
				{
					GridViewDataColumn dc = column as GridViewDataColumn;

					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
					{
						column.IsVisible = isvisible;
					}
				}
				else if (column is GridViewConvertDataColumn)
				{
					GridViewConvertDataColumn dc = column as GridViewConvertDataColumn;

					if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null && dc.DataMemberBinding.Path.Path == itemName)
					{
						column.IsVisible = isvisible;
					}
				}
			}
		}


		#endregion Eventhandlers

		#region Public methods

		/// <summary>
		/// Follows the usual dispose pattern; the only cleanup is detaching from the view model's
		/// PropertyChanged event.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Calling this again does nothing. With disposing false it only marks the object disposed
		/// without touching the view model.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing && myVm != null)
				{
					myVm.PropertyChanged -= myVm_PropertyChanged;
				}
				disposed = true;
			}
		}

		/// <summary>
		/// Hands grid sort-state changes to VisibilityManager unchanged.
		/// </summary>
		private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<SortingState> e)
		{
			VisibilityManager.OnSortingStateChanged(sender, e);
		}

		#endregion Private methods
	}
}
