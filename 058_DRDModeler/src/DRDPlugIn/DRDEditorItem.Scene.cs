/*
 * Builds the 2D scenes that show a wall member's linear design, topology optimization and area
 * optimization results, each with the model drawing on top. It also holds helpers for the
 * presenter setup, for merging a legend and for setting up the viewport. Each scene method gets
 * its result from CalcController's model provider and returns a not-calculated scene or text when
 * the model, the result or an active case is missing. Otherwise it picks calc cases from
 * ReinforSetupData, draws through DRResult2DPresenter or DRResult1DPresenter and hands the legend
 * back through the out parameter. GetDesignPresenterSetup turns the settings into one
 * DRModel2DPresenterSetup, which the scene methods use for both the results and the model drawing.
 * The topology density view reads the class's cached Topo* data.
 */
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.Math;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using SD2D = CI.SceneDrw2D;
using System;
using System.Linq;
using System.Collections.Generic;

namespace DRDModeler.DRDPlugIn
{
              
  public partial class DRDEditorItem
  {
    #region Scene

    #region DesignReinforcementScene
    /// <summary>
    /// Builds the linear design result scene from Wall2D parts only. Cases are chosen by
    /// DesignTypeCase: ForCurrent uses the case with DesignCalcCaseId, or the first active case
    /// when the id is 0 or matches no case; ForAll uses every active case; any other value keeps
    /// the full Cases list. The legend stays null on every early return.
    /// </summary>
    private SD2D.Scene2D DesignReinforcementScene(IDRModel2D model2D, ReinforSetupData reinfSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                  PaletteSettingData paletteSetting, out SD2D.Scene2D legend)
    {
      legend = null;
      if (model2D != null && model2D.Member != null)
      {
        DRDResultLinear result = (DRDResultLinear)CalcController.GetModelProvider(model2D, modelCleaning: true).ResultProvider.GetResultLinear();
        // Without an active case there is nothing to draw, so the not-calculated scene is returned
        // even when a result exists.
        if (result == null || !result.HasResult || !model2D.Cases.Any(c => c.IsActive))
        {
          return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedDesign, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        SD2D.Scene2D scene = new SD2D.Scene2D();
        DRModel2DPresenterSetup drModel2DPresenterSetup = GetDesignPresenterSetup(reinfSetupData, dRDDrawingSetup, paletteSetting);
        IList<DRCalcCase> calcCases = model2D.Cases;
        if (reinfSetupData.DesignTypeCase == CaseCaseSelectType.ForCurrent)
        {
          if (reinfSetupData.DesignCalcCaseId == 0 || !model2D.Cases.Any(c => c.Id == reinfSetupData.DesignCalcCaseId))
          {
            // The check above guarantees that at least one case is active, so FirstOrDefault finds
            // one here.
            calcCases = new List<DRCalcCase>() { model2D.Cases.FirstOrDefault(c => c.IsActive) };
          }
          else
          {
            // If several cases share the id, all of them are drawn.
            calcCases = model2D.Cases.Where(c => c.Id == reinfSetupData.DesignCalcCaseId).ToList();
          }
        }
        else if (reinfSetupData.DesignTypeCase == CaseCaseSelectType.ForAll)
        {
          calcCases = model2D.Cases.Where(it => it.IsActive).ToList();
        }
        List<MemberPart2D> parts2D = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();

        // NaN limits are written back as 0 into reinfSetupData, so the caller's settings object
        // changes, not only the local values.
        if (double.IsNaN(reinfSetupData.LimitPressureValue))
        {
          reinfSetupData.LimitPressureValue = 0;
        }
        if (double.IsNaN(reinfSetupData.LimitTensionValue))
        {
          reinfSetupData.LimitTensionValue = 0;
        }

        // Compression is passed as a negative value. For example, with LimitDesignValues on and
        // LimitPressureValue 5, limitCompression is -5 and limitTension is LimitTensionValue; with
        // LimitDesignValues off, both limits are 0.
        double limitTension = reinfSetupData.LimitDesignValues ? reinfSetupData.LimitTensionValue : 0;
        double limitCompression = -1 * (reinfSetupData.LimitDesignValues ? reinfSetupData.LimitPressureValue : 0);
        // DrawOptimizationResults replaces limits with double.MaxValue: None replaces both,
        // Tension replaces the compression limit and Compression replaces the tension limit. Any
        // other value keeps the limits computed above.
        switch (reinfSetupData.DrawOptimizationResults)
        {
          case eDRSettingsOptimizationDraw.None: limitTension = double.MaxValue; limitCompression = double.MaxValue; break;
          case eDRSettingsOptimizationDraw.Tension: limitCompression = double.MaxValue; break;
          case eDRSettingsOptimizationDraw.Compression: limitTension = double.MaxValue; break;
        }

        // Full opacity is used only in the Current presenter mode, which GetDesignPresenterSetup
        // picks for every ReinforcementMode except Reinforcement. Otherwise results are drawn at
        // 0.7, and only the Hybrid drawing takes the value.
        double opacity = drModel2DPresenterSetup.ReinforcementMode == SyneLin.DRDesignPresenter.ReinforcementMode.Current ? 1.0 : 0.7;

        // Each presentation type calls its own DRResult2DPresenter routine with an identity
        // transform (a default System.Windows.Media.Matrix) and the negation of
        // DrawResultOnSegmentPart. A type not listed draws no results and leaves legend null.
        switch (reinfSetupData.DesignResultType)
        {
          case ReinforSetupData.DesignPresentationType.Arrows:
            DRResult2DPresenter.DrawDesignStressTenzors(scene, model2D, result, parts2D, calcCases, new System.Windows.Media.Matrix(), true, limitCompression, limitTension, reinfSetupData.DirectionScale, !drModel2DPresenterSetup.DrawResultOnSegmentPart, out legend);
            break;
          case ReinforSetupData.DesignPresentationType.Elements:
            DRResult2DPresenter.DrawDesignStress(scene, reinfSetupData.DrawMainDirections, model2D, result, parts2D, new System.Windows.Media.Matrix(), calcCases,
                                                 limitCompression, limitTension, reinfSetupData.DirectionScale, !drModel2DPresenterSetup.DrawResultOnSegmentPart, out legend);
            break;
          case ReinforSetupData.DesignPresentationType.Hybrid:
            DRResult2DPresenter.DrawDesignStressHybrid(scene, model2D, result, parts2D, new System.Windows.Media.Matrix(), calcCases,
                                                       limitCompression, limitTension, reinfSetupData.DirectionScale, !drModel2DPresenterSetup.DrawResultOnSegmentPart, opacity, out legend);
            break;
        }

        // The model drawing uses the same presenter setup and is inserted after the results as a
        // block at scale 1.0, rotation 0 and the origin, so it shares the results' coordinates.
        SD2D.Scene2D modelScene = DRModel2DPresenter.DRModel2DScene(model2D, drModel2DPresenterSetup);
        scene.AddBlockInsert(modelScene, 1.0, 0.0, new System.Windows.Point(), "", null, "");

        return scene;
      }

      return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedDesign, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
    }
    #endregion
    #region TopologyReinforcementScene
    /// <summary>
    /// Builds the linear topology optimization scene. Density indexes are gathered per active case:
    /// with ForCurrent only the case with DesignCalcCaseId, or the first active case when the id is
    /// 0, adds one index; otherwise every active case adds one, in the order of model2D.Cases.
    /// </summary>
    private SD2D.Scene2D TopologyReinforcementScene(IDRModel2D model2D, ReinforSetupData reinfSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                    PaletteSettingData paletteSetting, out SD2D.Scene2D legend)
    {
      legend = null;
      if (model2D != null && model2D.Member != null)
      {
        DRDResultTopologyOptimization result = (DRDResultTopologyOptimization)CalcController.GetModelProvider(model2D, modelCleaning: true).ResultProvider.GetResultTopologyOptimization();
        if (result == null || !result.HasResult || !model2D.Cases.Any(c => c.IsActive))
        {
          return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        SD2D.Scene2D scene = new SD2D.Scene2D();
        DRModel2DPresenterSetup drModel2DPresenterSetup = GetDesignPresenterSetup(reinfSetupData, dRDDrawingSetup, paletteSetting);
        double opacity = drModel2DPresenterSetup.ReinforcementMode == SyneLin.DRDesignPresenter.ReinforcementMode.Current ? 1.0 : 0.7;
        List<MemberPart2D> parts2D = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();
        int actualTopoDensityIndex = reinfSetupData.ActualTopoDensityIndex;
        var densityIndexes = new List<int>();
        foreach (var c in model2D.Cases.Where(c => c.IsActive))
        {
          if (reinfSetupData.DesignTypeCase == CaseCaseSelectType.ForCurrent)
          {
            if (c.Id != reinfSetupData.DesignCalcCaseId && reinfSetupData.DesignCalcCaseId != 0)
            {
              continue;
            }

            var densityIndexCases = result.GetCalcCaseDensityIndexes(c.Id);
            // The entry at ActualTopoDensityIndex is used when the case has more entries than that
            // index; otherwise the first entry's Item2 is taken. For example, with three entries,
            // index 1 picks the second entry and index 5 falls back to the first.
            var densityIndex = densityIndexCases.Count() > actualTopoDensityIndex ? densityIndexCases[actualTopoDensityIndex].Item2 : densityIndexCases.FirstOrDefault().Item2;
            densityIndexes.Add(densityIndex);

            // The break stops after the first case that passes the filter, so ForCurrent yields at
            // most one density index.
            break;
          }

          IList<System.Tuple<float, int>> densityIndexCases2 = result.GetCalcCaseDensityIndexes(c.Id);
          var densityIndexCase = densityIndexCases2.Count() > actualTopoDensityIndex ? densityIndexCases2[actualTopoDensityIndex].Item2 : densityIndexCases2.FirstOrDefault().Item2;
          densityIndexes.Add(densityIndexCase);
        }

        switch (reinfSetupData.TopologyResultType)
        {
          case ReinforSetupData.TopologyPresentationType.Density:
            // Density is drawn only when the setup's TypeOfResult is not Current, that is, when
            // DrawOptimizationResults is not None. With None, only the model drawing is added.
            if (drModel2DPresenterSetup.TypeOfResult != TypeOfTopoResult.Current)
            {
              // The Topo* elements, values, nodes and points are prepared only when one of them is
              // null; otherwise they are reused as they are, and this method does not rebuild them
              // for new density indexes. If preparation fails, the scene is returned without the
              // model drawing and legend stays null.
              if (TopoFemElements == null || TopoFemValues == null || TopoNodes == null || TopoPoints == null)
              {
                if (!PrepareDataForTopologyPresenter(result, parts2D, new System.Windows.Media.Matrix(), densityIndexes, !drModel2DPresenterSetup.DrawResultOnSegmentPart, drModel2DPresenterSetup.TypeOfResult))
                {
                  return scene;
                }
              }

              DRResult2DPresenter.DrawDesignTopoDensityCompressionTensionEnvelope(scene, model2D, TopoFemElements, TopoFemValues,
                                                                                  TopoNodes, TopoPoints, opacity, out legend);
            }

            break;
          // Stress has no result drawing here; only the model drawing is added below.
          case ReinforSetupData.TopologyPresentationType.Stress:
            break;
        }

        SD2D.Scene2D modelScene = DRModel2DPresenter.DRModel2DScene(model2D, drModel2DPresenterSetup);
        scene.AddBlockInsert(modelScene, 1.0, 0.0, new System.Windows.Point(), "", null, "");

        return scene;
      }

      return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
    }

    /// <summary>
    /// Builds the nonlinear topology optimization scene with the same case filter and density index
    /// choice as the linear topology scene. Unlike that scene, the reinforcement volume is always
    /// drawn, regardless of TopologyResultType or DrawOptimizationResults, and no cached Topo* data
    /// is used.
    /// </summary>
    private SD2D.Scene2D NonlinearTopologyReinforcementScene(IDRModel2D model2D, ReinforSetupData reinfSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                             PaletteSettingData paletteSetting, out SD2D.Scene2D legend)
    {
      legend = null;
      if (model2D != null && model2D.Member != null)
      {
        DRDResultTopoNonlinearOptimization result = (DRDResultTopoNonlinearOptimization)CalcController.GetModelProvider(model2D, modelCleaning: true).ResultProvider.GetResultTopoNonlinearOptimization();
        if (result == null || !result.HasResult || !model2D.Cases.Any(c => c.IsActive))
        {
          return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        SD2D.Scene2D scene = new SD2D.Scene2D();
        DRModel2DPresenterSetup drModel2DPresenterSetup = GetDesignPresenterSetup(reinfSetupData, dRDDrawingSetup, paletteSetting);
        double opacity = drModel2DPresenterSetup.ReinforcementMode == SyneLin.DRDesignPresenter.ReinforcementMode.Current ? 1.0 : 0.7;
        int actualTopoDensityIndex = reinfSetupData.ActualTopoDensityIndex;
        var densityIndexes = new List<int>();
        foreach (var c in model2D.Cases.Where(c => c.IsActive))
        {
          if (reinfSetupData.DesignTypeCase == CaseCaseSelectType.ForCurrent)
          {
            if (c.Id != reinfSetupData.DesignCalcCaseId && reinfSetupData.DesignCalcCaseId != 0)
            {
              continue;
            }

            IList<System.Tuple<float, int>> densityIndexCases = result.GetCalcCaseDensityIndexes(c.Id);
            var densityIndex = densityIndexCases.Count() > actualTopoDensityIndex ? densityIndexCases[actualTopoDensityIndex].Item2 : densityIndexCases.FirstOrDefault().Item2;
            densityIndexes.Add(densityIndex);

            break;
          }

          IList<System.Tuple<float, int>> densityIndexCases2 = result.GetCalcCaseDensityIndexes(c.Id);
          var densityIndexCase = densityIndexCases2.Count() > actualTopoDensityIndex ? densityIndexCases2[actualTopoDensityIndex].Item2 : densityIndexCases2.FirstOrDefault().Item2;
          densityIndexes.Add(densityIndexCase);
        }

        List<MemberPart2D> parts2D = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();

        // The presenter gets the Wall2D parts, the density indexes, an identity transform and
        // DirectionScale. The model drawing is then inserted at scale 1.0 at the origin.
        DRResult2DPresenter.DrawDesignNonlinearTopoReinforcementVolume(scene, model2D, result, parts2D,
                                                                       densityIndexes, new System.Windows.Media.Matrix(), true, reinfSetupData.DirectionScale, out legend);
        SD2D.Scene2D modelScene = DRModel2DPresenter.DRModel2DScene(model2D, drModel2DPresenterSetup);
        scene.AddBlockInsert(modelScene, 1.0, 0.0, new System.Windows.Point(), "", null, "");

        return scene;
      }

      return DROveralResultPresenter.NotCalculatedScene(model2D, Properties.Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
    }
    #endregion
    #region AreaReinforcementScene
    /// <summary>
    /// Builds the area optimization scene on top of StandardReinforcementScene. Unlike the other
    /// scene methods, legend starts as an empty scene, not null. When the model or member is
    /// missing, an empty scene is returned instead of a not-calculated scene.
    /// </summary>
    private SD2D.Scene2D AreaReinforcementScene(IDRModel2D model2D, ReinforSetupData reinfSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                PaletteSettingData paletteSetting, out SD2D.Scene2D legend)
    {
      legend = new SD2D.Scene2D();
      SD2D.Scene2D scene = new SD2D.Scene2D();
      if (model2D != null && model2D.Member != null)
      {
        scene = StandardReinforcementScene(model2D, reinfSetupData, dRDDrawingSetup, paletteSetting);

        DRDResultAreaOptimization result = (DRDResultAreaOptimization)CalcController.GetModelProvider(model2D, modelCleaning: true).ResultProvider.GetResultAreaOptimization();

        // When there is no result or no active case, the not-calculated area text is added to the
        // standard reinforcement scene, and that scene is still returned.
        if (result != null && result.HasResult)
        {
          if (model2D.Cases.Any(c => c.IsActive))
          {
            // Reinforcements come from DRDesignModel2D and are grouped by OperationId. Each
            // operation group is matched to the Model2DGroup that contains its first item, and
            // operation groups with no such Model2DGroup are skipped.
            var groups = DRDesignModel2D.Member.AllReinforcements.GroupBy(r => r.OperationId);
            foreach (var actItems in groups)
            {
              Model2DGroup group = DRDesignModel2D.Member.Groups.FirstOrDefault(g => g.Members.Contains(actItems.ElementAt(0)));
              if (group != null)
              {
                string compNo = string.Empty;
                var subGroupsOfBarArrays = AreaOptimizationHelper.GetSubgroupsOfReinforcementItem(group.Members.Select(m => m as IReinforcement2D).ToList());
                // The map from subgroup index to (bar count, first reinforcement) is filled for
                // all subgroups before any drawing, so each draw call sees every subgroup, not
                // just its own. For example, subgroups of 4 and 2 bars give {0: (4, first bar of
                // subgroup 0), 1: (2, first bar of subgroup 1)}.
                Dictionary<int, System.Tuple<int, IReinforcement2D>> barCountAndReinfs = new Dictionary<int, System.Tuple<int, IReinforcement2D>>();
                for (int i = 0; i < subGroupsOfBarArrays.Count; i++)
                {
                  barCountAndReinfs[i] = new System.Tuple<int, IReinforcement2D>(subGroupsOfBarArrays[i].Count, subGroupsOfBarArrays[i].FirstOrDefault());
                }

                for (int i = 0; i < subGroupsOfBarArrays.Count; i++)
                {
                  IList<IReinforcement2D> subGroupReinfsOfBarArray = subGroupsOfBarArrays[i];
                  // legend is overwritten on each call, so the caller gets the legend of the last
                  // subgroup drawn.
                  DRResult1DPresenter.DrawDesignAreaOptimization(scene, model2D, subGroupReinfsOfBarArray, result, new System.Windows.Media.Matrix(), false, barCountAndReinfs, dRDDrawingSetup.AreaOptimizationScale, dRDDrawingSetup.DrawDimensionLines, i, out legend, out compNo);
                }
              }
            }

            return scene;
          }
        }
        DROveralResultPresenter.AddNotCalculatedTextToScene(scene, Properties.Resources.DRDNotCalculatedArea);
      }

      return scene;
    }
    #endregion

    #region private methods
    /// <summary>
    /// Translates the reinforcement and drawing settings into the presenter setup.
    /// ReinforcementMode Reinforcement becomes the Results presenter mode, and every other mode
    /// becomes Current. DrawOptimizationResults maps None to Current, Compression and Tension to
    /// themselves, and any other value to Envelope.
    /// </summary>
    private static DRModel2DPresenterSetup GetDesignPresenterSetup(ReinforSetupData reinfSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
    {
      SyneLin.DRDesignPresenter.ReinforcementMode reinforcementMode = SyneLin.DRDesignPresenter.ReinforcementMode.Results;
      if (reinfSetupData.ReinforcementMode != eDRReinforcementMode.Reinforcement)
      {
        reinforcementMode = SyneLin.DRDesignPresenter.ReinforcementMode.Current;
      }

      TypeOfTopoResult typeOfResult = TypeOfTopoResult.Envelope;
      switch (reinfSetupData.DrawOptimizationResults)
      {
        case eDRSettingsOptimizationDraw.None: typeOfResult = TypeOfTopoResult.Current; break;
        case eDRSettingsOptimizationDraw.Compression: typeOfResult = TypeOfTopoResult.Compression; break;
        case eDRSettingsOptimizationDraw.Tension: typeOfResult = TypeOfTopoResult.Tension; break;
      }

      // The grid is drawn only outside Design mode, and input loads only for ForCurrent case
      // selection. DrawGrid, ActualItemId, DrawResultOnSegmentPart and LabelModelItemName fall
      // back to false or 0 when dRDDrawingSetup is null. TypeIdentStr and DrawReinforcement both
      // follow whether the mode is Reinforcement.
      return new DRModel2DPresenterSetup()
      {
        DrawGrid = dRDDrawingSetup != null && (reinfSetupData.ReinforcementMode != eDRReinforcementMode.Design && dRDDrawingSetup.DrawGrid),
        DrawInputLoad = reinfSetupData.DesignTypeCase == CaseCaseSelectType.ForCurrent && dRDDrawingSetup.DrawInputLoad,
        ActualCalcCase = reinfSetupData.DesignCalcCaseId,
        DrawSolverData = false,
        FillRegion = false,
        ActualItemId = dRDDrawingSetup != null ? dRDDrawingSetup.ActualReinforcementId : 0,
        ActualItemCommandId = System.Guid.Empty,
        DrawActualItem = true,
        TypeIdentStr = reinfSetupData.ReinforcementMode == eDRReinforcementMode.Reinforcement ? "drdReinforcement" : "drdResults",
        DrawReinforcement = reinfSetupData.ReinforcementMode == eDRReinforcementMode.Reinforcement,
        DrawResultOnSegmentPart = dRDDrawingSetup != null && dRDDrawingSetup.DrawResultOnSegmentPart,
        LabelModelItemName = dRDDrawingSetup != null && dRDDrawingSetup.DisplayMemberLabel,
        TypeOfResult = typeOfResult,
        PaletteSetting = paletteSetting,
        ReinforcementMode = reinforcementMode,
      };
    }

    /// <summary>
    /// Returns the scene unchanged when there is no legend. Otherwise it returns a new scene that
    /// stacks the scene and the scaled legend vertically, in that order.
    /// </summary>
    private SD2D.Scene2D MergeScenes(SD2D.Scene2D scene, SD2D.Scene2D sceneLegend)
    {
      if (sceneLegend != null)
      {
        double height = scene.Bounds.Height;
        double legendHeight = sceneLegend.Bounds.Height;
        double expectedHeight = 0.8 * height;
        // The legend is scaled to 0.8 of the scene height. For example, a scene 10 units high and
        // a legend 4 units high give scale 0.8 * 10 / 4 = 2.
        double scale = expectedHeight / legendHeight;

        SD2D.Scene2D sceneLegendScaled = new SD2D.Scene2D();
        sceneLegendScaled.AddBlockInsert(sceneLegend, scale, 0, new System.Windows.Point(), "", null, "");

        IList<SD2D.Scene2D> scenesToStack = new List<SD2D.Scene2D>();
        scenesToStack.Add(scene);
        scenesToStack.Add(sceneLegendScaled);

        scene = new SD2D.Scene2D();
        // The two scenes are stacked with a vertical space of -0.005 and no rotation.
        double verSpace = -0.005;
        scene.AddBlockInsertStack(scenesToStack, 0.0, new System.Windows.Point(), verSpace, SD2D.Scene2D.BlockInsertStack.Orientation.Vertical, null);
      }

      return scene;
    }

    #endregion

    #region view
    /// <summary>
    /// Applies the drawing setup's view to the viewport. Each of the four view cases sets the view
    /// type and fits the zoom, zoomAll only fits, and zoomW switches to zoom-window mode without
    /// fitting. Projection is then set from PerspectiveProjection. Values not listed change only
    /// the projection.
    /// </summary>
    public void SceneSetView(IViewport viewport, DRDDrawingSetup drawingSetup)
    {
      switch (drawingSetup.SceneView)
      {
        // Each axis view selects the plane across that axis: Z gives XY, Y gives ZX and X gives
        // YZ.
        case eSceneView.viewZ:
          viewport.TypeOfView = ViewType.XY;
          viewport.ZoomFit();
          viewport.Invalidate();
          break;
        case eSceneView.viewY:
          viewport.TypeOfView = ViewType.ZX;
          viewport.ZoomFit();
          viewport.Invalidate();
          break;
        case eSceneView.viewX:
          viewport.TypeOfView = ViewType.YZ;
          viewport.ZoomFit();
          viewport.Invalidate();
          break;
        case eSceneView.axo:
          viewport.TypeOfView = ViewType.Axonometric;
          viewport.ZoomFit();
          viewport.Invalidate();
          break;
        case eSceneView.zoomAll:
          viewport.ZoomFit();
          viewport.Invalidate();
          break;
        // Zoom window only sets the action mode, without ZoomFit, and is left out of the 0.8
        // scaling below.
        case eSceneView.zoomW:
          viewport.ViewActionMode = ViewActionMode.CameraZoomWin;
          viewport.Invalidate();
          break;
      }

      // Invalidate is called again after the projection change so the viewport redraws with it.
      if (drawingSetup.PerspectiveProjection)
      {
        viewport.CameraProjectionType = CameraProjection.Perspective;
        viewport.Invalidate();
      }
      else
      {
        viewport.CameraProjectionType = CameraProjection.Orthographic;
        viewport.Invalidate();
      }

      // The zoom factor is scaled by 0.8 only after the view has been fitted. For example, a
      // factor of 1.0 becomes 0.8.
      if (drawingSetup.SceneView == eSceneView.viewZ || drawingSetup.SceneView == eSceneView.viewY ||
          drawingSetup.SceneView == eSceneView.viewX || drawingSetup.SceneView == eSceneView.axo ||
          drawingSetup.SceneView == eSceneView.zoomAll)
      {
        viewport.ZoomFactor *= 0.8;
      }
    }

    #endregion
    #endregion
  }
          
}
