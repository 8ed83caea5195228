/*
 * Drives the connection check results task: it keeps one selectable row list for each kind of
 * check table, and every list is built over a single CheckResultsDataWr that is refilled from
 * callback-based service calls. New results come in through GetDesignCheckResults and
 * GetDesignCheckResultsBuckling. These replace the wrapper content and drop the cached check view
 * so bindings rebuild it, and the table getters then refresh their lists lazily when counts drift.
 * Selecting a row writes its id into the CheckSetupDataWr, whose OnChanged handler syncs the
 * selected row, chooses the load case and requests scene, legend and detail regeneration. The
 * detail drawing and chart exist only between Enter and Leave and are redrawn on idle through a
 * flag. Header and visibility properties switch texts and tables by design code, analysis check
 * type and which result kinds are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using GALVENO;
using SyneLin;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Connections.Data;
using SyneLin.Controls;
using SyneLin.Controls.CartesianChart;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;
using Unity;
using ConModeler.ConnectionPlugIn.DataContract;
using CurrentExtremState = ConModeler.ConnectionPlugIn.ExtremCase;

namespace ConModeler.ConnectionPlugIn
{
	public class TaskCheckVM : VMControllerChild<ConnectionEditorVM, CheckSetupDataWr, IConnectionEditorDAL>
	{
		#region Fields

		/// <summary>
		/// Raised by anything that needs the detail picture or chart redrawn; OnIdle consumes it,
		/// so several requests within one idle cycle lead to a single RaiseDetailViewRegenerate
		/// call.
		/// </summary>
		private bool bDetailViewRegen;

		/// <summary>
		/// Holds the title of the current chart, copied from the ChartTitle element of the last
		/// chart model received. The chart control reads it through the lambda given in Enter, so a
		/// new title shows without recreating the control.
		/// </summary>
		string myChartTitle = "";

		/// <summary>
		/// Project info pairs fetched by the ProjectItem getter. Null means they were never
		/// requested; an empty list, as left by CheckResultsClean, means they are due for a
		/// refetch.
		/// </summary>
		private List<Tuple<string, string>> myProjectItem;
		/// <summary>
		/// Each list from here on wraps the matching collection of myResultsWr and tracks the
		/// selected row through ActualId and ActualItem. The public getters return a list only when
		/// check results exist.
		/// </summary>
		private DiViewModelList<SummaryCheckResDataVM> mySummary;
		private DiViewModelList<AnalysisCheckResDataVM> myAnalysis;
		private DiViewModelList<PlateCheckLocalDeformationVM> myPlatesDeformation;
		private DiViewModelList<PlateCheckResDataVM> myPlates;
		private DiViewModelList<PlateCheckResDataInfoVM> myPlatesInfo;
		private DiViewModelList<BoltCheckResDataVM> myBolts;
		private DiViewModelList<BoltCheckResDataVM> myPreBolts;
		private DiViewModelList<BoltCheckResDataVM> myBoltsAnchor;
		private DiViewModelList<BoltCheckResDataInfoVM> myBoltsInfo;
		private DiViewModelList<BoltCheckResDataInfoVM> myPreBoltsInfo;
		private DiViewModelList<BoltCheckResDataInfoVM> myBoltsAnchorInfo;
		private DiViewModelList<BoltCheckResDataTimberVM> myBoltsTimber;
		private DiViewModelList<WeldCheckResDataVM> myWelds;
		private DiViewModelList<WeldCheckResDataInfoVM> myWeldsInfo;
		private DiViewModelList<ConcreteBlockCheckResDataVM> myConcreteBlocks;
		private DiViewModelList<BasePlateShearCheckResDataVM> myBasePlateShear;
		private DiViewModelList<StiffnessChekDataVM> myStiffness;
		private DiViewModelList<StiffnessChekDataVM> myStiffnessAxial;
		private DiViewModelList<BucklingChekDataVM> myBuckling;
		private DiViewModelList<AnalysisCheckResDataVM> myTotalCapacity;
		private DiViewModelList<BoltCheckResDataVM> myBoltsAnchorCompression;
		private DiViewModelList<FatigueCheckResDataVM> myFatigueChecks;
		private DiViewModelList<FatigueCheckResDataVM> myFatigueSectionsChecks;
		private DiViewModelList<FatigueBoltCheckResDataVM> myFatigueBoltsChecks;
		private DiViewModelList<FatigueBoltCheckResDataVM> myFatigueAnchorsChecks;
		private DiViewModelList<WeldCheckResDataVM> myFatigueWelds;
		/// <summary>
		/// Shared source for every table. The lists read their rows from it, UpdateSource replaces
		/// its content, Clean empties it, and its Is... flags drive the visibility properties.
		/// </summary>
		private CheckResultsDataWr myResultsWr;

		// picture interface
		private Drawing2DControl myDetailDrawing;

		/// <summary>
		/// The chart and its presenter share one grid cell with myDetailDrawing, and the selected
		/// table decides which of the two is visible. All of these controls are created in Enter
		/// and set to null in Leave, hence the null checks wherever they are touched.
		/// </summary>
		private CartesianChartControl myChartControl;
		private RadChartViewPresenter myChartPresenter;
		/// <summary>
		/// Content returned by DetailedView; it holds the grid with the drawing and the chart.
		/// </summary>
		private ContentControl myDetailView;

        /// <summary>
        /// Data panel returned by GetDataControl. It is created once, bound to CheckView, and
        /// dropped when unit settings change so it is rebuilt with the new units.
        /// </summary>
        Control myDataView;
        /// <summary>
        /// Table view built by CheckViewFactory for the current design code. It is set to null,
        /// after Dispose when it implements IDisposable, whenever results or units change, so the
        /// next CheckView read builds a fresh one.
        /// </summary>
        Control myCheckView;
		#endregion

		#region Constructor

		/// <summary>
		/// Subscribes to the owner's result changes and builds every list over myResultsWr. Only
		/// lists whose rows can drive the picture get a selection handler; the summary and the info
		/// lists get none, so selecting in them never changes Setup.ActualItemTable. The two
		/// stiffness lists use their own handlers because they also record which stiffness kind is
		/// active. OnDispose detaches the same handlers, so any handler added here must also be
		/// removed there.
		/// </summary>
		public TaskCheckVM( ConnectionEditorVM owner )
			: base( owner )
		{
			// Raised whenever the owner's check results change; the handler refetches both the
			// normal and the buckling results.
			Owner.CheckResultsChanged += OnCheckResultsChanged;

			// wrapper of table print
			myResultsWr = new CheckResultsDataWr(myOwner.Wrapper);

			// summary
			mySummary = new DiViewModelList<SummaryCheckResDataVM>(Container, myResultsWr.Summary);

			// utilization
			myAnalysis = new DiViewModelList<AnalysisCheckResDataVM>(Container, myResultsWr.Analysis);
			// The compiler picks the Tables_OnChangedActualItem overload whose parameter types
			// match the row type of the list, so a list with a new row type needs a matching
			// overload.
			myAnalysis.OnChangedActualItem += Tables_OnChangedActualItem;

			// Total CapacityCheck Results
			myTotalCapacity = new DiViewModelList<AnalysisCheckResDataVM>(Container, myResultsWr.TotalCapacity);
			myTotalCapacity.OnChangedActualItem += Tables_OnChangedActualItem;

			// LocalDeformation
			myPlatesDeformation = new DiViewModelList<PlateCheckLocalDeformationVM>(Container, myResultsWr.PlatesDeformation);
			myPlatesDeformation.OnChangedActualItem += Tables_OnChangedActualItem;

			// plastic stress and strain
			myPlates = new DiViewModelList<PlateCheckResDataVM>(Container, myResultsWr.Plates);
			myPlates.OnChangedActualItem += Tables_OnChangedActualItem;
			myPlatesInfo = new DiViewModelList<PlateCheckResDataInfoVM>(Container, myResultsWr.PlatesInfo);

			// bolts table
			myBolts = new DiViewModelList<BoltCheckResDataVM>(Container, myResultsWr.Bolts);
			myBolts.OnChangedActualItem += Tables_OnChangedActualItem;
			myBoltsInfo = new DiViewModelList<BoltCheckResDataInfoVM>(Container, myResultsWr.BoltsInfo);
			myBoltsAnchorInfo = new DiViewModelList<BoltCheckResDataInfoVM>(Container, myResultsWr.BoltsAnchorInfo);
			myBoltsTimber = new DiViewModelList<BoltCheckResDataTimberVM>(Container, myResultsWr.BoltCheckResDataTimbers);
			myBoltsTimber.OnChangedActualItem += Tables_OnChangedActualItem;
			myBoltsAnchor = new DiViewModelList<BoltCheckResDataVM>(Container, myResultsWr.BoltsAnchor);
			myBoltsAnchor.OnChangedActualItem += Tables_OnChangedActualItem;
			myPreBolts = new DiViewModelList<BoltCheckResDataVM>(Container, myResultsWr.PreBolts);
			myPreBolts.OnChangedActualItem += Tables_OnChangedActualItem;
			myPreBoltsInfo = new DiViewModelList<BoltCheckResDataInfoVM>(Container, myResultsWr.PreBoltsInfo);
			myBoltsAnchorCompression = new DiViewModelList<BoltCheckResDataVM>(Container, myResultsWr.BoltsAnchorCompression);
			myBoltsAnchorCompression.OnChangedActualItem += Tables_OnChangedActualItem;

			// welds
			myWelds = new DiViewModelList<WeldCheckResDataVM>(Container, myResultsWr.Welds);
			myWelds.OnChangedActualItem += Tables_OnChangedActualItem;
			myWeldsInfo = new DiViewModelList<WeldCheckResDataInfoVM>(Container, myResultsWr.WeldsInfo);
			myFatigueWelds = new DiViewModelList<WeldCheckResDataVM>(Container, myResultsWr.FatigueWelds);
			myFatigueWelds.OnChangedActualItem += Tables_OnChangedActualItem;

			// concrete blocks
			myConcreteBlocks = new DiViewModelList<ConcreteBlockCheckResDataVM>(Container, myResultsWr.ConcreteBlocks);
			myConcreteBlocks.OnChangedActualItem += Tables_OnChangedActualItem;

			// base plate shear
			myBasePlateShear = new DiViewModelList<BasePlateShearCheckResDataVM>(Container, myResultsWr.BasePlateShear);
			myBasePlateShear.OnChangedActualItem += Tables_OnChangedActualItem;

			//stiffness bending
			myStiffness = new DiViewModelList<StiffnessChekDataVM>(Container, myResultsWr.Stiffnesses);
			myStiffness.OnChangedActualItem += BendingStiffness_OnChangedActualItem;
			myStiffnessAxial = new DiViewModelList<StiffnessChekDataVM>(Container, myResultsWr.StiffnessesAxial);
			myStiffnessAxial.OnChangedActualItem += AxialStiffness_OnChangedActualItem;

			//buckling
			myBuckling = new DiViewModelList<BucklingChekDataVM>(Container, myResultsWr.Bucklings);
			myBuckling.OnChangedActualItem += Tables_OnChangedActualItem;

			//fatigue bolt
			myFatigueChecks = new DiViewModelList<FatigueCheckResDataVM>(Container, myResultsWr.FatigueChecks);
			myFatigueChecks.OnChangedActualItem += Tables_OnChangedActualItem;
			myFatigueSectionsChecks = new DiViewModelList<FatigueCheckResDataVM>(Container, myResultsWr.FatigueSectionsChecks);
			myFatigueSectionsChecks.OnChangedActualItem += Tables_OnChangedActualItem;
			myFatigueBoltsChecks = new DiViewModelList<FatigueBoltCheckResDataVM>(Container, myResultsWr.FatigueBoltChecks);
			myFatigueBoltsChecks.OnChangedActualItem += Tables_OnChangedActualItem;
			myFatigueAnchorsChecks = new DiViewModelList<FatigueBoltCheckResDataVM>(Container, myResultsWr.FatigueAnchorChecks);
			myFatigueAnchorsChecks.OnChangedActualItem += Tables_OnChangedActualItem;
		}

		#endregion

		#region Action

		/// <summary>
		/// Actions call's back from Interface appearing above presentation (window, ribbon).
		/// </summary>
		/// <param name="arg">Argument of requested action.</param>
		protected override void OnAction( string arg )
		{
			// This string must match the CommandParameter of the gallery menu item built in Enter,
			// since that menu item routes its clicks through this method.
			if ( arg == "AddDetailIntoGallery" )
			{
				// Passes the current drawing setup and check setup values to the service, so the
				// picture placed in the gallery is built from the same settings as the detail
				// view.
				myService.Add2DPictureIntoGallery( myOwner.SetupWrapper.GetValue(), Setup.GetValue(), null);
			}

			// The base class is called for every argument, including the gallery action, so
			// actions it handles keep working.
			base.OnAction( arg );
		}

		/// <summary>
		/// Callback to get actual state of action.
		/// </summary>
		/// <param name="arg">Argument of requested action.</param>
		protected override bool CanAction( string arg )
		{
			if ( arg == "AddDetailIntoGallery" )
			{
				// The gallery action is always reported as available, even before any results
				// exist.
				return true;
			}

			return base.CanAction( arg );
		}

		#endregion

		#region Event handling

		private void OnCheckResultsChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			// Refreshes the normal check tables and the visibility bindings; the buckling fetch
			// follows so the buckling data and its picture are regenerated as well.
			UpdateCheckData();

			// this is here because we have to regenerate picture
			UpdateCheckDataBuckling();
		}

		/// <summary>
		/// Every overload follows the same pattern. A null new item, which means the selection was
		/// cleared, is ignored and the previous id stays in the setup. A real row writes its id
		/// into the setup, which goes through Setup_OnChanged to pick the load case and redraw.
		/// </summary>
		private void Tables_OnChangedActualItem(FatigueCheckResDataVM old_, FatigueCheckResDataVM new_)
		{
			if (new_ != null)
			{
				this.Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem(FatigueBoltCheckResDataVM old_, FatigueBoltCheckResDataVM new_)
		{
			if (new_ != null)
			{
				this.Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem(BucklingChekDataVM old_, BucklingChekDataVM new_)
		{
			if (new_ != null)
			{
				this.Setup.ActualItemTable = new_.Id;
			}
		}

		/// <summary>
		/// Handle event when actual item for bending stiffness changed on the GUI 
		/// </summary>
		private void BendingStiffness_OnChangedActualItem(StiffnessChekDataVM old_, StiffnessChekDataVM new_)
		{
			if (new_ != null)
			{
				// The stiffness kind is set before the id. When the id change starts the
				// regeneration, the setup therefore already says which stiffness chart to draw.
				Setup.ActualStiffness = CheckSetupData.TypeStiffness.Bending;
				Setup.ActualItemTable = new_.Id;
			}
		}

		/// <summary>
		/// Handle event when actual item for axial stiffness changed on the GUI
		/// </summary>
		private void AxialStiffness_OnChangedActualItem( StiffnessChekDataVM old_, StiffnessChekDataVM new_)
		{
			if (new_ != null)
			{
				// Same order as for bending: the axial kind is set first, so the regeneration
				// started by the id change sees it.
				Setup.ActualStiffness = CheckSetupData.TypeStiffness.Axial;
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( ProjectCheckResDataVM old_, ProjectCheckResDataVM new_ )
		{
		}
		/// <summary>
		/// Used by both the utilisation list and the total capacity list, since both hold
		/// AnalysisCheckResDataVM rows.
		/// </summary>
		private void Tables_OnChangedActualItem( AnalysisCheckResDataVM old_, AnalysisCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( PlateCheckResDataVM old_, PlateCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( PlateCheckLocalDeformationVM old_, PlateCheckLocalDeformationVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( BoltCheckResDataVM old_, BoltCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( BoltCheckResDataTimberVM old_, BoltCheckResDataTimberVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( WeldCheckResDataVM old_, WeldCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( ConcreteBlockCheckResDataVM old_, ConcreteBlockCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		private void Tables_OnChangedActualItem( BasePlateShearCheckResDataVM old_, BasePlateShearCheckResDataVM new_ )
		{
			if ( new_ != null )
			{
				Setup.ActualItemTable = new_.Id;
			}
		}

		#endregion

		#region Properties

		public DiViewModelList<SummaryCheckResDataVM> Summary
		{
			get
			{
				// Returns null until results exist, so bound tables stay empty. Callers such as
				// ResultsData and the Visible properties check for null.
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				// Only the counts are compared. When the list count differs from the wrapper
				// collection, for example after new results were loaded, Refresh(null) rebuilds
				// the list on read. A change that keeps the count is not detected here. Every
				// table getter below follows this pattern.
				if ( myResultsWr.Summary.Count != mySummary.List.Count )
				{
					mySummary.Refresh( null );
				}

				return mySummary;
			}
		}

		public List<Tuple<string, string>> ProjectItem
		{
			get
			{
				if ( myProjectItem == null )
				{
					// The first read starts the fetch and returns null. The callback stores the
					// list and raises ProjectItem, so the binding reads again and gets the data.
					myService.GetProjectInfo( ( List<Tuple<string, string>> lst ) =>
					{
						myProjectItem = lst;
						OnPropertyChanged( "ProjectItem" );
					} );
				}

				// we have append is regenertion
				if ( myProjectItem != null && myProjectItem.Count == 0 )
				{
					// An empty list, as left by CheckResultsClean, starts another fetch. The
					// property is raised only for a non-empty answer; otherwise an empty reply
					// would make the binding read again, which would refetch, and so on without
					// end.
					myService.GetProjectInfo( ( List<Tuple<string, string>> lst ) =>
					{
						myProjectItem = lst;
						if ( myProjectItem.Any() )
						{
							OnPropertyChanged( "ProjectItem" );
						}
					} );
				}

				return myProjectItem;
			}
		}

		public DiViewModelList<AnalysisCheckResDataVM> Analysis
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Analysis.Count != myAnalysis.List.Count )
				{
					myAnalysis.Refresh( null );
				}

				return myAnalysis;
			}
		}

		public DiViewModelList<AnalysisCheckResDataVM> TotalCapacity
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.TotalCapacity.Count != myTotalCapacity.List.Count )
				{
					myTotalCapacity.Refresh( null );
				}

				return myTotalCapacity;
			}
		}

		public DiViewModelList<PlateCheckResDataVM> Plates
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Plates.Count != myPlates.List.Count )
				{
					myPlates.Refresh( null );
				}

				return myPlates;
			}
		}

		public DiViewModelList<PlateCheckLocalDeformationVM> PlatesDeformation
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.PlatesDeformation.Count != myPlatesDeformation.List.Count )
				{
					myPlatesDeformation.Refresh( null );
				}

				return myPlatesDeformation;
			}
		}

		public bool IsAISCSubcodeLRFD
		{
			get
			{
				// True only for the two LRFD subcodes listed. Any other subcode, and any design
				// code that has no American subcode, counts as not LRFD.
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return true;
				}

				return false;
			}
		}

		public bool IsCISC
		{
			get
			{
				// Compares the design code only; the subcode plays no part.
				if ( Owner.Wrapper.HeaderData.DesignCode == CodeType.CISC )
				{
					return true;
				}

				return false;
			}
		}

		public bool IsSnip
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignCode == CodeType.SnipRu )
				{
					return true;
				}

				return false;
			}
		}

		public string HeaderRnd
		{
			get
			{
				// The Header... properties below all repeat the LRFD test inline. They give the
				// LRFD resource text for the two LRFD subcodes and the ASD text for every other
				// subcode or code. A new LRFD subcode would have to be added to each of them and
				// to IsAISCSubcodeLRFD.
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.RnLRFD;
				}

				return Properties.Resource.RnASD;
			}
		}

		public string HeaderResSafetyFactor
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ResFactorLRFD;
				}

				return Properties.Resource.SafetyFactorASD;
			}
		}

		public string HeaderOverstrengthFactor
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.OverstrengthFactorLRFD;
				}

				return Properties.Resource.OverstrengthFactorASD;
			}
		}

		public string HeaderTensionResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.TensionLRFD;
				}

				return Properties.Resource.TensionASD;
			}
		}

		public string HeaderTensionResistanceAnchors
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.TensionLRFDAnchors;
				}

				return Properties.Resource.TensionASDAnchors;
			}
		}

		public string HeaderPnt
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.PntLRFD;
				}

				return Properties.Resource.PntASD;
			}
		}

		public string HeaderPnc
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.PncLRFD;
				}

				return Properties.Resource.PncASD;
			}
		}

		public string HeaderVn
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.VnLRFD;
				}

				return Properties.Resource.VnASD;
			}
		}

		public string HeaderMn
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.MnLRFD;
				}

				return Properties.Resource.MnASD;
			}
		}

		public string HeaderTensionForce
		{
			get
			{
				// BoltsAnchorCompression is non-null whenever results exist, even when its list is
				// empty. So this returns the regular anchor text once results are loaded and the
				// standoff anchor text only before any results arrive.
				if ( BoltsAnchorCompression != null)
				{
					return Properties.Resource.TensionForceRegularAnchors;
				}
				else
				{
					return Properties.Resource.TensionForceStandoffAnchors;
				}
			}
		}

		public string HeaderShearResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ShearLRFD;
				}

				return Properties.Resource.ShearASD;
			}
		}

		public string HeaderShearResistanceAnchors
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ShearLRFDAnchors;
				}

				return Properties.Resource.ShearASDAnchors;
			}
		}

		public string HeaderTensionConeBreakoutResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.TensionConeBreakoutLRFD;
				}

				return Properties.Resource.TensionConeBreakoutASD;
			}
		}

		public string HeaderPulloutResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.PulloutLRFD;
				}

				return Properties.Resource.PulloutASD;
			}
		}
		public string HeaderSidefaceBlowoutResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.SidefaceBlowoutLRFD;
				}

				return Properties.Resource.SidefaceBlowoutASD;
			}
		}
		public string HeaderShearConeBreakoutResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ShearConeBreakoutLRFD;
				}

				return Properties.Resource.ShearConeBreakoutASD;
			}
		}


		public string HeaderPryoutResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.PryoutLRFD;
				}

				return Properties.Resource.PryoutASD;
			}
		}

		public string HeaderSlipResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.SlipLRFD;
				}

				return Properties.Resource.SlipASD;
			}
		}

		public string HeaderSlipResistanceCoeff
		{
			get
			{
				// Same caption for every design code and subcode, unlike the LRFD/ASD pairs around
				// it.
				return Properties.Resource.SlipResistanceCoeff;
			}
		}

		public string HeaderBearingResistance
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.BearingLRFD;
				}

				return Properties.Resource.BearingASD;
			}
		}

		public string HeaderShearForceBasePlate
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ShearForceBasePlateLRFD;
				}

				return Properties.Resource.ShearForceBasePlateASD;
			}
		}

		public string HeaderShearResistanceBasePlate
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_AISC_360_16_LRFD ||
					 Owner.Wrapper.HeaderData.DesignSubcode == AmericanSubcode.EN_ACI_318_11_Ch_17_LRFD )
				{
					return Properties.Resource.ShearResistanceBasePlateLRFD;
				}

				return Properties.Resource.ShearResistanceBasePlateASD;
			}
		}

		public bool PlatesMaterialVisible
		{
			get
			{
				// A material column is only shown when there is more than one plate material row.
				// With one row, or before any results (PlatesInfo is null), it stays hidden. The
				// bolt and weld material flags below use the same rule.
				return PlatesInfo != null && PlatesInfo.List.Count > 1;
			}
		}

		public bool PlatesMaterialGamaVisible
		{
			get
			{
				// The material gamma column is tied to the EN analysis check type only, regardless
				// of results.
				return Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_EN;
			}
		}

		public bool BoltMaterialVisible
		{
			get
			{
				return BoltsInfo != null && BoltsInfo.List.Count > 1;
			}
		}

		public bool WeldMaterialVisible
		{
			get
			{
				return WeldsInfo != null && WeldsInfo.List.Count > 1;
			}
		}

		public bool WeldStrainVisible
		{
			get
			{
				// True as soon as any weld row uses plastic redistribution; an empty list gives
				// false.
				if ( Welds.List.Count > 0 )
				{
					foreach ( WeldCheckResDataVM weld in Welds.List )
					{
						if ( weld.PlasticRedistribution )
							return true;
					}
				}
				return false;
			}
		}

		public bool IsBolts
		{
			get
			{
				var isdata = false;
				// The value is copied out of the service callback. It reflects the service answer
				// only if the callback runs before GetIsDataBf returns; otherwise the default
				// false is returned. Every service-backed flag below works the same way with its
				// own default.
				myService.GetIsDataBf( ( bool bb ) =>
				{
					isdata = bb;
				} );
				return isdata;
			}
		}

		public bool IsBp
		{
			get
			{
				var isdata = false;
				myService.GetIsDataBp( ( bool bb ) =>
				{
					isdata = bb;
				} );
				return isdata;
			}
		}

		public bool IsConeBreakout
		{
			get
			{
				var coneBreakout = 0;
				myService.GetConeBreakout( ( int bb ) =>
				{
					coneBreakout = bb;
				} );
				// Reports true for any value except 8. The default 0 also counts as true when the
				// callback has not run.
				return coneBreakout != 8;
			}
		}

		public bool CanAnchorsInTensionBeChecked
		{
			get
			{
				// Only the first tension anchor row is read. With no anchor rows the anchors count
				// as checkable, so the related UI is not marked as unavailable.
				if (BoltsAnchor.List.Count > 0)
				{
					return BoltsAnchor.List.FirstOrDefault().CanAnchorsBeChecked;
				}
				else
				{
					return true;
				}
			}
		}

		public bool CanAnchorsInCompressionBeChecked
		{
			get
			{
				if ( BoltsAnchorCompression.List.Count > 0 )
				{
					return BoltsAnchorCompression.List.FirstOrDefault().CanAnchorsBeChecked;
				}
				else
				{
					return true;
				}
			}
		}

		public bool IsLeverArm
		{
			get
			{
				if ( BoltsAnchor != null && BoltsAnchor.List.Count > 0 )
				{
					// True when any tension anchor row has lever-arm base plate contact; a null or
					// empty list gives false.
					return BoltsAnchor.List.ToList().Any(b => b.BasePlateContactType == BasePlateContactType.LeverArm);
				}
				else
				{
					return false;
				}
			}
		}

		public bool AreStandoffAnchors
		{
			get
			{
				var areStandoffAnchors = false;
				myService.AreStandoffAnchors((bool bb) =>
				{
					areStandoffAnchors = bb;
				});
				return areStandoffAnchors;
			}
		}

		public bool AreAnchorsStraight
		{
			get
			{
				var areAnchorsStraight = false;
				myService.AreAnchorsStraight((bool bb) =>
				{
					areAnchorsStraight = bb;
				});
				return areAnchorsStraight;
			}
		}

		public bool AreAllBoltsShearTypesInteraction
		{
			get
			{
				var areAllBoltsShearTypesInteraction = false;
				myService.AreAllBoltsShearTypesInteraction((bool bb) =>
				{
					areAllBoltsShearTypesInteraction = bb;
				});
				return areAllBoltsShearTypesInteraction;
			}
		}

		public bool IsDetailing
		{
			get
			{
				var detailing = false;
				myService.GetDetailing((bool bb) =>
				{
					detailing = bb;
				});
				return detailing;
			}
		}

		public bool IsDetailingBoltMsg
		{
			get
			{
				// Reads the wrapper's bolt rows directly rather than the view-model list. It is
				// true as soon as one row has Detailing false; an empty list gives false. The two
				// properties below apply the same rule to anchors and preloaded bolts.
				foreach (BoltCheckResDataWr data in myResultsWr.Bolts.List)
				{
					if (data.Detailing == false)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsDetailingAnchorMsg
		{
			get
			{
				foreach (BoltCheckResDataWr data in myResultsWr.BoltsAnchor.List)
				{
					if (data.Detailing == false)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsDetailingPBoltMsg
		{
			get
			{
				foreach (BoltCheckResDataWr data in myResultsWr.PreBolts.List)
				{
					if (data.Detailing == false)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsBoltShearAvailable
		{
			get
			{
				var isdata = false;
				myService.IsBoltShearAvailable((bool bb) =>
				{
					isdata = bb;
				});
				return isdata;
			}
		}

		public int MaxNumShearPlanes
		{
			get
			{
				// Starts at 1, so a callback that does not run leaves one shear plane.
				var maxNumShearPlanes = 1;
				myService.MaxNumShearPlanes( ( int bb ) =>
				{
					maxNumShearPlanes = bb;
				} );
				return maxNumShearPlanes;
			}
		}

		public bool IsShearIronVisible
		{
			get
			{
				// Decided by the first base plate shear row alone: the shear iron column appears
				// when that row's ShearIronCss is a non-empty string.
				return BasePlateShear != null &&
					BasePlateShear.List.Count > 0 &&
					!string.IsNullOrEmpty( BasePlateShear.List[0].ShearIronCss );
			}
		}

		public bool IsShearIron
		{
			get
			{
				// Follows the selected row, so it changes with selection; IsAnyShearIron and
				// IsAllShearIron look at every row instead.
				return BasePlateShear.ActualItem != null && BasePlateShear.ActualItem.ShearIronApplied;
			}
		}

		public bool IsAnyShearIron
		{
			get
			{
				return BasePlateShear.List.Any( b => b.ShearIronApplied );
			}
		}

		public bool IsAllShearIron
		{
			get
			{
				// The count guard is needed because All returns true on an empty sequence. Without
				// it, having no rows at all would count as every row having shear iron.
				if (BasePlateShear.List.Count > 0)
				{
					return BasePlateShear.List.All(b => b.ShearIronApplied);
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsBasePlateShearViaFriction
		{
			get
			{
				// The selected row counts as transferring shear by friction when its Vr is
				// non-zero.
				return BasePlateShear.ActualItem != null && BasePlateShear.ActualItem.Vr != 0;
			}
		}

		public bool IsAnyBasePlateShearViaFriction
		{
			get
			{
				// NaN has to be excluded explicitly because NaN != 0 is true. Without that test, a
				// row with Vr NaN would count as friction and show the friction info panel.
				return BasePlateShear.List.Any( b => b.Vr != 0 && !double.IsNaN( b.Vr ) );
			}
		}

		public bool ReinforcedConcretePad
		{
			get
			{
				// Depends on the selected concrete block row, so the value changes as the user
				// moves through the table.
				return ConcreteBlocks.ActualItem != null && ConcreteBlocks.ActualItem.ReinforcedConcretePad;
			}
		}

		/// <summary>
		/// True when the selected concrete block has a non-zero EffAreaOffset; no selection gives
		/// false.
		/// </summary>
		public bool IsIS800
		{
			get
			{
				// we do not have better option to check it
				return ConcreteBlocks.ActualItem != null && ConcreteBlocks.ActualItem.EffAreaOffset != 0;
			}
		}

		public bool IsWeldCalcualtionMethodHKSimplified
		{
			get
			{
				// Depends on the selected weld row only; with no selection the simplified HK
				// layout is off.
				return Welds.ActualItem != null && Welds.ActualItem.WeldCheckMethodHK == WeldCheckMethodHK.Simplified;
			}
		}

		public bool SolverMessageVisible
		{
			get
			{
				// Visible when any utilisation row carries a non-empty message; before results
				// Analysis is null and the message stays hidden.
				if (Analysis != null)
				{
					foreach (AnalysisCheckResDataVM analysisItems in Analysis.List)
					{
						if (!string.IsNullOrEmpty(analysisItems.Message))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the plates table.
		/// </summary>
		public DiViewModelList<PlateCheckResDataInfoVM> PlatesInfo
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.PlatesInfo.Count != myPlatesInfo.List.Count )
				{
					myPlatesInfo.Refresh( null );
				}

				return myPlatesInfo;
			}
		}

		public DiViewModelList<BoltCheckResDataTimberVM> BoltsTimber
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BoltCheckResDataTimbers.Count != myBoltsTimber.List.Count )
				{
					myBoltsTimber.Refresh( null );
				}

				return myBoltsTimber;
			}
		}

		/// <summary>
		/// Gets the bolts table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataVM> Bolts
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Bolts.Count != myBolts.List.Count )
				{
					myBolts.Refresh( null );
				}

				return myBolts;
			}
		}

		/// <summary>
		/// Gets the preloaded bolts table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataVM> PreBolts
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.PreBolts.Count != myPreBolts.List.Count )
				{
					myPreBolts.Refresh( null );
				}

				return myPreBolts;
			}
		}

		/// <summary>
		/// Gets the anchor table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataVM> BoltsAnchor
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BoltsAnchor.Count != myBoltsAnchor.List.Count )
				{
					myBoltsAnchor.Refresh( null );
				}

				return myBoltsAnchor;
			}
		}

		/// <summary>
		/// Gets the anchor table in compression.
		/// </summary>
		public DiViewModelList<BoltCheckResDataVM> BoltsAnchorCompression
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BoltsAnchorCompression.Count != myBoltsAnchorCompression.List.Count)
				{
					myBoltsAnchorCompression.Refresh( null );
				}

				return myBoltsAnchorCompression;
			}
		}

		/// <summary>
		/// Gets the bolts table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataInfoVM> BoltsInfo
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BoltsInfo.Count != myBoltsInfo.List.Count )
				{
					myBoltsInfo.Refresh( null );
				}

				return myBoltsInfo;
			}
		}

		/// <summary>
		/// Gets the preloaded bolts table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataInfoVM> PreBoltsInfo
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.PreBoltsInfo.Count != myPreBoltsInfo.List.Count )
				{
					myPreBoltsInfo.Refresh( null );
				}

				return myPreBoltsInfo;
			}
		}

		/// <summary>
		/// Gets the anchor table.
		/// </summary>
		public DiViewModelList<BoltCheckResDataInfoVM> BoltsAnchorInfo
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BoltsAnchorInfo.Count != myBoltsAnchorInfo.List.Count )
				{
					myBoltsAnchorInfo.Refresh( null );
				}

				return myBoltsAnchorInfo;
			}
		}

		/// <summary>
		/// Gets the welds table.
		/// </summary>
		public DiViewModelList<WeldCheckResDataVM> Welds
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Welds.Count != myWelds.List.Count )
				{
					myWelds.Refresh( null );
				}

				return myWelds;
			}
		}
		/// <summary>
		/// Gets the welds in fatigue table.
		/// </summary>
		public DiViewModelList<WeldCheckResDataVM> FatigueWelds
		{
			get
			{
				if (myResultsWr.IsCheckResults == false)
				{
					return null;
				}

				if (myResultsWr.FatigueWelds.Count != myFatigueWelds.List.Count)
				{
					myFatigueWelds.Refresh(null);
				}

				return myFatigueWelds;
			}
		}
		/// <summary>
		/// Gets the fatigue section table.
		/// </summary>
		public DiViewModelList<FatigueCheckResDataVM> Fatigues
		{
			get
			{
				if (myResultsWr.IsCheckResults == false)
				{
					return null;
				}

				if (myResultsWr.FatigueChecks.Count != myFatigueChecks.List.Count)
				{
					myFatigueChecks.Refresh(null);
				}

				return myFatigueChecks;
			}
		}
		/// <summary>
		/// Gets the fatigue section table.
		/// </summary>
		public DiViewModelList<FatigueCheckResDataVM> FatigueSections
		{
			get
			{
				if (myResultsWr.IsCheckResults == false)
				{
					return null;
				}

				if (myResultsWr.FatigueSectionsChecks.Count != myFatigueSectionsChecks.List.Count)
				{
					myFatigueSectionsChecks.Refresh(null);
				}

				return myFatigueSectionsChecks;
			}
		}

		/// <summary>
		/// Gets the fatigue bolt table.
		/// </summary>
		public DiViewModelList<FatigueBoltCheckResDataVM> FatigueBolts
		{
			get
			{
				if (myResultsWr.IsCheckResults == false)
				{
					return null;
				}

				if (myResultsWr.FatigueBoltChecks.Count != myFatigueBoltsChecks.List.Count)
				{
					myFatigueBoltsChecks.Refresh(null);
				}

				return myFatigueBoltsChecks;
			}
		}
		/// <summary>
		/// Gets the fatigue anchors table.
		/// </summary>
		public DiViewModelList<FatigueBoltCheckResDataVM> FatigueAnchors
		{
			get
			{
				if (myResultsWr.IsCheckResults == false)
				{
					return null;
				}

				if (myResultsWr.FatigueAnchorChecks.Count != myFatigueAnchorsChecks.List.Count)
				{
					myFatigueAnchorsChecks.Refresh(null);
				}

				return myFatigueAnchorsChecks;
			}
		}

		/// <summary>
		/// Gets the welds table.
		/// </summary>
		public DiViewModelList<WeldCheckResDataInfoVM> WeldsInfo
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.WeldsInfo.Count != myWeldsInfo.List.Count )
				{
					myWeldsInfo.Refresh( null );
				}

				return myWeldsInfo;
			}
		}

		/// <summary>
		/// Gets the concrete blocks table.
		/// </summary>
		public DiViewModelList<ConcreteBlockCheckResDataVM> ConcreteBlocks
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.ConcreteBlocks.Count != myConcreteBlocks.List.Count )
				{
					myConcreteBlocks.Refresh( null );
				}

				return myConcreteBlocks;
			}
		}

		/// <summary>
		/// Gets the base plate to shear table.
		/// </summary>
		public DiViewModelList<BasePlateShearCheckResDataVM> BasePlateShear
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.BasePlateShear.Count != myBasePlateShear.List.Count )
				{
					myBasePlateShear.Refresh( null );
				}

				return myBasePlateShear;
			}
		}

		/// <summary>
		/// Gets the bending stiffness table.
		/// </summary>
		public DiViewModelList<StiffnessChekDataVM> Stiffnesess
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Stiffnesses.Count != myStiffness.List.Count )
				{
					myStiffness.Refresh( null );
				}

				return myStiffness;
			}
		}

		/// <summary>
		/// Gets the axial stiffness table
		/// </summary>
		public DiViewModelList<StiffnessChekDataVM> StiffnesessAxial
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.StiffnessesAxial.Count != myStiffnessAxial.List.Count )
				{
					myStiffnessAxial.Refresh( null );
				}

				return myStiffnessAxial;
			}
		}

		/// <summary>
		/// Gets the buckling table
		/// </summary>
		public DiViewModelList<BucklingChekDataVM> Bucklings
		{
			get
			{
				if ( myResultsWr.IsCheckResults == false )
				{
					return null;
				}

				if ( myResultsWr.Bucklings.Count != myBuckling.List.Count )
				{
					myBuckling.Refresh( null );
				}

				return myBuckling;
			}
		}
		/// <summary>
		/// Check the weld evaluation is plastic
		/// </summary>
		public bool PlasticWelds()
		{
			// The evaluation code arrives through the callback; it is cast to WeldEvaluation and
			// compared with the plastic strain evaluation.
			int weldEval = 0;
			myService.GetWeldEval((int bb) =>
			{
				weldEval = bb;
			});
			return (WeldEvaluation)weldEval == WeldEvaluation.ExtremePlasticStrainC;
		}

		/// <summary>
		/// Get weld evaluation
		/// </summary>
		public string WeldEvaluationCaption
		{
			get
			{
				string evalText = string.Empty;
				int weldEval = 0;
				myService.GetWeldEval((int bb) =>
				{
					weldEval = bb;
				});

				// For example, MaxSectionForce in extreme mode gives the extreme weld title
				// followed by the max force text in brackets. A value the switch does not list
				// leaves evalText empty, and the caption becomes the title followed by empty
				// brackets.
				WeldEvaluation weldEvaluation = (WeldEvaluation)weldEval;
				switch (weldEvaluation)
				{
					case WeldEvaluation.MaxSectionForce:
						evalText = Properties.Resource.MaxForceElement;
						break;
					case WeldEvaluation.ForceResultant:
						evalText = Properties.Resource.ForceResultant;
						break;
					case WeldEvaluation.ExtremePlasticStrainC:
						evalText = Properties.Resource.ApplyPlasticWeldElements;
						break;
				}

				string title = Properties.Resource.CheckAllWeldsCurrent;
				if(TextExtremVisible== Visibility.Visible)
				{
					title = Properties.Resource.CheckAllWeldsExtrem;
				}

				return string.Format("{0} ({1})", title, evalText);
			}
		}

		public Visibility TextExtremVisiblePreBolts
		{
			get
			{
				// Each per-kind text below shows only when that result kind exists and the
				// matching current or extreme mode is active; otherwise it is collapsed.
				return myResultsWr.IsPreBolts ? TextExtremVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextCurrentVisiblePreBolts
		{
			get
			{
				return myResultsWr.IsPreBolts ? TextCurrentVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextExtremVisibleBolts
		{
			get
			{
				return myResultsWr.IsBolts ? TextExtremVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextExtremVisibleBoltsTimber
		{
			get
			{
				return myResultsWr.IsBoltCheckResDataTimbers ? TextExtremVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextCurrentVisibleBoltsTimber
		{
			get
			{
				return myResultsWr.IsBoltCheckResDataTimbers ? TextCurrentVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextCurrentVisibleBolts
		{
			get
			{
				return myResultsWr.IsBolts ? TextCurrentVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextExtremVisibleAnchor
		{
			get
			{
				// Anchors count as present when there are tension anchors, compression anchors, or
				// both.
				return (myResultsWr.IsAnchor || myResultsWr.IsAnchorCompression) ? TextExtremVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextCurrentVisibleAnchor
		{
			get
			{
				return (myResultsWr.IsAnchor || myResultsWr.IsAnchorCompression) ? TextCurrentVisible : Visibility.Collapsed;
			}
		}

		public Visibility TextCurrentVisible
		{
			get
			{
				// CurrentExtremCaseItemData stores the ExtremCase value as an int. At most one of
				// TextCurrentVisible and TextExtremVisible is visible, and neither is for any
				// other stored value.
				return Setup.CurrentExtremCaseItemData == (int)CurrentExtremState.Current ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public Visibility TextExtremVisible
		{
			get
			{
				return Setup.CurrentExtremCaseItemData == (int)CurrentExtremState.Extreme ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public Visibility StandOffAnchorsHeaderVisibility
		{
			get
			{
				// The standoff anchor header appears only when the wrapper reports anchors that
				// are both tensioned and compressed.
				return myResultsWr.AreAnchorsTensionedAndCompressed ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public Visibility VisibilityAcnWarningMsg
		{
			get
			{
				return myResultsWr.AcnWarningMsg ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		#endregion

		#region Overrides

		public override void OnIdle()
		{
			base.OnIdle();

			// The flag is cleared before regenerating, so a request raised during the regeneration
			// is kept until the next idle call.
			if (bDetailViewRegen)
			{
				bDetailViewRegen = false;
				this.RaiseDetailViewRegenerate();
			}
		}

		protected override CheckSetupDataWr CreateSetup( IUnityContainer unityContainer, IUrService urService )
		{
			// The setup is registered with urService and hooked to Setup_OnChanged. It then starts
			// on the utilisation table with row 1 selected, in extreme mode, at load case 0.
			CheckSetupDataWr setup = new CheckSetupDataWr();
			urService.RegistreClient( setup );
			setup.OnChanged += Setup_OnChanged;
			setup.SelectedTable = CheckSetupData.TypeTable.Utilisation;
			setup.ActualItemTable = 1;
			setup.CurrentExtremCaseItemData = (int)CurrentExtremState.Extreme;
			setup.ActualIdLoadCase = 0;
			return setup;
		}

		public CheckSetupData.TypeTable SelectedTable
		{
			get
			{
				return Setup.SelectedTable;
			}
			set
			{
				// The equality test avoids a setup change when nothing differs. Each change
				// regenerates the scene, the legend and the detail view.
				if ( Setup.SelectedTable != value )
				{
					Setup.SelectedTable = value;
				}
			}
		}

		/// <summary>
		/// Write-only entry point for the view; the setup change then runs through Setup_OnChanged.
		/// </summary>
		public int ActualItemTable
		{
			set
			{
				Setup.ActualItemTable = value;
			}
		}

		public int ActualItemBucklingTable
		{
			set
			{
				Setup.ActualItemBucklingTable = value;
			}
		}

		private void Setup_OnChanged( object sender, string propName, Type propType, object oldValue, object newValue )
		{
			// Central reaction to setup changes. Any property name not listed throws
			// NotImplementedException, so a new property on CheckSetupDataWr must get a case here.
			// The position of default among the cases does not affect matching.
			switch ( propName )
			{
				case "SelectedTable":
					OnPropertyChanged( "SelectedTable" );
					// The detail picture is left to the next idle call, while the main scene and
					// the legend are raised at once.
					bDetailViewRegen = true;
					myOwner.RaiseMainSceneRegenerate();
					myOwner.RaiseLegendRegenerate();
					// visibility setup for chart or 2D drawing
					if ( ( SelectedTable == CheckSetupData.TypeTable.StiffnessBending ) ||
						 ( SelectedTable == CheckSetupData.TypeTable.StiffnessAxial ))
					{
						// The stiffness tables show a chart instead of the 2D drawing; every other
						// table shows the drawing. RaiseDetailViewRegenerate repeats this switch
						// and also covers total capacity.
						if ( myDetailDrawing != null )
						{
							myDetailDrawing.Visibility = Visibility.Collapsed;
						}

						if ( myChartControl != null )
						{
							myChartControl.Visibility = Visibility.Visible;
						}
					}
					else
					{
						if ( myDetailDrawing != null )
						{
							myDetailDrawing.Visibility = Visibility.Visible;
						}

						if ( myChartControl != null )
						{
							myChartControl.Visibility = Visibility.Collapsed;
						}
					}
					break;

				case "ActualItemTable":
				
					// newValue is the boxed int id of the newly selected row.
					int ret = (int)newValue;
					this.SetActualItemTable( ret);
					// Short-circuit: the load case is switched only in extreme mode.
					// SetActualItemLoadCase returns true when it moved the owner to another load
					// case, which needs a full result data reload; otherwise only the check
					// overlay reloads. Example: in extreme mode, a row from load case 3 while the
					// owner shows load case 1 moves the owner to 3 and uses ResDataReload.
					if ( Setup.CurrentExtremCaseItemData == (int)CurrentExtremState.Extreme && this.SetActualItemLoadCase() )
					{
						myOwner.SetupWrapper.SceneAction = eSceneAction.ResDataReload;
					}
					else
					{
						myOwner.SetupWrapper.SceneAction = eSceneAction.ResCheckReload;
					}

					// Keeps the buckling shape in step with the selected buckling row.
					if (SelectedTable == CheckSetupData.TypeTable.Buckling && myBuckling.ActualItem != null)
					{
						Setup.ActualItemBucklingTable = myBuckling.ActualItem.Shape;
					}

					bDetailViewRegen = true;
					myOwner.RaiseMainSceneRegenerate();
					myOwner.RaiseLegendRegenerate();
					break;

				case "ActualIdLoadCase":
					// A load case change always reloads the full result data.
					myOwner.SetupWrapper.SceneAction = eSceneAction.ResDataReload;
					myOwner.RaiseMainSceneRegenerate();
					myOwner.RaiseLegendRegenerate();
					break;

				case "ActualItemBucklingTable":
					// Realigns the setup with the selected row's shape. The assignment re-enters
					// this case, where the values now match, so the recursion stops after one
					// round.
					if (myBuckling.ActualItem != null && Setup.ActualItemBucklingTable != myBuckling.ActualItem.Shape)
					{
						Setup.ActualItemBucklingTable = myBuckling.ActualItem.Shape;
					}
					break;
				default:
					throw new NotImplementedException();

				// These property changes need no reaction here, but they must be listed to avoid
				// reaching default.
				case "ActualBoltTable":
				case "ActualStiffness":
				case "CurrentExtremCaseItemData":
					break;
			}
		}

		/// <summary>
		/// Returns the load case of the plate row with the largest MaxStrain, or -1. Example:
		/// strains 0.2 on load case 3, 0.5 on load case 7 and 0.5 on load case 9 give 7, because
		/// the strict comparison keeps the first maximum. With no plates, or no strain above 0, it
		/// returns -1.
		/// </summary>
		public int PlateExtremIdLoadCase()
		{
			double maxstrain = 0;
			int lc = -1;
			if (Plates != null && !Plates.IsEmpty)
			{
				foreach (PlateCheckResDataVM pl in Plates.List)
				{
					if (maxstrain < pl.MaxStrain)
					{
						lc = pl.LoadCaseId;
						maxstrain = pl.MaxStrain;
					}
				}
			}

			return lc;
		}

		/// <summary>
		/// Gives the load case of the selected row in the selected table. An empty list, or a table
		/// without a case such as FingerParams, falls back to the owner's current load case, which
		/// SetActualItemLoadCase treats as no change. Anchors fall back to the compression list
		/// when the tension list is empty, as SetActualItemTable does.
		/// </summary>
		private int ActItemLoadCaseId()
		{
			switch (Setup.SelectedTable)
			{
				case CheckSetupData.TypeTable.TotalCapacity:
					if (!myTotalCapacity.IsEmpty)
					{
						return myTotalCapacity.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.Utilisation:
					if (!myAnalysis.IsEmpty)
					{
						return myAnalysis.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.PlasticStrains:
					if (!myPlates.IsEmpty)
					{
						return myPlates.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.LocalDeformation:
					if (!myPlatesDeformation.IsEmpty)
					{
						return myPlatesDeformation.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.Bolts:
					if (!myBolts.IsEmpty)
					{
						return myBolts.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.TimberBolts:
					if (!myBoltsTimber.IsEmpty)
					{
						return myBoltsTimber.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.Anchors:
					if (!myBoltsAnchor.IsEmpty)
					{
						return myBoltsAnchor.ActualItem.LoadCaseId;
					}
					else if ( !myBoltsAnchorCompression.IsEmpty )
					{
						return myBoltsAnchorCompression.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.PreBolts:
					if (!myPreBolts.IsEmpty)
					{
						return myPreBolts.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.Welds:
					if (!myWelds.IsEmpty)
					{
						return myWelds.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.FatigueWelds:
					if (!myFatigueWelds.IsEmpty)
					{
						return myFatigueWelds.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.ConcreteBlocks:
					if (!myConcreteBlocks.IsEmpty)
					{
						return myConcreteBlocks.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.BasePlate:
					if (!myBasePlateShear.IsEmpty)
					{
						return myBasePlateShear.ActualItem.LoadCaseId;
					}
					break;

				case CheckSetupData.TypeTable.StiffnessAxial:
					if ( !myStiffnessAxial.IsEmpty )
					{
						// The stiffness lists may have no selected row even when they are not
						// empty, hence the extra null check.
						StiffnessChekDataVM s = myStiffnessAxial.ActualItem;
						if ( s != null)
						{
							return s.LoadCaseId;
						}
					}
					break;

				case CheckSetupData.TypeTable.StiffnessBending:
					if ( !myStiffness.IsEmpty )
					{
						StiffnessChekDataVM s = myStiffness.ActualItem;
						if (s != null)
						{
							return s.LoadCaseId;
						}
					}
					break;

				case CheckSetupData.TypeTable.Buckling:
					if ( !myBuckling.IsEmpty )
					{
						return myBuckling.ActualItem.LoadCaseId;
					}
					break;
				case CheckSetupData.TypeTable.Fatigues:
					if (!myFatigueChecks.IsEmpty)
					{
						return myFatigueChecks.ActualItem.LoadCaseId;
					}
					break;
				case CheckSetupData.TypeTable.FatiguesSection:
					if (!myFatigueSectionsChecks.IsEmpty)
					{
						return myFatigueSectionsChecks.ActualItem.LoadCaseId;
					}
					break;
				case CheckSetupData.TypeTable.FatiguesBolt:
					if (!myFatigueBoltsChecks.IsEmpty)
					{
						return myFatigueBoltsChecks.ActualItem.LoadCaseId;
					}
					break;
				case CheckSetupData.TypeTable.FatiguesAnchor:
					if (!myFatigueAnchorsChecks.IsEmpty)
					{
						return myFatigueAnchorsChecks.ActualItem.LoadCaseId;
					}
					break;
			}
			return myOwner.Loads.ActualId;
		}

		public bool SetActualItemLoadCase()
		{
			int lc = ActItemLoadCaseId();
			// The plate deformation task always uses the load case with the largest plate strain,
			// whatever row is selected.
			if ( myOwner.SetupWrapper.ActualTaskID == TaskIdent.CheckPlateDeformation) 
			{
				lc = PlateExtremIdLoadCase();
			}
			
			// FirstOrDefault gives null when no load has that id, for example lc -1 from
			// PlateExtremIdLoadCase.
			if (myOwner.Loads.ActualId != lc)
			{
				myOwner.ActualItemLoadCase = myOwner.Loads.List.FirstOrDefault( ( lc1 ) => lc1.Id == lc );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the selected row id of the selected table. It returns 0 when the list is empty and
		/// for tables without a case here, including the stiffness and buckling tables.
		/// </summary>
		public int GetActualItems()
		{
			int actualIdTable = 0;
			switch (Setup.SelectedTable)
			{
				case CheckSetupData.TypeTable.FingerParams:
					if (!mySummary.IsEmpty)
					{
						actualIdTable = mySummary.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.Utilisation:
					if (!myAnalysis.IsEmpty)
					{
						actualIdTable = myAnalysis.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.TotalCapacity:
					if (!myTotalCapacity.IsEmpty)
					{
						actualIdTable = myTotalCapacity.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.PlasticStrains:
					if (!myPlates.IsEmpty)
					{
						actualIdTable = myPlates.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.LocalDeformation:
					if (!myPlatesDeformation.IsEmpty)
					{
						actualIdTable = myPlatesDeformation.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.Bolts:
					if (!myBolts.IsEmpty)
					{
						actualIdTable = myBolts.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.TimberBolts:
					if (!myBoltsTimber.IsEmpty)
					{
						actualIdTable = myBoltsTimber.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.Anchors:
					if (!myBoltsAnchor.IsEmpty)
					{
						actualIdTable = myBoltsAnchor.ActualId;
					}
					else if ( !myBoltsAnchorCompression.IsEmpty)
					{
						actualIdTable = myBoltsAnchorCompression.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.PreBolts:
					if (!myPreBolts.IsEmpty)
					{
						actualIdTable = myPreBolts.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.Welds:
					if (!myWelds.IsEmpty)
					{
						actualIdTable = myWelds.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.FatigueWelds:
					if (!myFatigueWelds.IsEmpty)
					{
						actualIdTable = myFatigueWelds.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.ConcreteBlocks:
					if (!myConcreteBlocks.IsEmpty)
					{
						actualIdTable = myConcreteBlocks.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.BasePlate:
					if (!myBasePlateShear.IsEmpty)
					{
						actualIdTable = myBasePlateShear.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.Fatigues:
					if (!myFatigueChecks.IsEmpty)
					{
						actualIdTable = myFatigueChecks.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesSection:
					if (!myFatigueSectionsChecks.IsEmpty)
					{
						actualIdTable = myFatigueSectionsChecks.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesBolt:
					if (!myFatigueBoltsChecks.IsEmpty)
					{
						actualIdTable = myFatigueBoltsChecks.ActualId;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesAnchor:
					if (!myFatigueAnchorsChecks.IsEmpty)
					{
						actualIdTable = myFatigueAnchorsChecks.ActualId;
					}
					break;
			}

			return actualIdTable;
		}

		/// <summary>
		/// Moves the selection of the selected table to the given id. Empty lists are left alone.
		/// The weld, fatigue, buckling and stiffness lists first check that the id exists, so an id
		/// from another table is dropped; the other lists receive the id unchecked.
		/// </summary>
		public void SetActualItemTable( int newValue )
		{
			switch ( Setup.SelectedTable )
			{
				case CheckSetupData.TypeTable.FingerParams:
					if ( !mySummary.IsEmpty )
					{
						mySummary.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Utilisation:
					if ( !myAnalysis.IsEmpty )
					{
						myAnalysis.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.TotalCapacity:
					if ( !myTotalCapacity.IsEmpty )
					{
						myTotalCapacity.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.PlasticStrains:
					if ( !myPlates.IsEmpty )
					{
						myPlates.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.LocalDeformation:
					if ( !myPlatesDeformation.IsEmpty )
					{
						myPlatesDeformation.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Bolts:
					if ( !myBolts.IsEmpty )
					{
						myBolts.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.TimberBolts:
					if ( !myBoltsTimber.IsEmpty )
					{
						myBoltsTimber.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Anchors:
					if ( !myBoltsAnchor.IsEmpty )
					{
						myBoltsAnchor.ActualId = newValue;
					}
					else if ( !myBoltsAnchorCompression.IsEmpty )
					{
						myBoltsAnchorCompression.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.PreBolts:
					if ( !myPreBolts.IsEmpty )
					{
						myPreBolts.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Welds:
					// Besides selecting the row, the weld lists write the id back into the setup.
					if ( !myWelds.IsEmpty && myWelds.Data.Keys.Contains( newValue ) )
					{
						myWelds.ActualId = newValue;
						Setup.ActualItemTable = newValue;
					}
					break;
				case CheckSetupData.TypeTable.FatigueWelds:
					if (!myFatigueWelds.IsEmpty && myFatigueWelds.Data.Keys.Contains(newValue))
					{
						myFatigueWelds.ActualId = newValue;
						Setup.ActualItemTable = newValue;
					}
					break;

				case CheckSetupData.TypeTable.ConcreteBlocks:
					if ( !myConcreteBlocks.IsEmpty )
					{
						myConcreteBlocks.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.BasePlate:
					if ( !myBasePlateShear.IsEmpty )
					{
						myBasePlateShear.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.StiffnessAxial:
					if (!myStiffnessAxial.IsEmpty && myStiffnessAxial.List.FirstOrDefault(w => w.Id == newValue) != null)
					{
						// The stiffness kind is recorded before the row changes, as the stiffness
						// selection handlers do.
						Setup.ActualStiffness = CheckSetupData.TypeStiffness.Axial;
						myStiffnessAxial.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.StiffnessBending:
					if ( !myStiffness.IsEmpty && myStiffness.List.FirstOrDefault( w => w.Id == newValue ) != null )
					{
						Setup.ActualStiffness = CheckSetupData.TypeStiffness.Bending;
						myStiffness.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Buckling:
					if (!myBuckling.IsEmpty && myBuckling.Data.Keys.Contains(newValue))
					{
						myBuckling.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.Fatigues:
					if (!myFatigueChecks.IsEmpty && myFatigueChecks.Data.Keys.Contains(newValue))
					{
						myFatigueChecks.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesSection:
					if (!myFatigueSectionsChecks.IsEmpty && myFatigueSectionsChecks.Data.Keys.Contains(newValue))
					{
						myFatigueSectionsChecks.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesBolt:
					if (!myFatigueBoltsChecks.IsEmpty && myFatigueBoltsChecks.Data.Keys.Contains(newValue))
					{
						myFatigueBoltsChecks.ActualId = newValue;
					}
					break;

				case CheckSetupData.TypeTable.FatiguesAnchor:
					if (!myFatigueAnchorsChecks.IsEmpty && myFatigueAnchorsChecks.Data.Keys.Contains(newValue))
					{
						myFatigueAnchorsChecks.ActualId = newValue;
					}
					break;
			}
		}
		#endregion

		public override void InitializeVM( bool bStart )
		{
		}

		public override void CleanVM()
		{
		}

		/// <summary>
		/// Despite the name, this reports whether any check results are loaded, not plate results
		/// in particular.
		/// </summary>
		public bool IsCheckResultsPlates()
		{
			return myResultsWr.IsCheckResults;
		}

		#region Detail Model

		/// <summary>
		/// Builds the detail view, then makes sure results exist. With no results loaded, it
		/// requests both the normal and the buckling results. When results exist, it drops the
		/// cached check view so bindings rebuild it. Finally it refreshes owner state and asks for
		/// a result data scene reload.
		/// </summary>
		public override void Enter()
		{
			base.Enter();

			// picture
			myDetailDrawing = new Drawing2DControl();

			// add gallery context menu into drawing
			RadMenuItem contextGalleryMenuItem = new RadMenuItem();
			{
				contextGalleryMenuItem.Header = Properties.Resource.ToGallery;
				// The menu item's command binds to this view model's ActionCommand, and its
				// parameter is the action string checked by OnAction and CanAction.
				Binding binding = new Binding( "ActionCommand" );
				binding.Source = this;
				contextGalleryMenuItem.SetBinding( RadMenuItem.CommandProperty, binding );
				contextGalleryMenuItem.CommandParameter = "AddDetailIntoGallery";
			}
			myDetailDrawing.AppendContextMenuItem( contextGalleryMenuItem );

			// remove legend
			myDetailDrawing.SceneControl.CoordinatePresent = false;

			// create chart
			myChartPresenter = new RadChartViewPresenter();
			// The title is supplied lazily, so later changes to myChartTitle show without
			// rebuilding the chart.
			myChartControl = new CartesianChartControl( myChartPresenter, () => { return myChartTitle; } );

			//Hiding
			if ( SelectedTable != CheckSetupData.TypeTable.StiffnessBending && SelectedTable != CheckSetupData.TypeTable.StiffnessAxial)
			{
				myChartControl.Visibility = Visibility.Collapsed;
			}

			// detailed view for picture
			myDetailView = new ContentControl();
			// Drawing and chart are placed in the same grid cell and overlap, so their Visibility
			// alone decides which one the user sees.
			Grid grid = new Grid();
			grid.Children.Add( myDetailDrawing );
			grid.Children.Add( myChartControl );
			myDetailView.Content = grid;

			bool resUpdate = false;

			// The two fetches run through callbacks, so resUpdate records that results were just
			// requested. The refresh below then runs even if IsCheckResults is still false.
			if ( myResultsWr.IsCheckResults == false )
			{
				GetDesignCheckResults( null );
				GetDesignCheckResultsBuckling( null );
				resUpdate = true;
			}
			else
			{
				if ( myCheckView != null )
				{
					if ( myCheckView is IDisposable )
						(myCheckView as IDisposable).Dispose();
					myCheckView = null;
				}
				// ugly fix :-(
				OnPropertyChanged( "CheckView" );
				// ugly fix :-(
				OnPropertyChanged( "SelectedTable" );
			}

			// Recalculation is requested when no results are loaded or results were just
			// requested.
			if ( !this.IsCheckResultsPlates() || resUpdate )
			{
				// recalc
				myOwner.OnRefreshResults();
			}

			// check the buckling 
			myOwner.CheckBucklingAnalysisResultsReady(null);

			// Syncs the current/extreme mode from the owner before the summary list is raised and
			// the scene reload is set.
			myOwner.SetCurrentExtremCaseItemData();

			// summary
			myOwner.RaiseSummaryList();

			// set up scene
			myOwner.SetupWrapper.SceneAction = eSceneAction.ResDataReload;
		}

		private void UpdateCheckData()
		{
			// After the results are applied, the visibility and mode texts are re-announced so
			// tabs and captions match the new result kinds. The callback runs only when the
			// service answers.
			GetDesignCheckResults(b =>
			{
				this.OnPropertyChanged("VisibilityStressStrain");
				this.OnPropertyChanged("VisibilityBuckling");
				this.OnPropertyChanged("VisibilityStiffnessAxial");
				this.OnPropertyChanged("VisibilityStiffness");
				this.OnPropertyChanged("VisibilityStiffnessBending");
				this.OnPropertyChanged("VisibilityBolts");
				this.OnPropertyChanged("VisibilityShearBasePlate");
				this.OnPropertyChanged("VisibilityConcrete");
				this.OnPropertyChanged("VisibilityStressStrain");
				this.OnPropertyChanged("VisibilityTableBolts");
				this.OnPropertyChanged("VisibilityTableAnchor");
				this.OnPropertyChanged("VisibilityTableRegularAnchor");
				this.OnPropertyChanged("VisibilityTableAnchorCompression");
				this.OnPropertyChanged("TextExtremVisibleAnchor");
				this.OnPropertyChanged("TextCurrentVisibleAnchor");
				this.OnPropertyChanged("TextExtremVisibleBolts");
				this.OnPropertyChanged("TextCurrentVisibleBolts");
				this.OnPropertyChanged("TextExtremVisible");
				this.OnPropertyChanged("TextCurrentVisible");
				this.OnPropertyChanged("VisibilityTableFatigues");
				this.OnPropertyChanged("VisibilityTableFatiguesSection");
				this.OnPropertyChanged("VisibilityTableFatiguesBolt");
				this.OnPropertyChanged("VisibilityTableFatiguesAnchor");
			});
		}

		private void UpdateCheckDataBuckling()
		{
			// No callback is needed; GetDesignCheckResultsBuckling handles the view rebuild
			// itself.
			GetDesignCheckResultsBuckling(null);
		}

		public override void Leave()
		{
			// After these fields are set to null, RaiseDetailViewRegenerate returns early, so
			// pending regenerations after leaving the task do nothing; raising DetailedView lets
			// bindings release the old control.
			myDetailDrawing = null;
			myChartControl = null;
			myChartPresenter = null;
			myDetailView = null;
			OnPropertyChanged( "DetailedView" );

			base.Leave();
		}

		public override void OnDataChanged( SyneLin.Common.DataChangedEventArg arg )
		{
			// nothing to do..
		}

		public override void AddRibbonControls( List<Control> controls, TypeRibbon typeRibbon )
		{
			// Order sets the ribbon layout: the project items group first, then the base groups,
			// then the data, load, gallery, check and mesh groups, and the advanced group last.
			controls.Add( new ProjectItemsGroup() );
			base.AddRibbonControls( controls, typeRibbon );
			controls.Add( new SyneLin.WsBase.Controls.WsDataRibbonGroup(true) );
			controls.Add( new LoadOperationGroup() { DataContext = Owner } );
			controls.Add( new GalleryGroup() { DataContext = Owner } );
			controls.Add( new CheckOperationGroup() { DataContext = Owner } );
			controls.Add( new MeshOperationGroup() { DataContext = Owner } );
			AddAdvancedSetup( controls, typeRibbon );
		}

		private void AddAdvancedSetup( List<Control> controls, TypeRibbon typeRibbon )
		{
			// The advanced settings group is added only in developer user mode.
			if ( SharedAppData.IsAppUserMode( AppUserModeType.Dev ) )
			{
				controls.Add( new AdvancedSettingGroup() { DataContext = Owner } );
			}
		}

		public System.Windows.GridLength HeightPicture
		{
			// The height is stored on the owner's layout, so it persists across Enter and Leave of
			// this task.
			get { return Owner.Layout.CheckHeightPicture; }
			set { Owner.Layout.CheckHeightPicture = value; }
		}

		 
		public Control CheckView
		{
		    get
		    {
		        // Built lazily for the current design code. Code that needs a rebuild sets
		        // myCheckView to null and raises CheckView, and the binding from GetDataControl
		        // then reads a new view through this getter.
		        if (myCheckView == null)
		        {
					myCheckView = CheckViewFactory.CreateCheckViewDataControl(myOwner.Wrapper.HeaderData.DesignCode, this);
		        }
		        return myCheckView;
		    }
		}

		public override Control GetDataControl()
		{
			if (myDataView == null)
			{
				// The content is bound one-way to CheckView, so replacing the check view only
				// needs a CheckView notification, not a new data control.
				myDataView = new System.Windows.Controls.ContentControl(){DataContext = this};
				Binding binding = new Binding("CheckView");
				binding.Source = this;
				binding.Mode = BindingMode.OneWay;
				myDataView.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, binding);
			}
			return myDataView;
		}

        protected override void OnUnitSetingsChanged(bool obj)
        {
            // Both cached views are dropped so the next request rebuilds them with the new unit
            // settings; the scene then reloads result data for the same reason.
            this.myDataView = null;
			myCheckView = null;
            base.OnUnitSetingsChanged(obj);
			myOwner.SetupWrapper.SceneAction = eSceneAction.ResDataReload;
		}

		public override Control GetMainControl()
		{
			return Owner.Eyeshot;
		}

        public override void OnSceneRegenerate()
        {
            ConnectionDrawingSetup drawingSetup = myOwner.SetupWrapper.GetValue();
            // The drawing setup taken from the wrapper is marked with the results check task
            // before it goes to the service together with the check setup.
            drawingSetup.ActualTaskID = TaskIdent.ResCheck;
            myService.SceneRegenerateCheck(Setup.GetValue(), drawingSetup);
        }

      public Control DetailedView
		{
			get
			{
				// No detail view before results are loaded; CheckResultsUpdate and
				// CheckResultsClean raise this property so bindings pick up the change.
				if ( myResultsWr.IsCheckResults )
				{
					return myDetailView;
				}

				return null;
			}
		}

		public Control LegendView
		{
			get
			{
				// The legend is also shown only when results are loaded.
				if ( myResultsWr.IsCheckResults )
				{
					return Owner.LegendControl;
				}
				return null;
			}
		}

		/// <summary>
		/// Shows the chart for the stiffness and total capacity tables and the drawing for every
		/// other table. For the stiffness tables only the chart is rebuilt; for total capacity the
		/// chart is rebuilt and the hidden drawing is regenerated as well.
		/// </summary>
		private void RaiseDetailViewRegenerate()
		{
			if ( myDetailDrawing == null )
			{
				return;
			}

			//Hiding
			if ( SelectedTable == CheckSetupData.TypeTable.StiffnessBending ||
				 SelectedTable == CheckSetupData.TypeTable.StiffnessAxial )
			{
				if ( myDetailDrawing != null )
				{
					myDetailDrawing.Visibility = Visibility.Collapsed;
				}

				if ( myChartControl != null )
				{
					myChartControl.Visibility = Visibility.Visible;
				}

				if ( myResultsWr.IsCheckResults )
				{
					
					// The chart model is built from the check setup, the drawing setup and the
					// current result data. A null model leaves the previous chart and title in
					// place.
					myService.StiffnessChartModel(Setup.GetValue(), myOwner.SetupWrapper.GetValue(), myResultsWr.GetData(), (CartesianChartModel ret) =>
						{
							if ( ret != null )
							{
								myChartPresenter.CreateChart( ret );
								CartesianChartModel.ChartElement chartElement = ret.Elements.FirstOrDefault( ( el ) => el is CartesianChartModel.ChartTitle );
								if ( chartElement != null )
								{
									myChartTitle = ( chartElement as CartesianChartModel.ChartTitle ).Title;
								}
							}
						} );
				}
			}
			else
			{
				// Total capacity shows its chart like the stiffness tables, but it falls through
				// to the drawing regeneration below, so the hidden drawing is refreshed too.
				if ( SelectedTable == CheckSetupData.TypeTable.TotalCapacity )
				{
					if ( myDetailDrawing != null )
					{
						myDetailDrawing.Visibility = Visibility.Collapsed;
					}

					if ( myChartControl != null )
					{
						myChartControl.Visibility = Visibility.Visible;
					}

					if ( myResultsWr.IsCheckResults )
					{
						myService.TotalCapacityChartModel( Setup.GetValue(), myOwner.SetupWrapper.GetValue(), myResultsWr.GetData(), ( CartesianChartModel ret ) =>
						{
							if ( ret != null )
							{
								myChartPresenter.CreateChart( ret );
								CartesianChartModel.ChartElement chartElement = ret.Elements.FirstOrDefault( ( el ) => el is CartesianChartModel.ChartTitle );
								if ( chartElement != null )
								{
									myChartTitle = ( chartElement as CartesianChartModel.ChartTitle ).Title;
								}
							}
						} );
					}
				}

				// The drawing supplies a callback, and the service fills the scene for the current
				// setup and results through it.
				myDetailDrawing.DrawingRegenerate( ( callback ) =>
				{
					myService.CheckResultsScene( Setup.GetValue(), myOwner.SetupWrapper.GetValue(), myResultsWr.GetData(), callback );
				} );
			}
		}

		public CheckResultsData CheckResultsDataAll()
		{
			return myResultsWr.GetData();
		}

		/// <summary>
		/// Empties every list, the project info and the result wrapper. DetailedView and LegendView
		/// are raised only when quiet is true, and every caller in this class passes true.
		/// </summary>
		public void CheckResultsClean( bool quiet = false )
		{
			myPlatesDeformation.Clean();

			myPlates.Clean();
			myPlatesInfo.Clean();

			myBoltsTimber.Clean();
			myBolts.Clean();
			myBoltsInfo.Clean();
			myBoltsAnchor.Clean();
			myBoltsAnchorInfo.Clean();
			myPreBolts.Clean();
			myPreBoltsInfo.Clean();

			myWelds.Clean();
			myWeldsInfo.Clean();

			myConcreteBlocks.Clean();

			mySummary.Clean();
			myAnalysis.Clean();
			myBasePlateShear.Clean();
			myStiffness.Clean();
			myStiffnessAxial.Clean();
			myBuckling.Clean();
			myProjectItem?.Clear();

			myTotalCapacity.Clean();
			myBoltsAnchorCompression.Clean();

			myFatigueChecks.Clean();
			myFatigueSectionsChecks.Clean();
			myFatigueBoltsChecks.Clean();
			myFatigueAnchorsChecks.Clean();
			myFatigueWelds.Clean();

			myResultsWr.Clean();

			if ( quiet )
			{
				OnPropertyChanged( "DetailedView" );
				OnPropertyChanged( "LegendView" );
			}
		}

		public void GetDesignCheckResults( Action<bool> callback )
		{
			// The check setup takes the owner's load case before the request, so the service
			// computes results for the load case on screen.
			Setup.ActualIdLoadCase = myOwner.SetupWrapper.ActualIdLoadCase;
			myService.GetCheckResultsData( Setup.GetValue(), res =>
			{
				// Existing results are cleared before new ones are applied, and also when the
				// service returns null.
				if ( myResultsWr.IsCheckResults )
				{
					this.CheckResultsClean( true );
				}

				if ( res != null )
				{
					this.CheckResultsUpdate( res );

					// not all table are presented in checks... We try to decide what to show
					if ( !ResultsData( SelectedTable ) )
					{
						SelectedTable = CheckSetupData.TypeTable.Utilisation;
					}

					// The owner is told whether analysis results exist, judged by whether plate
					// strain rows are present.
					myOwner.SetupWrapper.AnalysisResultsReady = ResultsData( CheckSetupData.TypeTable.PlasticStrains );
				}
				else
				{
					SelectedTable = CheckSetupData.TypeTable.Utilisation;
				}

				if ( callback != null )
				{
					// The callback receives true when the service returned data and false when it
					// returned null.
					callback( res != null );
				}
			} );
		}

		private bool ResultsData( CheckSetupData.TypeTable selectedTable )
		{
			// True when the given table has at least one row. Any table type not listed here
			// returns false, which makes GetDesignCheckResults fall back to utilisation.
			switch ( selectedTable )
			{
			case CheckSetupData.TypeTable.PlasticStrains:
				return Plates != null && Plates.List.Any();
			case CheckSetupData.TypeTable.Anchors:
				return BoltsAnchor != null && BoltsAnchor.List.Any();
			case CheckSetupData.TypeTable.Bolts:
				return Bolts != null && Bolts.List.Any();
			case CheckSetupData.TypeTable.TimberBolts:
				return BoltsTimber != null && BoltsTimber.List.Any();
			case CheckSetupData.TypeTable.PreBolts:
				return PreBolts != null && PreBolts.List.Any();
			case CheckSetupData.TypeTable.Welds:
				return Welds != null && Welds.List.Any();
			case CheckSetupData.TypeTable.ConcreteBlocks:
				return ConcreteBlocks != null && ConcreteBlocks.List.Any();
			case CheckSetupData.TypeTable.BasePlate:
				return BasePlateShear != null && BasePlateShear.List.Any();
			case CheckSetupData.TypeTable.Fatigues:
				return Fatigues != null && Fatigues.List.Any();
			case CheckSetupData.TypeTable.FatiguesSection:
				return FatigueSections != null && FatigueSections.List.Any();
			case CheckSetupData.TypeTable.FatiguesBolt:
				return FatigueBolts != null && FatigueBolts.List.Any();
			}

			return false;
		}

		private void GetDesignCheckResultsBuckling(Action<bool> callback)
		{
			Setup.ActualIdLoadCase = myOwner.SetupWrapper.ActualIdLoadCase;
			// The buckling shape is reset to 1 before the request. SetActualData replaces it with
			// the first shape in the response when the response has buckling rows.
			Setup.ActualItemBucklingTable = 1;
			myService.GetCheckResultsDataBuckling(myResultsWr.GetData(), Setup.GetValue(), resData =>
			{		
				if (resData != null)
				{
					// The whole result set is cleared and replaced by the buckling response, which
					// is built from the current results passed in above.
					this.CheckResultsClean(true);

					myResultsWr.UpdateSource(resData);

					SetActualData(myResultsWr.GetData());

					if (myCheckView != null)
					{
						if (myCheckView is IDisposable)
							(myCheckView as IDisposable).Dispose();
						myCheckView = null;
					}

					// ugly fix :-(
					OnPropertyChanged("CheckView");
					// ugly fix :-(
					OnPropertyChanged("SelectedTable");
					myOwner.RaiseSummaryList();
				}

				if (callback != null)
				{
					// The callback always receives true, even when the service returned null.
					callback(true);
				}
			});
		}

		private void SetActualData(CheckResultsData checkResultsData)
		{
			// Takes the first entry of the Bucklings collection; nothing changes when it is null
			// or empty.
			if (checkResultsData.Bucklings != null && checkResultsData.Bucklings.Any())
			{
				BucklingCheckData buckling = checkResultsData.Bucklings.Values.FirstOrDefault();
				Setup.ActualItemBucklingTable = buckling.Shape;
			}
		}

		public void GetDesignCheckResultsNonconformity( Action callback )
		{
			// Same clean-and-update sequence as GetDesignCheckResults, but without the table
			// fallback or the analysis-ready flag.
			myService.GetCheckResultsDataNonconformity( Setup.GetValue(), res =>
			{
				if ( myResultsWr.IsCheckResults )
				{
					CheckResultsClean( true );
				}

				if ( res != null )
				{
					CheckResultsUpdate( res );
				}

				if ( callback != null )
				{
					callback();
				}
			} );
		}

		public void UpdateCheckDataPicture()
		{
			// Only raises the flag; the actual redraw happens on the next idle call.
			bDetailViewRegen = true;
		}

		private void CheckResultsUpdate( CheckResultsData data )
		{
			// The wrapper is updated first, so the rebuilt check view and the lists that refresh
			// by count read the new data.
			myResultsWr.UpdateSource( data );

			if ( myCheckView != null )
			{
				if ( myCheckView is IDisposable )
					( myCheckView as IDisposable ).Dispose();
				myCheckView = null;
			}

			// ugly fix :-(
			OnPropertyChanged( "CheckView" );
			// ugly fix :-(
			OnPropertyChanged( "SelectedTable" );

			bDetailViewRegen = true;
			OnPropertyChanged( "DetailedView" );
			OnPropertyChanged( "LegendView" );

			if ( data.Nonconformity.Any() )
			{
				// Each nonconformity becomes an entry with its name as header, its unity check
				// message as details and severity 2. With none, the owner's list is set to null
				// rather than to an empty list.
				List<NonconformityVM> nonconformity = new List<NonconformityVM>( data.Nonconformity.Select( n => new NonconformityVM() { Header = n.Name, Details = n.UnityCheckMessage(), Severity = 2 } ) );

				Owner.AnalysisNonconformity = nonconformity;
			}
			else
			{
				Owner.AnalysisNonconformity = null;
			}


			Owner.RaiseSummaryList();
		}

		public Visibility VisibilityLocalDeformation
		{
			get
			{
				// Local deformation is hidden for the levelling check type and whenever the
				// wrapper has no local deformation results.
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}
				if ( !myResultsWr.IsCheckResultLocalDeformation )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityStressStrain
		{
			get
			{
				// Stress and strain tables appear only for the analysis, EN, yielding and buckling
				// check types. VisibilityAnalysis below adds the levelling type to the same list.
				if ( Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_ANALYSIS &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_EN &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_YIELDING &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityAnalysis
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_ANALYSIS &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_EN &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_YIELDING &&
					Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityConcrete
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				// Concrete is hidden when there are no concrete blocks or when every concrete
				// stress is zero.
				if ( !myResultsWr.IsConcreteBlocks || myResultsWr.IsConcreteStressZero )
				{
					return Visibility.Collapsed;
				}
				return Visibility.Visible;
			}
		}

		public Visibility VisibilityShearBasePlate
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				// Shown when base plate shear exists without any anchors.
				if ( myResultsWr.IsShearBasePlate && myResultsWr.IsAnchor == false && myResultsWr.IsAnchorCompression == false )
				{
					return Visibility.Visible;
				}


				// With anchors present, shown only when force goes through shear or a shear lug.
				// Two cases stay hidden: CISC with shear iron on every row, and SNiP with force
				// through the shear lug only. Example: CISC, anchors present, all rows with shear
				// iron gives Collapsed.
				if ( myResultsWr.IsShearBasePlate && myResultsWr.IsBasePlateForceTransferedByShearOrShearLug && !(IsAllShearIron && IsCISC || myResultsWr.IsBasePlateForceTransferedByShearLugOnly && IsSnip) )
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		public Visibility VisibilityShearBasePlateInfo
		{
			get
			{
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}
				// Depends only on the rows, not on the design code.
				if ( IsAnyBasePlateShearViaFriction )//only for China, but now it is the same for everyone
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		public Visibility VisibilityBolts
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				// The bolts tab is shown when any of bolts, anchors, preloaded bolts or
				// compression anchors exist.
				if ( !myResultsWr.IsBolts && !myResultsWr.IsAnchor && !myResultsWr.IsPreBolts && !myResultsWr.IsAnchorCompression )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableBolts
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsBolts )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableWelds
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING ||
					 Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG )
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsWelds )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableFatigueWelds
		{
			get
			{

				// The fatigue tables, unlike the others, ignore the analysis check type and depend
				// only on the wrapper flags.
				if (!myResultsWr.IsFatigueWelds)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableFatigues
		{
			get
			{
				if (!myResultsWr.IsFatigueChecks)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility VisibilityTableFatiguesSection
		{
			get
			{
				if (!myResultsWr.IsFatigueSectionChecks)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility VisibilityTableFatiguesBolt
		{
			get
			{
				if (!myResultsWr.IsFatigueBoltChecks)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility VisibilityTableFatiguesAnchor
		{
			get
			{
				if (!myResultsWr.IsFatigueAnchorChecks)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableBoltsInfo
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsBolts )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTablePreBolts
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}
				if ( !myResultsWr.IsPreBolts )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableAnchor
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsAnchor )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTabAnchor
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsAnchor && !myResultsWr.IsAnchorCompression )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableRegularAnchor
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				// Shown only for tension anchors without compression anchors, and only under an
				// LRFD subcode.
				if ( !myResultsWr.IsAnchor || myResultsWr.IsAnchorCompression || !IsAISCSubcodeLRFD )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableAnchorCompression
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsAnchorCompression )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTableAnchorsInfo
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING )
				{
					return Visibility.Collapsed;
				}
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}

				// Anchor info needs some anchors and the wrapper's confirmation that anchors were
				// checked.
				if ( ( !myResultsWr.IsAnchor && !myResultsWr.IsAnchorCompression ) || !myResultsWr.AreAnchorsChecked )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityStiffness
		{
			get
			{
				// All three stiffness visibilities are hidden for the analysis check type,
				// whatever data exists.
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_ANALYSIS )
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsStiffness )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityStiffnessBending
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_ANALYSIS )
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsStiffnessBending )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityStiffnessAxial
		{
			get
			{
				if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_ANALYSIS )
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsStiffnessAxial )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityBucklingRes
		{
			get
			{
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_LEVELNG)
				{
					return Visibility.Collapsed;
				}
				bool isdata = false;
				myService.GetBucklingAvailable((bool bb) =>
				{
					isdata = bb;
				});
				// Buckling results need both wrapper data and the service's availability flag; a
				// callback that does not run leaves the flag false and the table hidden.
				if ( !myResultsWr.IsBuckling || !isdata)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityTotalCapacity
		{
			get
			{
				// Total capacity applies only to the yielding check type.
				if ( Owner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CHECK_YIELDING )
				{
					return Visibility.Collapsed;
				}

				if ( !myResultsWr.IsTotalCapacity )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		public Visibility VisibilityBoltCheckResDataTimbers
		{
			get
			{
				if ( !myResultsWr.IsBoltCheckResDataTimbers )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>
		/// Maps an entity picked in the scene to a table and row. For most entity types the table
		/// is switched first, even when no row matches. A row is matched by its own id or, for
		/// plates and welds, by the items it contains. Setting ActualId raises the list's selection
		/// handler, which writes the setup and redraws.
		/// </summary>
		internal void OnEntitySelected(CMEntityInfo entity)
		{
			if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.PlateGeometry)
			{
				SelectedTable = CheckSetupData.TypeTable.PlasticStrains;

				if (Plates != null && !Plates.IsEmpty)
				{
					// A direct id match wins; only otherwise is the entity searched among the
					// items of each plate row.
					PlateCheckResDataVM found = Plates.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
					if (found != null)
					{
						Plates.ActualId = found.Id;
						return;
					}

					found = Plates.List.FirstOrDefault(t => t.Wrapper.Items.Contains(entity.UniqueID));
					if (found != null)
					{
						Plates.ActualId = found.Id;
						return;
					}
				}
			}
			else if(entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.Weld)
			{
				// In the buckling check type, weld picks go to the fatigue weld table.
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING)
				{
					// check we select in fatigue welds for ResCheck mode FatigueLoadCode
					// fatigue welds have more elements
					if (entity.UniqueID > 0 && FatigueWelds != null)
					{
						SelectedTable = CheckSetupData.TypeTable.FatigueWelds;

						WeldCheckResDataVM foundWeld = FatigueWelds.List.FirstOrDefault(w => entity.UniqueID.Equals(w.Id));
						if (foundWeld == null)
						{
							foreach (WeldCheckResDataVM fatigueWelds in FatigueWelds.List)
							{
								// FirstOrDefault over the item ids gives the matching id or 0, so
								// a result above 0 means the weld contains the picked entity. The
								// loop does not stop at a match, so the last matching weld becomes
								// the selection.
								if (fatigueWelds.Items.FirstOrDefault(t => entity.UniqueID.Equals(t)) > 0) 
								{
									FatigueWelds.ActualId = fatigueWelds.Id;
								}
							}
						}
						else
						{
							FatigueWelds.ActualId = foundWeld.Id;
							return;
						}
					}
				}
				else
				{
					// check we select in welds - checking CONN, other than Fatigue LoadCode
					SelectedTable = CheckSetupData.TypeTable.Welds;
					// Before results the weld list is null, and the table has already been
					// switched.
					if (Welds == null)
					{
						return;
					}
					if (!Welds.IsEmpty)
					{
						WeldCheckResDataVM foundWeld = Welds.List.FirstOrDefault(w => entity.UniqueID.Equals(w.Id));
						if (foundWeld == null)
						{
							foreach (WeldCheckResDataVM weld in Welds.List)
							{
								if (weld.Items.FirstOrDefault(t => entity.UniqueID.Equals(t)) > 0)
								{
									Welds.ActualId = weld.Id;
								}
							}
						}
						else
						{
							Welds.ActualId = foundWeld.Id;
							return;
						}
					}
				}
			}
			else if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.BoltGrid)
			{
				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING)
				{
					// In the buckling check type a bolt grid pick looks only in the fatigue bolt
					// table. The table is switched only on a match.
					if (entity.UniqueID > 0 && FatigueBolts != null && !FatigueBolts.IsEmpty)
					{
						FatigueBoltCheckResDataVM found = FatigueBolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.FatiguesBolt;
							FatigueBolts.ActualId = found.Id;
							return;
						}
					}
				}
				else if (entity.UniqueID > 0)
				{
					bool isFound = false;
					if (!Bolts.IsEmpty)
					{
						BoltCheckResDataVM found = Bolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.Bolts;
							Bolts.ActualId = found.Id;
							isFound = true;
						}
					}

					// The timber list is searched even when a bolt matched, so a timber match
					// overrides a bolt match. The later lists are searched only while nothing has
					// matched.
					if (!BoltsTimber.IsEmpty)
					{
						BoltCheckResDataTimberVM found = BoltsTimber.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.TimberBolts;
							BoltsTimber.ActualId = found.Id;
							isFound = true;
						}
					}

					if (!isFound && !PreBolts.IsEmpty)
					{
						BoltCheckResDataVM found = PreBolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.PreBolts;
							PreBolts.ActualId = found.Id;
							isFound = true;
						}
					}

					if (!isFound && !BoltsAnchor.IsEmpty)
					{
						BoltCheckResDataVM found = BoltsAnchor.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.Anchors;
							BoltsAnchor.ActualId = found.Id;
							isFound = true;
						}
					}

					if (!isFound && !BoltsAnchorCompression.IsEmpty)
					{
						BoltCheckResDataVM found = BoltsAnchorCompression.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							SelectedTable = CheckSetupData.TypeTable.Anchors;
							BoltsAnchorCompression.ActualId = found.Id;
							isFound = true;
							return;
						}
					}
				}
			}
			else if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.Bolt)
			{

				if (Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CHECK_BUCKLING)
				{
					if (entity.UniqueID > 0 && FatigueBolts != null)
					{
						if (!FatigueBolts.IsEmpty)
						{
							FatigueBoltCheckResDataVM found = FatigueBolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
							if (found != null)
							{
								SelectedTable = CheckSetupData.TypeTable.FatiguesBolt;
								FatigueBolts.ActualId = found.Id;
								return;
							}
						}
					}
				}
				else
				{
					if (entity.UniqueID > 0)
					{
						// For a single bolt the lists are tried in strict order: bolts, timber
						// bolts, preloaded bolts, tension anchors, then compression anchors. The
						// first match wins.
						bool isFound = false;
						if (!Bolts.IsEmpty)
						{
							BoltCheckResDataVM found = Bolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
							if (found != null)
							{
								SelectedTable = CheckSetupData.TypeTable.Bolts;
								Bolts.ActualId = found.Id;
								isFound = true;
							}
						}
						if (!isFound)
						{
							if (!BoltsTimber.IsEmpty)
							{
								BoltCheckResDataTimberVM found = BoltsTimber.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
								if (found != null)
								{
									SelectedTable = CheckSetupData.TypeTable.TimberBolts;
									BoltsTimber.ActualId = found.Id;
									isFound = true;
								}
							}
						}
						if (!isFound)
						{
							if (!PreBolts.IsEmpty)
							{
								BoltCheckResDataVM found = PreBolts.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
								if (found != null)
								{
									SelectedTable = CheckSetupData.TypeTable.PreBolts;
									PreBolts.ActualId = found.Id;
									isFound = true;
								}
							}
						}

						if (!isFound)
						{
							if (!BoltsAnchor.IsEmpty)
							{
								BoltCheckResDataVM found = BoltsAnchor.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
								if (found != null)
								{
									SelectedTable = CheckSetupData.TypeTable.Anchors;
									BoltsAnchor.ActualId = found.Id;
									isFound = true;
								}
							}
						}

						if (!isFound)
						{
							if (!BoltsAnchorCompression.IsEmpty)
							{
								BoltCheckResDataVM found = BoltsAnchorCompression.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
								if (found != null)
								{
									SelectedTable = CheckSetupData.TypeTable.Anchors;
									BoltsAnchorCompression.ActualId = found.Id;
									isFound = true;
									return;
								}
							}
						}
					}
				}
			}
			else if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.Block)
			{
				SelectedTable = CheckSetupData.TypeTable.ConcreteBlocks;

				if (ConcreteBlocks != null && !ConcreteBlocks.IsEmpty)
				{
					// When every block's average stress is zero within 1e-09, no row is selected,
					// though the table has already been switched.
					if (!ConcreteBlocks.List.All(c => c.AverageStress.IsZero(1e-09)))
					{
						ConcreteBlockCheckResDataVM found = ConcreteBlocks.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
						if (found != null)
						{
							ConcreteBlocks.ActualId = found.Id;
							return;
						}
					}
				}

			}
			else if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.FatigueEvaluationData )
			{
				// selection fatigue utilization table from highlight
				SelectedTable = CheckSetupData.TypeTable.Fatigues;
				// Picks from fatigue highlights select the matching row of the fatigue table by
				// id.
				if (Fatigues != null && !Fatigues.IsEmpty)
				{
					FatigueCheckResDataVM found = Fatigues.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
					if (found != null)
					{
						Fatigues.ActualId = found.Id;
						return;
					}
				}
			}

			else if (entity.EntityType == ConModeler.ConnectionPlugIn.DataContract.EntityType.FatigueEvaluationDataForSection)
			{
				// selection fatigue utilization table from highlight
				SelectedTable = CheckSetupData.TypeTable.FatiguesSection;
				// Same as above, for the fatigue section table.
				if (FatigueSections != null && !FatigueSections.IsEmpty)
				{
					FatigueCheckResDataVM found = FatigueSections.List.FirstOrDefault(t => entity.UniqueID.Equals(t.Id));
					if (found != null)
					{
						FatigueSections.ActualId = found.Id;
						return;
					}
				}
			}
		}

		protected override void OnDispose()
		{
			// The cached check view is disposed and every handler added in the constructor is
			// detached, so the owner and the lists no longer call into this view model.
			if (myCheckView != null)
			{
				if (myCheckView is IDisposable)
					(myCheckView as IDisposable).Dispose();
				myCheckView = null;
			}
			Owner.CheckResultsChanged -= OnCheckResultsChanged;

			myPreBolts.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBoltsAnchor.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBolts.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBoltsTimber.OnChangedActualItem -= Tables_OnChangedActualItem;
			myPlatesDeformation.OnChangedActualItem -= Tables_OnChangedActualItem;
			myPlates.OnChangedActualItem -= Tables_OnChangedActualItem;
			myAnalysis.OnChangedActualItem -= Tables_OnChangedActualItem;
			myWelds.OnChangedActualItem -= Tables_OnChangedActualItem;
			myConcreteBlocks.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBasePlateShear.OnChangedActualItem -= Tables_OnChangedActualItem;
			myStiffness.OnChangedActualItem -= BendingStiffness_OnChangedActualItem;
			myStiffnessAxial.OnChangedActualItem -= AxialStiffness_OnChangedActualItem;
			myBuckling.OnChangedActualItem -= Tables_OnChangedActualItem;
			myTotalCapacity.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBoltsAnchorCompression.OnChangedActualItem -= Tables_OnChangedActualItem;
			myFatigueChecks.OnChangedActualItem -= Tables_OnChangedActualItem;
			myFatigueSectionsChecks.OnChangedActualItem -= Tables_OnChangedActualItem;
			myFatigueBoltsChecks.OnChangedActualItem -= Tables_OnChangedActualItem;
			myFatigueAnchorsChecks.OnChangedActualItem -= Tables_OnChangedActualItem;
			myFatigueWelds.OnChangedActualItem -= Tables_OnChangedActualItem;
		}
		#endregion
	}
}
