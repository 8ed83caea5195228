/*
 * Builds the 2D result scenes for ULS strength checks of reinforcement bars and tendons, and the
 * scene for the bond model check. The two CreateScenes methods follow one path. Each prepares a
 * scene dictionary, picks the value type from the drawing setup and paints values through the
 * result presenters. It then optionally adds the mesh and stores the set in the result scene
 * repository under the ULS strength table. The bond model check starts in the lookup overload,
 * which matches a stored ULS check result to the active input's saved settings and then hands all
 * bars and tendons to the drawing overload; that overload takes its base scene from the repository
 * and layers loads, bars, member names and extreme labels on top.
 */
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using S3DSceneTypes = CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Draws tendon result values for the ULS strength check and registers the scenes with the
        /// repository; returns false when tendon scene preparation yields no scenes, in which case
        /// nothing is stored.
        /// </summary>
        private bool CreateScenesUlsStrengthTendon(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
                                               PaletteSettingData paletteSetting, CheckResultsData checkResultsData,
                                               IDRDResultNonLinear result)
        {
            Scene2D sceneLegend = null;
            // The matrix stretches y by ExceededScaleZ and leaves x at 1, so with a factor of 3
            // the point (1, 1) maps to (1, 3); it is passed to every presenter call below.
            var matScale = new Matrix();
            matScale.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            // This index is used for drawing values, while scene preparation receives the raw
            // ActualIncrementIndex from the setup.
            int actIncInd = GetActualIncrementIndexFromSetup(result, checkSetupData);
            var suppressResults = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            var sceneRepTmp = PrepareSceneTendon(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex,
                checkSetupData.ArcLengthIncremetType, false, false, false, suppressResults, true, out Scene2D sceneNet);
            // An empty dictionary means preparation produced nothing, so the caller gets false and
            // no repository entry is made.
            if (sceneRepTmp.Count == 0)
                return false; //nothing created

            // Strain ratio is also the fallback for any ULS result type that the switch below does
            // not list.
            TypeValueReinforcement valType = TypeValueReinforcement.ReinforcementStrainRatio;

            switch (dRDDrawingSetup.ReinforcementUlsResultType)
            {
                case ReinforcementUlsResultType.CheckStrain:
                    valType = TypeValueReinforcement.ReinforcementStrainRatio;
                    break;
                case ReinforcementUlsResultType.CheckStress:
                    valType = TypeValueReinforcement.ReinforcementStress;
                    break;
                case ReinforcementUlsResultType.CheckYieldStress:
                    valType = TypeValueReinforcement.ReinforcementStressRatioYield;
                    break;
                case ReinforcementUlsResultType.StressX:
                    valType = TypeValueReinforcement.ReinforcementStressX;
                    break;
                case ReinforcementUlsResultType.EpsX:
                    valType = TypeValueReinforcement.ReinforcementStrainX;
                    break;
            }

            var addScenes = new List<Scene2D>();

            var resultScale = checkSetupData.ReinforcementResultScale;
            // Values are drawn into a new dictionary holding the same scenes, so removing keys
            // from it leaves sceneRepTmp complete for the mesh and the repository.
            var scenesNet = sceneRepTmp.ToDictionary(it => it.Key, it => it.Value);
            foreach (var item in addScenes)
            {
                scenesNet.Remove(item);
            }

            //draw reinforcement
            DRResult1DPresenter.DrawTendonValue(scenesNet, valType, model2D, result,
                resultScale, matScale, actIncInd, default(TypePresentationReinforcement), istrain: false, drawText: !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneLegend);

            // The mesh goes into the full sceneRepTmp rather than the copy.
            if (dRDDrawingSetup.DrawMeshReinf)
            {
                bool displayLabels = dRDDrawingSetup.DrawMeshReinfMemberLabel;
                bool displayNodeLabels = dRDDrawingSetup.DrawMeshReinfNodeLabel;
                DRResult1DPresenter.DrawMesh(sceneRepTmp, model2D, result, displayLabels, displayNodeLabels, matScale, true);
            }
            // The legend is whatever the presenter set through the ref argument; it stays null if
            // none was produced.
            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, sceneRepTmp, sceneLegend);

            return true;
        }

        /// <summary>
        /// Draws bar result values for the ULS strength check, optionally with net reinforcement
        /// values first; returns false when reinforcement scene preparation yields no scenes.
        /// </summary>
        private bool CreateScenesUlsStrengthReinforcement(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                       PaletteSettingData paletteSetting, CheckResultsData checkResultsData,
                                                       IDRDResultNonLinear result)
        {
            Scene2D sceneLegend = null;
            var matScale = new Matrix();
            matScale.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            int actIncInd = GetActualIncrementIndexFromSetup(result, checkSetupData);
            var suppressResults = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            var sceneRepTmp = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex,
                checkSetupData.ArcLengthIncremetType, false, false, false, suppressResults, true, out Scene2D sceneNet);
            if (sceneRepTmp.Count == 0)
                return false; //nothing created

            // Strain ratio is also the fallback for ULS result types not listed in the switch.
            TypeValueReinforcement valType = TypeValueReinforcement.ReinforcementStrainRatio;

            switch (dRDDrawingSetup.ReinforcementUlsResultType)
            {
                case ReinforcementUlsResultType.CheckStrain:
                    valType = TypeValueReinforcement.ReinforcementStrainRatio;
                    break;
                case ReinforcementUlsResultType.CheckStress:
                    valType = TypeValueReinforcement.ReinforcementStress;
                    break;
                case ReinforcementUlsResultType.CheckYieldStress:
                    valType = TypeValueReinforcement.ReinforcementStressRatioYield;
                    break;
                case ReinforcementUlsResultType.StressX:
                    valType = TypeValueReinforcement.ReinforcementStressX;
                    break;
                case ReinforcementUlsResultType.EpsX:
                    valType = TypeValueReinforcement.ReinforcementStrainX;
                    break;
            }

            //remove all missing bars from drawing
            var addScenes = new List<Scene2D>();
            // Net values are drawn only when a direction is chosen; Dir1 gives direction index 0
            // and any other non-None value gives index 1.
            if (dRDDrawingSetup.NetReinforcementResult != NetReinforcementResult.None)
            {
                // NodesMax is the fallback location for any eResultNodesElements value not listed
                // below.
                TypeLocationResult2D rlocationResult = TypeLocationResult2D.ReinforcementsNodesMax;

                switch (dRDDrawingSetup.ResultNodesElements)
                {
                    case eResultNodesElements.eNodes:
                        rlocationResult = TypeLocationResult2D.ReinforcementsNodes;
                        break;
                    case eResultNodesElements.eNodesMax:
                        rlocationResult = TypeLocationResult2D.ReinforcementsNodesMax;
                        break;
                    case eResultNodesElements.eNodesMin:
                        rlocationResult = TypeLocationResult2D.ReinforcementsNodesMin;
                        break;
                    case eResultNodesElements.eElements:
                        rlocationResult = TypeLocationResult2D.ReinforcementsElements;
                        break;
                    case eResultNodesElements.eElementsMax:
                        rlocationResult = TypeLocationResult2D.ReinforcementsElementsMax;
                        break;
                    case eResultNodesElements.eElementsMin:
                        rlocationResult = TypeLocationResult2D.ReinforcementsElementsMin;
                        break;
                    case eResultNodesElements.eElementsCSA:
                        rlocationResult = TypeLocationResult2D.ReinforcementsElementsCSA;
                        break;
                    case eResultNodesElements.eBase:
                        rlocationResult = TypeLocationResult2D.ReinforcementsElementsBase;
                        break;
                }

                // The net scene returned by preparation is taken out of this copy, so the 2D
                // presenter draws only into the other scenes.
                var scenesNet = sceneRepTmp.ToDictionary(it => it.Key, it => it.Value);
                scenesNet.Remove(sceneNet);
                // addScenes goes in as lablesToSkip, so whatever the presenter puts there is
                // excluded from the bar drawing further down.
                DRResult2DPresenter.DrawReinforcementValue(scenesNet, dRDDrawingSetup.NetReinforcementResult == NetReinforcementResult.Dir1 ? 0 : 1,
                    valType, rlocationResult, model2D, result, matScale, actIncInd,
                    on2View: false, drawText: !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, minmax: true, lablesToSkip: addScenes, ref sceneLegend);
            }

            var resultScale = checkSetupData.ReinforcementResultScale;
            // Scenes gathered in addScenes are removed before the 1D bar values are drawn, so
            // those values are not painted into them; when net drawing is off, addScenes stays
            // empty and every scene is used.
            var scenes = sceneRepTmp.ToDictionary(it => it.Key, it => it.Value);
            foreach(var item in addScenes)
            {
                scenes.Remove(item);
            }

            // The net legend is saved here because the bar drawing may replace sceneLegend through
            // ref.
            var sceneLegendNet = sceneLegend;
                //draw reinforcement
                DRResult1DPresenter.DrawReinforcementValue(scenes,
                                                       valType,
                                                       model2D,
                                                       result,
                                                       resultScale,
                                                       matScale,
                                                       actIncInd,
                                                       default(TypePresentationReinforcement),
                                                       strain: false,
                                                       drawText: !dRDDrawingSetup.DrawResultOnSegmentPart,
                                                       dRDDrawingSetup.PaletteType,
                                                       ref sceneLegend);
            // Restoring the saved legend lets a net legend win over the bar legend; the bar legend
            // is kept only when the net drawing produced none.
            if (sceneLegendNet != null)
            {
                sceneLegend = sceneLegendNet;
            }

            // The mesh is drawn into the full sceneRepTmp, including any scenes removed from the
            // copies above.
            if (dRDDrawingSetup.DrawMeshReinf)
            {
                bool displayLabels = dRDDrawingSetup.DrawMeshReinfMemberLabel;
                bool displayNodeLabels = dRDDrawingSetup.DrawMeshReinfNodeLabel;
                DRResult1DPresenter.DrawMesh(sceneRepTmp, model2D, result, displayLabels, displayNodeLabels, matScale, true);
            }
            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, sceneRepTmp, sceneLegend);

            return true;
        }
        
        /// <summary>
        /// Finds the ULS check result belonging to the saved bond model settings of the active
        /// input and draws it; returns an empty scene with a null legend when no matching result
        /// exists.
        /// </summary>
        private S3DSceneTypes.Scene2D GetResultSceneBondModelCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                                    PaletteSettingData paletteSetting, CheckResultsData checkResultsData,
                                                                    out S3DSceneTypes.Scene2D sceneLegend)
        {
            // The saved settings for the active input are null when the list is null or nothing
            // matches, and then the ?. comparisons below compare against null.
            BondModelCheckSettings bondModelSettings = checkSetupData.BondModelSaveSettings?.FirstOrDefault(it => it.InputId == checkSetupData.ActiveInputId);
            // A result counts only when input, load case and bond model hash all match the saved
            // settings, so a result computed for a different bond model hash is ignored; a null
            // checkResultsData yields null here.
            var ulsCheckRes = checkResultsData?.UlsStrength.Values.FirstOrDefault(it => it.InputId == bondModelSettings?.InputId &&
                                                                              it.LCId == bondModelSettings?.LCId &&
                                                                              it.BondModelHashCode == bondModelSettings?.CheckedBondModelHash);
            if (ulsCheckRes != null)
            {
                // Tendons alone are enough only when the advanced module is available; otherwise
                // reinforcement must be present.
                if (ulsCheckRes.Reinforcement != null || (ulsCheckRes.Tendon != null && DRDesignTemplatesTools.AdvancedModuleAvailable()))
                {
                    return GetResultSceneBondModelCheck(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
                        model2D.Member.AllReinforcements.ToList(), model2D.Member.AllTendons.ToList(), out sceneLegend);
                }
            }
            // The out parameter must be assigned on this path too, so the fallback sets the legend
            // to null before returning an empty scene.
            sceneLegend = null;
            return new S3DSceneTypes.Scene2D();

        }

        /// <summary>
        /// Draws the bond model check for the given bars and tendons on top of the base scene taken
        /// from the repository, or returns the not-calculated scene when no ULS result exists.
        /// </summary>
        private S3DSceneTypes.Scene2D GetResultSceneBondModelCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
                                                                    PaletteSettingData paletteSetting,
                                                                    IList<IReinforcement2D> bars, IList<ITendon2D> tendons,
                                                                   out S3DSceneTypes.Scene2D sceneLegend)
        {
            sceneLegend = null;
            // The ULS result fetched here drives both the base scene and all overlays below.
            var result = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS, null);

            if (result != null && result.HasResult)
            {
                CheckResultsData checkResultsData = null;

                // checkResultsData is passed as null, and CreateScenesBondModelCheck is supplied
                // as the builder for the base scene.
                var scene2D = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, result, CreateScenesBondModelCheck, out sceneLegend);

                // A null scene from the repository produces an empty scene with no overlays, while
                // the legend keeps whatever the repository call returned.
                if (scene2D == null)
                    return new S3DSceneTypes.Scene2D();
                int actIncInd = GetActualIncrementIndexFromSetup(result, checkSetupData);
                if (dRDDrawingSetup.DrawInputLoad)
                {
                    // Input loads use the raw ActualIncrementIndex from the setup, whereas the
                    // extreme labels use actIncInd.
                    PresentInputLoad(model2D, result, scene2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
                }
                if (dRDDrawingSetup.DrawReinfocement)
                {
                    DRModel2DPresenterSetup drdSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    // Bars are drawn with their result diameter on a presenter setup built from
                    // the drawing and palette settings.
                    drdSetup.DrawReinforcement = true;
                    drdSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene2D, drdSetup);
                }
                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene2D, dRDDrawingSetup, paletteSetting);
                }
                {
                    // Extreme labels are skipped when they are switched off and also for the EndsN
                    // bond result type.
                    if (checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None && dRDDrawingSetup.BondModelResultType != BondModelResultType.EndsN)
                    {
                        Matrix matScale = new Matrix();
                        matScale.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                        // Both the value type and the location type come from the same call on
                        // BondModelResultType, cast to int for the label methods.
                        var valType = (int)GetElement1DValue(dRDDrawingSetup.BondModelResultType);
                        var sRebarLocType = (int)GetElement1DValue(dRDDrawingSetup.BondModelResultType);
                        AddLabelExtremeReinforcement(scene2D, matScale, result, bars, actIncInd, valType, sRebarLocType, true, true, null, checkSetupData.LabelExtremeTextHeight);

                        // Tendon extreme labels are added only when the advanced module is
                        // available, matching the condition used in the lookup overload.
                        if (DRDesignTemplatesTools.AdvancedModuleAvailable())
                        {
                            AddLabelExtremeTendon(scene2D, matScale, result, tendons, actIncInd, valType, sRebarLocType,  true, true, null, checkSetupData.LabelExtremeTextHeight);
                        }
                    }
                }
                return scene2D;
            }
            else
            {
                // Without a computed result, a not-calculated placeholder scene is returned,
                // scaled by the same ExceededScaleZ.
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }
    }
}
