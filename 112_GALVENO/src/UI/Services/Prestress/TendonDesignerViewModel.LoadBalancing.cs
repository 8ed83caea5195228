/*
 * Draws the load balancing view of the tendon designer and fills its data panel.
 * PresentLoadBalancing checks the selected design member, builds the equivalent prestress load
 * case and the chosen external load, and lays out a 2 by 4 grid of scenes: uncoiled tendon views
 * in XZ and XY, the member with both loads at a shared scale, and their unbalanced sum.
 * PrepareLoadCase turns a load case or combination into one factored case in the balancing
 * coordinate system. MergeLoadCases adds two cases. PresentLoadBalancingDocument binds the tendon
 * results and external case to the "LoadBalancing" view.
 */
using CI.Codes.CiCode;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.DataModel.ComputeProject;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PresenterSetup.Settings;
using CI.ReinfSect;
using CI.ReinfSect.RebarInSection;
using CI.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.Services;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Input;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.Utils;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Prism.Commands;
using Prism.Regions;
using StructuralModelTools;
using StructuralModelTools.StraightPart;
using CI.ReinforcedSection.EC2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
        #region Presentation

        #region Load balancing

        /// <summary>
        /// Presents the load balancing.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="refreshDocument">if set to <c>true</c> [refresh document].</param>
        private void PresentLoadBalancing(Scene2D scene, IEnumerable<ITendonResult> tendonResults, bool refreshDocument)
        {
            // Each of the three guards draws a message instead of the grid and still updates the
            // data panel. PresentLoadBalancingDocument repeats these checks, so the panel is
            // cleared rather than left showing data from an earlier member.
            if (ActualDesignMember == null)
            {
               
                AddNoBeamMessage(scene);
                PresentLoadBalancingDocument(tendonResults, null);
                return;
            }
            if (ActualDesignMember.Members == null || !ActualDesignMember.Members.Any())
            {
                AddNoMemberMessage(scene);
                PresentLoadBalancingDocument(tendonResults, null);
                return;
            }

            if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
            {
                AddNoValidDesignMemberMessage(scene);
                PresentLoadBalancingDocument(tendonResults, null);
                return;
            }

            // The equivalent prestress load is built from the tendon results. The fourth argument
            // is true only when the equivalent load type is Line.
            var actualBalancingLoadCase = PreparePrestressLoadCase(tendonResults,ActualDesignMember, LoadBalancingSett, TendonResults.EqLoadType == EquivalentLoadType.Line, Project.StructuralModel);
            // With no load selected, an empty case is used so that the min/max search, the drawing
            // and the later merge still have a case to work on.
            var loadBalancSelectedLoadCase = ActualLoadBalancingLoad != null
                ? PrepareLoadCase(ActualLoadBalancingLoad, ActualDesignMember.Members.OfType<IMember1D>())
                : new LoadCase();

            // For an unstaged model ipp stays null. For a staged model it holds the last stage
            // ordered by time, and this stage is passed to both uncoiled views.
            IConstructionStage ipp = null;
            if (Project.IsStructuralModelStaged)
            {
                var ct = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(Project.StructuralModel);
                if (null != ct)
                {
                    ipp = ct.LastOrDefault();
                }
            }
            Scene2D.Pen penMember = PresentationSettings.Beam.PenOutline;
            Scene2D.Pen penLine = PresentationSettings.Beam.PenCentreLine;
            Scene2D.Pen penEdge = PresentationSettings.Beam.PenEdge;
            Scene2D.Brush brushFill = new Scene2D.Brush(PresentationSettings.Beam.Brush);

			TendonPresentationSettings presSet = new TendonPresentationSettings();
            presSet.PenTendonNonActive = PresentationSettings.Tendon.ActivePen;
			presSet.DrawDimensions = false;

            Projection2D projection = GetPlane(LoadBalancingSett.LoadBalancForceType);
            // Row 0 holds headers and row 1 the drawings. Column 0 is the XZ uncoiled view, column
            // 1 the XY view, column 2 the member with equivalent and external loads, and column 3
            // the unbalanced load. Cells that are never filled stay null.
            Scene2D[,] sceneBasic = new Scene2D[2, 4];
            Scene2D sceneMember = new Scene2D();
            // cssViewModel is null when DesignMembers or its actual member is missing. It is
            // passed on to mark the current cross-section position.
            var cssViewModel = DesignMembers != null && DesignMembers.ActualDesignMember != null? DesignMembers.ActualDesignMember.ActualCss : null;            
            
        UncoiledViewSetting userSettings = new UncoiledViewSetting(true, true, presentationSettings.UncoiledView.DimensionLines, false, false);
            // The All result type highlights every tendon instead of only the actual one.
            if (LoadBalancingSett.ResultType == TendonResultType.All)
            {
                userSettings.HighlightAllTendons = true;
            }
            if (presentationSettings.UncoiledView.ViewXY)
            {
                int i = 1;
                Matrix maticaXY;
                // The initial value of i is overwritten by the out argument. The result is used
                // only when it holds exactly two scenes: item 1 goes to row 0 and item 0 to row 1
                // of column 1.
                IList<Scene2D> scene2DList = UncoiledViewPlaneScenes(ActualDesignMember, null, cssViewModel, ActualTendon, project, Projection2D.XY, 0, PresentationSettings.UncoiledView.ScaleFactorXY, userSettings, presentationSettings, Tendons,
                    ipp, out maticaXY, out i, false);
                if (null != scene2DList && scene2DList.Count == 2)
                {
                    sceneBasic[0, 1] = scene2DList[1];
                    sceneBasic[1, 1] = scene2DList[0];
                }
            }
            if (presentationSettings.UncoiledView.ViewXZ)
            {
                int j = 1;
                Matrix maticaXZ;
                // Same as the XY case. Here the pair fills column 0, with item 1 in row 0 and item
                // 0 in row 1.
                IList<Scene2D> scene2DList = UncoiledViewPlaneScenes(ActualDesignMember,null, cssViewModel, ActualTendon, project, Projection2D.XZ, 0, PresentationSettings.UncoiledView.ScaleFactorXZ, userSettings, presentationSettings, Tendons,
                    ipp, out maticaXZ, out j, false);
                if (null != scene2DList && scene2DList.Count == 2)
                {
                    sceneBasic[0, 0] = scene2DList[1];
                    sceneBasic[1, 0] = scene2DList[0];
                }
            }
            UncoiledView(sceneMember, true, false, true, false,
                PresentationSettings.UncoiledView.DimensionLines, false, false, ipp);
            {
                Matrix mat = new Matrix();
                sceneMember = new Scene2D();
                // Members are drawn in the plane chosen from the load balancing force type. The
                // members1D output is what PresentLoadCase uses to place the loads along the beam.
                DrawMembers1D(ActualDesignMember, this.Project, sceneMember, mat, projection, ViewMember1D.LineInside, penMember, penEdge, penLine,
                brushFill, brushFill, false, null, out var members1D, out var interpolationPointsCount);
                // The extremes are taken over both cases at once, so equivalent and external loads
                // are drawn to one common scale.
                var loadsEx = FindMinMaxLoad(new ILoadCase[] { actualBalancingLoadCase, loadBalancSelectedLoadCase });

                //Load size definitions
                double factorL = PresentationSettings.Load.InterpolationWeight;
                // factorLOrg is the magnitude of a negative interpolation weight, otherwise 0. For
                // example, a weight of -0.3 gives 0.3, a weight of -2 gives 2, and a weight of 0.5
                // gives 0. It is capped at 0.99999 when used below as LimitToNeglect.
                double factorLOrg = presentationSettings.Load.InterpolationWeight < 0 ? -presentationSettings.Load.InterpolationWeight : 0;
                double actualMemberLength = DesignMembers.ActualDesignMember.Length;
                double sizeText = GetAutoTextHeight(new Rect(new Size(actualMemberLength, 0)), PresentationSettings.Load);
                var color = PresentationSettings.Load.PenEquivalentLoad.Color;
                color.A = PresentationSettings.Load.OpacityEquivalentLoad;
                // The largest load value for the force type, or the largest My for moments, maps
                // to a height of 10% of the member length. Example: a 30 m member draws the peak
                // load 3 m tall. MinPt sets the height for zero load as that 10% times the weight,
                // so a weight of 0.2 gives 0.6 m.
                LoadPresentationSettings loadSettings = new LoadPresentationSettings
                {
                    Pen = PresentationSettings.Load.PenEquivalentLoad,
                    Brush = new Scene2D.Brush(color),
                    Fill = true,
                    TextHeight = sizeText,
                    ArrowSize = 3d /*mm*/,
                    MinPtF = new Point(0, actualMemberLength * 0.1 * factorL), //Limit in m
                    MaxPtF = new Point(loadsEx.GetMax(LoadBalancingSett.LoadBalancForceType), actualMemberLength * 0.1), //Limit in m
                    MinPtM = new Point(0, actualMemberLength * 0.1 * factorL), //Limit in m
                    MaxPtM = new Point(loadsEx.MaxMy, actualMemberLength * 0.1), //Limit in m
                    Type = LoadBalancingSett.LoadBalancForceType,
                    TextDepict = LoadBalancingSett.TextDepiction,
                    Scale = PresentationSettings.Load.Scale,
                    LimitToNeglect = Math.Min(0.99999, factorLOrg)
                };

                // The equivalent prestress load is drawn first, with the equivalent-load pen and
                // an opacity-adjusted brush.
                PresentLoadCase(sceneMember, actualBalancingLoadCase, members1D, projection, loadSettings, null );

                /// prepare visualize load case
                color = PresentationSettings.Load.PenLoad.Color;
                // The same settings object is reused with only pen and brush changed, so the
                // external load keeps the limits and scale of the equivalent load.
                color.A = PresentationSettings.Load.OpacityLoad;
                loadSettings.Pen = PresentationSettings.Load.PenLoad;
                loadSettings.Brush = new Scene2D.Brush(color);
                PresentLoadCase(sceneMember, loadBalancSelectedLoadCase, members1D, projection, loadSettings, null);

                DrawActualCssPosition(cssViewModel, sceneMember);
                sceneBasic[1, 2] = sceneMember;

                var sceneList = new List<Scene2D>();
                // A header label is added only for a case that has loads. The labels are stacked
                // vertically in the header cell above column 2.
                if (LoadExtension.Any(actualBalancingLoadCase))
                {
                    sceneMember = new Scene2D();
                    Scene2D.FontPattern fpE = new Scene2D.FontPattern(string.Empty, PresentationSettings.Load.PenEquivalentLoad.Color, Scene2D.FontStyle.Normal);
                    sceneMember.AddText(GALVENO.UI.Services.Prestress.Properties.Resources.EquivalentLoad, HeaderSizeRatio * sizeText, new Point(), 0, Scene2D.TextAlign.MiddleLeft, fpE);
                    sceneList.Add(sceneMember);
                }
                if (LoadExtension.Any(loadBalancSelectedLoadCase))
                {
                    sceneMember = new Scene2D();
                    Scene2D.FontPattern fpL = new Scene2D.FontPattern(string.Empty, PresentationSettings.Load.PenLoad.Color, Scene2D.FontStyle.Normal);
                    sceneMember.AddText(GALVENO.UI.Services.Prestress.Properties.Resources.ExtrernalLoad, HeaderSizeRatio * sizeText, new Point(), 0, Scene2D.TextAlign.MiddleLeft, fpL);
                    sceneList.Add(sceneMember);
                }
                if (sceneList.Any())
                {
                    var scA = new Scene2D();
                    scA.AddBlockInsertStack(sceneList, 0, new Point(), -0.002, Scene2D.BlockInsertStack.Orientation.Vertical);
                    sceneBasic[0, 2] = scA;
                }

                // The unbalanced load is the equivalent load plus the external load, each case
                // entering with factor 1.
                var sumLc = MergeLoadCases(actualBalancingLoadCase, loadBalancSelectedLoadCase, 1, 1);
                if (LoadExtension.Any(sumLc))
                {
                    sceneMember = new Scene2D();
                    // The members are redrawn into a fresh scene, and members1D is replaced with
                    // the members of this scene before the summed case is placed on it.
                    DrawMembers1D(ActualDesignMember, this.Project, sceneMember, mat, projection, ViewMember1D.LineInside,
                penMember, penEdge, penLine, brushFill, brushFill, false, null, out members1D, out interpolationPointsCount);

                    var colorRes = PresentationSettings.Load.PenResultLoad.Color;
                    colorRes.A = PresentationSettings.Load.OpacityResultLoad;
                    loadSettings.Pen = PresentationSettings.Load.PenResultLoad;
                    loadSettings.Brush = new Scene2D.Brush(colorRes);
                    PresentLoadCase(sceneMember, sumLc, members1D, projection, loadSettings, null);

                    DrawActualCssPosition(cssViewModel, sceneMember);
                    sceneBasic[1, 3] = sceneMember;

                    sceneMember = new Scene2D();
                    // The header colour is taken from the result-load pen now set in loadSettings,
                    // so the label matches the drawn unbalanced load.
                    Scene2D.FontPattern fpR = new Scene2D.FontPattern(string.Empty, loadSettings.Pen.Color, Scene2D.FontStyle.Normal);
                    sceneMember.AddText(GALVENO.UI.Services.Prestress.Properties.Resources.UnbalancedLoad, HeaderSizeRatio * sizeText, new Point(), 0, Scene2D.TextAlign.MiddleLeft, fpR);
                    sceneBasic[0, 3] = sceneMember;
                }

                // The whole grid goes into the caller's scene in one call. Null cells, such as a
                // switched-off view or an empty unbalanced load, are passed through unchanged.
                scene.AddBlockInsertGrid(sceneBasic, 0, new Point(), 0, 2);
            }

            // The data panel is rebuilt only on request, using the external case but not the
            // equivalent one.
            if (refreshDocument)
            {
                PresentLoadBalancingDocument(tendonResults, loadBalancSelectedLoadCase);
            }
        }

        /// <summary>
        /// Presents the load balancing document.
        /// </summary>
        private void PresentLoadBalancingDocument(IEnumerable<ITendonResult> tendonResults, ILoadCase loadLc)
		{
			// Nothing happens when no "LoadBalancing" view is registered as a UserControl.
			UserControl userControl = GetDataView("LoadBalancing") as UserControl;
			if (null != userControl)
			{
				// These are the same validity checks as in PresentLoadBalancing, so the panel
				// shows data only when a grid was drawn.
				if (null != ActualDesignMember && ActualDesignMember.Members != null && ActualDesignMember.Members.Any() &&
                    PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
					// An existing collection is refreshed in place, which keeps the current
					// binding. A new collection is created only when the DataContext holds
					// something else or nothing.
					if (userControl.DataContext is TendonResultCollection)
					{
                        (userControl.DataContext as TendonResultCollection).Refresh(this, tendonResults, Tendons, DesignMembers.ActualDesignMember.ActualCss, loadLc, LoadBalancingSett.LoadBalancForceType);
					}
					else
					{
                        userControl.DataContext = new TendonResultCollection(this,tendonResults, Tendons, DesignMembers.ActualDesignMember.ActualCss, loadLc, LoadBalancingSett.LoadBalancForceType);
					}
				}
				else
				{
					userControl.DataContext = null;
				}
				// The view is activated in the data region even when its DataContext was just
				// cleared.
				regionManager.Regions["DataRegion"].Activate(userControl);
			}
		}

        /// <summary>
        /// Returns a new case with lc1 line loads times mult1 merged with lc2 line loads times
        /// mult2, and the same for point loads. Both cases must be non-null because their
        /// collections are read directly.
        /// </summary>
        public static ILoadCase MergeLoadCases(ILoadCase lc1, ILoadCase lc2, double mult1 = 1, double mult2 = 1)
        {
            LoadingItemFactoryEC lFactory = new LoadingItemFactoryEC();
            var loaOnLine = lc1.LoadsOnLine.MergeLoadsOnLine(mult1, lc2.LoadsOnLine, mult2, lFactory);
            var loadInPoint = lc1.LoadsInPoint.MergeLoadsInPoint(mult1, lc2.LoadsInPoint, mult2, lFactory);
            var loadCase3 = lFactory.CreateLoadCase();
            // Only line loads and point loads are carried into the result. Any other load
            // collections of the inputs are not copied.
            loadCase3.LoadsOnLine = loaOnLine.ToList();
            loadCase3.LoadsInPoint = loadInPoint.ToList();
            return loadCase3;
        }

        #endregion Load balancing
        /// <summary>
        /// XZ selects the XZ scale factor. Every other plane falls back to the XY scale factor.
        /// </summary>
        private double GetScale(Projection2D plane)
        {
            if (plane == Projection2D.XZ)
                return PresentationSettings.UncoiledView.ScaleFactorXZ;
           return PresentationSettings.UncoiledView.ScaleFactorXY;
        }
		#endregion Presentation

		#region Utils
		/// <summary>
		/// Prepares the load case  from load or combination.
        /// </summary>
        /// <param name="selectedLoad"></param>
		/// <param name="members1D">The members1 d.</param>
		/// <returns></returns>
		private ILoadCase PrepareLoadCase(IModelItem selectedLoad,
			IEnumerable<IMember1D> members1D)
		{
			LoadingItemFactoryEC lFactory = new LoadingItemFactoryEC();
			CI.Geometry3D.GeomItemFactory3D gFactory = new CI.Geometry3D.GeomItemFactory3D();
            List<ICombiItem> combiItems = new List<ICombiItem>();
            // A single load case becomes one item with coefficient 1, so it and a combination take
            // the same path below.
            if (selectedLoad is ILoadCase )
            {
                ICombiItem combiItem = lFactory.CreateCombiItem();
                combiItem.Coeff = 1.0;
                combiItem.LoadCase = selectedLoad as ILoadCase;
                combiItems.Add(combiItem);
            }
            else if (selectedLoad is ICombiInput)
            {
                ICombiInput combiInput = selectedLoad as ICombiInput;
                // A combination contributes its own items with their own coefficients.
                combiItems.AddRange(combiInput.Items);
            }
            else
            {
                // Any other kind of model item is rejected with an exception.
                throw new NotImplementedException();
            }
            var members1DGeom = members1D.Select(m => m.Geometry);
			IEnumerable<ILoadOnLine> loadsOnLine = new ILoadOnLine[0];
			IEnumerable<ILoadInPoint> loadsInPoint = new ILoadInPoint[0];
			// Each item is added into a running total. Example: items with coefficients 1.35 and
			// 1.5 yield 1.35 times the first case plus 1.5 times the second case, because the
			// total so far always enters with factor 1.0.
			foreach (ICombiItem combiItem in combiItems)
			{
				// Prestress line loads are left out. The prestress effect enters the view through
				// the separate equivalent load case that is later added to this one.
				var loads1 = combiItem.LoadCase.LoadsOnLine.Where(l => l.LoadTypeDescriptor.IsPrestressLoad() == false);
				// Point loads defined on lines are converted to ordinary point loads, so they are
				// transformed and merged together with the case's own point loads.
				var loadsInPoint1 = combiItem.LoadCase.LoadsInPoint.Concat(ConvertPointLoadOnLineToLoadInPoint(combiItem.LoadCase.PointLoadsOnLine, lFactory, gFactory));
				// Loads are transformed into the coordinate system chosen in the load balancing
				// settings. This uses the 1D members of the actual design member, not the
				// members1D parameter.
				loads1 = Transform(loads1, LoadBalancingSett.CoordSystem, ActualDesignMember.Members.OfType<IMember1D>(), lFactory);
				var loadsInPoint2 = Transform(loadsInPoint1, LoadBalancingSett.CoordSystem, ActualDesignMember.Members.OfType<IMember1D>(), lFactory);
				loadsOnLine = LoadExtension.MergeLoadsOnLine(loads1.ToArray(), combiItem.Coeff, loadsOnLine.ToArray(), 1.0, lFactory);
				loadsInPoint = LoadExtension.MergeLoadsInPoint(loadsInPoint2.ToArray(), combiItem.Coeff, loadsInPoint.ToArray(), 1.0, lFactory);

			}

			// The result holds only line loads and point loads, created through the same factory
			// that did the merging.
			ILoadCase loadCase2 = lFactory.CreateLoadCase();
			loadCase2.LoadsOnLine = loadsOnLine.ToList();
			loadCase2.LoadsInPoint = loadsInPoint.ToList();

			return loadCase2;

		}
		
        /// <summary>
        /// Works like the single-item overload, but pools the items of every selected load into one
        /// list. The result is therefore the sum of all selections, and a selection listed twice is
        /// counted twice.
        /// </summary>
        private ILoadCase PrepareLoadCase(IEnumerable<ISelectionItemForResults> selectedLoads, 
			IEnumerable<IMember1D> members1D)
		{
			LoadingItemFactoryEC lFactory = new LoadingItemFactoryEC();
			CI.Geometry3D.GeomItemFactory3D gFactory = new CI.Geometry3D.GeomItemFactory3D();
            List<ICombiItem> combiItems = new List<ICombiItem>();
            foreach (var loadInput in selectedLoads)
            {
                
                // Selections are dispatched on their evaluation type rather than on the runtime
                // type of LoadItem. Any type other than load case or combination throws.
                switch (loadInput.TypeClassEvaluation)
                {
                    case TypeClassEvaluation.IsLoadCase:
                        ICombiItem combiItem = lFactory.CreateCombiItem();
                        combiItem.Coeff = 1.0;
                        combiItem.LoadCase = loadInput.LoadItem as ILoadCase;
                        combiItems.Add(combiItem);
                        break;
                    case TypeClassEvaluation.IsCombinationCase:
                        ICombiInput combiInput = loadInput.LoadItem as ICombiInput;
                        combiItems.AddRange(combiInput.Items);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
            var members1DGeom = members1D.Select(m => m.Geometry);
			IEnumerable<ILoadOnLine> loadsOnLine = new ILoadOnLine[0];
			IEnumerable<ILoadInPoint> loadsInPoint = new ILoadInPoint[0];
			foreach (ICombiItem combiItem in combiItems)
			{
				// The per-item steps match the single-item overload: prestress line loads are
				// dropped, loads are converted and transformed, and the item is added to the
				// running total with its coefficient.
				var loads1 = combiItem.LoadCase.LoadsOnLine.Where(l => l.LoadTypeDescriptor.IsPrestressLoad() == false);
				var loadsInPoint1 = combiItem.LoadCase.LoadsInPoint.Concat(ConvertPointLoadOnLineToLoadInPoint(combiItem.LoadCase.PointLoadsOnLine, lFactory, gFactory));
				loads1 = Transform(loads1, LoadBalancingSett.CoordSystem, ActualDesignMember.Members.OfType<IMember1D>(), lFactory);
				var loadsInPoint2 = Transform(loadsInPoint1, LoadBalancingSett.CoordSystem, ActualDesignMember.Members.OfType<IMember1D>(), lFactory);
				loadsOnLine = LoadExtension.MergeLoadsOnLine(loads1.ToArray(), combiItem.Coeff, loadsOnLine.ToArray(), 1.0, lFactory);
				loadsInPoint = LoadExtension.MergeLoadsInPoint(loadsInPoint2.ToArray(), combiItem.Coeff, loadsInPoint.ToArray(), 1.0, lFactory);

			}

			ILoadCase loadCase2 = lFactory.CreateLoadCase();
			loadCase2.LoadsOnLine = loadsOnLine.ToList();
			loadCase2.LoadsInPoint = loadsInPoint.ToList();

			return loadCase2;
		}
		
		/// <summary>
		/// Copies forces, moments, name and direction from each point load on a line into a new
		/// point load. The load is placed at a relative position on the same polyline.
		/// </summary>
		private IEnumerable<ILoadInPoint> ConvertPointLoadOnLineToLoadInPoint(IEnumerable<IPointLoadOnLine> list,
			ILoadingItemFactory lf,
			CI.Geometry3D.IGeomItemFactory3D gf)
		{
			// The list is pre-sized from the count of the input, so an empty input yields an empty
			// list.
			var ret = new List<ILoadInPoint>(list.Count());
			foreach (var po in list)
			{
				var p = lf.CreateLoadInPoint();
				p.Fx = po.Fx;
				p.Fy = po.Fy;
				p.Fz = po.Fz;
				p.Mx = po.Mx;
				p.My = po.My;
				p.Mz = po.Mz;
				p.Name = po.Name;
				p.Direction = po.Direction;

				IPointOnLine onLine = gf.CreatePointOnLine();
				onLine.PolyLine = po.GeometryPolyLine;
				// The relative position is clamped to the polyline: 1.2 becomes 1, -0.1 becomes 0,
				// and 0.4 stays 0.4.
				onLine.Position = Math.Min(1, Math.Max(0, po.RelativePosition));
				// Marking the position as relative and measured from the start makes the clamped 0
				// to 1 value a fraction of the polyline length from its first point.
				onLine.IsFromStart = onLine.IsRelative = true;
				p.Geometry = onLine;
				ret.Add(p);

			}
			return ret;
		}
		#endregion
	}
}
