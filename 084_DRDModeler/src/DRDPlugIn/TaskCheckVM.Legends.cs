/*
 * Supplies the check task's legend entries, each as a caption string and a WPF view that wraps a
 * 2D legend scene, together with refresh, cleanup and disposal helpers. For each legend group,
 * CheckLegendFactory builds a list of scene-and-caption pairs once, and the list is cached.
 * Caption properties read Item2 at a fixed index. View properties go through a Get...LegendeView
 * method, which on first use turns every scene into a control via GetContentControl and caches
 * that list. An index past the end gives null instead of an exception. The Raise...Regenerate
 * methods rebuild drawings through service callbacks, and OnDispose detaches the handlers this
 * view model registered.
 */
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.SceneDrw2D;
using DRDModeler.DRDPlugIn;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.DRDesign.DataSource;
using SyneLin.DRDesignPresenter.Presenter;
using SyneLin.DRDesignPresenter.WidgetsWindow;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon.Enums;
using SyneLin.WsLibCssClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
	public partial class TaskCheckVM : VMControllerChild<DRDEditorVM, CheckSetupDataWr, IDRDEditorDAL>
	{
		#region - stress flow
		/// <summary>
		/// Each stress-flow property reads a fixed position in StressFlowLegendeComponents. The
		/// order of that list therefore decides which caption and which view each binding shows.
		/// </summary>
		public System.Windows.Controls.Control StressFlowLegendAboveYeildView
		{
			get
			{
				return GetStressFlowLegendeView(2);
			}
		}

		public string StressFlowLegendCompression
		{
			get
			{
				// The Count check guards the fixed index: a list of three entries has indices 0 to
				// 2 only, so this returns null.
				if (StressFlowLegendeComponents != null && StressFlowLegendeComponents.Count > 3)
					return StressFlowLegendeComponents[3].Item2;
				return null;
			}
		}

		public Control StressFlowLegendCompressionView
		{
			get
			{
				return GetStressFlowLegendeView(3);
			}
		}

		public string StressFlowLegendThicknessPropotional
		{
			get
			{
				if (StressFlowLegendeComponents != null && StressFlowLegendeComponents.Count > 4)
					return StressFlowLegendeComponents[4].Item2;
				return null;
			}
		}

		public string StressFlowLegendTension
		{
			get
			{
				if (StressFlowLegendeComponents != null && StressFlowLegendeComponents.Count > 5)
					return StressFlowLegendeComponents[5].Item2;
				return null;
			}
		}

		public Control StressFlowLegendTensionView
		{
			get
			{
				return GetStressFlowLegendeView(5);
			}
		}
		#endregion


		#region -  aux_detail_reinf_model_tension_stiff
		/// <summary>
		/// The list is built on first access and kept in the backing field. While that field stays
		/// set, later reads return the same list without calling the factory again.
		/// </summary>
		private IList<Tuple<Scene2D, string>> AuxReinfModelTensionStiffLegendeComponents
		{
			get
			{
				if (auxReinfModelTensionStiffLegendeComponents == null)
				{
					auxReinfModelTensionStiffLegendeComponents = CheckLegendFactory.CreateTensionStiffLegende();
                }
				return auxReinfModelTensionStiffLegendeComponents;
			}
		}

		/// <summary>
		/// Wraps one legend scene in a display-only drawing control. The status bar, coordinate
		/// readout and toolbar actions are switched off, and the parent editor's color scheme is
		/// used. Each call creates new controls, so the view builders cache what they get back.
		/// </summary>
		private ContentControl GetContentControl(Scene2D scene)
		{
			Drawing2DControl drawingControl = new Drawing2DControl();
			drawingControl.SceneControl.ShowStatusBar = false;
			drawingControl.SceneControl.StatusCoordShape = WpfPresenterScene2D.StatusCoordShape.None;
			drawingControl.SceneControl.ToolbarActions = SceneControl2D.ToolbarAction.None;
			drawingControl.SceneControl.ColorScheme = Parent.ColorScheme;
			drawingControl.SceneControl.Scene = scene;
			ContentControl contentControl = new ContentControl();
			Grid grid = new Grid();
			grid.Children.Add(drawingControl);
			contentControl.Content = grid;
			return contentControl;
		}

		/// <summary>
		/// On first call, converts the whole component list into controls in list order, so control
		/// n pairs with caption n. An index equal to or above Count returns null; for example,
		/// index 4 on the four-entry tension-stiff list gives null.
		/// </summary>
		private Control GetAuxReinfModelTensionStiffLegendeView(int index)
		{
			if (auxReinfModelTensionStiffLegendeControls == null)
			{
				auxReinfModelTensionStiffLegendeControls = new List<Control>();
				// Disposing the enumerator through using matches what a foreach over the list
				// would do.
				using (IEnumerator<Tuple<Scene2D, string>> enumerator = AuxReinfModelTensionStiffLegendeComponents.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Tuple<Scene2D, string> current = enumerator.Current;
						System.Windows.Controls.ContentControl value2 = GetContentControl(current.Item1);
						auxReinfModelTensionStiffLegendeControls.Add(value2);
					}
				}
			}
			if (index >= auxReinfModelTensionStiffLegendeControls.Count)
				return null;
			return auxReinfModelTensionStiffLegendeControls[index];
		}

		/// <summary>
		/// Positions 0 to 3 of the tension-stiff list feed the None, TCM, POM and TCMRhoGeom
		/// properties in that order. Each caption returns null when the list is too short for its
		/// index.
		/// </summary>
		public string AuxReinfModelTensionStiffNone
		{
			get
			{
				if (AuxReinfModelTensionStiffLegendeComponents != null && AuxReinfModelTensionStiffLegendeComponents.Count > 0)
					return AuxReinfModelTensionStiffLegendeComponents[0].Item2;
				return null;
			}
		}

		public Control AuxReinfModelTensionStiffNoneView
		{
			get
			{
				return GetAuxReinfModelTensionStiffLegendeView(0);
			}
		}

		public string AuxReinfModelTensionStiffTCM
		{
			get
			{
				if (AuxReinfModelTensionStiffLegendeComponents != null && AuxReinfModelTensionStiffLegendeComponents.Count > 1)
					return AuxReinfModelTensionStiffLegendeComponents[1].Item2;
				return null;
			}
		}

		public Control AuxReinfModelTensionStiffTCMView
		{
			get
			{
				return GetAuxReinfModelTensionStiffLegendeView(1);
			}
		}

		public string AuxReinfModelTensionStiffPOM
		{
			get
			{
				if (AuxReinfModelTensionStiffLegendeComponents != null && AuxReinfModelTensionStiffLegendeComponents.Count > 2)
					return AuxReinfModelTensionStiffLegendeComponents[2].Item2;
				return null;
			}
		}

		public Control AuxReinfModelTensionStiffPOMView
		{
			get
			{
				return GetAuxReinfModelTensionStiffLegendeView(2);
			}
		}

		public string AuxReinfModelTensionStiffTCMRhoGeom
		{
			get
			{
				if (AuxReinfModelTensionStiffLegendeComponents != null && AuxReinfModelTensionStiffLegendeComponents.Count > 3)
					return AuxReinfModelTensionStiffLegendeComponents[3].Item2;
				return null;
			}
		}

		public Control AuxReinfModelTensionStiffTCMRhoGeomView
		{
			get
			{
				return GetAuxReinfModelTensionStiffLegendeView(3);
			}
		}
		#endregion

		#region - crack width
		/// <summary>
		/// Follows the same lazy pattern as the tension-stiff legend, with positions 0 to 2 mapped
		/// to the not-calculated, stabilized and non-stabilized entries.
		/// </summary>
		private IList<Tuple<Scene2D, string>> AuxReinfModelCrackWidthLegendeComponents
		{
			get
			{
				if (auxReinfModelCrackWidthLegendeComponents == null)
				{
					auxReinfModelCrackWidthLegendeComponents = CheckLegendFactory.CreateCrackWidthLegende();
				}
				return auxReinfModelCrackWidthLegendeComponents;
			}
		}

		/// <summary>
		/// Builds and caches one control per crack-width entry on first call. Any index at or past
		/// the list length returns null.
		/// </summary>
		private Control GetAuxReinfModelCrackWidthLegendeView(int index)
		{
			if (auxReinfModelCrackWidthLegendeControls == null)
			{
				auxReinfModelCrackWidthLegendeControls = new List<Control>();
				using (IEnumerator<Tuple<Scene2D, string>> enumerator = AuxReinfModelCrackWidthLegendeComponents.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Tuple<Scene2D, string> current = enumerator.Current;
						ContentControl value2 = GetContentControl(current.Item1);
						auxReinfModelCrackWidthLegendeControls.Add(value2);
					}
				}
			}
			if (index >= auxReinfModelCrackWidthLegendeControls.Count)
				return null;
			return auxReinfModelCrackWidthLegendeControls[index];
		}

		public string AuxReinfModelCrackWidthNotCalculated
		{
			get
			{
				if (AuxReinfModelCrackWidthLegendeComponents != null && AuxReinfModelCrackWidthLegendeComponents.Count > 0)
					return AuxReinfModelCrackWidthLegendeComponents[0].Item2;
				return null;
			}
		}

		public Control AuxReinfModelCrackWidthNotCalculatedView
		{
			get
			{
				return GetAuxReinfModelCrackWidthLegendeView(0);
			}
		}

		public string AuxReinfModelCrackWidthStabilized
		{
			get
			{
				if (AuxReinfModelCrackWidthLegendeComponents != null && AuxReinfModelCrackWidthLegendeComponents.Count > 1)
					return AuxReinfModelCrackWidthLegendeComponents[1].Item2;
				return null;
			}
		}

		public Control AuxReinfModelCrackWidthStabilizedView
		{
			get
			{
				return GetAuxReinfModelCrackWidthLegendeView(1);
			}
		}

		public string AuxReinfModelCrackWidthNonStabilized
		{
			get
			{
				if (AuxReinfModelCrackWidthLegendeComponents != null && AuxReinfModelCrackWidthLegendeComponents.Count > 2)
					return AuxReinfModelCrackWidthLegendeComponents[2].Item2;
				return null;
			}
		}

		public Control AuxReinfModelCrackWidthNonStabilizedView
		{
			get
			{
				return GetAuxReinfModelCrackWidthLegendeView(2);
			}
		}
		#endregion

		#region - unrenforced zones
		private IList<Tuple<Scene2D, string>> UnrenforcedZonesLegendeComponents
		{
			get
			{
				if (unrenforcedZonesLegendeComponents == null)
				{
					// The factory returns triples that carry a Color. Only the scene and the
					// caption are kept, which gives this list the same shape as the other groups
					// so the same view-building pattern applies. ToList materializes the
					// projection once, so it is not re-run on each read.
					unrenforcedZonesLegendeComponents = CheckLegendFactory.CreateUnrenforcedZonesLegende().Select(delegate (Tuple<Scene2D, Color, string> it)
					{
						return Tuple.Create(it.Item1, it.Item3);
					}).ToList();
				}
				return unrenforcedZonesLegendeComponents;
			}
		}

		/// <summary>
		/// Positions 0 and 1 hold the no-crack and crack-appeared entries. Any other index at or
		/// past Count yields null.
		/// </summary>
		private Control GetUnrenforcedZonesLegendeView(int index)
		{
			if (unrenforcedZonesLegendeControls == null)
			{
				unrenforcedZonesLegendeControls = new List<Control>();
				using (IEnumerator<Tuple<Scene2D, string>> enumerator = UnrenforcedZonesLegendeComponents.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Tuple<Scene2D, string> current = enumerator.Current;
						ContentControl value2 = GetContentControl(current.Item1);
						unrenforcedZonesLegendeControls.Add(value2);
					}
				}
			}
			if (index >= unrenforcedZonesLegendeControls.Count)
				return null;
			return unrenforcedZonesLegendeControls[index];
		}

		public string UnrenforcedZonesNotCrackAppeared
		{
			get
			{
				if (UnrenforcedZonesLegendeComponents != null && UnrenforcedZonesLegendeComponents.Count > 0)
					return UnrenforcedZonesLegendeComponents[0].Item2;
				return null;
			}
		}

		public Control UnrenforcedZonesNotCrackAppearedView
		{
			get
			{
				return GetUnrenforcedZonesLegendeView(0);
			}
		}

		public string UnrenforcedZonesCrackAppeared
		{
			get
			{
				if (UnrenforcedZonesLegendeComponents != null && UnrenforcedZonesLegendeComponents.Count > 1)
					return UnrenforcedZonesLegendeComponents[1].Item2;
				return null;
			}
		}

		public Control UnrenforcedZonesCrackAppearedView
		{
			get
			{
				return GetUnrenforcedZonesLegendeView(1);
			}
		}
		#endregion

		/// <summary>
		/// Returns the stored legend view only while the results wrapper reports results; otherwise
		/// it returns null, so the binding shows nothing.
		/// </summary>
		public Control LegendView
		{
			get
			{
				if (myResultsWr.HasResults)
				{
					return myLegendView;
				}
				return null;
			}
		}

		/// <summary>
		/// Does nothing until a detail drawing exists. Regenerate receives a producer delegate: the
		/// service builds the scene from the current detail settings, model geometry and results
		/// and passes it to callback. Because the lambda captures this, those values are read when
		/// Regenerate invokes it, not when this method is called.
		/// </summary>
		public void RaiseDetailViewRegenerate()
		{
			if (myDetailDrawing == null)
			{
				return;
			}
			myDetailDrawing.Regenerate(delegate (Action<Scene2D> callback)
			{
				myService.CreateDetailScene(Data.DetailSettings, Parent.Model.Geometry, myResultsWr.Results, callback);
            }, FlagAlignment.None);
		}

		/// <summary>
		/// Returns early when no legend drawing exists, so none of the notifications below are
		/// raised in that case.
		/// </summary>
		public void RaiseLegendViewRegenerate()
		{
			if (myLegendDrawing == null)
			{
				return;
			}
			myLegendDrawing.Regenerate(delegate (Action<Scene2D> callback)
			{
				myService.CreateLegendScene(callback);
				// This notification is raised only when Regenerate runs the delegate, after
				// CreateLegendScene has been called.
				OnPropertyChanged(StringTable.Get(64324));
            }, FlagAlignment.None);
			// These four notifications are raised directly in this method, independent of when the
			// delegate runs, so bindings to these names re-read straight away.
			OnPropertyChanged(StringTable.Get(71057));
			OnPropertyChanged(StringTable.Get(71118));
			OnPropertyChanged(StringTable.Get(71209));
			OnPropertyChanged(StringTable.Get(71298));
		}

		public CheckResultsData CheckResultsDataAll()
		{
			return myResultsWr.Results;
		}

		/// <summary>
		/// Empties each result table listed here and then the results wrapper, so LegendView and
		/// the other result bindings see no results afterwards.
		/// </summary>
		public void CheckResultsClean(bool quiet = false)
		{
			mySummary.Clear();
			mySummaryGroup.Clear();
			myOverallCheck.Clear();
			myUlsStrength.Clear();
			myConcreteUls.Clear();
			myReinforcementUls.Clear();
			myTendonUls.Clear();
			myBondModel.Clear();
			myDeflection.Clear();
			myTensileStrain.Clear();
			myAchievementSummary.Clear();
			myReinforcementRatio.Clear();
			myReaction.Clear();
			myCalcForces.Clear();
			myReactionCalcLoadEqv.Clear();
			myStress.Clear();
			myCrackWidth.Clear();
			myCheckDeflection.Clear();
			myPresumptions.Clear();
			myResultsWr.Clear();
			if (quiet)
			{
				OnPropertyChanged(StringTable.Get(46977));
				OnPropertyChanged(StringTable.Get(71359));
			}
		}

		/// <summary>
		/// Disposes the check view only if it implements IDisposable, then drops the reference in
		/// either case.
		/// </summary>
		protected override void OnDispose()
		{
			if (myCheckView != null)
			{
				if (myCheckView is System.IDisposable)
				{
					(myCheckView as System.IDisposable).Dispose();
				}
				myCheckView = null;
			}
			// Each handler must be removed with the same delegate it was added with. myReaction
			// uses SecondTables_OnChangedActualItem, unlike the other tables. While subscribed,
			// these publishers keep this view model reachable. In C#, removing a handler that is
			// not attached has no effect.
			Parent.PropertyChanged -= OnCheckResultsChanged;
			mySummary.OnChangedActualItem -= Tables_OnChangedActualItem;
			mySummaryGroup.OnChangedActualItem -= Tables_OnChangedActualItem;
			myUlsStrength.OnChangedActualItem -= Tables_OnChangedActualItem;
			myConcreteUls.OnChangedActualItem -= Tables_OnChangedActualItem;
			myReinforcementUls.OnChangedActualItem -= Tables_OnChangedActualItem;
			myTendonUls.OnChangedActualItem -= Tables_OnChangedActualItem;
			myBondModel.OnChangedActualItem -= Tables_OnChangedActualItem;
			myDeflection.OnChangedActualItem -= Tables_OnChangedActualItem;
			myTensileStrain.OnChangedActualItem -= Tables_OnChangedActualItem;
			myReinforcementRatio.OnChangedActualItem -= Tables_OnChangedActualItem;
			myReaction.OnChangedActualItem -= SecondTables_OnChangedActualItem;
			myCalcForces.OnChangedActualItem -= Tables_OnChangedActualItem;
			myStress.OnChangedActualItem -= Tables_OnChangedActualItem;
			myCrackWidth.OnChangedActualItem -= Tables_OnChangedActualItem;
			myCheckDeflection.OnChangedActualItem -= Tables_OnChangedActualItem;
			Data.OnChanged -= Setup_OnChanged;
        }

		/// <summary>
		/// Raises change notifications for a fixed set of property names taken from the string
		/// table, so the bound ribbon result items re-read their values.
		/// </summary>
		internal void RefreshRibbonResult()
		{
			OnPropertyChanged(StringTable.Get(32450));
			OnPropertyChanged(StringTable.Get(32542));
			OnPropertyChanged(StringTable.Get(32601));
			OnPropertyChanged(StringTable.Get(32670));
			OnPropertyChanged(StringTable.Get(71380));
			OnPropertyChanged(StringTable.Get(71451));
			OnPropertyChanged(StringTable.Get(71500));
			OnPropertyChanged(StringTable.Get(71559));
			OnPropertyChanged(StringTable.Get(71634));
			OnPropertyChanged(StringTable.Get(71691));
			OnPropertyChanged(StringTable.Get(71778));
			OnPropertyChanged(StringTable.Get(69636));
		}

		/// <summary>
		/// Raises notifications for two names so the summary tables re-evaluate their visibility.
		/// </summary>
		internal void RefreshSummaryTableVisibility()
		{
			OnPropertyChanged(StringTable.Get(70829));
			OnPropertyChanged(StringTable.Get(71823));
		}

		/// <summary>
		/// Notifies two names first, then syncs Data.AuxiliaryResultItemId with the current
		/// selection for the parent's auxiliary result type. When nothing is selected, the previous
		/// id is kept, and None leaves it unchanged.
		/// </summary>
		internal void RefreshAuxiliaryResultItems()
		{
			OnPropertyChanged(StringTable.Get(71878));
			OnPropertyChanged(StringTable.Get(32851));
			switch (Parent.AuxiliaryResultType)
			{
			case AuxiliaryResultType.None:
				break;
			case AuxiliaryResultType.Combination:
				// With a combination selected, the id comes from its inner Combination object, not
				// from the wrapper.
				Data.AuxiliaryResultItemId = (ActualCombination != null) ? ActualCombination.Combination.Id : Data.AuxiliaryResultItemId;
				break;
			case AuxiliaryResultType.LoadCase:
				Data.AuxiliaryResultItemId = (ActualLoadCase != null) ? ActualLoadCase.Id : Data.AuxiliaryResultItemId;
				break;
			case AuxiliaryResultType.Stage:
			case AuxiliaryResultType.StageStep:
				// Stage and StageStep both take the stage's last step. A stage with zero steps
				// fails the Count check, and the old id stays.
				Data.AuxiliaryResultItemId = (ActualStage != null && ActualStage.Steps.Count > 0) ? ActualStage.LastStep.Id : Data.AuxiliaryResultItemId;
				break;
			}
		}
	}
}
