/*
 * Builds the 2D result scenes for the serviceability checks of reinforcement stress limitation and
 * crack width. GetResultSceneCrackWidthCheck chooses a nonlinear result and hands
 * CreateScenesCrackZones and CreateScenesCrackWidth to GetResultSceneFromRepository as
 * scene-creating callbacks. Each callback draws values into reinforcement or concrete part scenes
 * and registers them in ResultSceneRepository. The combined scene then gets loads, reinforcement,
 * member names and an extreme-value label. GetCrackWidthExtremeResult picks the governing crack
 * record for the selected result type, and GetCrackWidthPresentValueName turns that record into
 * the value key the presenters draw. dRDDrawingSetup.CrackWidthResultType is shared state that
 * callers read and that one step changes for a while.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI.CommonUI;
using CI.CommonUI.Config;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.MemberCss;
using SyneLin.DRDesignPresenter.MemberCss2D;
using WsDRDesign = SyneLin.DRDesign.IDRModel2D;
using CI.SceneDrw2D;
using PrideZa.License;
using CI.GiCL2D;
using DRDModeler.Data;
using CI.Presentation2D;
using CI.Common;
using CI.Presentation2D.Base;
using SyneLin.DRDesignPresenter.DRDLegendItem;
using SyneLin.DRDesignPresenter.DRDLegendItem.Section;
using SyneLin.DRDesignCalculator.CheckHandlerData;
using SyneLin.DRDesignCalculator.Interface;
using System.Windows.Threading;
using CI.Presentation2D.Holders;
using DRDModeler.ModelData.EditorItem;

namespace DRDModeler.DRDPlugIn
{

    #region DRDEditorItem class

    /// <summary>
    /// DRD editor context.
    /// </summary>
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region helper methods

        /// <summary>
        /// Draws reinforcement stress-limitation results, either as the ratio σs/σlim or as the
        /// stress σs, into reinforcement scenes. It then adds an optional result mesh and registers
        /// the scenes under the StressLimitation table. It returns false and registers nothing when
        /// there are no reinforcement scenes or no reinforcement stress check is configured.
        /// </summary>
        bool CreateScenesStressLimitationReinforcement(SyneLin.DRDesign.IDRModel2D model2D, CheckSetupData checkSetupData,
                                          DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {

            // Filled by reference by the value presenter, then stored with the scenes as the
            // active scene; it stays null if no value branch runs.
            Scene2D activeScene2D = null;

            //matrix scaling Z coordinate for drawing with same dimensions as model2d.scene2d
            Matrix matrix = new Matrix();
            // Only the vertical axis is scaled, so results line up with a model drawn with the
            // same vertical exaggeration; for example, ExceededScaleZ = 2 maps a point at z = 0.5
            // to 1.0 while x is unchanged.
            matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

            //RESULT - stress limitation
            int actualOutputIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));

            // Passed through to scene preparation; this method does not read it again.
            var isSingleBar = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;

            // The trailing boolean flag is true here, whereas CreateScenesCrackWidth passes false;
            // the legend scene returned through the out parameter is not used further in this
            // method.
            var reinfSceneTable = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false, false, isSingleBar,true,
                                out Scene2D sceneLegend);

            // An empty table means there is nothing to draw on, so the method stops before looking
            // up any check.
            if (reinfSceneTable.Count == 0)
            {
                return false;
            }

            // The three mesh flags are read up front but used only when the mesh overlay is drawn
            // below.
            var showDrawingLabel = dRDDrawingSetup.DrawMeshReinfMemberLabel;
            var showNodeLabel = dRDDrawingSetup.DrawMeshReinfNodeLabel;
            var drawMeshReinf = dRDDrawingSetup.DrawMeshReinf;

            // Result scale from the check setup, passed unchanged to the value presenter.
            var resultScale = checkSetupData.ReinforcementResultScale;

            var scene = reinfSceneTable.FirstOrDefault().Key;

            // Looks up the reinforcement stress check by type and material at index 0; without it
            // no drawing or registration happens.
            OneCheck oneCheck = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
            if (oneCheck != null)
            {

                // The check value object combines the check's name with a coefficient read from
                // DRDesignSetup through the check's reference, which the presenter uses as the
                // limit side of the ratio.
                CheckValue1D checkValue = new StressLimitationCheckValue1D(oneCheck.CheckName, SetupCoefficient.GetValue(DRDesignSetup, oneCheck.CheckReference));
                // Passed as true to the presenter in both result-type branches.
                bool bDrawLastActiveMemberPart = true;

                var resultType = dRDDrawingSetup.StressLimitationResultType;
                // Only CheckValue and Sigma are handled; any other result type skips the value
                // drawing, yet the mesh and the registration still run, and activeScene2D stays
                // null.
                switch (resultType)
                {
                    case StressLimitationResultType.CheckValue:
                        {
                            IValueConverter converter = new CI.Common.UnitConverters.CheckValueConverter();
                            // Ratio mode draws with an empty value key and a check-value
                            // converter, labelled σs/σlim.
                            DRCheck1DPresenter.DrawReinforcementValue(reinfSceneTable, checkValue, string.Empty, converter, model2D, result, resultScale, matrix, actualOutputIndex, TypePresentationReinforcement.Reinforcement, bDrawLastActiveMemberPart, PaletteType.StressLimitation, "σs/σlim", ref activeScene2D);
                        }
                        break;
                    case StressLimitationResultType.Sigma:
                        {
                            IValueConverter converter = new CI.Common.UnitConverters.StressConverter();
                            // Stress mode asks for the "sigmas" value and formats it with a stress
                            // unit converter, labelled σs.
                            DRCheck1DPresenter.DrawReinforcementValue(reinfSceneTable, checkValue, "sigmas", converter, model2D, result, resultScale, matrix, actualOutputIndex, TypePresentationReinforcement.Reinforcement, bDrawLastActiveMemberPart, PaletteType.StressLimitation, "σs", ref activeScene2D);
                        }
                        break;
                }

                // The mesh is drawn into the same scene table after the values, using the same
                // Z-scaling matrix.
                if (drawMeshReinf)
                {
                    // show mesh of results 1D
                    DRResult1DPresenter.DrawMesh(reinfSceneTable, model2D, result,
                         showDrawingLabel, showNodeLabel, matrix, true);
                }

                // Registration stores the scene table and the active scene for the
                // StressLimitation table, keyed with the current setups; true reports success to
                // the caller.
                ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.StressLimitation, checkSetupData, dRDDrawingSetup, reinfSceneTable, activeScene2D);
                return true;
            }
            // Reached only when no stress check was found; reinforcement scenes prepared above are
            // then not registered.
            return false;
        }

        /// <summary>
        /// Builds an auxiliary crack scene that marks cracked places on wall parts against the
        /// tension crack-width limit, then draws the model and adds a header. When there is no SLS
        /// result, it returns the "not calculated" scene instead. sceneLegend is always null; the
        /// legend is written into the shared myLegendScene field.
        /// </summary>
        Scene2D GetResultSceneCrackWidthAuxiliary(WsDRDesign model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            // Only the SLS combination is requested here; GetResultSceneCrackWidthCheck falls back
            // to ULSnSLS instead.
            var drdResult = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.SLS, null);
            if (drdResult != null && drdResult.HasResult)
            {
                Scene2D scene2D = new Scene2D();
                // A single new scene is mapped to every Wall2D part of the member; other part
                // types are not included in the semaphore drawing.
                var model2Ds = new Dictionary<Scene2D, IList<MemberPart2D>>();

                //matrix scaling Z coordinate for drawing with same dimensions as model2d.scene2d
                Matrix matrix = new Matrix();
                matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

                // The increment index comes straight from the setup, without the SLS model-type
                // adjustment the check methods apply.
                int actualIndex = GetActualIncrementIndexFromSetup(drdResult, checkSetupData);
                model2Ds.Add(scene2D, model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>());

                // myLegendScene is passed by reference, so each call replaces the legend shared by
                // the editor item.
                DRResult2DPresenter.DrawCrackSemaphore2(model2Ds, checkSetupData.CrackWidthLimitTension, model2D, drdResult, matrix, actualIndex, !dRDDrawingSetup.DrawResultOnSegmentPart, ref this.myLegendScene);

                // The model is drawn into the same scene after the semaphore, at scale 1.0,
                // honouring the setup's reinforcement and load flags.
                DrawModelInResultScene(drdResult, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, scene2D, 1.0, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawReinfocement, dRDDrawingSetup.DrawInputLoad, false, false);

                // The result is the scene returned by AddHeaderToScene, with the header text taken
                // from the resources.
                return AddHeaderToScene(scene2D, -0.004, DRDModeler.Properties.Resources.CrackWidthTensionPlaces);
            }
            else
            {
                return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
            }
        }

        /// <summary>
        /// Main crack-width result scene: it picks a result, composes the optional
        /// unreinforced-zone layer and the crack-width layer, and adds overlays and an extreme
        /// label. It falls back to the "not calculated" scene when there is no result or the
        /// composed scene has empty bounds.
        /// </summary>
        Scene2D GetResultSceneCrackWidthCheck(WsDRDesign model2D, CheckSetupData checkSetupData,
                                                               DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            IDRDResultNonLinear drdResult = null;
            // The result is tied to the load case of the first stored crack-width record, so the
            // drawing matches the case the check results came from.
            if (checkResultsData != null && checkResultsData.CrackWidth.Count > 0)
            {
                var firstCrack = checkResultsData.CrackWidth.Values.FirstOrDefault();
                // Only the first record in the dictionary's enumeration order is consulted; if its
                // case name matches none of model2D.Cases, the general fallback below is used.
                var calcCase = firstCrack != null ? model2D.Cases.FirstOrDefault(p => p.Case.CaseName == firstCrack.CaseName) : null;
                if (calcCase != null)
                {
                    // A new dispatcher is created per call, and the model is supplied through a
                    // lambda rather than passed directly.
                    var dispatcher = new CheckDispatcher(() => model2D, DataWs, DRDesignSetup);
                    drdResult = dispatcher.GetDRDResultForCalcCase(calcCase);
                }

            }

            if (drdResult == null)
            {
                // The fallback asks for a combined ULS and SLS result.
                drdResult = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULSnSLS, null);
            }

            if (drdResult != null && drdResult.HasResult)
            {
                Scene2D sceneRes = new Scene2D();
                // The unreinforced-zone layer is requested by switching the setup's result type to
                // UnrenforcedZone for this one repository call and then restoring it.
                if (dRDDrawingSetup.CrackWidthUnrenforcedZone)
                {
                    var oldResType=   dRDDrawingSetup.CrackWidthResultType;
                    dRDDrawingSetup.CrackWidthResultType = CrackWidthResultType.UnrenforcedZone;
                    var unrenforcedScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult,
                                                                     CreateScenesCrackZones, out sceneLegend);
                    // Restoring the type matters: the crack-width layer and the extreme label
                    // below both branch on CrackWidthResultType, and their switch statements throw
                    // for UnrenforcedZone.
                    dRDDrawingSetup.CrackWidthResultType = oldResType;
                    // Inserted at the origin with scale 1 and rotation 0, ahead of the crack-width
                    // layer.
                    sceneRes.AddBlockInsert(unrenforcedScene, 1.0, 0.0, new Point(), string.Empty, null, string.Empty);

                }
                // This call overwrites sceneLegend, so any legend from the unreinforced-zone pass
                // is not returned.
                var crackWidthScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, drdResult,  
                    CreateScenesCrackWidth, out sceneLegend);


                // A null crack-width scene returns sceneRes as it stands, which may hold only the
                // zone layer or nothing, with no "not calculated" fallback.
                if (crackWidthScene == null)
                    return sceneRes;

                sceneRes.AddBlockInsert(crackWidthScene, 1.0, 0.0, new Point(), string.Empty, null, string.Empty);
                if (dRDDrawingSetup.DrawInputLoad)
                    PresentInputLoad(model2D, drdResult, sceneRes, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);

                if (dRDDrawingSetup.DrawReinfocement)
                {
                    // The presenter setup is forced to draw reinforcement with result diameters,
                    // whatever the palette setting gives.
                    DRDModel2DPresenterSetup model2DPresenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    model2DPresenterSetup.DrawReinforcement = true;
                    model2DPresenterSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, sceneRes, model2DPresenterSetup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                    PresentMemberNames(model2D, sceneRes, dRDDrawingSetup, paletteSetting);

                // This matrix is used only to place the extreme label below.
                Matrix matrix = new Matrix();
                matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

                var actualIndex = CheckDispatcher.GetActualIncrementIndexSLS(drdResult, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));

                // The extreme label is added only when the setup asks for one.
                if (checkSetupData.ResultLabelExtreme != ResultExtremeLabel.None)
                {
                    string extremeValueName = string.Empty;
                    // -1 means no reinforcement filter, so the extreme is taken over all
                    // crack-width records.
                    CrackWidthCheckResData extremeCrackWidth = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out extremeValueName);

                    if (extremeCrackWidth != null)
                    {
                        string valueName = string.Empty;
                        string extremeValue = string.Empty;
                        // For the three handled types this returns fixed keys and always true; any
                        // other type throws NotImplementedException.
                        if (this.GetCrackWidthExtremeValueNameBySetting(dRDDrawingSetup.CrackWidthResultType, extremeCrackWidth, extremeValueName, out extremeValue, out valueName))
                        {
                            AddLabelExtremeCrackWidthCheck(matrix, sceneRes, extremeCrackWidth, System.Windows.Media.Colors.Black, extremeValue, valueName, checkSetupData.LabelExtremeTextHeight);
                        }
                    }
                }

                // Empty bounds mean nothing was drawn, which is treated like a missing result.
                if (!sceneRes.Bounds.IsEmpty)
                    return sceneRes;
            }
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Maps the crack result type to the value key and the label text used for the extreme
        /// label. For example, W gives "wtot" and "w", and Sr gives "sr" twice. It throws for any
        /// other type.
        /// </summary>
        bool GetCrackWidthExtremeValueNameBySetting(CrackWidthResultType resType, CrackWidthCheckResData resData, string valueName, out string extremeValue, out string extremeValueName)
        {
            switch (resType)
            {
                case CrackWidthResultType.CheckValue:
                    extremeValue = "checkvalue";
                    extremeValueName = "w / wlim";
                    break;
                case CrackWidthResultType.W:
                    extremeValue = "wtot";
                    extremeValueName = "w";
                    break;
                case CrackWidthResultType.Sr:
                    extremeValue = "sr";
                    extremeValueName = "sr";
                    break;
                default:
                    throw new NotImplementedException();
            }
            return true;
        }

        /// <summary>
        /// Draws crack-width values, either as check value, width w or crack spacing sr, onto
        /// reinforcement scenes and registers them under the CrackWidth table. It returns false
        /// only when no reinforcement scenes exist. A missing crack check still leads to
        /// registration, possibly with mesh only.
        /// </summary>
        private bool CreateScenesCrackWidth(WsDRDesign model2D, CheckSetupData checkSetupData, 
                                                        DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, 
                                                        CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            Scene2D activeScene2D = null;

            //matrix scaling Z coordinate for drawing with same dimensions as model2d.scene2d
            Matrix matrix = new Matrix();
            matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

            // The increment index is adjusted for the SLS model type chosen in the setup's table.
            int actualOutputIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));

            var isSingleBar = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            // Same preparation as the stress-limitation method, but with the trailing flag false.
            var reinfSceneTable = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false, false, isSingleBar, false,
                                out Scene2D sceneLegend);

            if (reinfSceneTable.Count == 0)
            {
                return false;
            }

            var resultScale = checkSetupData.ReinforcementResultScale;

            // Unlike the stress method, a missing crack-width check skips only the value drawing;
            // the mesh and the registration still follow.
            OneCheck oneCheck = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
            if (oneCheck != null)
            {
                // The limit settings decide whether a ratio exists at all and supply wst and wlt
                // limits to every branch.
                CheckCrackWidthSetting CrackWidthSetting = CheckDispatcher.GetCrackWidthSettings(myWsData);
                bool bDrawLastActiveMemberPart = true;
                CrackWidthCheckResData extremeCrackWidth = null;
                string extremeValueName = string.Empty;
                switch (dRDDrawingSetup.CrackWidthResultType)
                {
                    case CrackWidthResultType.CheckValue:
                        {
                            // With neither a long-term nor a short-term limit enabled, no ratio
                            // can be formed. A "limit not set" scene is registered in place of the
                            // drawings and the method returns early, without the mesh.
                            if (!CrackWidthSetting.WltCheck && !CrackWidthSetting.WstCheck)
                            {
                                var notCalcScene = DROveralResultPresenter.NotCalculatedScene(model2D, DRDModeler.Properties.Resources.CrackWidthLimitNotSet, paletteSetting, dRDDrawingSetup.ExceededScaleZ, false);
                                var firstScene = reinfSceneTable.FirstOrDefault();

                                // The first entry exists because an empty table returned earlier;
                                // its ReinforcementScene is paired with the placeholder scene.
                                Dictionary<Scene2D, ReinforcementScene> result2d = new Dictionary<Scene2D, ReinforcementScene> { { notCalcScene, firstScene.Value } };
                                ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.CrackWidth, checkSetupData, dRDDrawingSetup, result2d, activeScene2D);
                                return true;
                            }

                            // The governing record over all reinforcements decides both the value
                            // key and the SLS model to activate.
                            extremeCrackWidth = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out extremeValueName);

                            if (extremeCrackWidth != null)
                            {
                                ((DRDResultSLS)result).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(extremeCrackWidth.ModelType));
                                // Default label; it is replaced only for the LongShort model.
                                var valueName = "w / wlim";
                                if (extremeCrackWidth.ModelType == "LongShort")
                                {
                                    // The label switches to long-term when the short-term ratio is
                                    // NaN but the long-term one is not, or when the short-term
                                    // ratio is smaller. For example, with Wst 0.8 and Wlt 0.95 the
                                    // label becomes "wlt / wlt,lim".
                                    if ((double.IsNaN(extremeCrackWidth.WstCheckValue) && !double.IsNaN(extremeCrackWidth.WltCheckValue)) || extremeCrackWidth.WstCheckValue.IsLesser(extremeCrackWidth.WltCheckValue))
                                    {
                                        valueName = "wlt / wlt,lim";
                                    }
                                }
                                // The SetActiveModel call above runs before this, so
                                // ActiveModel.Model reflects the extreme record's model type; the
                                // cast assumes the result is a DRDResultSLS.
                                CheckValue1D2 checkValue = new CrackCheckValue1D(oneCheck.CheckName, ((DRDResultSLS)result).ActiveModel.Model, CrackWidthSetting.GetWstLimit(), CrackWidthSetting.GetWltLimit());
                                // The value key comes from the extreme record, formatted with the
                                // check-value converter; the final flag is false, as in the W
                                // branch.
                                DRCheck1DPresenter.DrawCrackValue(reinfSceneTable, checkValue, extremeValueName, new CI.Common.UnitConverters.CheckValueConverter(), model2D, result, resultScale,
                                                                  matrix, actualOutputIndex, TypePresentationReinforcement.Reinforcement, bDrawLastActiveMemberPart, true, PaletteType.CrackWidth, valueName, ref activeScene2D, false);
                            }

                            break;
                        }
                    case CrackWidthResultType.W:
                        {
                            extremeCrackWidth = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out extremeValueName);
                            if (extremeCrackWidth != null)
                            {

                                var valueName = "w";
                                // For LongShort, the label is "wlt" only when Wtot is a number and
                                // Wlt exceeds it; otherwise it stays "w".
                                if (extremeCrackWidth.ModelType == "LongShort")
                                {
                                    if (!double.IsNaN(extremeCrackWidth.Wtot) && extremeCrackWidth.Wlt.IsGreater(extremeCrackWidth.Wtot))
                                    {
                                        valueName = "wlt";
                                    }
                                }
                                else
                                {
                                    // Other models label "wst" when Wst exists and either Wsttot
                                    // is NaN or Wst is larger; for example, Wst 0.20 with Wsttot
                                    // 0.25 gives "wst,tot".
                                    valueName = (!double.IsNaN(extremeCrackWidth.Wst) && (double.IsNaN(extremeCrackWidth.Wsttot) || extremeCrackWidth.Wst.IsGreater(extremeCrackWidth.Wsttot))) ? "wst" : "wst,tot";
                                }

                                ((DRDResultSLS)result).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(extremeCrackWidth.ModelType));
                                CheckValue1D2 checkValue = new CrackCheckValue1D(oneCheck.CheckName, ((DRDResultSLS)result).ActiveModel.Model, CrackWidthSetting.GetWstLimit(), CrackWidthSetting.GetWltLimit());
                                // Same drawing as the check-value branch, but with a crack-width
                                // unit converter.
                                DRCheck1DPresenter.DrawCrackValue(reinfSceneTable, checkValue, extremeValueName, new CI.Common.UnitConverters.CrackWidthConverter(), model2D, result, resultScale,
                                                                 matrix, actualOutputIndex, TypePresentationReinforcement.Reinforcement, bDrawLastActiveMemberPart, true, PaletteType.CrackWidth, valueName, ref activeScene2D, false);
                            }
                        } break;
                    case CrackWidthResultType.Sr:
                        {
                            extremeCrackWidth = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out extremeValueName);
                            if (extremeCrackWidth != null)
                            {
                                var valueName = "sr";
                                ((DRDResultSLS)result).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(extremeCrackWidth.ModelType));
                                CheckValue1D2 checkValue = new CrackCheckValue1D(oneCheck.CheckName, ((DRDResultSLS)result).ActiveModel.Model, CrackWidthSetting.GetWstLimit(), CrackWidthSetting.GetWltLimit());
                                // Spacing uses PLConverter, and it is the only branch that passes
                                // true as the final flag.
                                DRCheck1DPresenter.DrawCrackValue(reinfSceneTable, checkValue, extremeValueName, new CI.Common.UnitConverters.PLConverter(), model2D, result, resultScale,
                                                                 matrix, actualOutputIndex, TypePresentationReinforcement.Reinforcement, bDrawLastActiveMemberPart, true, PaletteType.CrackWidth, valueName, ref activeScene2D, true);
                            }
                        } break;
                    default:
                        {
                            // Any other type, including UnrenforcedZone, ends here; the message
                            // text carries the name of the calling scene method.
                            throw new NotImplementedException("GetResultSceneCrackWidthCheck");
                        }
                }
            }

            // The mesh labels are read only when the mesh is drawn, after any value drawing.
            if (dRDDrawingSetup.DrawMeshReinf)
            {
                var showDrawingLabel = dRDDrawingSetup.DrawMeshReinfMemberLabel;
                var showNodeLabel = dRDDrawingSetup.DrawMeshReinfNodeLabel;
                // show mesh of results 1D
                DRResult1DPresenter.DrawMesh(reinfSceneTable, model2D, result,
                 showDrawingLabel, showNodeLabel, matrix, true);
            }

            // activeScene2D may still be null if no branch drew values.
            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.CrackWidth, checkSetupData, dRDDrawingSetup, reinfSceneTable, activeScene2D);
            return true;
        }

        /// <summary>
        /// Draws unreinforced concrete zones on the concrete part scenes, using every reinforcement
        /// of the member, and registers them under the CrackWidth table.
        /// GetResultSceneCrackWidthCheck calls it while the setup's result type is set to
        /// UnrenforcedZone. It returns false when no concrete parts are prepared.
        /// </summary>
        private bool CreateScenesCrackZones(WsDRDesign model2D, CheckSetupData checkSetupData,
                                        DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            //matrix scaling Z coordinate for drawing with same dimensions as model2d.scene2d
            Matrix matrix = new Matrix();
            matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

            // The same SLS-adjusted increment index as the crack-width drawing, so both layers
            // show the same step.
            int actualOutputIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, GetSLSModelType(checkSetupData.SelectedTable, checkSetupData.SLSModelType));

            //prepare concrete parts
            var model2Ds = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false,  false);

            // No concrete part scenes means nothing to draw or register.
            if (model2Ds.Count == 0)
            {
                return false;
            }

            //present to existing scenes
            DRCheck2DPresenter.DrawUnRenforcedZones(model2Ds, model2D.Member.AllReinforcements.ToList(), TypeLocationResult2D.Bar, string.Empty, new CI.Common.UnitConverters.StrainConverter(),
                                                        false, 1.0, model2D, result, matrix, actualOutputIndex, true, PaletteType.CrackWidth, string.Empty, out Scene2D activeScene2D);

            // activeScene2D comes from the out parameter of the zone drawing above, which uses bar
            // locations, a strain converter and the crack-width palette.
            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.CrackWidth, checkSetupData, dRDDrawingSetup, model2Ds, activeScene2D);
            return true;
        }

        /// <summary>
        /// Returns the crack-width record with the largest value of the metric that belongs to
        /// resType, or null with an empty valueName when there are no records. A non-negative
        /// selReinfUniqueId limits the search to that reinforcement, and -1 searches all records.
        /// </summary>
        CrackWidthCheckResData GetCrackWidthExtremeResult(CheckResultsData checkResultsData, CrackWidthResultType resType, int selReinfUniqueId, out string valueName)
        {
            CrackWidthCheckResData extremeCrackData = null;
            valueName = string.Empty;
            IEnumerable<CrackWidthCheckResData> data = null;
            if (checkResultsData != null)
            {
                // The filter is applied only for ids of 0 or more, so any negative id means all
                // records.
                data = selReinfUniqueId >= 0 ? checkResultsData.CrackWidth.Values.Where(c => c.SelReinfUniqueId == selReinfUniqueId) : checkResultsData.CrackWidth.Values;
            }
            // Any() also covers a filter that matches no record, which leads to null rather than
            // an exception.
            if (data != null && data.Any())
            {
                switch (resType)
                {
                    case CrackWidthResultType.CheckValue:
                        // OrderByDescending is stable, so among equal check values the first
                        // record in enumeration order wins; NaN sorts below every number and is
                        // picked only if all values are NaN.
                        extremeCrackData = data.OrderByDescending(c => c.CheckValue).FirstOrDefault();
                        break;
                    case CrackWidthResultType.W:
                        {
                            var crackWidthSetting = CheckDispatcher.GetCrackWidthSettings(myWsData);
                            // With a limit enabled, the ratio decides even in width mode. For
                            // example, A with w 0.30 and limit 0.40 (ratio 0.75) against B with w
                            // 0.25 and limit 0.20 (ratio 1.25) picks B; without limits, A wins on
                            // ExtremeW.
                            if (crackWidthSetting.WltCheck || crackWidthSetting.WstCheck)
                            {
                                extremeCrackData = data.OrderByDescending(c => c.CheckValue).FirstOrDefault();
                            }
                            else
                            {
                                extremeCrackData = data.OrderByDescending(c => c.ExtremeW).FirstOrDefault();
                            }
                            break;
                        }
                    case CrackWidthResultType.Sr:
                        // Spacing mode ranks by Sr alone, whatever the limits are.
                        extremeCrackData = data.OrderByDescending(c => c.Sr).FirstOrDefault();
                        break;
                    default:
                        // Types other than the three handled ones throw here, but only when
                        // records exist.
                        throw new NotImplementedException();
                }
                // The key is derived from the chosen record, so it can differ between two calls
                // that use the same type.
                valueName = GetCrackWidthPresentValueName(extremeCrackData, resType);
            }
            return extremeCrackData;
        }

        /// <summary>
        /// Turns the chosen record into the value key for the presenter; it returns an empty string
        /// for a null record and throws for unhandled types.
        /// </summary>
        string GetCrackWidthPresentValueName(CrackWidthCheckResData resData, CrackWidthResultType resType)
        {
            var valueName = string.Empty;
            if (resData != null)
            {
                switch (resType)
                {
                    case CrackWidthResultType.CheckValue:
                        {
                            valueName = "checkvalue";
                            // For LongShort, the long-term key is used when the long-term ratio is
                            // a number and equals the overall CheckValue, meaning the long-term
                            // part governs.
                            if (resData.ModelType == "LongShort" && !double.IsNaN(resData.WltCheckValue) && resData.WltCheckValue.IsEqual(resData.CheckValue))
                            {
                                valueName = "checkvaluelt";
                            }
                            break;
                        }
                    case CrackWidthResultType.W:
                        {

                            valueName = "w";
                            // Unlike the check-value case, this test does not look at the model
                            // type; any record whose Wlt equals ExtremeW reports "wlt".
                            if (!double.IsNaN(resData.Wlt) && resData.Wlt.IsEqual(resData.ExtremeW))
                            {
                                valueName = "wlt";
                            }
                        }
                        break;
                    case CrackWidthResultType.Sr:
                        {
                            valueName = "sr";
                        }
                        break;

                    default:
                        throw new NotImplementedException();
                }
            }
            // Either a key set by the switch or the empty string from a null record.
            return valueName;
        }

        #endregion

    }

    #endregion
}
