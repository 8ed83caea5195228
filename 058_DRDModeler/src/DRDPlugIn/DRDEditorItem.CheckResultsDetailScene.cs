/*
 * Builds the 2D scenes shown in the check-results detail views of a wall member. For concrete ULS
 * results it reuses a prepared concrete result scene for one operation, then optionally draws that
 * region's reinforcement and extreme-value labels on it. For summary results it picks one check
 * result and either builds a concrete, reinforcement, tendon or bond scene, or temporarily
 * rewrites the check and drawing setup so CheckResultsDetailScene builds a stress-limitation,
 * crack-width or deflection scene. Extreme labels need a non-linear ULS result with results and an
 * increment index resolved through CheckDispatcher. When the summary is the all-ULS view and the
 * result has an item name, an arrow coloured by pass or fail marks the check point.
 */
using System;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using DRDModeler.DRDPlugIn.Factory;
using CI.GiCL2D;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDRDEditorContext
    {
        /// <summary>
        /// Builds the concrete ULS detail scene for the walls with the given operationId. It takes
        /// the prepared concrete scene for those walls, with the entity name as a header. If the
        /// setup asks for it, it adds that result's reinforcement. It can then add up to two
        /// extreme labels: one for the displayed value, and one for the active data's own criteria
        /// when the displayed value is not among them.
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultDetailScene_Concrete(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, UlsStrengthCheckConcreteResData actConcreteData, System.Windows.Media.Matrix matrix, int operationId)
        {
            // The same scene dictionary is used twice: here to pick the base scene, and below,
            // where labels are added only if it holds more than one scene.
            var allResultScenesConcrete = ResultSceneRepository.GetAllScenesConcrete(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
            CI.SceneDrw2D.Scene2D scene = CheckResultsDetailSceneSummaryConcrete(model2D, operationId, allResultScenesConcrete, true);
            // Reinforcement is drawn only when the active result has a positive CalcCaseId, and
            // only for walls whose WsGeomDataId matches that result's.
            if (dRDDrawingSetup.DrawReinfocement && actConcreteData != null && actConcreteData.CalcCaseId > 0)
            {
                PresentReinforcementInParts(model2D, scene, dRDDrawingSetup, paletteSetting, actConcreteData.WsGeomDataId);
            }
            // Extreme labels are skipped completely for the Directions and Strain2Eq result types.
            if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None && dRDDrawingSetup.ConcreteUlsResultType != ConcreteUlsResultType.Directions
                && dRDDrawingSetup.ConcreteUlsResultType != ConcreteUlsResultType.Strain2Eq)
            {
                IDRDResultNonLinear resDRD = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);
                if (resDRD != null && resDRD.HasResult)
                {
                    int actIdx = GetActualIncrementIndexFromSetup(resDRD, checkSetupData);
                    // Only walls of this operation are passed on, so extremes are searched within
                    // the region this scene shows.
                    List<MemberPart2D> parts = model2D.Member.Parts.OfType<Wall2D>().Where(wall => wall.OperationId == operationId).ToList<MemberPart2D>().ToList();
                    if (parts != null && parts.Count > 0)
                    {
                        if (allResultScenesConcrete != null && allResultScenesConcrete.Count > 1)
                        {
                            // The Element2DValue matching the current ULS result type is used both
                            // for the first label and for the membership test against the active
                            // data's criteria below.
                            var colMaxElement2D = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
                            AddLabelExtremeConcrete(scene, matrix, resDRD, parts, actIdx, colMaxElement2D, colMaxElement2D, true, true,
                                checkSetupData.LabelExtremeTextHeight, checkSetupData.SelectedTable);
                            if (actConcreteData != null && actConcreteData.Element2DValues.Count > 0)
                            {
                                // A second label is added only when the displayed value is not
                                // among the active result's own criteria. Otherwise the first
                                // label already shows a governing value.
                                if (!actConcreteData.Element2DValues.Contains((int)colMaxElement2D))
                                {
                                    MinMaxValue2D resMinMax = null;
                                    string val = System.String.Empty;
                                    // Every criterion name is added to a comma-separated list,
                                    // such as "A" and then "A, B". resMinMax comes from the first
                                    // criterion that matches one of the switch cases. Criteria
                                    // matching no case leave it null, so the next criterion is
                                    // tried.
                                    foreach (var actCol in actConcreteData.Element2DValues)
                                    {
                                        var actValName = GetElement2DValueName((Element2DValue)actCol);

                                        val = string.IsNullOrEmpty(val) ? actValName : string.Format("{0}, {1}", val, actValName);
                                        if (resMinMax == null)
                                        {
                                            switch ((Element2DValue)actCol)
                                            {
                                                // The stress-type criteria call
                                                // GetMaxCriteriaConrete with true as the last
                                                // argument, while the reinforcement-ratio cases
                                                // below pass false.
                                                case Element2DValue.InPlane_RatioSigmaXtoFcK:
                                                case Element2DValue.InPlane_RatioSigmaYtoFcK:
                                                case Element2DValue.CompShearStress:
                                                case Element2DValue.PrincipalCompressiveStress:
                                                    resMinMax = DROveralResultPresenter.GetMaxCriteriaConrete(parts, resDRD, actIdx, (Element2DValue)actCol, true);
                                                    break;
                                                case Element2DValue.LongitudReinforcementRatio:
                                                case Element2DValue.TransvReinforcementRatio1:
                                                case Element2DValue.TransvReinforcementRatio2:
                                                case Element2DValue.TransvReinforcementRatio3:
                                                case Element2DValue.TransvReinforcementRatio4:
                                                    resMinMax = DROveralResultPresenter.GetMaxCriteriaConrete(parts, resDRD, actIdx, (Element2DValue)actCol, false);
                                                    break;
                                            }
                                        }
                                    }
                                    if (resMinMax != null)
                                    {
                                        colMaxElement2D = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
                                        string desc = string.Format("{0} {1}", Properties.Resources.ValuePresentedForSelected, val);
                                        // The second label is drawn in dark orange, with the
                                        // "selected" description and the full list of criterion
                                        // names built above.
                                        AddLabelExtremeConcrete(scene, matrix, resDRD, resMinMax, colMaxElement2D, desc, System.Windows.Media.Colors.DarkOrange, checkSetupData.LabelExtremeTextHeight,
                                            checkSetupData.SelectedTable);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return scene;
        }

        /// <summary>
        /// Draws into an existing scene the reinforcement of walls whose WsGeomDataId matches. The
        /// presenter setup forces reinforcement drawing on and excludes every other part through
        /// NotDrawnPartOperationIds, so only the matching walls' reinforcement appears. If no wall
        /// matches, nothing is drawn.
        /// </summary>
        private void PresentReinforcementInParts(IDRModel2D model2D, CI.SceneDrw2D.Scene2D scene, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            int wsGeomDataId)
        {
            List<MemberPart2D> selectedParts = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>().Where(part => (part as Wall2D).WsGeomDataId.Equals(wsGeomDataId)).ToList();
            if (selectedParts != null && selectedParts.Count > 0)
            {
                DRModel2DPresenterSetup modelPresenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                modelPresenterSetup.DrawReinforcement = true;
                modelPresenterSetup.NotDrawnPartOperationIds = GetNonSelectedParts(model2D, selectedParts);
                DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, modelPresenterSetup);
            }
        }

        public CI.SceneDrw2D.Scene2D CheckResultsDetailSceneSummary(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, CheckResultsData checkResultsData, System.Windows.Media.Matrix matrix)
        {
            // The summary group is chosen by matching its check type to the setup's current
            // summary group type. With no results data, no group, or a group missing its result or
            // list, an empty scene is returned.
            SummaryCheckGroupResData summaryGroup = checkResultsData == null ? null :
                    checkResultsData.SummaryGroup.Values.FirstOrDefault(g => (g.GroupResult.CheckType == checkSetupData.CurrentSummaryResultGroupType));
            if (summaryGroup == null || summaryGroup.GroupResult == null || summaryGroup.Results == null) 
                return new CI.SceneDrw2D.Scene2D();

            SummaryCheckResData summaryResult = null;
            var summaryCheckType = summaryGroup.GroupResult.CheckType;
            // Only SLS and ULS groups are handled, and any other group type throws. A detail
            // setting of 0 selects the group's aggregate entry, CriticalCheckType for SLS and
            // AllULSChecks for ULS. Any other value is cast directly to a check type.
            switch (summaryCheckType)
            {
                case SummaryCheckResData.SummaryCheckType.SLSCheck:
                    summaryCheckType = checkSetupData.ActualDetailResultSLS == 0 ?
                        SummaryCheckResData.SummaryCheckType.CriticalCheckType : (SummaryCheckResData.SummaryCheckType)checkSetupData.ActualDetailResultSLS;
                    summaryResult = summaryGroup.Results.Find(c => c.CheckType == summaryCheckType);
                    break;
                case SummaryCheckResData.SummaryCheckType.ULSCheck:
                    summaryCheckType = checkSetupData.ActualDetailResultULS == 0 ?
                        SummaryCheckResData.SummaryCheckType.AllULSChecks : (SummaryCheckResData.SummaryCheckType)checkSetupData.ActualDetailResultULS;
                    summaryResult = summaryGroup.Results.Find(c => c.CheckType == summaryCheckType);
                    break;
                default:
                    throw new NotImplementedException("CheckResultsDetailSceneSummary");
            }
            if (summaryResult != null)
            {
                // The arrow flag and check point are taken from the entry selected above, before
                // it may be replaced by the governing single check below.
                bool showArrowIfCheckFailed = summaryCheckType == SummaryCheckResData.SummaryCheckType.AllULSChecks &&
                    !string.IsNullOrEmpty(summaryResult.ItemName);
                Point checkPoint = summaryResult.CheckPoint;
                // An aggregate entry is replaced by the individual check with the largest
                // CheckValue, ignoring both aggregate kinds. For example, Concrete at 0.8 and
                // Reinforcement at 0.95 makes Reinforcement the scene drawn and the result whose
                // values colour the arrow.
                if (summaryCheckType == SummaryCheckResData.SummaryCheckType.AllULSChecks || summaryCheckType == SummaryCheckResData.SummaryCheckType.CriticalCheckType)
                {
                    summaryResult = summaryGroup.Results.Where(c => c.CheckType != SummaryCheckResData.SummaryCheckType.AllULSChecks &&
                        !(c.CheckType == SummaryCheckResData.SummaryCheckType.CriticalCheckType)).OrderByDescending(c => c.CheckValue).FirstOrDefault();
                    summaryCheckType = summaryResult.CheckType;
                }
                CI.SceneDrw2D.Scene2D retScene = null;
                switch (summaryCheckType)
                {
                    case SummaryCheckResData.SummaryCheckType.Concrete:
                        // Concrete uses the cached concrete scene dictionary held on this instance
                        // and adds its entity header. The optional label shows the principal
                        // compressive stress extreme over all walls, in black.
                        retScene = CheckResultsDetailSceneSummaryConcrete(model2D, summaryResult.OperationId, this.allResultScenesConcrete);
                        if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None)
                        {
                            IDRDResultNonLinear resDRD = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);
                            if (resDRD != null && resDRD.HasResult)
                            {
                                int actIdx = GetActualIncrementIndexFromSetup(resDRD, checkSetupData);
                                MinMaxValue2D resMinMax = DROveralResultPresenter.GetMaxCriteriaConrete(model2D.Member.Parts.OfType<Wall2D>().ToList(), resDRD, actIdx, Element2DValue.PrincipalCompressiveStress, true);
                                string desc = string.Format("{0} {1}", Properties.Resources.ValuePresentedFor, GetElement2DValueName(Element2DValue.PrincipalCompressiveStress));
                                AddLabelExtremeConcrete(retScene, matrix, resDRD, resMinMax, Element2DValue.PrincipalCompressiveStress, desc, System.Windows.Media.Colors.Black,
                                    checkSetupData.LabelExtremeTextHeight, checkSetupData.SelectedTable);
                            }
                        }
                        break;
                    case SummaryCheckResData.SummaryCheckType.Reinforcement:
                        // The reinforcement builder returns a tuple, and only its scene in Item1
                        // is used here.
                        retScene = CheckResultsDetailSceneSummaryReinfocement(model2D, summaryResult.UniqueId, this.allResultScenesReinforcement).Item1;
                        if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None)
                        {
                            IDRDResultNonLinear resDRD = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);
                            if (resDRD != null && resDRD.HasResult)
                            {
                                int actIdx = GetActualIncrementIndexFromSetup(resDRD, checkSetupData);
                                // The extreme is searched over all reinforcements of the member at
                                // the resolved increment.
                                MinMaxValue1D resMinMax = DROveralResultPresenter.GetMaxCriteriaReinforcement(model2D.Member.AllReinforcements.ToList(), resDRD,
                                    actIdx, Element1DValue.ReinfCompressMaxStress, true);
                                string desc = string.Format("{0} {1}", Properties.Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.ElasticStressAtCrackBond));
                                AddLabelExtremeReinforcement(retScene, matrix, resDRD, resMinMax, Element1DValue.ElasticStressAtCrackBond, desc,
                                    System.Windows.Media.Colors.Black, checkSetupData.LabelExtremeTextHeight);
                            }
                        }
                        break;
                    case SummaryCheckResData.SummaryCheckType.Tendon:
                        // Tendons follow the same pattern: they use the tendon scene dictionary
                        // and search the extreme over all tendons.
                        retScene = CheckResultsDetailSceneSummaryTendon(model2D, summaryResult.UniqueId, this.allResultScenesTendon).Item1;
                        if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None)
                        {
                            IDRDResultNonLinear resDRD = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);
                            if (resDRD != null && resDRD.HasResult)
                            {
                                int actIdx = GetActualIncrementIndexFromSetup(resDRD, checkSetupData);
                                MinMaxTendonValue1D resMinMax = DROveralResultPresenter.GetMaxCriteriaTendon(model2D.Member.AllTendons.ToList(), resDRD,
                                    actIdx, Element1DValue.ReinfCompressMaxStress, true);
                                string desc = string.Format("{0} {1}", Properties.Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.ElasticStressAtCrackBond));
                                AddLabelExtremeTendon(retScene, matrix, resDRD, resMinMax, Element1DValue.ElasticStressAtCrackBond, desc,
                                    System.Windows.Media.Colors.Black, checkSetupData.LabelExtremeTextHeight);
                            }
                        }
                        break;
                    case SummaryCheckResData.SummaryCheckType.BondModel:
                        // Bond results reuse the reinforcement scene builder, but with the bond
                        // scene dictionary and a slip-based extreme search.
                        retScene = CheckResultsDetailSceneSummaryReinfocement(model2D, summaryResult.UniqueId, this.allResultScenesBondReinforcement).Item1;
                        if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None)
                        {
                            IDRDResultNonLinear resDRD = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);
                            if (resDRD != null && resDRD.HasResult)
                            {
                                int actIdx = GetActualIncrementIndexFromSetup(resDRD, checkSetupData);
                                MinMaxValue1D resMinMax = DROveralResultPresenter.GetMaxCriteriaReinforcement(model2D.Member.AllReinforcements.ToList(), resDRD,
                                    actIdx, Element1DValue.SlipToConcetreMaxValue, true);
                                string desc = string.Format("{0} {1}", Properties.Resources.ValuePresentedFor, GetElement1DValueName(Element1DValue.FCtmt));
                                AddLabelExtremeReinforcement(retScene, matrix, resDRD, resMinMax, Element1DValue.FCtmt, desc,
                                    System.Windows.Media.Colors.Black, checkSetupData.LabelExtremeTextHeight);
                            }
                        }
                        break;
                    case SummaryCheckResData.SummaryCheckType.StressLimitation:
                        // The governing result is identified by comparing ExtremeCheckType with
                        // full type-name strings. Any other value, or an empty one, gives an empty
                        // scene.
                        if (summaryResult != null && !string.IsNullOrEmpty(summaryResult.ExtremeCheckType))
                        {
                            if (summaryResult.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ConcreteStressCheckResDataOneCheck"))
                            {
                                var swTypeCom = dRDDrawingSetup.StressLimitationResultType;
                                // The setup is switched to the concrete stress-limitation table
                                // for this operation, and CheckResultsDetailScene builds it.
                                // Afterwards the saved values are restored, but
                                // ActualItemTableType and SelectedTable are set to SLSSummary and
                                // Summary rather than to saved copies. If the call throws, none of
                                // these changes are undone.
                                dRDDrawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                                checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Concrete;
                                checkSetupData.SelectedTable = CheckSetupData.TypeTable.StressLimitation;
                                int actDetConcr = checkSetupData.ActualDetailResultConcrete;
                                checkSetupData.ActualDetailResultConcrete = summaryResult.OperationId;
                                var retScene2 = CheckResultsDetailScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData);
                                dRDDrawingSetup.StressLimitationResultType = swTypeCom;
                                checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.SLSSummary;
                                checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                                checkSetupData.ActualDetailResultConcrete = actDetConcr;
                                return retScene2;
                            }
                            else if (summaryResult.ExtremeCheckType.Equals("DRDModeler.DRDPlugIn.ReinforcementStressCheckResDataOneCheck"))
                            {
                                var swTypeRein = dRDDrawingSetup.StressLimitationResultType;
                                // Same switch as the concrete case, but for reinforcement: the
                                // entry is chosen by UniqueId, and the SLS model type is set to
                                // Extreme for the call and restored after it.
                                dRDDrawingSetup.StressLimitationResultType = StressLimitationResultType.CheckValue;
                                checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Reinforcement;
                                checkSetupData.SelectedTable = CheckSetupData.TypeTable.StressLimitation;
                                int actDetRein = checkSetupData.ActualDetailResultReinforcement;
                                checkSetupData.ActualDetailResultReinforcement = summaryResult.UniqueId;
                                var slsMod = checkSetupData.SLSModelType;
                                checkSetupData.SLSModelType = SLSModelType.Extreme;
                                var retScene2 = CheckResultsDetailScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData);
                                dRDDrawingSetup.StressLimitationResultType = swTypeRein;
                                checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.SLSSummary;
                                checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                                checkSetupData.ActualDetailResultReinforcement = actDetRein;
                                checkSetupData.SLSModelType = slsMod;
                                return retScene2;
                            }
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    case SummaryCheckResData.SummaryCheckType.CrackWidth:
                        if (summaryResult != null)
                        {
                            // The crack-width check is drawn in the reinforcement item table. The
                            // unreinforced-zone option is off during the call, and every changed
                            // value is restored afterwards, apart from the two table fields, which
                            // are set to the summary values.
                            var swTypeRein = dRDDrawingSetup.CrackWidthResultType;
                            var unrenz = dRDDrawingSetup.CrackWidthUnrenforcedZone;
                            dRDDrawingSetup.CrackWidthResultType = CrackWidthResultType.CheckValue;
                            checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Reinforcement;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.CrackWidth;
                            int actTab = checkSetupData.ActualItemTable;
                            checkSetupData.ActualItemTable = 1;  //ULS
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = false;
                            var retScene2 = CheckResultsDetailScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData);
                            dRDDrawingSetup.CrackWidthResultType = swTypeRein;
                            checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.SLSSummary;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                            checkSetupData.ActualItemTable = actTab;
                            dRDDrawingSetup.CrackWidthUnrenforcedZone = unrenz;
                            return retScene2;
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    case SummaryCheckResData.SummaryCheckType.DeflectionCheck:
                        if (summaryResult != null)
                        {
                            // The deflection check is drawn through the concrete item table, with
                            // ActualItemTable forced to 1 and the result type set to CheckValue.
                            // All of them are reset after the call.
                            var swTypeDef = dRDDrawingSetup.DeflectionCheckResultType;
                            dRDDrawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.CheckValue;
                            checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.Concrete;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.CheckDeflection;
                            int actTab = checkSetupData.ActualItemTable;
                            checkSetupData.ActualItemTable = 1;  //ULS
                            var retScene2 = CheckResultsDetailScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData);
                            dRDDrawingSetup.DeflectionCheckResultType = swTypeDef;
                            checkSetupData.ActualItemTableType = CheckSetupData.ItemTableType.SLSSummary;
                            checkSetupData.SelectedTable = CheckSetupData.TypeTable.Summary;
                            checkSetupData.ActualItemTable = actTab;
                            return retScene2;
                        }
                        return new CI.SceneDrw2D.Scene2D();
                    default:
                        throw new NotImplementedException("CheckResultsDetailScene");
                }
                // The arrow is drawn only for a non-empty scene when the flag set earlier is on.
                // Its direction is (1, -2) normalized, so it points right and up in screen
                // coordinates, where y grows downward.
                if (retScene != null && !retScene.Bounds.IsEmpty && showArrowIfCheckFailed)
                {
                    System.Windows.Vector arrowVector = new Vector(1, -2);
                    arrowVector.Normalize();
                    // The length is 15 percent of the scene's larger side. For a 10 by 4 bounds,
                    // len is 1.5, and the offset is about (0.67, -1.34) from the transformed check
                    // point.
                    double len = Math.Max(retScene.Bounds.Height, retScene.Bounds.Width) * 0.15;
                    var p1 = matrix.Transform(checkPoint);
                    var p2 = p1 + arrowVector * len;
                    // The arrow is red when not all load was applied by the last increment, or
                    // when CheckValue exceeds LimitCheckValue beyond a 0.000001 tolerance.
                    // Otherwise it is dark green.
                    var col = summaryResult.NotAppliedAllLoadLastIncrement || summaryResult.CheckValue.IsGreater(summaryResult.LimitCheckValue, 0.000001) ?
                        System.Windows.Media.Colors.Red : System.Windows.Media.Colors.DarkGreen;
                    CI.SceneDrw2D.Scene2D arrowSceneComp = DROveralResultPresenter.DrawArrow(p1, p2, col);
                    if (arrowSceneComp != null)
                    {
                        retScene.AddBlockInsert(arrowSceneComp, 1, 0, new Point(), "", null, "");
                    }
                }
                return retScene;
            }
            // An empty scene is returned when no entry in the group matches the chosen check type.
            return new CI.SceneDrw2D.Scene2D();
        }

        private int GetActualIncrementIndexFromSetup(IDRDResultNonLinear res, CheckSetupData checkSetupData)
        {
            // Resolves the result increment to show from the setup's increment index and
            // arc-length increment type, so every label in this file reads the same increment.
            return CheckDispatcher.GetActualIncrementIndex(res, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
        }

        private CI.SceneDrw2D.Scene2D CheckResultsDetailSceneSummaryConcrete(IDRModel2D model2D, int concrOperationId,
            IDictionary<CI.SceneDrw2D.Scene2D, IList<MemberPart2D>> scenesConcrete, bool addEntityName = true)
        {
            // Finds the prepared scene holding the walls of one operation. With one scene or fewer
            // in the dictionary, or no matching walls, an empty scene is returned.
            List<MemberPart2D> parts = model2D.Member.Parts.OfType<Wall2D>().Where(wall => wall.OperationId == concrOperationId).ToList<MemberPart2D>();
            if (parts != null && parts.Count > 0 && scenesConcrete != null && scenesConcrete.Count > 1)
            {
                // LastOrDefault makes the last dictionary entry win when several scenes list a
                // part with this operation id. If none match, the default pair has a null Key,
                // which the next check catches.
                var sceneItem = scenesConcrete.LastOrDefault(item => item.Value.Any(part => part.OperationId == concrOperationId));
                if (sceneItem.Key != null)
                {
                    // parts is non-empty here, so FirstOrDefault always yields a part. With
                    // addEntityName false, or a part without a name, the dictionary's scene is
                    // returned directly with no header.
                    string entityName = addEntityName ? parts.FirstOrDefault().Name : null;
                    if (string.IsNullOrEmpty(entityName))
                    {
                        return sceneItem.Key;
                    }
                    // The header text reads "ResultsPresentedFor: name" and is placed at offset
                    // -0.0035 by AddHeaderToScene.
                    return AddHeaderToScene(sceneItem.Key, -0.0035, string.Format("{0}: {1}", Properties.Resources.ResultsPresentedFor, entityName));
                }
            }
            return new CI.SceneDrw2D.Scene2D();
        }
    }
}
