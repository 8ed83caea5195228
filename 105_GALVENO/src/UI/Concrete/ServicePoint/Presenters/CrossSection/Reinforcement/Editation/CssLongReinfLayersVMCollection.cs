using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CI.Common;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.InputData;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	/// <summary>
	/// Collection of long reinforcement layers view model
	/// </summary>
	public class CssLongReinfLayersVMCollection : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rcsModeler">Model of RCS</param>
		/// <param name="mprlControler">Control material,profiles and rebars</param>
		public CssLongReinfLayersVMCollection(IRcsModeler rcsModeler, IMprlItemToProjectControl mprlControler)
		{
			RcsModeler = rcsModeler;
			MprlControler = mprlControler;
		}

		/// <summary>
		/// These collections are static, so every instance of this class shares them. Initialize or
		/// a refresh on one instance clears and refills the tables that any other instance shows.
		/// </summary>
		private static ObservableCollection<CssLongReinfLayerVMData> presentedDataBar = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedData = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerInLine = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerOnEdge = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerOnSlabEdge = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerInCorners = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerNoCornersDistBars = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerNoCornersBarsOnDist = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedLayerOnTrapezoidSheet = new ObservableCollection<CssLongReinfLayerVMData>();
		private static ObservableCollection<CssLongReinfLayerVMData> presentedNonUniformLayerByDistance = new ObservableCollection<CssLongReinfLayerVMData>();
		/// <summary>
		/// Only one of these per-table selections is meant to be non-null at a time. Each Selected*
		/// setter clears the others before it stores its own value.
		/// </summary>
		private CssLongReinfLayerVMData selectedLayer;
		private CssLongReinfLayerVMData selectedLayerBar;
		private CssLongReinfLayerVMData selectedLayerInLine;
		private CssLongReinfLayerVMData selectedLayerOnEdge;
		private CssLongReinfLayerVMData selectedLayerOnSlabEdge;
		private CssLongReinfLayerVMData selectedLayerInCorners;
		private CssLongReinfLayerVMData selectedLayerNoCornersDistBars;
		private CssLongReinfLayerVMData selectedLayerNoCornersBarsOnDist;
		private CssLongReinfLayerVMData selectedLayerOnTrapezoidSheet;
		private IEnumerable selectedItemsLayerBar;
		private CssLongReinfLayerVMData selectedNonUniformLayerByDistance;

		/// <summary>
		/// Cell index for layer row and column for edit shear looped bar
		/// </summary>
		private int[] currentCellLayerBar = new int[2];

		/// <summary>
		/// Provide index for layers, column, row
		/// </summary>
		public int[] CurrentCellLayerBar
		{
			get
			{
				return this.currentCellLayerBar;
			}

			set
			{
				if (this.currentCellLayerBar != value)
				{
					this.currentCellLayerBar = value;
				}
			}
		}

		/// <summary>
		/// Provide selected items in layer bar collection
		/// First item is selected layer and second is bar
		/// </summary>
		public IEnumerable SelectedItemsLayerBar
		{
			get
			{
				return this.selectedItemsLayerBar;
			}

			set
			{
				if (this.selectedItemsLayerBar != value)
				{
					this.selectedItemsLayerBar = value;
				}
			}
		}

		/// <summary>
		/// Model of RCS
		/// </summary>		
		public IRcsModeler RcsModeler { get; private set; }

		/// <summary>
		/// Controls material, profiles and rebars
		/// </summary>
		public IMprlItemToProjectControl MprlControler { get; private set; }

		/// <summary>
		/// Presented data for the bent-up distance if user keep value empty
		/// </summary>
		public double DefaultBentUpDistance { get; set; }

		/// <summary>
		/// Representing for data grid collection layers uniform between 2 edges or points and unit rings
		/// </summary>
		public ICollectionView PresentedData { get; private set; }

		/// <summary>
		/// Representing for data grid collection layers in line
		/// </summary>
		public ICollectionView PresentedLayerInLine { get; private set; }

		/// <summary>
		/// Representing for data grid collection single bars
		/// </summary>
		public ICollectionView PresentedDataBar { get; private set; }

		/// <summary>
		/// Representing for data grid collection layers on edge
		/// </summary>
		public ICollectionView PresentedLayerOnEdge { get; private set; }

		/// <summary>
		/// Representing for data grid collection layers on edge
		/// </summary>
		public ICollectionView PresentedLayerOnSlabEdge { get; private set; }

		/// <summary>
		/// Representing for data grid collection bars in corners
		/// </summary>
		public ICollectionView PresentedLayerInCorners { get; private set; }

		/// <summary>
		/// Representing for data grid collection groups of layers uniform on stirrup edge without corners
		/// </summary>
		public ICollectionView PresentedLayerNoCornersDistBars { get; private set; }

		/// <summary>
		/// Representing for data grid collection single bars on stirrup edge in distance
		/// </summary>
		public ICollectionView PresentedLayerNoCornersBarsOnDist { get; private set; }

		/// <summary>
		/// Representing for data grid collection layers on Trapezoidal deck blade
		/// </summary>
		public ICollectionView PresentedLayerOnTrapezoidSheet { get; private set; }

		/// <summary>
		/// Representing for data grid collection layers nonuniform by distance
		/// </summary>
		public ICollectionView PresentedNonUniformLayerByDistance { get; private set; }
		/// <summary>
		/// Indicate which type is selected
		/// </summary>
		private CssLongReinfLayerVMData selectedItem;

		/// <summary>
		/// Indicate which item is selected
		/// </summary>
		public CssLongReinfLayerVMData SelectedItem
		{
			get
			{
				return this.selectedItem;
			}

			set
			{
				// Both sides are compared by reference, so assigning the same view model again
				// does nothing. This keeps the looped-bar table from refreshing twice.
				if (value != this.selectedItem)
				{
					this.selectedItem = value;
					OnPropertyChanged("SelectedItem");

					// The looped-bar table is refreshed only when a long-reinforcement item
					// becomes selected. Clearing the selection to null leaves the looped-bar table
					// as it is.
					if (this.LoopedBarCollection != null && this.selectedItem != null)
					{
						this.LoopedBarCollection.RefreshPresenterData(null);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayer
		{
			get { return this.selectedLayer; }
			set
			{
				if (this.selectedLayer != value)
				{
					// The other table selections are cleared through their fields, so they raise
					// no notifications. Only this table and SelectedItem report the change.
					this.ClearAllSelectedObject();
					this.selectedLayer = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayer");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerBar
		{
			get { return this.selectedLayerBar; }
			set
			{
				if (this.selectedLayerBar != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerBar = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerBar");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer in line
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerInLine
		{
			get { return this.selectedLayerInLine; }
			set
			{
				if (this.selectedLayerInLine != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerInLine = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerInLine");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer on edge
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerOnEdge
		{
			get { return this.selectedLayerOnEdge; }
			set
			{
				if (this.selectedLayerOnEdge != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerOnEdge = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerOnEdge");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer on edge
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerOnSlabEdge
		{
			get { return this.selectedLayerOnSlabEdge; }
			set
			{
				if (this.selectedLayerOnSlabEdge != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerOnSlabEdge = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerOnSlabEdge");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer in corners
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerInCorners
		{
			get { return this.selectedLayerInCorners; }
			set
			{
				if (this.selectedLayerInCorners != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerInCorners = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerInCorners");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer on stirrup edge without corners
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerNoCornersDistBars
		{
			get { return this.selectedLayerNoCornersDistBars; }
			set
			{
				if (this.selectedLayerNoCornersDistBars != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerNoCornersDistBars = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerNoCornersDistBars");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer on stirrup edge without corners on distances
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerNoCornersBarsOnDist
		{
			get { return this.selectedLayerNoCornersBarsOnDist; }
			set
			{
				if (this.selectedLayerNoCornersBarsOnDist != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerNoCornersBarsOnDist = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerNoCornersBarsOnDist");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer on Trapezoidal deck blade
		/// </summary>
		public CssLongReinfLayerVMData SelectedLayerOnTrapezoidSheet
		{
			get { return this.selectedLayerOnTrapezoidSheet; }
			set
			{
				if (this.selectedLayerOnTrapezoidSheet != value)
				{
					this.ClearAllSelectedObject();
					this.selectedLayerOnTrapezoidSheet = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedLayerOnTrapezoidSheet");
				}
			}
		}

		/// <summary>
		/// Gets or sets selected layer nonuniform by distance
		/// </summary>
		public CssLongReinfLayerVMData SelectedNonUniformLayerByDistance
		{
			get { return this.selectedNonUniformLayerByDistance; }
			set
			{
				if (this.selectedNonUniformLayerByDistance != value)
				{
					this.ClearAllSelectedObject();
					this.selectedNonUniformLayerByDistance = value;
					this.SelectedItem = value;
					OnPropertyChanged("SelectedNonUniformLayerByDistance");
				}
			}
		}

		#region setting layers

		/// <summary>
		/// Gets or sets property IdenticalDiameter
		/// </summary>
		private bool identicalDiameter;
		/// <summary>
		/// Gets or sets the IdenticalDiameter is bool and all layer diameters identical
		/// </summary>
		public bool IdenticalDiameter
		{
			get { return this.identicalDiameter; }
			// Setting this flag also writes it straight into the model. Initialize sets the field
			// directly instead, so that loading never writes back to the model.
			set
			{
				if (value != this.identicalDiameter)
				{
					this.identicalDiameter = value;
					this.ReinfSection.LongReinf.AllLayersIdenticalDiameter = value;
					this.OnPropertyChanged("IdenticalDiameter");
				}
			}
		}

		/// <summary>
		/// Gets or sets property DiameterAll
		/// </summary>
		private double diameterAll;
		/// <summary>
		/// Gets or sets the DiameterAll, diameter for all bars
		/// </summary>
		[LimitingValues(0.001, 0.100)]
		public double DiameterAll
		{
			get { return this.diameterAll; }
			set
			{
				// The values are compared with a tolerance. A change smaller than that tolerance
				// does not push a new diameter into the layers.
				if (!this.diameterAll.IsEqual(value))
				{
					this.diameterAll = value;
					this.SetDiameterInLayers();
				}
			}
		}

		/// <summary>
		/// Gets or sets property IdenticalMaterial
		/// </summary>
		private bool identicalMaterial;
		/// <summary>
		/// Gets or sets the IdenticalMaterial is bool and all layer materials identical
		/// </summary>
		public bool IdenticalMaterial
		{
			get { return this.identicalMaterial; }
			set
			{
				if (value != this.identicalMaterial)
				{
					this.identicalMaterial = value;
					this.ReinfSection.LongReinf.AllLayersIdenticalMaterial = value;
					this.OnPropertyChanged("IdenticalMaterial");
				}
			}
		}

		/// <summary>
		/// Gets or sets property MaterialAll
		/// </summary>
		private IMaterial materialAll;
		/// <summary>
		/// Gets or sets the MaterialAll, material for all bars
		/// </summary>
		public IMaterial MaterialAll
		{
			get { return this.materialAll; }
			set
			{
				// Materials are compared by reference, so a different instance with equal content
				// is still applied to every layer.
				if (this.materialAll != value)
				{
					this.materialAll = value;
					this.SetMaterialInLayers();
				}
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets current collection of looped bar layers
		/// </summary>
		public LoopedBarLayersVMCollection LoopedBarCollection { get; set; }

		/// <summary>
		/// Model of reinforced section
		/// </summary>
		public IReinforcedSection ReinfSection { get; set; }

		/// <summary>
		/// Gets CheckMember, redefined for Edit Check member
		/// </summary>
		internal ICheckMember CheckMember { get; private set; }
		/// <summary>
		/// DataCollection of the data
		/// </summary>
		private IList<IReinfBarsGroupBase> ReinfData { get; set; }

		/// <summary>
		/// Get type of Slab Type
		/// </summary>
		/// <returns>two way slab type</returns>
		public TwoWaySlabType GetSlabType()
		{
			// With no check member the slab type is Undefined. Otherwise it comes from the
			// concrete member data attribute.
			return CheckMember == null ? TwoWaySlabType.Undefined : CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().TwoWaySlabType;
		}

		/// <summary>
		/// Updates all layers data and identification of the selectedBar
		/// </summary>
		/// <param name="selObject">the layer</param>
		public void UpdateSelectedObject(CssLongReinfLayerVMData selObject)
		{
			// A null object means the edit cannot be placed in one table, so every view is
			// refreshed. Nothing is rebuilt in this case, and SelectedItem is not changed.
			if (selObject == null)
			{
				this.RefreshAllTables();
				return;
			}

			// Each branch rebuilds every table except the one that holds the edited group. That
			// table keeps its view model instances, so its grid row and current cell stay in place
			// during the edit.
			if (selObject.Type == ReinfLayerType.LayerOnEdgeInclCover)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.BarsInCorners)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.NoCornersDistBars)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.NoCornerBarsOnDist)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.SingleBar || selObject.Type == ReinfLayerType.SingleBarInStirrupCorner)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.UniformSlabInclCover)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.UniformBetween2)
			{
				this.RefreshLayers();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.NonUniformLayer)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshLayersOnTrapezoidSheet();
			}
			else if (selObject.Type == ReinfLayerType.LayerOnTrapezoidSheet)
			{
				this.RefreshLayers();
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
			}
			else if (selObject.Type != ReinfLayerType.LayerOnEdgeInclCover)
			{
				this.RefreshLayersInLine();
				this.RefreshLayerBars();
				this.RefreshLayersOnEdge();
				this.RefreshLayersOnSlabEdge();
				this.RefreshLayersInCorners();
				this.RefreshLayersNoCornersDistBars();
				this.RefreshLayersNoCornersBarsOnDist();
				this.RefreshNonUniformLayerByDistance();
				this.RefreshLayersOnTrapezoidSheet();
			}

			// This is set after the rebuilds because each rebuild nulls that table's selection
			// field.
			this.SelectedItem = selObject;
		}

		/// <summary>
		/// Sets diameter in all layers in all collections but ignore units
		/// </summary>
		public void SetDiameterInLayers()
		{
			// This collects whether at least one layer reported a change. The form set ? set :
			// setN still calls SetDiameter on every layer, unlike a short-circuit ||.
			bool set = false;
			// Only SingleBar and SingleBarInStirrupCorner entries take the common diameter from
			// the single-bar table.
			foreach (var la in presentedDataBar.Where(la => la.Type == ReinfLayerType.SingleBar || la.Type == ReinfLayerType.SingleBarInStirrupCorner))
			{
				var set1 = la.SetDiameter(diameterAll);
				set = set ? set : set1;
			}

			for (var i = 0; i < presentedData.Count; i++)
			{
				var set2 = presentedData.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set2;
			}

			for (var i = 0; i < presentedLayerInLine.Count; i++)
			{
				var set2 = presentedLayerInLine.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set2;
			}

			for (var i = 0; i < presentedLayerOnEdge.Count; i++)
			{
				var set3 = presentedLayerOnEdge.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set3;
			}

			for (var i = 0; i < presentedLayerOnSlabEdge.Count; i++)
			{
				var set2 = presentedLayerOnSlabEdge.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set2;
			}

			for (var i = 0; i < presentedLayerInCorners.Count; i++)
			{
				var set4 = presentedLayerInCorners.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set4;
			}

			for (var i = 0; i < presentedLayerNoCornersDistBars.Count; i++)
			{
				var set5 = presentedLayerNoCornersDistBars.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set5;
			}

			for (var i = 0; i < presentedLayerNoCornersBarsOnDist.Count; i++)
			{
				var set6 = presentedLayerNoCornersBarsOnDist.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set6;
			}

			for (var i = 0; i < presentedLayerOnTrapezoidSheet.Count; i++)
			{
				var set7 = presentedLayerOnTrapezoidSheet.ElementAt(i).SetDiameter(diameterAll);
				set = set ? set : set7;
			}

			// Stored results are deleted once, and only if at least one layer really changed.
			// Typing the same diameter again keeps the results.
			if (set)
			{
				this.ReinfSection.DeleteResultsEvent();
			}
		}

		/// <summary>
		/// Sets material in all layers in all collections
		/// </summary>
		public void SetMaterialInLayers()
		{
			// Material is set on every table with no check for change, and this method never
			// deletes results.
			for (var i = 0; i < presentedDataBar.Count; i++)
			{
				presentedDataBar.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedData.Count; i++)
			{
				presentedData.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerInLine.Count; i++)
			{
				presentedLayerInLine.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerOnEdge.Count; i++)
			{
				presentedLayerOnEdge.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerOnSlabEdge.Count; i++)
			{
				presentedLayerOnSlabEdge.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerInCorners.Count; i++)
			{
				presentedLayerInCorners.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerNoCornersDistBars.Count; i++)
			{
				presentedLayerNoCornersDistBars.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerNoCornersBarsOnDist.Count; i++)
			{
				presentedLayerNoCornersBarsOnDist.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedLayerOnTrapezoidSheet.Count; i++)
			{
				presentedLayerOnTrapezoidSheet.ElementAt(i).Material = this.materialAll;
			}

			for (var i = 0; i < presentedNonUniformLayerByDistance.Count; i++)
			{
				presentedNonUniformLayerByDistance.ElementAt(i).Material = this.materialAll;
			}
		}

		/// <summary>
		/// Set type of layer, for example next and previous group with type layer
		/// </summary>
		/// <param name="selectedObject">IReinfBarsGroupBase</param>
		public void SetSelectedItem(IReinfBarsGroupBase selectedObject)
		{
			// Tables are searched in a fixed order and the first match wins. A null group, or one
			// found in no table, leaves the current selection unchanged.
			if (selectedObject != null)
			{
				// Equals on the model group decides the match, not the view model identity.
				var selbar = presentedDataBar.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (selbar != null)
				{
					this.SelectedLayerBar = selbar;
					return;
				}

				var sel = presentedData.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (sel != null)
				{
					this.SelectedLayer = sel;
					return;
				}

				var selll = presentedLayerInLine.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (selll != null)
				{
					this.SelectedLayerInLine = selll;
					return;
				}

				var slayOnEdge = presentedLayerOnEdge.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (slayOnEdge != null)
				{
					this.SelectedLayerOnEdge = slayOnEdge;
					return;
				}

				var slayOnSlabEdge = presentedLayerOnSlabEdge.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (slayOnSlabEdge != null)
				{
					this.SelectedLayerOnSlabEdge = slayOnSlabEdge;
					return;
				}

				var sbarsInCorn = presentedLayerInCorners.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (sbarsInCorn != null)
				{
					this.SelectedLayerInCorners = sbarsInCorn;
					return;
				}

				var slayerNoCorners = presentedLayerNoCornersDistBars.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (slayerNoCorners != null)
				{
					this.SelectedLayerNoCornersDistBars = slayerNoCorners;
					return;
				}

				var slayerNoCornersDist = presentedLayerNoCornersBarsOnDist.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (slayerNoCornersDist != null)
				{
					this.SelectedLayerNoCornersBarsOnDist = slayerNoCornersDist;
					return;
				}

				var slayerTrap = presentedLayerOnTrapezoidSheet.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (slayerTrap != null)
				{
					this.SelectedLayerOnTrapezoidSheet = slayerTrap;
					return;
				}

				var snonUniDist = presentedNonUniformLayerByDistance.Where(l => l.ReinfLayerBase.Equals(selectedObject)).FirstOrDefault();
				if (snonUniDist != null)
				{
					this.SelectedNonUniformLayerByDistance = snonUniDist;
					return;
				}
			}
		}

		/// <summary>
		/// The reinforcements model data class must implement IReinforcementData and specifically cross section reinforcement
		/// must be of type CrossSecReinforcementData
		/// Fill collections and initiates property
		/// </summary>
		/// <param name="reinfSection">model of data</param>
		/// <param name="concreteSetup">concreteSetup</param>
		/// <param name="selected">selected bar</param>
		/// <param name="selectedLoopedBar">selected bar loop</param>
		/// <param name="checkMember">actual check member</param>
		/// <param name="lcsRotation">Lcs rotation</param>
		public void Initialize(IReinforcedSection reinfSection, ICalculationSetup concreteSetup, IReinfBarsGroupBase selected, IShearLoopedBars selectedLoopedBar,
			ICheckMember checkMember, double lcsRotation)
		{
			// Release runs first so the handler is removed from the previous Groups list.
			// Otherwise edits to an old section would still rebuild these tables.
			this.Release();
			this.ClearAllSelectedObject();
			this.SelectedItem = null;
			this.ReinfSection = reinfSection;
			this.CheckMember = checkMember;
			this.ReinfData = reinfSection.LongReinf.Groups;
			this.lcsRotation = lcsRotation;
			// Bent-up defaults must be written into the model before the single-bar view models
			// are built, since those models copy the bar values.
			this.CheckBentUpProperties(this.ReinfData);
			this.AddDataInCollection(this.ReinfData, selected);
			// The default view is taken after each fill. The static collection keeps its identity
			// across Initialize calls, so the same view object is returned each time.
			this.PresentedData = CollectionViewSource.GetDefaultView(presentedData);
			this.AddLayerInLineInCollection(this.ReinfData, selected);
			this.PresentedLayerInLine = CollectionViewSource.GetDefaultView(presentedLayerInLine);
			this.AddDataBarInCollection(this.ReinfData, selected);
			this.PresentedDataBar = CollectionViewSource.GetDefaultView(presentedDataBar);
			this.AddLayerOnEdgeInCollection(this.ReinfData, selected);
			this.PresentedLayerOnEdge = CollectionViewSource.GetDefaultView(presentedLayerOnEdge);
			this.AddLayerOnSlabEdgeInCollection(this.ReinfData, selected);
			this.PresentedLayerOnSlabEdge = CollectionViewSource.GetDefaultView(presentedLayerOnSlabEdge);
			this.AddLayerInCornersInCollection(this.ReinfData, selected);
			this.PresentedLayerInCorners = CollectionViewSource.GetDefaultView(presentedLayerInCorners);
			this.AddLayerNoCornersDistBarsInCollection(this.ReinfData, selected);
			this.PresentedLayerNoCornersDistBars = CollectionViewSource.GetDefaultView(presentedLayerNoCornersDistBars);
			this.AddLayerNoCornersBarsOnDistInCollection(this.ReinfData, selected);
			this.PresentedLayerNoCornersBarsOnDist = CollectionViewSource.GetDefaultView(presentedLayerNoCornersBarsOnDist);
			this.AddLayerOnTrapezoidSheetInCollection(this.ReinfData, selected);
			this.PresentedLayerOnTrapezoidSheet = CollectionViewSource.GetDefaultView(presentedLayerOnTrapezoidSheet);
			this.AddNonUniformLayerByDistanceInCollection(this.ReinfData, selected);
			this.PresentedNonUniformLayerByDistance = CollectionViewSource.GetDefaultView(presentedNonUniformLayerByDistance);
			// These are set through the fields, so the model flag is not written back. With zero
			// or one group the flag is always false.
			this.identicalDiameter = this.ReinfSection.LongReinf.Groups.Count > 1 && this.ReinfSection.LongReinf.GetAllLayersIdenticalDiameter();
			this.identicalMaterial = this.ReinfSection.LongReinf.Groups.Count > 1 && this.ReinfSection.LongReinf.GetAllLayersIdenticalMaterial();
			// The common diameter and material come from the first bar of the first group. With no
			// groups, or an empty first group, they stay 0 and null.
			this.diameterAll = 0;
			this.materialAll = null;
			var listRebars = this.ReinfSection.LongReinf.Groups.FirstOrDefault();
			if (listRebars != null)
			{
				var firstRebar = listRebars.Bars.FirstOrDefault();
				if (firstRebar != null)
				{
					this.diameterAll = firstRebar.Diameter;
					this.materialAll = firstRebar.Material;
				}
			}

			// A looped-bar table exists only for a two-way slab section that has at least one
			// looped bar. In every other case it stays null.
			this.LoopedBarCollection = null;

			if (reinfSection.TwoWaySlabSection() && this.ReinfSection.ShearReinf != null && this.ReinfSection.ShearReinf.LoopedBars.Count > 0)
			{
				this.LoopedBarCollection = new LoopedBarLayersVMCollection(MprlControler);
				// ClearSelectedItem is passed in so that a selection in the looped-bar table can
				// clear the long-reinforcement selection.
				this.LoopedBarCollection.Initialize(reinfSection.ShearReinf.LoopedBars, selectedLoopedBar, this.ClearSelectedItem);
			}

			((INotifyCollectionChanged)this.ReinfData).CollectionChanged += this.Data_CollectionChanged;
		}

		/// <summary>
		/// Release all collections and nulls reference
		/// </summary>
		public void Release()
		{
			// The handler is removed before the list reference is dropped. A second Release is
			// harmless because the list is then null.
			if (this.ReinfData != null)
			{
				((INotifyCollectionChanged)this.ReinfData).CollectionChanged -= this.Data_CollectionChanged;
				this.ReinfData = null;
			}

			this.CheckMember = null;
			this.ReinfSection = null;
		}

		/// <summary>
		/// Refresh all sub layers after changes
		/// </summary>
		internal void RefreshAllTables()
		{
			this.PresentedData.Refresh();
			this.PresentedLayerInLine.Refresh();
			this.PresentedDataBar.Refresh();
			this.PresentedLayerOnEdge.Refresh();
			this.PresentedLayerOnSlabEdge.Refresh();
			this.PresentedLayerInCorners.Refresh();
			this.PresentedLayerNoCornersDistBars.Refresh();
			this.PresentedLayerNoCornersBarsOnDist.Refresh();
			this.PresentedLayerOnTrapezoidSheet.Refresh();
			this.PresentedNonUniformLayerByDistance.Refresh();
		}

		/// <summary>
		/// Occurs when collection changed to recreate collection
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">NotifyCollectionChangedEventArgs</param>
		private void Data_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Any change to the group list, whatever the action, rebuilds all tables. Null is
			// passed as the selection, so every table loses its selected row.
			var sendCollection = sender as IList<IReinfBarsGroupBase>;
			this.AddDataInCollection(sendCollection, null);
			this.AddLayerInLineInCollection(sendCollection, null);
			this.AddDataBarInCollection(sendCollection, null);
			this.AddLayerOnEdgeInCollection(sendCollection, null);
			this.AddLayerOnSlabEdgeInCollection(sendCollection, null);
			this.AddLayerInCornersInCollection(sendCollection, null);
			this.AddLayerNoCornersDistBarsInCollection(sendCollection, null);
			this.AddLayerNoCornersBarsOnDistInCollection(sendCollection, null);
			this.AddLayerOnTrapezoidSheetInCollection(sendCollection, null);
			this.AddNonUniformLayerByDistanceInCollection(sendCollection, null);

			this.PresentedData.Refresh();
			this.PresentedLayerInLine.Refresh();
			this.PresentedDataBar.Refresh();
			this.PresentedLayerOnEdge.Refresh();
			this.PresentedLayerOnSlabEdge.Refresh();
			this.PresentedLayerInCorners.Refresh();
			this.PresentedLayerNoCornersDistBars.Refresh();
			this.PresentedLayerNoCornersBarsOnDist.Refresh();
			this.PresentedLayerOnTrapezoidSheet.Refresh();
			this.PresentedNonUniformLayerByDistance.Refresh();
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddDataInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedData.Clear();
			// Standard groups exclude in-line and between-two-points layers and layers on a
			// trapezoidal sheet edge. Those have their own tables.
			foreach (var l in data.Where(l => AddStandardLayer(l) && !AddLayerInLine(l) && !(l.TypeInputPosition is BarTypePosLayerOnTrapezoidSlabEdge)))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedData.Add(newVM);
				// A matching group selects its new row. The setter clears the other tables'
				// selections first.
				if (selected != null && l == selected)
				{
					this.SelectedLayer = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in data collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddLayerInLineInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerInLine.Clear();
			// A group appears here only if it passes the standard test and is an in-line or
			// between-two-points layer.
			foreach (var l in data.Where(l => AddStandardLayer(l) && AddLayerInLine(l)))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerInLine.Add(newVM);
				if (selected != null && l == selected)
				{
					this.SelectedLayerInLine = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// If bar inclination is 0, default bent up properties are set to the bar
		/// </summary>
		/// <param name="data">Layers set on the cross-section</param>
		private void CheckBentUpProperties(IList<IReinfBarsGroupBase> data)
		{
			double defDist = this.GetDefaultBentUpDistance();
			foreach (var l in data.Where(l => AddSingleBarLayer(l)))
			{
				// Each single-bar group is assumed to hold at least one bar.
				IReinfBarBase f = l.Bars.FirstOrDefault();
				if (f.BarInclXZ.IsZero())
				{
					// The default inclination is π/4, which is 45°. The distance comes from
					// GetDefaultBentUpDistance, so it is never zero or negative.
					f.SetDefaultBentUpParameters(0.0, Math.PI / 4.0, 0, defDist, null);
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddDataBarInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedDataBar.Clear();
			// A single-bar group is shown through its first bar, and the row id is the bar id, not
			// the group id.
			foreach (var l in data.Where(l => AddSingleBarLayer(l)))
			{
				var bar = l.Bars.FirstOrDefault();
				var newVM = new CssLongReinfLayerVMData(l, bar.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial,
					BentUpBar = bar.BentUpBar,
					InclXZ = bar.BarInclXZ.IsZero() ? Math.PI / 4.0 : bar.BarInclXZ,
					InclYZ = bar.BarInclYZ,
					BentUpDist = bar.BentUpDistance.IsLesserOrEqual(0.0) ? this.GetDefaultBentUpDistance() : bar.BentUpDistance,
					ReinforcementType = bar.ReinforcementType,
					MandrelDiameter = bar.MandrelDiameter == 0 ? 4 : bar.MandrelDiameter
				};
				presentedDataBar.Add(newVM);
				if (selected != null && l == selected)
				{
					this.SelectedLayerBar = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected layer on edge</param>
		private void AddLayerOnEdgeInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerOnEdge.Clear();
			// Both the plain and the pure cross-section edge kinds with cover go into this table.
			// AddStandardLayer excludes both of them.
			foreach (
				var l in
					data.Where(
						l => l.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || l.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerOnEdge.Add(newVM);
				// Here selected may be null. No group in the list is null, so null never matches a
				// row.
				if (l == selected)
				{
					this.SelectedLayerOnEdge = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected layer on edge on slab</param>
		private void AddLayerOnSlabEdgeInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerOnSlabEdge.Clear();
			// This applies only outside a two-way slab section, where LayerOnSlabEdgeInclCover can
			// return true.
			foreach (var l in data.Where(l => LayerOnSlabEdgeInclCover(l)))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerOnSlabEdge.Add(newVM);
				if (l == selected)
				{
					this.SelectedLayerOnSlabEdge = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddLayerInCornersInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerInCorners.Clear();
			// The test is on the concrete class, not on TypeInputPosition. AddStandardLayer
			// excludes the same class.
			foreach (var l in data.Where(l => l is ReinfBarsGroupUniformAllCorners))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerInCorners.Add(newVM);
				if (l == selected)
				{
					this.SelectedLayerInCorners = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddLayerNoCornersDistBarsInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerNoCornersDistBars.Clear();
			foreach (var l in data.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerNoCornersDistBars.Add(newVM);
				if (l == selected)
				{
					this.SelectedLayerNoCornersDistBars = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected bar in layer</param>
		private void AddLayerNoCornersBarsOnDistInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerNoCornersBarsOnDist.Clear();
			foreach (var l in data.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerNoCornersBarsOnDist.Add(newVM);
				if (l == selected)
				{
					this.SelectedLayerNoCornersBarsOnDist = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">selected layer on Trapezoidal deck blade</param>
		private void AddLayerOnTrapezoidSheetInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedLayerOnTrapezoidSheet.Clear();
			foreach (var l in data.Where(l => l.TypeInputPosition is BarTypePosLayerOnTrapezoidSlabEdge))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedLayerOnTrapezoidSheet.Add(newVM);
				if (l == selected)
				{
					this.SelectedLayerOnTrapezoidSheet = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Add data in collection
		/// </summary>
		/// <param name="data">data model</param>
		/// <param name="selected">bar group nonuniform by distance</param>
		private void AddNonUniformLayerByDistanceInCollection(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected)
		{
			presentedNonUniformLayerByDistance.Clear();
			// The test is on IReinfBarsGroupNonUniformByDiameter. AddStandardLayer excludes every
			// ReinfBarsGroupNonUniformBase.
			foreach (var l in data.Where(l => l is IReinfBarsGroupNonUniformByDiameter))
			{
				var newVM = new CssLongReinfLayerVMData(l, l.Id, this.ReinfSection, MprlControler, this.lcsRotation)
				{
					IsMaterialEnable = !this.IdenticalMaterial
				};
				presentedNonUniformLayerByDistance.Add(newVM);
				if (l == selected)
				{
					this.SelectedNonUniformLayerByDistance = newVM;
					this.SelectedItem = newVM;
				}
			}
		}

		/// <summary>
		/// Rotation of the LCS
		/// </summary>
		private double lcsRotation;

		/// <summary>
		/// Return default distance
		/// </summary>
		/// <returns>dist</returns>
		private double GetDefaultBentUpDistance()
		{
			// NaN, zero and negative values all fall back to 1.0. For example,
			// DefaultBentUpDistance = 0.5 gives 0.5, and -1 or NaN gives 1.0.
			return double.IsNaN(this.DefaultBentUpDistance) || this.DefaultBentUpDistance.IsLesserOrEqual(0.0) ? 1.0 : this.DefaultBentUpDistance;
		}
		/// <summary>
		/// Clear reference of all selection variable
		/// </summary>
		private void ClearAllSelectedObject()
		{
			this.selectedLayer = null;
			this.selectedLayerBar = null;
			this.selectedLayerInLine = null;
			this.selectedLayerOnEdge = null;
			this.selectedLayerOnSlabEdge = null;
			this.selectedLayerInCorners = null;
			this.selectedLayerNoCornersDistBars = null;
			this.selectedLayerNoCornersBarsOnDist = null;
			this.selectedLayerOnTrapezoidSheet = null;
			this.selectedNonUniformLayerByDistance = null;
		}

		/// <summary>
		/// Add standard template of layers
		/// </summary>
		/// <param name="layer">group layer</param>
		/// <returns>true or false</returns>
		private bool AddStandardLayer(IReinfBarsGroupBase layer)
		{
			// The order of the checks does not matter, since each one only returns false. A layer
			// that fails every check is standard unless it is a single bar.
			if (layer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || layer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
			{
				return false;
			}
			if (layer is ReinfBarsGroupUniformAllCorners)
			{
				return false;
			}

			// Slab-edge layers with cover are taken out only outside two-way slab sections. In a
			// two-way slab they stay standard.
			if (!ReinfSection.TwoWaySlabSection() && layer is IReinfBarsGroupUniformSlab && LayerOnSlabEdgeInclCover(layer))
			{
				return false;
			}

			if (layer.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint)
			{
				return false;
			}

			if (layer is ReinfBarsGroupNonUniformBase)
			{
				return false;
			}

			return !AddSingleBarLayer(layer);
		}

		/// <summary>
		/// Indicate if add layer in line
		/// </summary>
		/// <param name="layer">bar layer</param>
		/// <returns>true or false</returns>
		private bool AddLayerInLine(IReinfBarsGroupBase layer)
		{
			// Between-two-points layers share the in-line table.
			if (layer.TypeInputPosition is BarTypePosLayerInLine || layer.TypeInputPosition is BarTypePosLayerBetween2Points)
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Indicate if add single bar layers
		/// </summary>
		/// <param name="layer">bar layer</param>
		/// <returns>true or false</returns>
		private bool AddSingleBarLayer(IReinfBarsGroupBase layer)
		{
			return layer is ReinfBarsGroupSingle;
		}

		/// <summary>
		/// Refresh standard layers
		/// </summary>
		private void RefreshLayers()
		{
			// The field is cleared without notification before the rebuild. The rebuild passes a
			// null selection, so no row is reselected.
			this.selectedLayer = null;
			// This reads ReinfSection directly, so it requires Initialize to have run and Release
			// not to have been called yet.
			this.AddDataInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedData.Refresh();
		}

		/// <summary>
		/// Refresh layers in line
		/// </summary>
		private void RefreshLayersInLine()
		{
			this.selectedLayerInLine = null;
			this.AddLayerInLineInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerInLine.Refresh();
		}

		/// <summary>
		/// Refresh layers with single bars
		/// </summary>
		private void RefreshLayerBars()
		{
			this.selectedLayerBar = null;
			this.AddDataBarInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedDataBar.Refresh();
		}

		/// <summary>
		/// Refresh layers on Edge
		/// </summary>
		private void RefreshLayersOnEdge()
		{
			this.selectedLayerOnEdge = null;
			this.AddLayerOnEdgeInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerOnEdge.Refresh();
		}

		/// <summary>
		/// Refresh layers on Slab Edge
		/// </summary>
		private void RefreshLayersOnSlabEdge()
		{
			this.selectedLayerOnSlabEdge = null;
			this.AddLayerOnSlabEdgeInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerOnSlabEdge.Refresh();
		}

		/// <summary>
		/// Refresh layers in corners
		/// </summary>
		private void RefreshLayersInCorners()
		{
			this.selectedLayerInCorners = null;
			this.AddLayerInCornersInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerInCorners.Refresh();
		}

		/// <summary>
		/// Refresh layers on edge without corners
		/// </summary>
		private void RefreshLayersNoCornersDistBars()
		{
			this.selectedLayerNoCornersDistBars = null;
			this.AddLayerNoCornersDistBarsInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerNoCornersDistBars.Refresh();
		}

		/// <summary>
		/// Refresh layers on edge without corners in distance
		/// </summary>
		private void RefreshLayersNoCornersBarsOnDist()
		{
			this.selectedLayerNoCornersBarsOnDist = null;
			this.AddLayerNoCornersBarsOnDistInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerNoCornersBarsOnDist.Refresh();
		}

		/// <summary>
		/// Refresh layers on Trapezoidal deck blade
		/// </summary>
		private void RefreshLayersOnTrapezoidSheet()
		{
			this.selectedLayerOnTrapezoidSheet = null;
			this.AddLayerOnTrapezoidSheetInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedLayerOnTrapezoidSheet.Refresh();
		}

		/// <summary>
		/// Refresh layers nonuniform by distance on one side of the section, for example top of the beam
		/// </summary>
		private void RefreshNonUniformLayerByDistance()
		{
			this.selectedNonUniformLayerByDistance = null;
			this.AddNonUniformLayerByDistanceInCollection(ReinfSection.LongReinf.Groups, null);
			this.PresentedNonUniformLayerByDistance.Refresh();
		}
		/// <summary>
		/// Indicate if check cover of slab if slab is on edge and is uniform with cover type to of concrete edge
		/// </summary>
		/// <param name="layer">group layer</param>
		/// <returns>true or false</returns>
		private bool LayerOnSlabEdgeInclCover(IReinfBarsGroupBase layer)
		{
			// This is true only for a uniform slab group on a cross-section edge whose cover is
			// measured to the concrete edge, and never in a two-way slab section.
			if (!ReinfSection.TwoWaySlabSection() && layer is IReinfBarsGroupUniformSlab && layer.TypeInputPosition is BarTypePosLayerOnCssEdge &&
				(layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.LayerCoverToConcreteEdge)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Clear selected object
		/// </summary>
		/// <returns>true, not get any result</returns>
		private bool? ClearSelectedItem()
		{
			// SelectedItem is set to null after the fields are cleared. The SelectedItem setter
			// skips the looped-bar refresh when the value is null.
			this.ClearAllSelectedObject();
			this.SelectedItem = null;
			// Only the standard table is rebuilt here. The other tables keep their rows, and their
			// selection fields have already been cleared.
			this.RefreshLayers();
			return true;
		}
	}
}
