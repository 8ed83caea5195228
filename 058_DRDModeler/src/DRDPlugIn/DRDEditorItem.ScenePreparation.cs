/*
 * Builds the 2D scenes used to display reinforcement and concrete check results, and adds loads,
 * wall labels or a single reinforcement onto existing scenes. Every drawing method fills a
 * DRModel2DPresenterSetup and hands it to DRModel2DPresenter. The setup carries drawing flags,
 * load factors taken from the chosen result increment, and lists of part and reinforcement
 * operation ids to hide. The helpers below compute those hide lists. GetResultSceneConcreteCheck
 * chooses between a section result scene, a scene from ResultSceneRepository (built on demand
 * through a callback) and a not-calculated scene.
 */
using CI.Geometry2D;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.Services.ServicesCommon;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Resource;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Request;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.ShearProvider;
using SyneLin.DRDesignCalculator.ShearProvider.Algorithm;
using SyneLin.DRDesignCalculator.ShearProvider.Results;
using SyneLin.DRDesignCalculator.ShearProvider.Setup;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using PrideZa.Diagnostics;
using K2Solver;
using Services.BasicTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.TemplateFileManagerUI;
using PrideZa.BaseClasses;
using CommonUI.Windows.SceneControl;
using System.Data;
using PrideZa.DRDesign;
using PrideZa.DRDesignConcreteCore.StrengthCalculator.ULS;
using DRDModeler.Data;
using SyneLin.OpenModel;
using DRDModeler.Comparison;
using CI.Geometry3D;
using SyneLin.DRDesignCalculator.DRDCalculatorDTO;
using PrideZa.IdeaProject;
using PrideZa.Plugin;
using CI.BasicTypes;
using SyneLin.IdeaProject;
using PrideZa.DRDesign.Reinforcement;

namespace DRDModeler.DRDPlugIn
{
  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
  {
    /// <summary>
    /// Returns a main scene with the whole model and all reinforcement, plus scenes that each show
    /// one reinforcement type or one bar. Each scene is the dictionary key, and its value lists the
    /// reinforcement it stands for. Example: type A with two bars and type B with one bar, with
    /// barsInGroupSeparately true, gives four entries: the main scene, two for A and one for B.
    /// </summary>
    private IDictionary<Scene2D, ReinforcementScene> PrepareSceneReinforcement(
      IDRDResultNonLinear result,
      IDRModel2D model2D,
      CheckSetupData checkSetupData,
      DRDDrawingSetup dRDDrawingSetup,
      PaletteSettingData paletteSetting,
      int actualIncrementIndex,
      ArcLengthIncremetType arcLengthIncremetType,
      bool drawReinforcement,
      bool drawInputLoad,
      bool displayMemberLabel,
      bool barsInGroupSeparately,
      bool drawHangingAsReinforcement,
      out Scene2D mainScene)
    {
      // One entry per distinct runtime type, keeping the OperationId of its first instance; only
      // the type is used below, and the order of first appearance sets the order of the per-type
      // scenes.
      var differentReinforcemetTypes = new List<Tuple<Type, int>>();
      foreach (var part in ((IEnumerable<IReinforcement2D>)model2D.Member.AllReinforcements))
      {
        var typ = ((object)part).GetType();
        if (differentReinforcemetTypes.Any(it => it.Item1 == typ))
          continue;

        differentReinforcemetTypes.Add(Tuple.Create((Type)typ, part.OperationId));
      }

      Dictionary<Scene2D, ReinforcementScene> results = new Dictionary<Scene2D, ReinforcementScene>();
      float loadFactorPrestressLC;
      float loadFactorPermanentLC;
      float loadFactorVariableLC;
      // The three load factors belong to the selected increment, so drawn loads match that step of
      // the nonlinear result.
      GetResultIncrements(result, checkSetupData, actualIncrementIndex, arcLengthIncremetType, DRDesignSetup.SolverCalculationMethod, out loadFactorPrestressLC, out loadFactorPermanentLC, out loadFactorVariableLC);

      DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
      presenterSetup.DrawReinforcement = drawReinforcement;
      presenterSetup.DrawInputLoad = drawInputLoad;
      presenterSetup.ActualCalcCase = result.CalcCase.Id;
      presenterSetup.LabelModelItemName = displayMemberLabel;
      presenterSetup.LoadScale = dRDDrawingSetup.LoadReactionScale;
      presenterSetup.LoadWeight = dRDDrawingSetup.LoadReactionWeight;
      presenterSetup.LoadFactorPrestressLC = loadFactorPrestressLC;
      presenterSetup.LoadFactorPermanentLC = loadFactorPermanentLC;
      presenterSetup.LoadFactorVariableLC = loadFactorVariableLC;
      presenterSetup.FillRegion = false;
      presenterSetup.TypeIdentStr = "drdResults";
      presenterSetup.DrawHangingAsReinforcement = drawHangingAsReinforcement;
      // Supports are drawn only when the active task is the check task.
      presenterSetup.DrawSupports = dRDDrawingSetup.ActualTaskID == TaskIdent.mDRDCheck;

      Scene2D result1 = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
      results.Add(result1, new ReinforcementScene(model2D.Member.AllReinforcements.ToList<IReinforcement2D>(), null));
      // The main scene is also returned through the out parameter, so callers get it without
      // searching the dictionary.
      mainScene = result1;

      if (differentReinforcemetTypes.Count > 0)
      {
        // The same setup object is reused for every per-type scene, so these flags and the hide
        // lists set below carry over from one iteration to the next until they are overwritten.
        presenterSetup.DrawInputLoad = false;
        presenterSetup.DrawSupports = false;
        foreach (var id in differentReinforcemetTypes)
        {
          List<IReinforcement2D> reinforcement2DList =
            model2D.Member.AllReinforcements.Where<IReinforcement2D>((it => ((object)it).GetType() == id.Item1)).ToList<IReinforcement2D>();

          // The non-short-circuit & evaluates both operands; a type with a single bar always takes
          // the grouped path below, even when barsInGroupSeparately is set.
          if (reinforcement2DList.Count() > 1 & barsInGroupSeparately)
          {
            // Hides parts that own no bar of this type, and every reinforcement of another type,
            // identified by its (runtime type, OperationId) pair.
            presenterSetup.NotDrawnPartOperationIds = GetPartsWithoutReinforcement(model2D, reinforcement2DList);
            presenterSetup.NotDrawnReinfOperationIds = model2D.Member.AllReinforcements.Except<IReinforcement2D>(reinforcement2DList).Select(it => Tuple.Create(it.GetType(), it.OperationId)).ToList();
            result1 = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
            foreach (var item in reinforcement2DList)
            {
              // Each bar is paired with the scene produced in this iteration; Dictionary.Add
              // throws if the same Scene2D instance is added twice.
              result1 = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
              results.Add(result1, new ReinforcementScene(new List<IReinforcement2D>() { item }, null));
            }

            continue;
          }

          presenterSetup.NotDrawnPartOperationIds = GetPartsWithoutReinforcement(model2D, reinforcement2DList);
          presenterSetup.NotDrawnReinfOperationIds = model2D.Member.AllReinforcements.Except<IReinforcement2D>(reinforcement2DList).Select(it => Tuple.Create(it.GetType(), it.OperationId)).ToList();
          result1 = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
          results.Add(result1, new ReinforcementScene(reinforcement2DList, null));
        }
      }

      return results;
    }

    /// <summary>
    /// Collects the OperationIds of bars that are not in the selection. The check uses == on
    /// interface-typed values, which compares references. Ids are de-duplicated by OperationId
    /// alone, so bars of different types with the same id give one entry.
    /// </summary>
    private IList<int> GetNonSelectedReinforcement(IDRModel2D model2D, IList<IReinforcement2D> selReinforcement)
    {
      List<int> nonSelectedReinfs = new List<int>();
      foreach (var allReinforcement in (IEnumerable<IReinforcement2D>)model2D.Member.AllReinforcements)
      {
        var reinf = allReinforcement;
        if (!nonSelectedReinfs.Any(it => it == reinf.OperationId) && !selReinforcement.Any(it => it == reinf))
          nonSelectedReinfs.Add(reinf.OperationId);
      }
      return nonSelectedReinfs;
    }

    /// <summary>
    /// Starts from the de-duplicated ids of all member parts and removes every part that owns at
    /// least one of the given bars. Example: parts 1, 2 and 3 with one bar owned by part 2 give [1,
    /// 3]. An empty bar list returns every part id. Each bar is cast to IBaseBar2D, so a bar of any
    /// other kind throws InvalidCastException.
    /// </summary>
    private IList<int> GetPartsWithoutReinforcement(IDRModel2D model2D, IList<IReinforcement2D> reinforcements)
    {
      List<int> partsWithoutReinfs = new List<int>();
      foreach (MemberPart part in (IEnumerable<MemberPart>)model2D.Member.Parts)
      {
        var part1 = part;
        if (!partsWithoutReinfs.Any(it => it == part1.OperationId))
          partsWithoutReinfs.Add(part1.OperationId);
      }
      foreach (IReinforcement2D reinforcement in (IEnumerable<IReinforcement2D>)reinforcements)
      {
        foreach (var ownerMemberPart in (IEnumerable<MemberPart2D>)((IBaseBar2D)reinforcement).GetOwnerMemberParts(model2D.Member))
        {
          var part = ownerMemberPart;
          if (partsWithoutReinfs.Any(it => it == part.OperationId))
            partsWithoutReinfs.Remove(part.OperationId);
        }
      }
      return partsWithoutReinfs;
    }

    /// <summary>
    /// Same algorithm as GetPartsWithoutReinforcement, applied to tendons: the result holds the
    /// parts that own no given tendon.
    /// </summary>
    private IList<int> GetPartsWithoutTendon(IDRModel2D model2D, IList<ITendon2D> tendons)
    {
      List<int> partsWithoutReinfs = new List<int>();
      foreach (MemberPart part in model2D.Member.Parts)
      {
        var part1 = part;
        if (!partsWithoutReinfs.Any(it => it == part1.OperationId))
          partsWithoutReinfs.Add(part1.OperationId);
      }
      foreach (ITendon2D tendon in tendons)
      {
        foreach (var ownerMemberPart in (IEnumerable<MemberPart2D>)((IBaseBar2D)tendon).GetOwnerMemberParts(model2D.Member))
        {
          var part = ownerMemberPart;
          if (partsWithoutReinfs.Any(it => it == part.OperationId))
            partsWithoutReinfs.Remove(part.OperationId);
        }
      }
      return partsWithoutReinfs;
    }

    /// <summary>
    /// Uses the SLS result of the model. Without a result, or when the result has no data, the
    /// not-calculated scene is returned. sceneLegend stays null unless a branch below produces one.
    /// </summary>
    private Scene2D GetResultSceneConcreteCheck(
      IDRModel2D model2D,
      CheckSetupData checkSetupData,
      DRDDrawingSetup dRDDrawingSetup,
      PaletteSettingData paletteSetting,
      IList<MemberPart2D> parts,
      bool drawMesh,
      out Scene2D sceneLegend)
    {
      sceneLegend = (Scene2D)null;
      IDRDResultNonLinear dRDResultForDrawing = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.SLS, null);
      if (dRDResultForDrawing != null && dRDResultForDrawing.HasResult)
      {
        int resultIncrementIndexFromSetup = GetActualIncrementIndexFromSetup(dRDResultForDrawing, checkSetupData);
        // The section branch runs only when section results are requested, result sections exist
        // and the advanced module is available; otherwise the repository path is used directly.
        if (checkSetupData.DrawSectionResults && DataWs.ResultSections != null && DataWs.ResultSections.Count > 0 && DRDesignTemplatesTools.AdvancedModuleAvailable())
        {
          // Fills the allResultScenesConcrete field. It is cleared only when the section scene
          // succeeds, so on failure it keeps the part scenes while the repository path runs.
          allResultScenesConcrete = PrepareSceneConcreteParts(dRDResultForDrawing, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);

          if (allResultScenesConcrete.Count == 0)
            return new Scene2D();

          // Only the first part scene is passed to the section check, and it is returned when that
          // check succeeds.
          Scene2D key = allResultScenesConcrete.FirstOrDefault<KeyValuePair<Scene2D, IList<MemberPart2D>>>().Key;
          if (GetResultSceneConcreteCheckInSectuon(model2D, checkSetupData, dRDDrawingSetup, dRDResultForDrawing, resultIncrementIndexFromSetup, key, dRDDrawingSetup.ConcreteUlsResultCutType, out sceneLegend))
          {
            this.allResultScenesConcrete.Clear();
            return key;
          }
        }
        CheckResultsData checkResultsData = null;
        // CheckResultsData is passed as null, so CreateScenesUlsStrengthConcrete receives no
        // precomputed check results.
        Scene2D resultSceneFromRepository = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, dRDResultForDrawing, new Func<IDRModel2D, CheckSetupData, DRDDrawingSetup, PaletteSettingData, CheckResultsData, IDRDResultNonLinear, bool>(CreateScenesUlsStrengthConcrete), out sceneLegend);

        // With a non-null callback, null appears only when the repository still has no scene after
        // the callback succeeded.
        if (resultSceneFromRepository == null)
          return new Scene2D();

        // The matrix scales only the vertical axis, by ExceededScaleZ, for the items added on top
        // of the repository scene.
        Matrix mat = new Matrix();
        mat.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);
        this.DrawAddItemsInConcreteCheckScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, dRDResultForDrawing, null, parts, mat, resultSceneFromRepository, resultIncrementIndexFromSetup, -1, CheckSLSType.NotDefined, CheckMaterialType.NotDefined);
        // A scene that is still empty after the extra items are drawn falls through to the
        // not-calculated scene.
        if (!resultSceneFromRepository.Bounds.IsEmpty)
          return resultSceneFromRepository;
      }
      return this.NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
    }

    /// <summary>
    /// Looks up a stored scene for the selected table. On a miss, it runs createSceneFunc and then
    /// looks up the repository once more. A miss with a null callback returns null.
    /// </summary>
    private Scene2D GetResultSceneFromRepository(
      IDRModel2D model2D,
      CheckSetupData checkSetupData,
      DRDDrawingSetup dRDDrawingSetup,
      PaletteSettingData paletteSetting,
      CheckResultsData checkResultsData,
      IDRDResultNonLinear result,
      Func<IDRModel2D, CheckSetupData, DRDDrawingSetup, PaletteSettingData, CheckResultsData, IDRDResultNonLinear, bool> createSceneFunc,
      out Scene2D sceneLegend)
    {
      Scene2D resultScene = ResultSceneRepository.GetResultScene(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup, -1, out sceneLegend);

      if (resultScene == null && createSceneFunc != null)
      {
        if (!createSceneFunc(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, result))
          return new Scene2D();
        
        resultScene = ResultSceneRepository.GetResultScene(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup, -1, out sceneLegend);
      }

      return resultScene;
    }

    /// <summary>
    /// Draws the calculation case's loads and supports into the given scene, scaled by the load
    /// factors of the selected increment. Reinforcement drawing is off, hanging elements are drawn
    /// as reinforcement, and the localized scenes are not used.
    /// </summary>
    private void PresentInputLoad(IDRModel2D model, IDRDResultNonLinear result, Scene2D scene, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, int actualIncrementIndex, ArcLengthIncremetType arcLengthIncremetType)
    {
      float loadFactorPrestressLC;
      float loadFactorPermanentLC;
      float loadFactorVariableLC;
      GetResultIncrements(result, checkSetupData, actualIncrementIndex, arcLengthIncremetType, DRDesignSetup.SolverCalculationMethod, out loadFactorPrestressLC, out loadFactorPermanentLC, out loadFactorVariableLC);
      DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
      presenterSetup.DrawReinforcement = false;
      presenterSetup.DrawInputLoad = dRDDrawingSetup.DrawInputLoad;
      presenterSetup.ActualCalcCase = result.CalcCase.Id;
      presenterSetup.LabelModelItemName = dRDDrawingSetup.DisplayMemberLabel;
      presenterSetup.LoadScale = dRDDrawingSetup.LoadReactionScale;
      presenterSetup.LoadWeight = dRDDrawingSetup.LoadReactionWeight;
      presenterSetup.LoadFactorPrestressLC = loadFactorPrestressLC;
      presenterSetup.LoadFactorPermanentLC = loadFactorPermanentLC;
      presenterSetup.LoadFactorVariableLC = loadFactorVariableLC;
      presenterSetup.FillRegion = false;
      presenterSetup.TypeIdentStr = "drdResults";
      presenterSetup.DrawHangingAsReinforcement = true;
      presenterSetup.DrawSupports = dRDDrawingSetup.ActualTaskID == TaskIdent.mDRDCheck;
      IList<Tuple<Scene2D, Scene2D>> localizedScenes;
      DRModel2DPresenter.PresentCalcCase(model, scene, presenterSetup, out localizedScenes);
    }

    /// <summary>
    /// Draws walls with name labels into scratch scenes. Only scene2D is inserted into the target,
    /// as a block at unit scale with no rotation at the origin, and only when it has content.
    /// destScene2D and labelingScene are discarded.
    /// </summary>
    private void PresentMemberNames(IDRModel2D model, Scene2D scene, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
    {
      DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
      presenterSetup.LabelModelItemName = dRDDrawingSetup.DisplayMemberLabel;
      Scene2D labelingScene = null;
      Scene2D scene2D = new Scene2D();
      Scene2D destScene2D = new Scene2D();
      DRModel2DPresenter.PresentWalls(model, destScene2D, presenterSetup, ref labelingScene, scene2D, 0.0);
      if (scene2D.Bounds.IsEmpty)
        return;
      scene.AddBlockInsert(scene2D, 1.0, 0.0, new Point(), "", (object)null);
    }

    /// <summary>
    /// Draws only the bars whose UniqueId matches, using result diameters, and hides parts that own
    /// none of them and every other bar. When no bar matches, the method returns without drawing.
    /// </summary>
    private void PresentReinforcemetByReinfUniqueId(
      IDRModel2D model2D,
      Scene2D scene,
      DRDDrawingSetup dRDDrawingSetup,
      PaletteSettingData paletteSetting,
      int reinfUniqueId,
      bool drawHangingAsReinforcement)
    {
      List<IReinforcement2D> reinforcement2DList = model2D.Member.AllReinforcements.Where<IReinforcement2D>(it => it.UniqueId == reinfUniqueId).ToList<IReinforcement2D>();

      if (reinforcement2DList == null || reinforcement2DList.Count <= 0)
        return;
      IReinforcement2D firstSelReinf = reinforcement2DList.FirstOrDefault<IReinforcement2D>();
      // Re-selects by the UniqueId of the first match; the hide lists below are built from this
      // list.
      List<IReinforcement2D> reinforcemtList = model2D.Member.AllReinforcements.Where<IReinforcement2D>(it => it.UniqueId == firstSelReinf.UniqueId).ToList<IReinforcement2D>();

      if (reinforcemtList == null || reinforcemtList.Count <= 0)
        return;
      DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
      presenterSetup.DrawReinforcement = true;
      presenterSetup.ReinforcementResultDiameter = true;
      presenterSetup.DrawHangingAsReinforcement = drawHangingAsReinforcement;
      presenterSetup.NotDrawnPartOperationIds = GetPartsWithoutReinforcement(model2D, (IList<IReinforcement2D>)reinforcemtList);
      presenterSetup.NotDrawnReinfOperationIds = model2D.Member.AllReinforcements.Except<IReinforcement2D>((IEnumerable<IReinforcement2D>)reinforcemtList).Select<IReinforcement2D, Tuple<Type, int>>((Func<IReinforcement2D, Tuple<Type, int>>)(it => Tuple.Create<Type, int>(((object)it).GetType(), it.OperationId))).ToList<Tuple<Type, int>>();
      DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, presenterSetup);
    }

    /// <summary>
    /// Maps the selected ULS concrete result type to an integer label value. Stress types, CoeffKc
    /// and strain types are read through GetElement2DValue and truncated by the int cast.
    /// Directions returns -1, and any other type throws NotImplementedException.
    /// </summary>
    private int TypeLabelValueUlsStrengthConcrete(DRDDrawingSetup dRDDrawingSetup)
    {
      switch (dRDDrawingSetup.ConcreteUlsResultType)
      {
        case ConcreteUlsResultType.CheckStress:
        case ConcreteUlsResultType.Stress1:
        case ConcreteUlsResultType.Stress2:
        case ConcreteUlsResultType.StressX:
        case ConcreteUlsResultType.StressY:
        case ConcreteUlsResultType.StressXY:
        case ConcreteUlsResultType.StressEq:
          return (int)this.GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
				case ConcreteUlsResultType.CoeffKc:
					return (int)GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
				case ConcreteUlsResultType.CheckStrain:
        case ConcreteUlsResultType.Strain1:
        case ConcreteUlsResultType.Strain2:
        case ConcreteUlsResultType.StrainX:
        case ConcreteUlsResultType.StrainY:
        case ConcreteUlsResultType.StrainXY:
        case ConcreteUlsResultType.StrainEq:
        case ConcreteUlsResultType.Strain2Eq:
          return (int)this.GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
        case ConcreteUlsResultType.Directions:
          return -1;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
