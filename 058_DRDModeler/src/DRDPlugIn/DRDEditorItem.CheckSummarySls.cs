/*
 * Builds the 2D result scenes for check results, either by routing a serviceability summary to the
 * matching detailed stress, crack-width or deflection view, or by rendering the model through
 * DRModel2DPresenter with load factors taken from the selected result increment. The summary
 * router temporarily overrides fields of the shared CheckSetupData and DRDDrawingSetup, calls a
 * detailed scene builder, and then puts the values back, so the detailed builders see
 * summary-specific settings only for the duration of that call. GetResultIncrements reads
 * SLSModelType and SelectedTable from CheckSetupData, so whatever those fields hold at call time
 * decides which increment supplies the load factors. The Prepare methods return dictionaries that
 * pair each rendered scene with the walls or tendons it highlights. The first entry in each is the
 * full model, and the others are per-group views with loads and supports switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns the "not calculated" scene when the characteristic-combination result is missing
        /// or has no values. Otherwise it picks the detailed SLS view from ActualDetailResultSLS
        /// and returns that view's scene. Any other check type is logged and throws
        /// NotImplementedException.
        /// </summary>
        private Scene2D CheckResultsSceneSummarySLS(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, bool detailed, out Scene2D sceneLegend)
        {
            // The summary always draws the characteristic combination, whichever combination the
            // setup currently selects.
            IDRDResultNonLinear resultForDrawing = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.Characteristic, null);
            // The summary group is the first one whose ColorSymbol contains the member's operation
            // id. It stays null when checkResultsData is null or no group matches, and the
            // stress-limitation branch then returns an empty scene.
            SummaryCheckGroupResData summaryCheckGroupResData = ((checkResultsData != null) ? checkResultsData.SummaryGroup.Values.FirstOrDefault((SummaryCheckGroupResData cg) => cg.ColorSymbol.Contains(checkSetupData.OperationIdsMemberId)) : null);
            // Set before any branch, so callers get null whenever a branch does not assign the
            // legend itself.
            sceneLegend = null;
            if (resultForDrawing != null && resultForDrawing.HasResult)
            {
                Scene2D scene2D = new Scene2D();
                // ActualDetailResultSLS is stored as an integer and reinterpreted as the summary
                // check type here.
                switch ((SummaryCheckResData.SummaryCheckType)checkSetupData.ActualDetailResultSLS)
                {
                    case SummaryCheckResData.SummaryCheckType.StressLimitation:
                        {
                            // The current result type is saved so it can be restored after the
                            // scene is built. The summary forces CheckValue for the duration of
                            // the call.
                            StressLimitationResultType stressLimitationResultType = drawingSetup.StressLimitationResultType;
                            drawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                            SummaryCheckResData summaryCheckResData = ((summaryCheckGroupResData != null && summaryCheckGroupResData.Results != null) ? summaryCheckGroupResData.Results.Find((SummaryCheckResData c) => c.CheckType == SummaryCheckResData.SummaryCheckType.StressLimitation) : null);
                            // If no stress-limitation summary row exists, or its extreme check
                            // type is empty, no detailed scene is built. The empty Scene2D created
                            // above is returned after the result type is restored.
                            if (summaryCheckResData != null && !string.IsNullOrEmpty(summaryCheckResData.ExtremeCheckType))
                            {
                                // ExtremeCheckType holds the name of the check data class that
                                // produced the extreme value. Only the concrete and reinforcement
                                // stress checks are routed. Any other non-empty name is logged and
                                // throws.
                                if (summaryCheckResData.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ConcreteStressCheckResDataOneCheck"))
                                {
                                    // Each setup field that is overridden below is saved first, so
                                    // the detailed concrete builder sees a concrete
                                    // stress-limitation table for the extreme case without section
                                    // results.
                                    CheckSetupData.ItemTableType actualItemTableType = checkSetupData.ActualItemTableType;
                                    int actualDetailResultConcrete = checkSetupData.ActualDetailResultConcrete;
                                    checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Concrete;
                                    checkSetupData.SelectedTable = CheckSetupData.TypeTable.StressLimitation;
                                    // The concrete view is keyed by the summary row's OperationId,
                                    // while the reinforcement branch below uses UniqueId instead.
                                    checkSetupData.ActualDetailResultConcrete = summaryCheckResData.OperationId;
                                    bool drawSectionResults = checkSetupData.DrawSectionResults;
                                    checkSetupData.DrawSectionResults = false;
                                    SLSModelType slsModelType = checkSetupData.SLSModelType;
                                    // Setting Extreme also affects the increment choice, because
                                    // GetResultIncrements passes SLSModelType to CheckDispatcher.
                                    checkSetupData.SLSModelType = SLSModelType.Extreme;
                                    // Every wall of the member is passed, with forSummary set.
                                    scene2D = GetResultSceneStressLimitationConcrete(model2D, checkSetupData, drawingSetup, paletteSetting, checkResultsData, model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>(), forSummary: true, out sceneLegend);
                                    checkSetupData.ActualItemTableType = actualItemTableType;
                                    // SelectedTable is not saved beforehand; it is reset to
                                    // Summary, the table this method serves.
                                    checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                                    checkSetupData.ActualDetailResultConcrete = actualDetailResultConcrete;
                                    checkSetupData.DrawSectionResults = drawSectionResults;
                                    checkSetupData.SLSModelType = slsModelType;
                                }
                                else if (summaryCheckResData.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ReinforcementStressCheckResDataOneCheck"))
                                {
                                    // Same save, override and restore pattern as the concrete
                                    // branch, applied to the reinforcement item table and detail
                                    // index. DrawSectionResults is left unchanged here.
                                    CheckSetupData.ItemTableType actualItemTableType = checkSetupData.ActualItemTableType;
                                    int actualDetailResultReinforcement = checkSetupData.ActualDetailResultReinforcement;
                                    checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Reinforcement;
                                    checkSetupData.SelectedTable = CheckSetupData.TypeTable.StressLimitation;
                                    checkSetupData.ActualDetailResultReinforcement = summaryCheckResData.UniqueId;
                                    SLSModelType slsModelType = checkSetupData.SLSModelType;
                                    checkSetupData.SLSModelType = SLSModelType.Extreme;
                                    // All reinforcements of the member are passed to the detailed
                                    // builder.
                                    scene2D = GetResultSceneStressLimitationReinforcement(model2D, checkSetupData, drawingSetup, paletteSetting, checkResultsData, model2D.Member.AllReinforcements.ToList(), out sceneLegend);
                                    checkSetupData.ActualItemTableType = actualItemTableType;
                                    checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                                    checkSetupData.ActualDetailResultReinforcement = actualDetailResultReinforcement;
                                    checkSetupData.SLSModelType = slsModelType;
                                }
                                else
                                {
                                    ideaLogger.LogDebug($"CheckResultsSceneSummarySLS - ExtremeCheckType = {summaryCheckResData.ExtremeCheckType}");
                                    throw new NotImplementedException("CheckResultsSceneSummarySLS");
                                }
                            }
                            // Restored on every path that reaches here, including the empty-scene
                            // case, but not when the throw above is taken.
                            drawingSetup.StressLimitationResultType = stressLimitationResultType;
                            return scene2D;
                        }
                    case SummaryCheckResData.SummaryCheckType.CrackWidth:
                        {
                            // Both the result type and the unreinforced-zone flag are saved so
                            // they can be restored after the call. The summary shows only
                            // CheckValue without the unreinforced zone.
                            CrackWidthResultType crackWidthResultType = drawingSetup.CrackWidthResultType;
                            bool crackWidthUnrenforcedZone = drawingSetup.CrackWidthUnrenforcedZone;
                            drawingSetup.CrackWidthResultType = CrackWidthResultType.CheckValue;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.CrackWidth;
                            drawingSetup.CrackWidthUnrenforcedZone = false;
                            // The legend from this builder is written to the myLegendScene member,
                            // not to the sceneLegend parameter.
                            scene2D = GetResultSceneCrackWidthCheck(model2D, checkSetupData, drawingSetup, paletteSetting, checkResultsData, out myLegendScene);
                            drawingSetup.CrackWidthResultType = crackWidthResultType;
                            // As in the stress branch, SelectedTable is reset to Summary instead
                            // of a saved value.
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                            drawingSetup.CrackWidthUnrenforcedZone = crackWidthUnrenforcedZone;
                            return scene2D;
                        }
                    case SummaryCheckResData.SummaryCheckType.DeflectionCheck:
                        {
                            // Saves the deflection result type, then shows the check value from
                            // the CheckDeflection table for the duration of the call.
                            DeflectionCheckResultType deflectionCheckResultType = drawingSetup.DeflectionCheckResultType;
                            drawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.CheckValue;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.CheckDeflection;
                            scene2D = GetResultSceneCheckDeflection(model2D, checkSetupData, drawingSetup, paletteSetting, checkResultsData, out myLegendScene);
                            drawingSetup.DeflectionCheckResultType = deflectionCheckResultType;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                            return scene2D;
                        }
                    default:
                        // Covers summary check types that have no dedicated view in this method.
                        ideaLogger.LogDebug($"CheckResultsSceneSummarySLS - ActualDetailResultSLS = {checkSetupData.ActualDetailResultSLS}");
                        throw new NotImplementedException("CheckResultsSceneSummarySLS");
                }
            }
            // Reached when no result exists or it has no values. The legend stays null.
            return NotCalculatedScene(model2D, paletteSetting, drawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Renders the model for the given result and increment and adds it to the caller's scene
        /// as a block, so the model outline can sit under result graphics. Nothing is added when
        /// result is null.
        /// </summary>
        private void DrawModelInResultScene(IDRDResultNonLinear result, IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, Scene2D scene, double opacitySupportColor, int actualIncrIndex, ArcLengthIncremetType arcLengthIncremetType, bool drawReinforcement, bool drawLoads, bool drawHangingAsReinforcement, bool reinforcementResultDiameter)
        {
            if (result == null)
            {
                return;
            }
            // The three load factors come from the chosen increment and scale the prestress,
            // permanent and variable loads in the drawing.
            GetResultIncrements(result, checkSetupData, actualIncrIndex, arcLengthIncremetType, DRDesignSetup.SolverCalculationMethod, out var CoeffLoadPre, out var CoeffLoadPerm, out var CoeffLoadVar);
            DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(drawingSetup, paletteSetting);
            presenterSetup.DrawReinforcement = drawReinforcement;
            presenterSetup.DrawInputLoad = drawLoads;
            presenterSetup.ActualCalcCase = result.CalcCase.Id;
            presenterSetup.LabelModelItemName = drawingSetup.DisplayMemberLabel;
            presenterSetup.LoadScale = drawingSetup.LoadReactionScale;
            presenterSetup.LoadWeight = drawingSetup.LoadReactionWeight;
            // The flag is inverted: OneScaleAllLoads true means LoadScaleAllTypes false.
            presenterSetup.LoadScaleAllTypes = !drawingSetup.OneScaleAllLoads;
            presenterSetup.LoadFactorPrestressLC = CoeffLoadPre;
            presenterSetup.LoadFactorPermanentLC = CoeffLoadPerm;
            presenterSetup.LoadFactorVariableLC = CoeffLoadVar;
            presenterSetup.FillRegion = false;
            presenterSetup.TypeIdentStr = "drdResults";
            presenterSetup.DrawHangingAsReinforcement = drawHangingAsReinforcement;
            // Supports are drawn only while the active task is the check task.
            presenterSetup.DrawSupports = drawingSetup.ActualTaskID == TaskIdent.mDRDCheck;
            presenterSetup.OpacitySupportColor = opacitySupportColor;
            presenterSetup.ReinforcementResultDiameter = reinforcementResultDiameter;
            Scene2D scene2D = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
            // The model scene is inserted at the default point.
            scene.AddBlockInsert(scene2D, 1.0, 0.0, default(Point), "", null, "");
        }

        /// <summary>
        /// Resolves the increment index first. It uses the requested index, the arc-length
        /// increment type, the setup's SLS model type and selected table, and the solver method. It
        /// then reads that increment's prestress, permanent and variable load coefficients. Each
        /// output starts at zero before the dispatcher assigns it.
        /// </summary>
        private static void GetResultIncrements(IDRDResultNonLinear result, CheckSetupData checkSetupData, int actualIncrIndex, ArcLengthIncremetType arcLengthIncremetType, SolverCalculationMethod solverCalculationMethod, out float coeffLoadPre, out float coeffLoadPerm, out float coeffLoadVar)
        {
            coeffLoadPre = 0f;
            coeffLoadPerm = 0f;
            coeffLoadVar = 0f;
            int actualIncrementIndex = CheckDispatcher.GetActualIncrementIndex(result, actualIncrIndex, arcLengthIncremetType, checkSetupData.SLSModelType, checkSetupData.SelectedTable, solverCalculationMethod);
            CheckDispatcher.GetResultIncrements(result, actualIncrementIndex, out coeffLoadPre, out coeffLoadPerm, out coeffLoadVar);
        }

        /// <summary>
        /// Chooses one ULS strength view for the member's result entry, matched by ColorSymbol.
        /// Concrete takes precedence over reinforcement, and reinforcement over tendons. When there
        /// is no data, no matching entry or no filled category, it returns an empty scene and a
        /// null legend.
        /// </summary>
        private Scene2D GetResultSceneUlsStrength(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, bool drawMesh, out Scene2D sceneLegend)
        {
            UlsStrengthCheckResData ulsStrengthCheckResData = ((checkResultsData != null) ? checkResultsData.UlsStrength.Values.FirstOrDefault((UlsStrengthCheckResData cg) => cg.ColorSymbol.Contains(checkSetupData.OperationIdsMemberId)) : null);
            if (ulsStrengthCheckResData != null)
            {
                if (ulsStrengthCheckResData.Concrete != null)
                {
                    // Only the concrete view uses drawMesh.
                    return GetResultSceneConcreteCheck(model2D, checkSetupData, drawingSetup, paletteSetting, drawMesh, out sceneLegend);
                }
                if (ulsStrengthCheckResData.Reinforcement != null)
                {
                    return GetResultSceneReinforcementCheck(model2D, checkSetupData, drawingSetup, paletteSetting, drawingSetup.ReinforcementUlsResultType, out sceneLegend);
                }
                if (ulsStrengthCheckResData.Tendon != null)
                {
                    return GetResultSceneTendonCheck(model2D, checkSetupData, drawingSetup, paletteSetting, drawingSetup.ReinforcementUlsResultType, out sceneLegend);
                }
            }
            sceneLegend = null;
            return new Scene2D();
        }

        private Scene2D GetResultSceneConcreteCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, bool drawMesh, out Scene2D sceneLegend)
        {
            // Convenience overload that supplies every wall of the member as the parts to
            // evaluate.
            return GetResultSceneConcreteCheck(model2D, checkSetupData, drawingSetup, paletteSetting, model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>(), drawMesh, out sceneLegend);
        }

        /// <summary>
        /// Returns the full-model scene mapped to all walls. After it come one scene per distinct
        /// wall OperationId, each hiding parts of other operation ids. For example, walls with ids
        /// 3, 3 and 5 give three entries: all walls, the two id-3 walls, and the single id-5 wall.
        /// </summary>
        private IDictionary<Scene2D, IList<MemberPart2D>> PrepareSceneConcreteParts(IDRDResultNonLinear result, IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, int actualIncrementIndex, ArcLengthIncremetType arcLengthIncremetType, bool drawInputLoad, bool drawGeneratedSupports = false)
        {
            List<int> operationIds = new List<int>();
            List<MemberPart2D> walls = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();
            // Collects distinct wall operation ids, keeping the order in which they are first
            // seen.
            foreach (MemberPart2D part in walls)
            {
                if (!operationIds.Any((int id) => id == part.OperationId))
                {
                    operationIds.Add(part.OperationId);
                }
            }
            Dictionary<Scene2D, IList<MemberPart2D>> scenes = new Dictionary<Scene2D, IList<MemberPart2D>>();
            GetResultIncrements(result, checkSetupData, actualIncrementIndex, arcLengthIncremetType, DRDesignSetup.SolverCalculationMethod, out var CoeffLoadPre, out var CoeffLoadPerm, out var CoeffLoadVar);
            DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(drawingSetup, paletteSetting);
            presenterSetup.DrawReinforcement = false;
            presenterSetup.DrawInputLoad = drawInputLoad;
            presenterSetup.ActualCalcCase = result.CalcCase.Id;
            presenterSetup.LabelModelItemName = drawingSetup.DisplayMemberLabel;
            presenterSetup.LoadScale = drawingSetup.LoadReactionScale;
            presenterSetup.LoadWeight = drawingSetup.LoadReactionWeight;
            presenterSetup.LoadFactorPrestressLC = CoeffLoadPre;
            presenterSetup.LoadFactorPermanentLC = CoeffLoadPerm;
            presenterSetup.LoadFactorVariableLC = CoeffLoadVar;
            presenterSetup.FillRegion = false;
            presenterSetup.TypeIdentStr = "drdResults";
            presenterSetup.DrawHangingAsReinforcement = true;
            presenterSetup.DrawSupports = drawingSetup.ActualTaskID == TaskIdent.mDRDCheck;
            // Generated supports need both the caller's request and the check task that enables
            // supports.
            presenterSetup.DrawGeneratedSupports = presenterSetup.DrawSupports && drawGeneratedSupports;
            Scene2D scene = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
            // The first scene shows the whole member with loads and supports as configured.
            scenes.Add(scene, walls);
            if (operationIds.Count > 0)
            {
                // Group scenes reuse the same presenter setup, with loads and supports turned off
                // so only the group's parts are emphasised.
                presenterSetup.DrawInputLoad = false;
                presenterSetup.DrawSupports = false;
                foreach (int id in operationIds)
                {
                    List<MemberPart2D> groupParts = (from p in walls
                                                where p.OperationId == id
                                                select p).ToList();
                    // Every part whose operation id is outside the group is hidden, including
                    // parts that are not walls.
                    presenterSetup.NotDrawnPartOperationIds = GetNonSelectedParts(model2D, groupParts);
                    scene = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
                    scenes.Add(scene, groupParts);
                }
            }
            return scenes;
        }

        /// <summary>
        /// Returns the distinct operation ids of all member parts, of any kind, that do not appear
        /// in the selection. For example, parts with ids 1, 2, 2 and 7 and a selection of id 2 give
        /// [1, 7]. Matching is by operation id, not by object.
        /// </summary>
        private IList<int> GetNonSelectedParts(IDRModel2D model2D, IList<MemberPart2D> selParts)
        {
            List<int> operationIds = new List<int>();
            foreach (MemberPart part in model2D.Member.Parts)
            {
                if (!operationIds.Any((int id) => id == part.OperationId) && !selParts.Any((MemberPart2D p) => p.OperationId == part.OperationId))
                {
                    operationIds.Add(part.OperationId);
                }
            }
            return operationIds;
        }

        /// <summary>
        /// Maps each rendered scene to the tendons it highlights and also returns the full-model
        /// scene through mainScene. Tendons are grouped by their runtime type together with their
        /// OperationId, because the same id can occur for different tendon types.
        /// </summary>
        private IDictionary<Scene2D, TendonScene> PrepareSceneTendon(IDRDResultNonLinear result, IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, int actualIncrementIndex, ArcLengthIncremetType arcLengthIncremetType, bool drawTendon, bool drawInputLoad, bool displayMemberLabel, bool barsInGroupSeparately, bool drawHangingAsReinforcement, out Scene2D mainScene)
        {
            List<Tuple<Type, int>> tendonGroups = new List<Tuple<Type, int>>();
            foreach (ITendon2D part in model2D.Member.AllTendons)
            {
                Type typ = part.GetType();
                // A group key is added once per distinct pair of type and id, in the order first
                // met.
                if (!tendonGroups.Any((Tuple<Type, int> id) => id.Item1 == typ && id.Item2 == part.OperationId))
                {
                    tendonGroups.Add(Tuple.Create(typ, part.OperationId));
                }
            }
            Dictionary<Scene2D, TendonScene> scenes = new Dictionary<Scene2D, TendonScene>();
            GetResultIncrements(result, checkSetupData, actualIncrementIndex, arcLengthIncremetType, DRDesignSetup.SolverCalculationMethod, out var CoeffLoadPre, out var CoeffLoadPerm, out var CoeffLoadVar);
            DRModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(drawingSetup, paletteSetting);
            presenterSetup.DrawReinforcement = drawTendon;
            presenterSetup.DrawInputLoad = drawInputLoad;
            presenterSetup.ActualCalcCase = result.CalcCase.Id;
            presenterSetup.LabelModelItemName = displayMemberLabel;
            presenterSetup.LoadScale = drawingSetup.LoadReactionScale;
            presenterSetup.LoadWeight = drawingSetup.LoadReactionWeight;
            presenterSetup.LoadFactorPrestressLC = CoeffLoadPre;
            presenterSetup.LoadFactorPermanentLC = CoeffLoadPerm;
            presenterSetup.LoadFactorVariableLC = CoeffLoadVar;
            presenterSetup.FillRegion = false;
            presenterSetup.TypeIdentStr = "drdResults";
            presenterSetup.DrawHangingAsReinforcement = drawHangingAsReinforcement;
            presenterSetup.DrawSupports = drawingSetup.ActualTaskID == TaskIdent.mDRDCheck;
            Scene2D scene2D = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
            // The main entry covers every tendon of the member.
            scenes.Add(scene2D, new TendonScene(model2D.Member.AllTendons.ToList(), null));
            mainScene = scene2D;
            if (tendonGroups.Count > 0)
            {
                // Group scenes switch off input loads and supports, while the remaining setup is
                // reused from the main scene.
                presenterSetup.DrawInputLoad = false;
                presenterSetup.DrawSupports = false;
                foreach (Tuple<Type, int> id in tendonGroups)
                {
                    List<ITendon2D> groupTendons = (from p in model2D.Member.AllTendons
                                             where p.GetType() == id.Item1 && p.OperationId == id.Item2
                                             select p).ToList();
                    // Splitting applies only when the caller asks for it and the group has more
                    // than one tendon. For example, tendons A and B of one type with id 4, plus C
                    // of another type with id 4, form two groups. With splitting on, A and B each
                    // get their own entry and C gets one entry, four entries in total with the
                    // main scene.
                    if (groupTendons.Count > 1 & barsInGroupSeparately)
                    {
                        presenterSetup.NotDrawnPartOperationIds = GetPartsWithoutTendon(model2D, groupTendons);
                        // Hides every tendon outside the group, identified by its type and
                        // operation id. Except compares the tendon objects themselves.
                        presenterSetup.NotDrawnReinfOperationIds = (from it in model2D.Member.AllTendons.Except(groupTendons)
                                                                             select Tuple.Create(it.GetType(), it.OperationId)).ToList();
                        scene2D = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
                        {
                            foreach (ITendon2D tendon in groupTendons)
                            {
                                scene2D = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
                                // Each tendon gets its own entry, paired with a one-tendon
                                // TendonScene. The presenter settings are the same for every
                                // tendon of the group.
                                scenes.Add(scene2D, new TendonScene(new List<ITendon2D> { tendon }, null));
                            }
                            // Skips the whole-group entry below, so a split group is never also
                            // added as a single entry.
                            continue;
                        }
                    }
                    presenterSetup.NotDrawnPartOperationIds = GetPartsWithoutTendon(model2D, groupTendons);
                    presenterSetup.NotDrawnReinfOperationIds = (from it in model2D.Member.AllTendons.Except(groupTendons)
                                                                         select Tuple.Create(it.GetType(), it.OperationId)).ToList();
                    scene2D = DRModel2DPresenter.DRModel2DScene(model2D, presenterSetup);
                    // Unsplit groups, including any single-tendon group, get one entry that lists
                    // all their tendons.
                    scenes.Add(scene2D, new TendonScene(groupTendons, null));
                }
            }
            return scenes;
        }
    }
}
