/*
 * Builds the 2D detail drawing for the check result currently selected in the check setup. The
 * selected check table decides which result record to look up in the check results and which scene
 * builder to call. Each branch matches a record's WsGeomDataId against the matching "actual
 * detail" id in the setup, and falls back to an empty Scene2D when nothing matches or the result
 * type is not drawn. Concrete results go to CheckResultDetailScene_Concrete. Reinforcement and
 * tendon results go to CheckResultDetailSceneReinforcement or CheckResultDetailSceneTendon, each
 * with a label callback and a value getter for that check. Stress and deflection scenes start from
 * repository concrete scenes and get overlays from DrawAddItemsInConcreteCheckScene, while the
 * crack width branch can rerun the check per bar through a CheckDispatcher to label each bar's
 * extreme.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using CI.Common;
using CI.Common.AnalyticalModel;
using CI.Common.Bim;
using CI.Common.DataDrawing;
using CI.Common.Drawing;
using CI.Common.ModelRender;
using CI.Common.Enums.Concrete;
using CI.Common.Enums.Materials;
using CI.CommonUI;
using CI.ControlLibraryWpf.Controls;
using CI.ConcreteSetup.Data.Concrete;
using CI.ConcreteSetup.Translation;
using CI.DataModel;
using CI.DataModel.Templates;
using CI.Geometry3D;
using CI.GeomModel;
using CI.GeomModel.Bim.AnalyticalModel;
using CI.LibrariesPresentation;
using CI.Material;
using CI.Material.Data;
using CI.Material.PlugInTools;
using CI.SceneDrw2D;
using CI.Geometry2D.General;
using CI.PictureGalleryUI;
using CI.Presentation2D;

using SyneLin.DRDesign;
using SyneLin.DRDesign.Setup.Data;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Scripts;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using PrideZa.ReportTools.Data;
using PrideZa.ReportTools.Report;
using CursorType = CI.SceneDrw2D.CursorType;
using DRDModeler.Common;
using DRDModeler.Data;
using static DRDModeler.DRDPlugIn.DRDDataContract;
using Attribute = SyneLin.DRDesignCalculator.Scripts.Attribute;
using SyneLin.DRDesignBuilder.ViewModel;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region Result Scene

        /// <summary>
        /// Most branches that find no usable record break out of the switch and end at the empty
        /// Scene2D at the bottom. The bond model and tensile strain branches return whatever their
        /// builders produce. The result for the summary table also depends on the summary result
        /// type chosen in the drawing setup.
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultsDetailScene(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData)
        {
            // The selected table picks the branch. Each branch reads its own ActualDetailResult*
            // id from checkSetupData, so the same setup object carries selections for every table
            // at once.
            CheckSetupData.TypeTable checkTable = checkSetupData.SelectedTable;
            // Starts as identity and is scaled on Y only by ExceededScaleZ, so with a factor of
            // 2.0 a label anchor at (1, 3) lands at (1, 6). This keeps legends and labels aligned
            // with the vertically exaggerated drawing, and the matrix is handed to the builders
            // below that take one.
            var matrix = new Matrix();

            // for correct legend scale for reinforcement
            matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);
            switch (checkTable)
            {
                case CheckSetupData.TypeTable.Summary:
                    // A null checkResultsData yields a null record. Otherwise this takes the first
                    // summary group whose WsGeomDataId equals the selected summary id, or null if
                    // none matches.
                    SummaryCheckGroupResData summaryResult = checkResultsData == null ? null : checkResultsData.SummaryGroup.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualDetailResultSummary);

                    // The next lines read GroupResult.CheckType, and the summary builder needs
                    // Results, so a missing group or result list gives an empty scene instead of a
                    // deeper failure.
                    if (summaryResult == null || summaryResult.GroupResult == null || summaryResult.Results == null)
                    {
                        return new Scene2D();
                    }
                    switch (summaryResult.GroupResult.CheckType)
                    {
                        // SLS summaries are drawn for every summary result type except
                        // ReactionLoadsSummary.
                        case SummaryCheckResData.SummaryCheckType.SLSCheck:
                            if (dRDDrawingSetup.SummaryResultType == SummaryResultType.ReactionLoadsSummary)
                            {
                                return new Scene2D();
                            }
                            break;
                        case SummaryCheckResData.SummaryCheckType.ULSCheck:
                            // ULS summaries are drawn only for StressStrainDiagram and UlsStrain,
                            // and any other selection gives an empty scene.
                            switch (dRDDrawingSetup.SummaryResultType)
                            {
                                case SummaryResultType.StressStrainDiagram:
                                case SummaryResultType.UlsStrain:
                                    break;
                                default:
                                    return new Scene2D();
                            }
                            break;
                        default:
                            // Any check type other than SLS and ULS throws, so a new
                            // SummaryCheckType needs its own case here before it can be drawn.
                            throw new NotFiniteNumberException("CheckResultsDetailScene");
                    }

                    return CheckResultsDetailSceneSummary(model2D, checkSetupData,  dRDDrawingSetup, paletteSetting, checkResultsData, matrix);
                case CheckSetupData.TypeTable.UlsStrength:
                    // Uses -1 as the lookup id when checkSetupData is null, and returns null when
                    // checkResultsData is null.
                    UlsStrengthCheckResData ulsStrengthResult = checkResultsData == null ? null : checkResultsData.UlsStrength.Values.FirstOrDefault(c => c.WsGeomDataId == ((checkSetupData == null) ? -1 : checkSetupData.ActualDetailResultConcrete));
                    if (ulsStrengthResult != null)
                    {
                        // The order sets priority: concrete, then reinforcement, then tendon. The
                        // first part whose data exists and whose selected id is positive decides
                        // the scene, so a positive concrete id hides any reinforcement or tendon
                        // selection.
                        if (ulsStrengthResult.Concrete != null && checkSetupData.ActualDetailResultConcrete > 0)
                        {
                            return CheckResultDetailScene_Concrete(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, ulsStrengthResult, matrix);
                        }

                        if (ulsStrengthResult.Reinforcement != null && checkSetupData.ActualDetailResultReinforcement > 0)
                        {
                            // A missing DetailResults list or no match for the selected
                            // reinforcement id leaves the element list null, and the builder then
                            // receives null instead of an empty list.
                            UlsStrengthCheckReinforcementResData actDetailedResData = ulsStrengthResult.Reinforcement.DetailResults == null ? null : ulsStrengthResult.Reinforcement.DetailResults.Find(c => c.WsGeomDataId == checkSetupData.ActualDetailResultReinforcement);
                            IList<int> element1DIds = actDetailedResData == null ? null : actDetailedResData.Element1DValues;
                            IList<Tuple<int, bool>> element1DIndexValues = null;
                            if (element1DIds != null)
                            {
                                // The builder expects (element id, flag) pairs, and every element
                                // taken from the detail result is flagged true. For example, ids
                                // [4, 9] become [(4, true), (9, true)].
                                element1DIndexValues = new List<Tuple<int, bool>>();
                                foreach (int element1DId in element1DIds)
                                {
                                    element1DIndexValues.Add(new Tuple<int, bool>(element1DId, true));
                                }
                            }

                            // This is called with the ULS combination and the drawing toggle from
                            // DrawReinfocement, with false for the boolean after it and no
                            // per-check item. The reinforcement extreme label callback and the ULS
                            // value getter decide what is labelled and coloured.
                            return CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, element1DIndexValues, CombinationType.DesignULS, checkSetupData.ActualDetailResultReinforcement, dRDDrawingSetup.DrawReinfocement, false, null, AddLabelExtremeReinforcement, GetElement1DValueReinforcementUls);
                        }

                        if (ulsStrengthResult.Tendon != null && checkSetupData.ActualDetailResultTendon > 0)
                        {
                            // Mirrors the reinforcement branch, but looks up the tendon detail
                            // results with the selected tendon id and sends them to the tendon
                            // builder with the tendon label callback.
                            UlsStrengthCheckReinforcementResData actDetailedResData = ulsStrengthResult.Tendon.DetailResults == null ? null : ulsStrengthResult.Tendon.DetailResults.Find(c => c.WsGeomDataId == checkSetupData.ActualDetailResultTendon);
                            IList<int> element1DIds = actDetailedResData == null ? null : actDetailedResData.Element1DValues;
                            IList<Tuple<int, bool>> element1DIndexValues = null;
                            if (element1DIds != null)
                            {
                                element1DIndexValues = new List<Tuple<int, bool>>();
                                foreach (var element1DId in element1DIds)
                                {
                                    element1DIndexValues.Add(new Tuple<int, bool>(element1DId, true));
                                }
                            }

                            return CheckResultDetailSceneTendon(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, element1DIndexValues, CombinationType.DesignULS, checkSetupData.ActualDetailResultTendon, dRDDrawingSetup.DrawReinfocement, false, null, AddLabelExtremeTendon, GetElement1DValueReinforcementUls);
                        }
                    }
                    // Reached when no ULS record matches or no part has both data and a positive
                    // selected id, and it ends with the empty scene.
                    break;
                case CheckSetupData.TypeTable.BondModel:
                    // find actual model
                    BondModelCheckResData bondModelResult = checkResultsData == null ? null : checkResultsData.BondModel.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualDetailResultBondModel);
                    if (bondModelResult != null)
                    {
                        // Bond model results already store (element id, flag) pairs, so they are
                        // passed on without the conversion used for ULS.
                        IList<Tuple<int, bool>> element1DIndexValues = bondModelResult.Element1DValues;
                        var outScene = CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, element1DIndexValues, CombinationType.DesignULS, bondModelResult.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null, AddLabelExtremeReinforcement, GetElement1DValueBondModel);

                        // The tendon builder is tried only when the reinforcement builder returned
                        // null and DRDesignTemplatesTools reports the advanced module as
                        // available. The same bar unique id and bond model value getter are
                        // reused.
                        if (outScene == null && DRDesignTemplatesTools.AdvancedModuleAvailable())
                        {
                            outScene = CheckResultDetailSceneTendon(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, element1DIndexValues, CombinationType.DesignULS, bondModelResult.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null, AddLabelExtremeTendon, GetElement1DValueBondModel);
                        }

                        // This can be null when neither builder produced a scene, and the caller
                        // receives that null rather than an empty scene.
                        return outScene;
                    }
                    break;
                case CheckSetupData.TypeTable.StressLimitation:
                    StressCheckResData stressResult = checkResultsData == null ? null : checkResultsData.Stress.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualDetailResultStress);
                    if (stressResult != null)
                    {
                        if (stressResult.Concrete != null && checkSetupData.ActualDetailResultConcrete > 0)
                        {
                            // Fetches the concrete scenes for the selected table from the
                            // repository, and the next line builds the scene for the selected
                            // concrete id from them. That scene is the base that SLS overlays are
                            // drawn on.
                            IDictionary<CI.SceneDrw2D.Scene2D, IList<MemberPart2D>> concreteScenes = this.ResultSceneRepository.GetAllScenesConcrete(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
                            Scene2D outScene = this.CheckResultsDetailSceneSummaryConcrete(model2D, checkSetupData.ActualDetailResultConcrete, concreteScenes, true);

                            ConcreteStressCheckResDataOneCheck concreteStressItem = null;
                            if (stressResult.Concrete.Concrete != null)
                            {
                                // Prefers the concrete stress item whose WsReinfDataUniqueId
                                // equals the selected concrete id and otherwise takes the first
                                // item. For example, with items for ids 3 and 7 and selection 7,
                                // item 7 is used, and with selection 5 item 3 is used. An empty
                                // list gives null.
                                concreteStressItem = stressResult.Concrete.Concrete.Any(c => c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultConcrete) ? stressResult.Concrete.Concrete.Find(c => c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultConcrete) : stressResult.Concrete.Concrete.FirstOrDefault();
                            }

                            // Without a nonlinear SLS result, or when it has no result, the
                            // concrete scene is returned without overlays.
                            IDRDResultNonLinear drdresult = GetDRDResultForDrawing(model2D, checkSetupData,
                                CombinationType.DesignSLS, null);

                            if (drdresult != null && drdresult.HasResult)
                            {
                                // drawing results for wall, member and section
                                int actIndexCalcCase = CheckDispatcher.GetActualIncrementIndexSLS(drdresult, checkSetupData.ActualIncrementIndex, GetSLSModelType(CheckSetupData.TypeTable.StressLimitation, checkSetupData.SLSModelType));
                                // Only wall parts of element type WallMember are passed as the
                                // members to draw over. The increment index on the line above maps
                                // the selected increment through the SLS model type set for stress
                                // limitation.
                                List<MemberPart2D> wallMembers = model2D.Member.Parts.OfType<Wall2D>().Where(c => c.ElementType == ElementType.WallMember).ToList<MemberPart2D>().ToList();
                                // Draws the stress check items into outScene in place, using the
                                // increment index from above and the selected concrete id, with
                                // stress type and concrete material.
                                DrawAddItemsInConcreteCheckScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, drdresult, concreteStressItem, wallMembers, matrix, outScene, actIndexCalcCase, checkSetupData.ActualDetailResultConcrete, CheckSLSType.CheckStress, CheckMaterialType.Concrete);
                            }

                            return outScene;
                        }

                        if (stressResult.Reinforcement != null && checkSetupData.ActualDetailResultReinforcement > 0)
                        {
                            // A missing reinforcement list or no match for the selected id passes
                            // null as the check item. The SLS scene is then built with no element
                            // list, with the check label callback and the stress limitation value
                            // getter.
                            ReinforcementStressCheckResDataOneCheck reinforcementStressItem = stressResult.Reinforcement.Reinforcement == null ? null : stressResult.Reinforcement.Reinforcement.Find(c => c.WsReinfDataUniqueId == checkSetupData.ActualDetailResultReinforcement);
                            return CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, null, CombinationType.DesignSLS, checkSetupData.ActualDetailResultReinforcement, dRDDrawingSetup.DrawReinfocement, true, reinforcementStressItem, AddLabelExtremeReinforcementCheck, GetElement1DValueStressLimitation);
                        }
                    }
                    break;
                case CheckSetupData.TypeTable.CrackWidth:
                    // The crack width record is matched by geometry id. Its WsReinfDataUniqueId
                    // names the bar that is drawn and labelled below.
                    CrackWidthCheckResData actualCrackWidth = checkResultsData == null ? null : checkResultsData.CrackWidth.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualDetailResultCrackWidth);
                    if (actualCrackWidth != null)
                    {
                        // Finds the selected bar by unique id. The next line gathers every
                        // reinforcement sharing its ParentId, so if bar 12 has parent 5, all bars
                        // with parent 5 are drawn and labelled as a group.
                        IReinforcement2D selReinfId = model2D.Member.AllReinforcements.FirstOrDefault(c => c.UniqueId == actualCrackWidth.WsReinfDataUniqueId);
                        List<IReinforcement2D> reinforcement = selReinfId == null ? null : model2D.Member.AllReinforcements.Where(c => c.ParentId == selReinfId.ParentId).ToList();
                        Scene2D outScene = new Scene2D();
                        // The unreinforced concrete zone is drawn only when the drawing option is
                        // on and the bar group is not empty. Its owner parts are taken from the
                        // first bar of the group.
                        if (dRDDrawingSetup.CrackWidthUnrenforcedZone && reinforcement != null && reinforcement.Count > 0)
                        {
                            // Draw crack width unrenforced zone
                            var parts = reinforcement.FirstOrDefault().GetOwnerMemberParts(model2D.Member);
                            if (parts != null && parts.Count > 0)
                            {
                                // draw concrete zone for given wall only
                                IDictionary<Scene2D, IList<MemberPart2D>> concreteScenes = this.ResultSceneRepository.GetAllScenesConcrete(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
                                // Distinct OperationIds mean parts from the same operation produce
                                // one concrete scene, not one per part. Each scene is inserted at
                                // the origin with scale 1 and no rotation, so it overlays the
                                // drawing coordinates unchanged.
                                foreach (int wsGeomDataId in parts.Select(c => c.OperationId).Distinct())
                                {
                                    Scene2D actConcreteScene = this.CheckResultsDetailSceneSummaryConcrete(model2D, wsGeomDataId, concreteScenes, false);
                                    outScene.AddBlockInsert(actConcreteScene, 1.0, 0.0, new Point(), string.Empty);
                                }
                            }
                        }
                        // The crack width record is passed as the check item with no label
                        // callback or value getter. Extreme labels for this check are added below
                        // instead.
                        Scene2D reinfScene = CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, null, CombinationType.DesignSLS, actualCrackWidth.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, actualCrackWidth, null, null);

                        // When the reinforcement builder returns null, outScene keeps only the
                        // concrete zone, if one was drawn, and no labels are added.
                        if (reinfScene != null)
                        {
                            outScene.AddBlockInsert(reinfScene, 1.0, 0.0, new Point(), string.Empty);

                            // add extreme value label
                            if (checkSetupData.ResultLabelExtreme != ResultLabelExtremeType.None)
                            {
                                // The present value name comes from the record and the chosen
                                // crack width result type. GetCrackWidthExtremeValueNameBySetting
                                // then fills the label text for the value and for its name through
                                // the out parameters.
                                var defExtreValueAct = GetCrackWidthPresentValueName(actualCrackWidth, dRDDrawingSetup.CrackWidthResultType);

                                string defExtremValueRes = string.Empty;
                                string extremeValueActRes = string.Empty;
                                GetCrackWidthExtremeValueNameBySetting(dRDDrawingSetup.CrackWidthResultType, actualCrackWidth, defExtreValueAct, out extremeValueActRes, out defExtremValueRes);

                                // Single-bar mode recomputes the crack width check per bar of the
                                // group so that every bar gets its own extreme label. The other
                                // mode labels only one extreme taken from the existing results.
                                if (dRDDrawingSetup.ReinforcementExtremeLabelSingleBar)
                                {
                                    if (reinforcement != null && reinforcement.Count > 0)
                                    {
                                        // The calculation case is found by the record's
                                        // WsResultsCaseUniqueId. If no case matches, no per-bar
                                        // labels are drawn.
                                        DRCalcCase calcCase = model2D.Cases.FirstOrDefault(c => c.Id == actualCrackWidth.WsResultsCaseUniqueId);
                                        if (calcCase != null)
                                        {
                                            // The check data is built from the design code in the
                                            // workspace header, and the dispatcher below reads the
                                            // model through a callback.
                                            var calcData = new CheckData(this.myWsData.HeaderData.DesignCode);

                                            // A dictionary holding only the one case limits the
                                            // dispatcher to the case that produced the displayed
                                            // record.
                                            var cases = new Dictionary<int, DRCalcCase>() { { calcCase.Id, calcCase } };
                                            CheckDispatcher checkDispatcher = new CheckDispatcher(() => model2D, this.DataWs, this.DRDesignSetup);
                                            // Per-bar labels are drawn only when SetCheckResults
                                            // reports success for that case.
                                            if (checkDispatcher.SetCheckResults(cases))
                                            {
                                                foreach (var reinf in reinforcement)
                                                {
                                                    CheckResultsData resultTemp = CheckResultsData.Default;
                                                    // Writes the crack width check for this one bar, by
                                                    // its UniqueId, into resultTemp. It uses the
                                                    // selected increment and the SLS model type chosen
                                                    // for crack width.
                                                    checkDispatcher.SetCheckResultCrackWidth(resultTemp, cases, checkSetupData.ActualIncrementIndex, calcData, GetSLSModelType(CheckSetupData.TypeTable.CrackWidth, checkSetupData.SLSModelType), reinf.UniqueId);

                                                    // When resultTemp holds no crack width entries, no
                                                    // label is drawn for this bar. Otherwise the extreme
                                                    // is picked by result type and defExtreValueAct is
                                                    // overwritten through the out parameter.
                                                    CrackWidthCheckResData extremeData = resultTemp.CrackWidth.Count > 0 ? GetCrackWidthExtremeResult(resultTemp, dRDDrawingSetup.CrackWidthResultType, reinf.UniqueId, out defExtreValueAct) : null;
                                                    if (extremeData != null)
                                                    {
                                                        // Per-bar extremes are labelled in black using the
                                                        // label texts computed before the loop.
                                                        AddLabelExtremeCrackWidthCheck(matrix, outScene, extremeData, Colors.Black, extremeValueActRes, defExtremValueRes, checkSetupData.LabelExtremeTextHeight);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Searches all crack width results for the selected bar's
                                    // extreme. It skips the black label when that extreme is the
                                    // displayed record itself, compared by reference.
                                    CrackWidthCheckResData extremeResult = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, actualCrackWidth.WsReinfDataUniqueId, out defExtreValueAct);
                                    if (extremeResult != null && extremeResult != actualCrackWidth)
                                    {
                                        AddLabelExtremeCrackWidthCheck(matrix, outScene, extremeResult, Colors.Black, extremeValueActRes, defExtremValueRes, checkSetupData.LabelExtremeTextHeight);
                                    }
                                }

                                // add extreme value from results
                                if (actualCrackWidth.ExtremeValues != null && actualCrackWidth.ExtremeValues.Count > 0)
                                {
                                    // kontroluje se pritomnost extremal statement, kvuli tomu, ze jsou vyhodnoceny v UL i SLS. Ve vypoctech je tato hodnota vyhodnocena jako extermal statement a v UL neexistuje
                                    string extremeNameStatement = actualCrackWidth.ExtremeValues.Any(c => c.ToLower().Contains("extremalstatement")) ? actualCrackWidth.ExtremeValues.FirstOrDefault(c => !c.ToLower().Contains("extremalstatement")) : actualCrackWidth.ExtremeValues.FirstOrDefault();

                                    if (!string.IsNullOrEmpty(extremeNameStatement))
                                    {
                                        string presentName = string.Empty;
                                        // Maps the stored extreme name to its display text. The
                                        // two check value names become ratio labels such as "wlt /
                                        // wlt,lim", and any name not listed throws.
                                        switch (extremeNameStatement)
                                        {
                                            case "checkvaluelt":
                                                presentName = "wlt / wlt,lim";
                                                break;
                                            case "checkvaluest":
                                                presentName = "wst / wst,lim";
                                                break;
                                            case "wtot":
                                                presentName = "wtot";
                                                break;
                                            case "wlt":
                                                presentName = "wlt";
                                                break;
                                            case "wst":
                                                presentName = "wst";
                                                break;
                                            case "wsttot":
                                                presentName = "wst,tot";
                                                break;
                                            default:
                                                throw new NotImplementedException();

                                        }
                                        // The displayed record's own governing value is labelled
                                        // in dark orange, which sets it apart from the black
                                        // extreme labels above.
                                        AddLabelExtremeCrackWidthCheck(matrix, outScene, actualCrackWidth, Colors.DarkOrange, extremeValueActRes, presentName, checkSetupData.LabelExtremeTextHeight);
                                    }
                                }
                            }

                        }

                        return outScene;
                    }
                    break;
                case CheckSetupData.TypeTable.CheckDeflection:
                    // The deflection record is matched by the selected deflection id. Its
                    // WsGeomDataId then picks the concrete scene that the overlays are drawn on.
                    DeflectionCheckResData actualCheckDeflection = checkResultsData == null ? null : checkResultsData.CheckDeflection.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualDetailResultDeflection);
                    if (actualCheckDeflection != null)
                    {
                        IDictionary<Scene2D, IList<MemberPart2D>> concreteScenes = this.ResultSceneRepository.GetAllScenesConcrete(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
                        Scene2D outScene = this.CheckResultsDetailSceneSummaryConcrete(model2D, actualCheckDeflection.WsGeomDataId, concreteScenes, true);
                        IDRDResultNonLinear drdresult = GetDRDResultForDrawing(model2D, checkSetupData,
                            CombinationType.DesignSLS, null);

                        if (drdresult != null && drdresult.HasResult)
                        {
                            // Overlays are drawn only when the concrete scene has content. An
                            // empty scene is returned as is, even if results exist.
                            if (!outScene.Bounds.IsEmpty)
                            {
                                // drawing results for wall, member and section
                                int actIndexCalcCase = CheckDispatcher.GetActualIncrementIndexSLS(drdresult, checkSetupData.ActualIncrementIndex, SyneLin.DRDesign.Data.SLSModelType.Extreme);
                                // Wall parts of type WallMember are the members for the deflection
                                // overlay. The increment index above always uses the Extreme SLS
                                // model type.
                                List<MemberPart2D> parts = model2D.Member.Parts.OfType<Wall2D>().Where(c => c.ElementType == ElementType.WallMember).ToList<MemberPart2D>().ToList();
                                // The drawing setup is changed in place and set back after
                                // drawing, so the caller's stored choice, such as Auto, stays
                                // unchanged after this call.
                                DeflectionCheckResultType savedDefCheckResult = dRDDrawingSetup.DeflectionCheckResultType;
                                // if is settings type auto, for result Delta_u,check I want def. value and type delta_u,check
                                if (dRDDrawingSetup.DeflectionCheckResultType == DeflectionCheckResultType.Auto && GetExtremeCheckDeflectionName(checkResultsData).Equals("deltaucheck"))
                                {
                                    // In Auto mode, when the governing deflection check name is
                                    // "deltaucheck", the overlay is drawn as DeltaUCheck so the
                                    // displayed value matches that check.
                                    dRDDrawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.DeltaUCheck;
                                }
                                DrawAddItemsInConcreteCheckScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, drdresult, actualCheckDeflection, parts, matrix, outScene, actIndexCalcCase, actualCheckDeflection.WsGeomDataId, CheckSLSType.Deflection, CheckMaterialType.NotDefined);
                                // set back aftre draw result
                                dRDDrawingSetup.DeflectionCheckResultType = savedDefCheckResult;
                            }
                        }

                        return outScene;
                    }
                    break;
                case CheckSetupData.TypeTable.Auxiliary:
                    switch (dRDDrawingSetup.AuxiliaryResultType)
                    {
                        case AuxiliaryResultType.ReinforcementRatio:
                            // Reinforcement ratio records are matched by ActualReinforcementRatio,
                            // not by an ActualDetailResult* id.
                            ReinforcementRatioResData actReinforcementRatio = checkResultsData == null ? null : checkResultsData.ReinforcementRatio.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualReinforcementRatio);
                            if (actReinforcementRatio != null)
                            {
                                IDictionary<Scene2D, IList<IReinforcement2D>> reinforcementScenes = this.ResultSceneRepository.GetAllScenesReinforcement(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);
                                // Draws the selected ratio bar with the ULS combination and the
                                // ratio value getter. The repository scenes fetched on the line
                                // above are not passed to the builder.
                                return CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, null, CombinationType.DesignULS, actReinforcementRatio.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null, AddLabelExtremeReinforcement, GetElement1DValueReinforcementRatio);
                            }
                            break;
                        case AuxiliaryResultType.TensileStrain:
                            // Tensile strain uses the ULS nonlinear result. The presenter fills
                            // outScene through its out parameter, and the result is returned
                            // without the HasResult check used in the SLS branches.
                            IDRDResultNonLinear drdresult = GetDRDResultForDrawing(model2D, checkSetupData,
                                CombinationType.DesignULS, null);
                            if (drdresult != null)
                            {
                                Scene2D outScene;
                                DRResult2DPresenter.DrawCrackSemaphore2Legende(drdresult, out outScene);

                                return outScene;
                            }
                            break;
                        case AuxiliaryResultType.TensorConcrete:
                            // Takes the first ULS record that has concrete data. The next line
                            // matches its non-averaged detail results against SecondARA, not
                            // against the selected concrete id.
                            UlsStrengthCheckResData ulsResult = checkResultsData == null ? null : checkResultsData.UlsStrength.Values.FirstOrDefault(c => c.Concrete != null);
                            UlsStrengthCheckConcreteResData ulsDetResult = ulsResult == null || ulsResult.Concrete.DetailResultsNonAverage == null ? null : ulsResult.Concrete.DetailResultsNonAverage.Find(c => c.WsGeomDataId == checkSetupData.SecondARA);
                            if (ulsDetResult != null)
                            {
                                // The id is passed explicitly because it comes from SecondARA. The
                                // other overload always uses ActualDetailResultConcrete.
                                return CheckResultDetailScene_Concrete(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, ulsDetResult, matrix, ulsDetResult.WsGeomDataId);
                            }
                            break;
                        case AuxiliaryResultType.ReinforcementModelTypes:

                            // Uses the same lookup as the reinforcement ratio case, but the
                            // builder below gets no label callback or value getter, so only the
                            // bars are drawn.
                            ReinforcementRatioResData actReinforcementModelType = checkResultsData == null ? null : checkResultsData.ReinforcementRatio.Values.FirstOrDefault(c => c.WsGeomDataId == checkSetupData.ActualReinforcementRatio);
                            if (actReinforcementModelType != null)
                            {
                                IDictionary<Scene2D, IList<IReinforcement2D>> reinforcementScenes = this.ResultSceneRepository.GetAllScenesReinforcement(checkSetupData.SelectedTable, checkSetupData, dRDDrawingSetup);

                                Scene2D outScene = CheckResultDetailSceneReinforcement(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, null, CombinationType.DesignULS, actReinforcementModelType.WsReinfDataUniqueId, dRDDrawingSetup.DrawReinfocement, true, null, null, null);

                                return outScene;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case CheckSetupData.TypeTable.UlsDeflection:
                    // The ULS deflection view shows only the results legend scene, and a null
                    // legend falls through to the empty scene.
                    var scene = this.CheckResultsLegendScene();
                    if (scene  != null)
                    {
                        return scene;
                    }
                   break;
            }

            // Shared fallback for every branch that breaks out, so callers get an empty Scene2D
            // instead of null on those paths.
            return new Scene2D();
        }

        #endregion

        #region Result Scene - Concrete
        /// <summary>
        /// Return scene with concrete result for given wsGeomDataId
        /// </summary>
        public CI.SceneDrw2D.Scene2D CheckResultDetailScene_Concrete(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, UlsStrengthCheckResData actualData, Matrix matrix)
        {
            // Picks the averaged concrete detail result for the selected concrete id and forwards
            // it with that id. It needs actualData.Concrete to be non-null, which the ULS branch
            // checks before calling, and a missing list or match forwards null.
            UlsStrengthCheckConcreteResData ulsStrengthDetResult = actualData.Concrete.DetailResults == null ? null : actualData.Concrete.DetailResults.Find(c => c.WsGeomDataId == checkSetupData.ActualDetailResultConcrete);
            return CheckResultDetailScene_Concrete(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, ulsStrengthDetResult, matrix, checkSetupData.ActualDetailResultConcrete);
        }
        #endregion
    }
}
