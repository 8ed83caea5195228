/*
 * Shows one context tab at a time in a Fluent ribbon, chosen by the service state that a
 * SingleCheckViewModel reports through its SelectedTabChanged event. Each state maps to a tab type
 * whose instance is created on first request, inserted at the front of the ribbon and later hidden
 * rather than removed. Attaching a view model as DataContext subscribes to its tab, visibility and
 * calculation status events, and detaching it unsubscribes them. While a calculation runs, the
 * selected tab's groups are disabled, and visibility refreshes go through tabs implementing
 * IUpdateVisibility.
 */
using Fluent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;


namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Represents the ribbon that shows the RibbonTabItem mapped into a specific service state.
	/// </summary>
	public partial class RibbonControl : Ribbon, IDisposable
	{
		#region Fields
		bool disposed = false;
		/// <summary>
		/// Built once per instance; several states share a tab type, but each entry gets its own
		/// instance when first shown.
		/// </summary>
		private Dictionary<ConcServicePresentStateEnum, TypeRibbonTab> tabs = GetTabsDefinition();

		/// <summary>
		/// Starts at the enum's default value, so a first SelectedTabChanged carrying that same
		/// value is ignored.
		/// </summary>
		private ConcServicePresentStateEnum currentState;
		#endregion

		#region Construktors
		public RibbonControl(UI.Common.DockController dockControler)
		{
            InitializeComponent();
            DockControlContextMenu.DataContext = dockControler;
            viewTab.DockController = dockControler;

            // The Sections tab comes from markup, so its entry is preset and is only made visible,
            // never created through Activator.
            tabs[ConcServicePresentStateEnum.Sections].Tab = this.sections;
            
            // Subscribing here ensures that any later view model assigned as DataContext gets its
            // events wired.
            this.DataContextChanged += RibbonControl_DataContextChanged;
		}

		#endregion

		#region Nested Types
		/// <summary>
        /// Contains information about the type and object of the RibbonTabItem
        /// </summary>
		private class TypeRibbonTab
        {
			public TypeRibbonTab(Type type)
			{
				this.Type = type;
			}

			public Type Type { get; set; }
			/// <summary>
			/// Null until the tab is first requested, and set back to null by Dispose.
			/// </summary>
			public RibbonTabItem Tab { get; set; }
        }
		#endregion

		#region Events Handling
		private void OnLoad(object sender, RoutedEventArgs e)
		{
			// Removes New, Open and Save only for a SingleCheckViewModel that is not stand-alone;
			// any other DataContext leaves the toolbar unchanged.
			if ((this.DataContext is SingleCheckViewModel) && !(this.DataContext as SingleCheckViewModel).IsStandAloneRCS)
			{
                this.RemoveFromQuickAccessToolBar(this.New);
                this.RemoveFromQuickAccessToolBar(this.Open);
                this.RemoveFromQuickAccessToolBar(this.Save);
            }
        }
		#endregion

		#region Methods
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Starts Visible only for a CrossSection shape with a non-null CrossSection. Then, with
		/// hollow-beam or I-beam functionality, a compound member shows the group only when it is
		/// BeamWithinComposition, and a null or non-compound member shows it. Otherwise lanes
		/// functionality is required. Example: a cross-section shape, I-beam functionality and a
		/// compound member of another type gives Collapsed.
		/// </summary>
		internal static System.Windows.Visibility GetShiftGroupVisibility(IReinforcedSection section, ICheckMember checkMember, IRcsModeler rcsModeler)
		{
			Visibility shiftGroupVisibility = (section.ShapeType == ShapeType.CrossSection && section.CrossSection != null) ? Visibility.Visible : Visibility.Collapsed;
			if (shiftGroupVisibility == Visibility.Visible)
			{
				if (rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.CalculationHollowBeam || c == RcsFuncion.CalculationIBeam))
				{
					if (checkMember != null && checkMember is ICompoundCheckMember1D)
					{
						if ((checkMember as ICompoundCheckMember1D).MemberType != Member1DType.BeamWithinComposition)
						{
							return Visibility.Collapsed;
						}
						return Visibility.Visible;
					}
					return shiftGroupVisibility;
				}
			}

			// Reached when the shape test failed or neither beam functionality exists; without
			// lanes functionality the result is always Collapsed.
			if (!rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.CalculationLanesRc))
			{
				return Visibility.Collapsed;
			}

			return shiftGroupVisibility;
		}

		/// <summary>
		/// Runs its cleanup only once and only when disposing is true; a false argument leaves
		/// disposed unset.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Clearing DataContext first raises DataContextChanged, which unsubscribes
					// from the view model before the tab references are dropped.
					this.SetValue(FrameworkElement.DataContextProperty, null);
					this.DockControlContextMenu = null;
					this.Tabs.Clear();

					foreach (TypeRibbonTab tab in tabs.Values)
                    {
						tab.Tab = null;
                    }
					tabs.Clear();
					tabs = null;
					viewTab = null;

					disposed = true;
				}
			}
		}

		private void RibbonControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Unsubscribing stops the old view model from keeping this ribbon alive and driving
			// its tabs.
			if(e.OldValue != null && e.OldValue is SingleCheckViewModel)
			{
				(e.OldValue as SingleCheckViewModel).SelectedTabChanged -= RibbonControl_SelectedTabChanged;
				(e.OldValue as SingleCheckViewModel).VisibilityChanged -= RibbonControl_VisibilityChanged;
				(e.OldValue as SingleCheckViewModel).CalcStatusChanged -= RibbonControl_CalcStatusChanged;
			}

			if(e.NewValue != null && e.NewValue is SingleCheckViewModel)
			{
				(e.NewValue as SingleCheckViewModel).SelectedTabChanged += RibbonControl_SelectedTabChanged;
				(e.NewValue as SingleCheckViewModel).VisibilityChanged += RibbonControl_VisibilityChanged;
				(e.NewValue as SingleCheckViewModel).CalcStatusChanged += RibbonControl_CalcStatusChanged;
			}
		}

		/// <summary>
		/// Only the groups of the selected tab are toggled. They are disabled while the status is
		/// InProgress and enabled for any other status. A Successful status also refreshes that
		/// tab's visibility.
		/// </summary>
		private void RibbonControl_CalcStatusChanged(object sender, EventArgs e)
		{
			if (this.SelectedTabItem != null)
			{
				SingleCheckViewModel vm = sender as SingleCheckViewModel;

				bool enabled = vm.CurrentCalculationStatus != CalculationStatus.InProgress;
				foreach (RibbonGroupBox grp in this.SelectedTabItem.Groups)
				{
					grp.IsEnabled = enabled;
				}

				if (vm.CurrentCalculationStatus == CalculationStatus.Successful)
				{
					UpdateVisibility(this.SelectedTabItem);
				}
			}
		}

		private void RibbonControl_SelectedTabChanged(object sender, EventArgs e)
		{
			// The sender carries the new state as a boxed enum value, not the view model.
			ConcServicePresentStateEnum newState = (ConcServicePresentStateEnum)sender;
			// Repeats of the current state and states without a map entry are ignored.
			if (newState != currentState && tabs.ContainsKey(newState))
			{
				// While the view tab is selected, the previous context tab is not the selected
				// item, so it is hidden through the map instead, which keeps the view tab visible.
				if (this.SelectedTabItem == this.viewTab)
				{
					if (tabs[currentState].Tab != null)
						tabs[currentState].Tab.Visibility = Visibility.Hidden;
                }
				else if (this.SelectedTabItem != null)
                {
					this.SelectedTabItem.Visibility = Visibility.Hidden;
				}

				TypeRibbonTab tabInfo = tabs[newState];
				if (tabInfo.Tab == null)
				{
					// The tab type needs a public parameterless constructor and must derive from
					// RibbonTabItem; otherwise the cast yields null and the next line throws.
					tabInfo.Tab = Activator.CreateInstance(tabInfo.Type) as RibbonTabItem;
					tabInfo.Tab.Header = PrideZa.Translation.Resources.RibbonControl_IdeaTabName;
					KeyTip.SetKeys(tabInfo.Tab, PrideZa.Translation.Resources.RibbonControl_IdeaTabNameKeyTip);
					// Index 0 places the context tab before the tabs declared in markup; every
					// created tab gets the same header and key tip.
					this.ribbonBar.Tabs.Insert(0, tabInfo.Tab);
				}
				else
				{
					tabInfo.Tab.Visibility = Visibility.Visible;
				}

				// Visibility is refreshed before selection, so the tab appears with its current
				// groups.
				UpdateVisibility(tabInfo.Tab);
				
				// Assigning only on a difference avoids a redundant selection change.
				if(this.ribbonBar.SelectedTabItem != tabInfo.Tab)
				{
					this.ribbonBar.SelectedTabItem = tabInfo.Tab;
				}

				// Updated last, so the next switch hides this tab.
				this.currentState = newState;
			}
		}

		private void RibbonControl_VisibilityChanged(object sender, EventArgs e)
		{
			if (this.ribbonBar.SelectedTabItem != null)
			{
				UpdateVisibility(this.ribbonBar.SelectedTabItem);
			}
		}

		/// <summary>
		/// Tabs that do not implement IUpdateVisibility are left as they are.
		/// </summary>
		private static void UpdateVisibility(RibbonTabItem tab)
        {
			if(tab is IUpdateVisibility)
            {
				(tab as IUpdateVisibility).UpdateVisibility();
            }
        }

		/// <summary>
		/// Returns a new dictionary on every call, so instances never share tab objects.
		/// </summary>
		private static Dictionary<ConcServicePresentStateEnum, TypeRibbonTab> GetTabsDefinition()
        {
			return new Dictionary<ConcServicePresentStateEnum, TypeRibbonTab>()
			{
				{ConcServicePresentStateEnum.Sections, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData.Sections))},
				{ConcServicePresentStateEnum.DesignMembers, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData.DesignMembers))},
				{ConcServicePresentStateEnum.Materials, new TypeRibbonTab(typeof(ToolBar.Ribbon.BasicData.Materials))},
				{ConcServicePresentStateEnum.ReinforcedCrossSections, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData.ReinforcedCrossSections))},
				{ConcServicePresentStateEnum.CssShape, new TypeRibbonTab(typeof(Shape))},
				{ConcServicePresentStateEnum.CssReinforcement, new TypeRibbonTab(typeof(Reinforcement))},
				{ConcServicePresentStateEnum.CssTendon, new TypeRibbonTab(typeof(Tendons))},
				{ConcServicePresentStateEnum.DesignMember, new TypeRibbonTab(typeof(DesignMember))},
				{ConcServicePresentStateEnum.MemberData, new TypeRibbonTab(typeof(MemberData))},
				{ConcServicePresentStateEnum.ColumnData, new TypeRibbonTab(typeof(ColumnData))},
				{ConcServicePresentStateEnum.TimeAxis, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.ConstructionStages.ConstructionStages))},
				{ConcServicePresentStateEnum.DataFireResistance, new TypeRibbonTab(typeof(MemberData))},
				{ConcServicePresentStateEnum.ActionStages, new TypeRibbonTab(typeof(ActionStages))},
				{ConcServicePresentStateEnum.ForcesToIdealCssGroupBox, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.ForcesToIdealCssGroup))},
				{ConcServicePresentStateEnum.SectionLoad, new TypeRibbonTab(typeof(Forces))},
				{ConcServicePresentStateEnum.ColumnLoads, new TypeRibbonTab(typeof(CheckSecondOrderEffect))},
				{ConcServicePresentStateEnum.BeamLoads, new TypeRibbonTab(typeof(Forces))},
				{ConcServicePresentStateEnum.CalcSetup, new TypeRibbonTab(typeof(CalculationSetup))},
				{ConcServicePresentStateEnum.SectionCheck, new TypeRibbonTab(typeof(SummaryDocument))},
				{ConcServicePresentStateEnum.UlsCheck, new TypeRibbonTab(typeof(CheckULS))},
				{ConcServicePresentStateEnum.UlsCheckDiagram, new TypeRibbonTab(typeof(CheckCapacity))},
				{ConcServicePresentStateEnum.SectionCheckDiagram, new TypeRibbonTab(typeof(CheckCapacityAllInOne))},
				{ConcServicePresentStateEnum.UlsCheckResponse, new TypeRibbonTab(typeof(CheckResponse))},
				{ConcServicePresentStateEnum.UlsCheckShear, new TypeRibbonTab(typeof(CheckShear))},
				{ConcServicePresentStateEnum.UlsCheckTorsion, new TypeRibbonTab(typeof(CheckTorsion))},
				{ConcServicePresentStateEnum.UlsCheckInteraction, new TypeRibbonTab(typeof(CheckInteraction))},
				{ConcServicePresentStateEnum.UlsCheckLateralShear, new TypeRibbonTab(typeof(CheckLateralShear))},
				{ConcServicePresentStateEnum.SlsCheck, new TypeRibbonTab(typeof(CheckSLS))},
				{ConcServicePresentStateEnum.SlsCheckCrackWidth, new TypeRibbonTab(typeof(CheckCrack))},
				{ConcServicePresentStateEnum.SlsCheckStressLimitation, new TypeRibbonTab(typeof(CheckStressLimitation))},
				{ConcServicePresentStateEnum.SlsCheckStiffness, new TypeRibbonTab(typeof(CheckStiffness))},
				{ConcServicePresentStateEnum.SlsCheckDeflections, new TypeRibbonTab(typeof(CheckDeflections))},
				{ConcServicePresentStateEnum.SlsCheckBrittleFailure, new TypeRibbonTab(typeof(CheckBrittleFailure))},
				{ConcServicePresentStateEnum.UlsDetailing, new TypeRibbonTab(typeof(Detailing))},
				{ConcServicePresentStateEnum.FireResistance, new TypeRibbonTab(typeof(Detailing))},
				{ConcServicePresentStateEnum.AllResults, new TypeRibbonTab(typeof(CheckULS))},
				{ConcServicePresentStateEnum.MNKappaDiagram, new TypeRibbonTab(typeof(CheckMNKappaDiagram))},
				{ConcServicePresentStateEnum.CreepAndShrinkage, new TypeRibbonTab(typeof(CreepAndShrinkage))},
				{ConcServicePresentStateEnum.ConcreteCover, new TypeRibbonTab(typeof(ConcreteCover))},
				{ConcServicePresentStateEnum.LinearStress, new TypeRibbonTab(typeof(CheckLinearStress))},
				{ConcServicePresentStateEnum.CheckFatigue, new TypeRibbonTab(typeof(CheckFatigue))},
				{ConcServicePresentStateEnum.LongTermLosses, new TypeRibbonTab(typeof(CheckLongTermLosses))},
				{ConcServicePresentStateEnum.StateOfCrossSection, new TypeRibbonTab(typeof(CheckOfStateOfCrossSection))},
				{ConcServicePresentStateEnum.ProtocolSetting, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report.ReportSetting))},
				{ConcServicePresentStateEnum.SummaryDocument, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report.Summary))},
				{ConcServicePresentStateEnum.DetailedDocument, new TypeRibbonTab(typeof(GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report.Detailed))},
			};
		}
		#endregion
	}
}
