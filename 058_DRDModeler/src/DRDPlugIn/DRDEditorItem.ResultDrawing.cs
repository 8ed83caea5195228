/*
 * Builds the 2D result drawings for the auxiliary reinforcement models (tension stiffening and
 * crack width) and routes chart and tooltip queries to a handler for each check table. The drawing
 * path starts from the calculation cases of the current setup and keeps only those the service
 * lists for the selected table. It then asks a CheckDispatcher for the extreme nonlinear result of
 * one combination and fetches the scene from the result scene repository, supplying a builder
 * callback that draws the reinforcement values and stores what it drew. When no result exists, a
 * "not calculated" placeholder scene is returned instead.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using SyneLin.WsLib;

using CI.BasicTypes;
using SyneLin.DRDesign.MaterialLib;
using DRDModeler.Presenter;
using DRDModeler.DataProviderService.Data;
using DRDModeler.Data;

using CI.Common;
using SyneLin.DRDesignPresenter.Graph;
using SyneLin.DRDesign.XmlConvertors;
using DRDModeler.Properties;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Check;
using CI.Common.UnitConverters;
using PrideZa.TextTranslator;
using SyneLin.WsLibCssService;
using DRDModeler.DataProviderService.DRDDataProvider;
using SyneLin.DRDesignCalculator.Tools.BondModel;
using SyneLin.DRDesignCalculator.Loads;
using CI.SceneDrw2D;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns the auxiliary-model result scene and, through sceneLegend, its legend. The scene
        /// comes from GetResultSceneFromRepository, which is given
        /// CreateScenesAuxiliaryReinfModelType as the callback that builds and stores the scenes.
        /// Reinforcement by parts and member labels are drawn on top of the returned scene
        /// according to the drawing setup.
        /// </summary>
        private Scene2D GetResultSceneAuxiliaryReinfModelType(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData,out Scene2D sceneLegend)
        {
            // The out parameter must be assigned on the not-calculated path too, where the
            // repository call never runs.
            sceneLegend = null;
       
            // Only CrackWidth selects the crack-width combination and parameter; TensionStiffening
            // and any other model type fall through to the maximum-moment combination and the
            // tension-stiffening parameter.
            CombinationType combiType = (dRDDrawingSetup.ReinforcementModelType == ReinforcementModelType.CrackWidth) ? CombinationType.CrackWidthCombi : CombinationType.MaxMomentMomentLocationCombi;
            string param = (dRDDrawingSetup.ReinforcementModelType == ReinforcementModelType.CrackWidth) ? "CrackWidthCombi" : "AuxiliaryCombiTensionStiffeningModel";//ReinforcementModelType.TensionStiffening

            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, checkSetupData, combiType, param);
            // A null result and a result without data are treated the same and both lead to the
            // not-calculated scene.
            if (result != null && result.HasResult)
            {
                var scene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, result, CreateScenesAuxiliaryReinfModelType,out sceneLegend);
                // A null scene from the repository becomes an empty Scene2D, so callers never
                // receive null on this path.
                if (scene == null)
                    return new Scene2D();

                //since scene for auxilary reinf model is applied to comparison its necessary to apply reinforcement by parts again
                if (dRDDrawingSetup.DrawReinfocement) //if reinforcement should be drawn
                {
                    // The helper already sets DrawReinforcement to true; the setup also switches
                    // on ReinforcementResultDiameter so the bars are drawn with their result
                    // diameter.
                    DRModel2DPresenterSetup modelSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    modelSetup.DrawReinforcement = true;
                    modelSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, modelSetup);
                }
                //Displaying member names
                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
                }

  
                return scene;
            }

            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Builder callback for the repository. It returns false when no reinforcement scenes could
        /// be prepared. Otherwise it draws the values for the selected model type, stores the base
        /// scenes and the drawn scene, and returns true.
        /// </summary>
        bool CreateScenesAuxiliaryReinfModelType(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            // The legend produced by PrepareSceneReinforcement is not used further in this method.
            Scene2D sceneLegend = null;

            // Transform that stretches the vertical axis by ExceededScaleZ; for example, a factor
            // of 2 draws every z coordinate twice as high.
            var reinfLayer = new Matrix();
            reinfLayer.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            // SLS results take their increment index from the dispatcher, with the extreme SLS
            // model and the crack-width table; other results use the index from the setup. This
            // index is used only by the crack-width drawing below.
            int incrementIndex = (result is DRDResultSLS) ? CheckDispatcher.GetActualIncrementIndex(result, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, SLSModelType.Extreme, CheckSetupData.TypeTable.CrackWidth, this.DRDesignSetup.SolverCalculationMethod) :
                this.GetActualIncrementIndexFromSetup(result, checkSetupData);
               

            var showComplitReinf = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            // The reinforcement scenes are prepared with the increment index stored in the setup,
            // not with incrementIndex computed above.
            var scenesWidthReinf = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup,
                paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false, false, showComplitReinf, false, out sceneLegend);
            if (scenesWidthReinf.Count == 0)
                return false;

            double scale = checkSetupData.ReinforcementResultScale;
            Scene2D scene = null;

            // Model types without a case here, and a crack-width branch that finds no data, leave
            // scene null. The base scenes are still stored below.
            switch (dRDDrawingSetup.ReinforcementModelType)
            {
                case ReinforcementModelType.TensionStiffening:
                    // Tension values are drawn from increment 0. The last argument is the inverse
                    // of DrawResultOnSegmentPart.
                    DRResult1DPresenter.DrawDataReinforcementValue(scenesWidthReinf, TypeDataValueReinforcement.Tension, model2D, result, scale,
                        reinfLayer, 0, true, !dRDDrawingSetup.DrawResultOnSegmentPart, out scene);
                    break;
                case ReinforcementModelType.CrackWidth:

                    //get settings of parameters
                    var checkCr = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
                    if (checkCr != null)
                    {
                        var crackSetting = CheckDispatcher.GetCrackWidthSettings(this.myWsData);

                      
                        string name = string.Empty;
                        // Picks the extreme crack-width record for the chosen result type; name
                        // receives the label of that extreme and is not used afterwards.
                        CrackWidthCheckResData wkData = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out name);
                        if (wkData != null)
                        {
                            // Crack values can be drawn only for SLS results, because they carry
                            // the crack models that can be activated.
                            if (result is DRDResultSLS extResult)
                            {
                                // The model type of the extreme record is activated first, so that
                                // ActiveModel.Model below refers to the model that produced that
                                // extreme.
                                var activeModelType = CheckDispatcher.GetModelTypeFromStr(wkData.ModelType);
                                extResult.SetActiveModel(activeModelType);
                                var modelName = "crack model";
                                CheckValue1D2 checkValue =
                                    new CrackCheckValue1D(checkCr.CheckName, extResult.ActiveModel.Model, crackSetting.GetWstLimit(), crackSetting.GetWltLimit());
                                DRCheck1DPresenter.DrawCrackValue(scenesWidthReinf, checkValue, "crackmodel", new CheckValueConverter(),
                                  model2D, result, scale, reinfLayer, incrementIndex, 0, false, true, PaletteType.Check, modelName, ref scene, false);

                            }

                        }
                    }
                    break;
            }

        
            // Whatever was drawn is registered under the StressLimitation table key, together with
            // the setup objects and the prepared reinforcement scenes.
            this.ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.StressLimitation, checkSetupData, dRDDrawingSetup, scenesWidthReinf, scene);

            return true;
        }

        /// <summary>
        /// Joins the outline bounds of every part that has geometry. When there are no parts, or
        /// none has geometry, it returns a zero-sized rectangle at the origin instead of
        /// Rect.Empty, whose infinite values would break size calculations.
        /// </summary>
        Rect GetpartsRect(IList<MemberPart2D> parts)
        {
            Rect rect = Rect.Empty;
            foreach (var part in parts)
            {
                if (part.Geometry != null)
                    rect.Union(part.Geometry.Outline.Bounds);
            }
            return rect.IsEmpty ? new Rect() : rect;
        }

        /// <summary>
        /// Proper results for used By Auxiliary and Bond Model
        /// </summary>
        /// <param name="model2D">Drm2D model</param>
        /// <param name="checkSetupData">check setup</param>
        /// <param name="combiType">combination type</param>
        /// <param name="advancedParam">parameter of available calculation cases</param>
        private IDRDResultNonLinear GetDRDResultForDrawing(IDRModel2D model2D, CheckSetupData checkSetupData, CombinationType combiType, string advancedParam = null)
        {
            //service support calc cases
            var calcCases = GetCalcCases(checkSetupData);

            //service support calculation cases
            var availableCalcCases = GetAvailableCalcCase(checkSetupData.SelectedTable,
                !string.IsNullOrEmpty(advancedParam) ? new StringParam() { Value = advancedParam } : null);

            //make intersection of available and current ones
            if (availableCalcCases != null && calcCases != null)
            {
                // The current cases are copied and the dictionary is rebuilt with only the entries
                // whose CalcCaseDefId the service reports as available. If either list is null, no
                // filtering takes place.
                Dictionary<int, DRCalcCase> calcCases2 = new Dictionary<int, DRCalcCase>(calcCases);
                calcCases = new Dictionary<int, DRCalcCase>();
                foreach (var item in calcCases2.Where(it => availableCalcCases.Contains(it.Value.CalcCaseDefId)))
                {
                    calcCases.Add(item.Key, item.Value);
                }
            }
            // Returning null here sends the caller to the not-calculated scene.
            if (calcCases == null || calcCases.Count == 0)
                return null;

            return GetDRDResultForDrawing(model2D, calcCases, combiType);

        }

        /// <summary>
        /// Loads the check results for the given cases and returns their extreme result for the
        /// combination, or null when the results cannot be set.
        /// </summary>
        private IDRDResultNonLinear GetDRDResultForDrawing(IDRModel2D model2D,
            IDictionary<int, DRCalcCase> calcCases, CombinationType combiType)
        {
            // The model provider is passed as a delegate, so the dispatcher obtains it only when
            // it needs it.
            CheckDispatcher checkDisp = new CheckDispatcher(() => GetModelProvider(model2D, true), this.DataWs, this.DRDesignSetup);

            if (!checkDisp.SetCheckResults(calcCases)) return null;
            // Accepts only combination values up to CrackWidthCombi in the enum order; any later
            // value throws.
            if (combiType <= CombinationType.CrackWidthCombi)
                return checkDisp.GetExtremeDRDResultForCalcCases(calcCases, combiType);
            throw new NotFiniteNumberException("GetDRDResultForDrawing");
        }


        /// <summary>
        /// Collects every result of the model provider that has data, using CalcController's
        /// provider without the flag used in GetDRDResultForDrawing.
        /// </summary>
        private IList<IDRDResultNonLinear> GetAllDRDResults(IDRModel2D model2D)
        {
            return CalcController.GetModelProvider(model2D, false).ResultProvider.Results.Where(it => it.HasResult).ToList();
        }


        private Scene2D NotAvailableResultsScene(IDRModel2D model2D, PaletteSettingData paletteSetting, double exceededScaleZ)
        {
            // Both placeholders draw the model with a message from the resources; they differ only
            // in the message text.
            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.NotAvailableResults, paletteSetting, exceededScaleZ, true);
        }
        private Scene2D NotCalculatedScene(IDRModel2D model2D, PaletteSettingData paletteSetting, double exceededScaleZ)
        {
            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculated, paletteSetting, exceededScaleZ, true);
        }


        /// <summary>
        /// Null drawing setup falls back to a vertical scale of 1. Supports and reinforcement are
        /// on; grid, loads, solver data, cut line, local axes and the active item are off.
        /// </summary>
        private static DRModel2DPresenterSetup CreateModel2DPresenterSetup(DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting)
        {
            return new DRModel2DPresenterSetup()
            {
                DrawGrid = false,
                DrawInputLoad = false,
                DrawSupports = true,
                DrawSolverData = false,
                DrawReinforcement = true,
                DrawCutLine = false,
                ActualItemId = 0,
                DrawActualItem = false,
                PaletteSetting = paletteSetting,
                DrawLcs = false,
                ExceededScaleZ = dRDDrawingSetup == null ? 1 : dRDDrawingSetup.ExceededScaleZ
            };
        }

        /// <summary>
        /// Dispatches on the selected table and passes false as the final argument, which
        /// GetResultTooltip passes as true. Because each result is converted with "as", a handler
        /// object of another type yields null, as does any table without a case.
        /// </summary>
        public ResultChartData GetResultChartData(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y)
        {
            switch (setupData.SelectedTable)
            {
                case CheckSetupData.TypeTable.UlsStrength:
                    return GetResultDataStrength(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;

                case CheckSetupData.TypeTable.BondModel:
                    return GetResultDataBondModel(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;
                case CheckSetupData.TypeTable.CrackWidth:
                     return GetResultDataCrack(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;

                case CheckSetupData.TypeTable.StressLimitation:
                    return GetResultDataStresLimitation(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;

                case CheckSetupData.TypeTable.CheckDeflection:
                    return GetResultDataCheckDeflection(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;

                case CheckSetupData.TypeTable.Auxiliary:
                    return GetResultDataAuxilary(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, false) as ResultChartData;

            }
            return null;
        }

        /// <summary>
        /// Returns Toltip value for cursor in calculation
        /// </summary>
        /// <param name="model2D">drd2d</param>
        /// <param name="setupData">selected setup</param>
        /// <param name="dRDDrawingSetup">drawing setup</param>
        /// <param name="paletteSetting">colors</param>
        /// <param name="checkResultsData">check result data</param>
        /// <param name="x">position</param>
        /// <param name="y">position</param>
        /// <returns>tooltip data</returns>
        public ResultTooltipData GetResultTooltip(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData,
            double x, double y)
        {
            // Uses the same table dispatch as GetResultChartData but asks each handler for tooltip
            // data; unhandled tables and results of another type return null.
            switch (setupData.SelectedTable)
            {
                case CheckSetupData.TypeTable.UlsStrength:
                    return GetResultDataStrength(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;


                case CheckSetupData.TypeTable.BondModel:
                    return GetResultDataBondModel(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
                case CheckSetupData.TypeTable.CrackWidth:
                    return GetResultDataCrack(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;

                case CheckSetupData.TypeTable.StressLimitation:
                    return GetResultDataStresLimitation(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;


                case CheckSetupData.TypeTable.CheckDeflection:
                    return GetResultDataCheckDeflection(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;

                case CheckSetupData.TypeTable.Auxiliary:
                    return GetResultDataAuxilary(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, true) as ResultTooltipData;
            }
            return null;
        }
    }
}
