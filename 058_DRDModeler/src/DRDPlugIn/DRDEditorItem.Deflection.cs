/*
 * Builds the 2D result scenes for the serviceability deflection check, support reactions, the
 * deflected shape and auxiliary results such as the reinforcement ratio. Each public-facing getter
 * first obtains a nonlinear result: from CheckDispatcher for the calculation case of a stored
 * check, or from GetDRDResultForDrawing with a combination type. It then either draws straight
 * into a new Scene2D or passes a CreateScenes method to GetResultSceneFromRepository. Those
 * CreateScenes methods draw the values and register the scenes in ResultSceneRepository. When no
 * usable result or drawing exists, the getters fall back to NotCalculatedScene. Along the way the
 * code temporarily changes shared drawing settings and the active model of the SLS result.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.GraphicModel;
using CI.GraphicModel.DataHolders;
using CI.MaterialDRD;
using CI.ServicesPresentTypes.Common;
using CI.SolverPresent.VisualizationHelper;
using CI.Tools;
using CI.Tools.Exceptions;
using DRDModeler.Data;
using DRDModeler.Data.Wrappers;
using DRDModeler.DRDPlugIn.SModel;
using DRDModeler.DrwConvertor;
using DRDModeler.DRDPlugIn.Export;
using DrwConvertor.Presenters;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using PrideZa.License;
using PrideZa.Plugin;
using MatFc;
using MatSt;
using StructuralModelTools.ModelTools;
using StructuralModelTools.ModelTools.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Windows;
using System.Windows.Media;
using MatSt.Materials.Data;
using CI.DataModel;
using System.Windows.Media.Media3D;
using CI.EyeshotAdapter;
using CI.EyeshotAdapter.Wrappers;
using CI.Geometry3D;
using GALVENO.Presenter.Viewer;
using GALVENO.Presenter.Viewer.WpfControl.Models;
using CI.SceneDrw2D;
using Eyeshot.Transformers.Wrappers;
using SyneLin.WsCommon;
using DRDModeler.EyeContract;
using GALVENO.Presenter.Eyeshot.Visualisation.Models;
using Screenshot;
using MemberType = SyneLin.DRDesign.MemberType;
using CI.Math;
using System.Windows.Data;
using SyneLin.DRDesign.Check;
using SyneLin.DRDesign.Material;
using SyneLin.DRDesign.ReinforcementProvider;
using MatSettings;
using Color = System.Windows.Media.Color;
using MatFc.Fibers;
using CI.EyeshotStarter.Wrappers;
using DRDModeler.Data.Wrappers.ShearCheck;
using DRDModeler.DRDPlugIn.TemplateFileService;
using CI.DataModel.Settings;
using CI.Tools.Geom3D;
using DRDModeler.Extensions;
using SyneLin.DRDesignPresenter.ScriptExport;
using SyneLin.WsBasicTypes;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable,
        IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Takes the result from the calculation case of the first stored deflection check, or else
        /// from the LIM2 combination. It then builds the check scene through the repository, adds
        /// the check items for wall parts, and returns the scene only if it has non-empty bounds.
        /// </summary>
        private CI.SceneDrw2D.Scene2D GetResultSceneCheckDeflection(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            IDRDResultNonLinear result = null;
            // Only the first deflection check result is used; its CalculationCaseID selects the
            // case, and no match leaves calcCase null so the fallback below applies.
            var firstCheckDeflection = checkResultsData?.CheckDeflection.Values.FirstOrDefault();
            var calcCase = firstCheckDeflection != null ? model2D.Cases.FirstOrDefault(c => c.ID == firstCheckDeflection.CalculationCaseID) : null;
            if (calcCase != null)
            {
                // A fresh dispatcher computes the result for exactly this case, so the drawing
                // matches the case the check was evaluated on.
                CheckDispatcher checkDispatcher = new CheckDispatcher(GetModelProvider, DataWs, DRDesignSetup);
                result = checkDispatcher.GetDRDResultForCalcCase(calcCase);
            }
            // Used when there is no stored check or no matching case: the LIM2 combination result
            // for drawing.
            result = result ?? GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.LIM2, null);
            if (result != null && result.HasResult)
            {
                // CreateScenesCheckDeflection is handed over as the builder that fills the
                // repository for the deflection table.
                Scene2D scene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
                        checkResultsData, result, CreateScenesCheckDeflection, out sceneLegend);

                // A null scene gives an empty scene here, not the not-calculated placeholder used
                // when there is no result at all.
                if (scene == null)
                {
                    return new Scene2D();
                }

                // Scales only the vertical axis by ExceededScaleZ; with a factor of 2, a point at
                // (1, 3) maps to (1, 6), while x is unchanged.
                System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
                matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);
                // Picks the increment index on the Extreme SLS model, the same model
                // CreateScenesCheckDeflection activates.
                int actualItemIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, SLSModelType.Extreme);

                var deflectionCheckRes = checkResultsData?.CheckDeflection.Values.FirstOrDefault();
                if (deflectionCheckRes != null)
                {
                    CheckMaterialType matType = CheckMaterialType.NotDefined;
                    var type = dRDDrawingSetup.DeflectionCheckResultType;
                    // When the ratio view is shown and the incremental check governs, the setting
                    // is switched to DeltaUCheck so the added items show the governing check. The
                    // user's choice saved in type is put back right after drawing.
                    if (dRDDrawingSetup.DeflectionCheckResultType == DeflectionCheckResultType.Deformation)
                    {
                        var extremeMaxDisplayed = GetExtremeCheckDeflectionName(checkResultsData);
                        if (extremeMaxDisplayed.Equals("deltaucheck"))
                        {
                            dRDDrawingSetup.DeflectionCheckResultType = DeflectionCheckResultType.DeltaUCheck;
                        }                      
                    }
                    // Only Wall2D parts receive the extra check items. The trailing -1 and
                    // NotDefined material type are passed as-is to the shared concrete-check
                    // helper.
                    DrawAddItemsInConcreteCheckScene(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, result, deflectionCheckRes, model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>(), matrixScaleZ, scene, actualItemIndex, -1, CheckSLSType.Deflection, matType);
                    // Restores the setting changed above, so the stored drawing setup keeps the
                    // user's original result type.
                    dRDDrawingSetup.DeflectionCheckResultType = type;
                }
                // A scene that ended up with nothing in it falls through to the not-calculated
                // scene.
                if (!scene.Bounds.IsEmpty)
                {
                    return scene;
                }

            }
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Returns "deltaucheck" when the incremental deflection check is enabled and governs;
        /// otherwise it returns an empty string. It governs when the total check is off, or when
        /// the largest DeltaUCheck exceeds the largest total CheckValue. Example: total maximum 0.8
        /// and incremental maximum 1.1 give "deltaucheck"; 1.2 against 1.1 gives an empty string.
        /// </summary>
        private string GetExtremeCheckDeflectionName(CheckResultsData checkResultsData)
        {
            string extremeMax = string.Empty;
            CheckDeflectionSetting deflectionSettings = CheckDispatcher.GetDeflectionSettings(myWsData);
            if (deflectionSettings.IncrementDeflectionCheck)
            {
                // NaN marks a disabled total check, which makes any incremental maximum govern at
                // the comparison below.
                var totalCheckMax = deflectionSettings.TotalDeflectionCheck
                    ? checkResultsData.CheckDeflection.Values.Max(c => c.CheckValue)
                    : double.NaN;
                // Results whose DeltaUCheck is NaN carry no incremental value and are left out of
                // the maximum.
                var totalIncCheckResults = checkResultsData.CheckDeflection.Values.Where(c => !double.IsNaN(c.DeltaUCheck));
                if (totalIncCheckResults != null && totalIncCheckResults.Any())
                {
                    var totalIncCheckMax = totalIncCheckResults.Max(c => c.DeltaUCheck);
                    if (double.IsNaN(totalCheckMax) || totalIncCheckMax.IsGreater(totalCheckMax))
                    {
                        extremeMax = "deltaucheck";
                    }
                }
            }

            return extremeMax;
        }

        /// <summary>
        /// Builds the deflection-check scene for every part group and registers it in
        /// ResultSceneRepository under the CheckDeflection table. Returns false when there are no
        /// parts or no legend, and true once a scene is stored.
        /// </summary>
        private bool CreateScenesCheckDeflection(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            Scene2D scene = null;
            System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
            matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            int actualItemIndex = CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, SLSModelType.Extreme);

            // The presumption warning is drawn only if some presumption belongs to the
            // CheckDeflection table.
            bool drawPresumptionWarning = checkResultsData.Presumptions != null && checkResultsData.Presumptions.Any(c =>
                c.Value.TypeResult == CheckSetupData.TypeTable.CheckDeflection);
            var sceneAndParts = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, drawPresumptionWarning);
            if (sceneAndParts.Count == 0)
            {
                return false;
            }
            var deflectionType = dRDDrawingSetup.DeflectionCheckResultType;
            var resultType = DeflectionResultType.Deformed;
            SLSDeflectionType sLSDeflectionType = dRDDrawingSetup.SLSDeflectionType;
            var matType = CheckMaterialType.NotDefined;
            // Without a legend definition for the deflection check, nothing is drawn and false is
            // returned.
            var legend = GetSLSResultCheck(CheckSLSType.Deflection, matType, 0);
            if (legend != null)
            {
                DRDeflectionLimitData limitData = null;
                // The limit data copies the on/off flags and limits of the total and incremental
                // checks, so the value node can show them. When no settings exist, it stays null.
                CheckDeflectionSetting defletionSettings = CheckDispatcher.GetDeflectionSettings(myWsData);
                if (defletionSettings != null)
                {
                    limitData = new DRDeflectionLimitData(defletionSettings.TotalDeflectionCheck,
                        defletionSettings.TotalDeflectionLimit, defletionSettings.IncrementDeflectionCheck,
                        defletionSettings.IncrementDeflectionLimit);
                }
                // The value node is oriented along (0, 1), the vertical axis, matching the
                // vertical deflection labels below.
                DeflectionCheckValueNode deflectCheckValNode = new DeflectionCheckValueNode(legend.CheckName, new System.Windows.Vector(0, 1), limitData);
                IValueConverter converter = null;
                string valueType = string.Empty;
                // Default label, kept when no branch below changes it.
                string text = "uz";
                (result as DRDResultSLS).SetActiveModel(DRDResultModelSLS.ModelType.Extreme);
                // In the Deformation mode the scene shows the ratio of deflection to limit rather
                // than the deflection itself.
                if (deflectionType == DeflectionCheckResultType.Deformation)
                {
                    converter = new CheckValueConverter();
                    text = "uz / uz,lim";
                    // If the check cannot be run or neither limit is switched on, a "limit not
                    // set" scene is stored for the first part group, and true is returned. The
                    // repository then has an entry even though no values were drawn.
                    if (!IsDeflectionCheckAvailable() ||
                        !defletionSettings.TotalDeflectionCheck && !defletionSettings.IncrementDeflectionCheck)
                    {
                        var scenepse = DROveralResultPresenter.NotCalculatedScene(model2D,
                            Properties.Resources.CheckDeflectionLimitNotSet,
                            paletteSetting, dRDDrawingSetup.ExceededScaleZ, false);
                        var first = sceneAndParts.FirstOrDefault();
                        var scDictionary = new Dictionary<Scene2D, IList<MemberPart2D>>() { { scenepse, first.Value } };
                        ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.CheckDeflection,
                            checkSetupData, dRDDrawingSetup, scDictionary, scene);

                        return true;
                    }
                    // Same governing test as in GetExtremeCheckDeflectionName; when the
                    // incremental check governs, the incremental ratio and its label are shown.
                    var extremeMax = GetExtremeCheckDeflectionName(checkResultsData);
                    if (extremeMax.Equals("deltaucheck"))
                    {
                        valueType = "deltaucheck";
                        text = "Δuz / Δuz,lim";
                    }
                }
                else
                {
                    // Shows deflection values rather than ratios. Since resultType is set to
                    // Deformed above, each inner switch takes its default branch: Total gives
                    // "utot", LongTerm "ult", Increment "deltau" and Immediate "utot".
                    converter = new DeflectConverter();
                    switch (sLSDeflectionType)
                    {
                        case SLSDeflectionType.Total:
                            {
                                switch (resultType)
                                {
                                    case DeflectionResultType.Ux:
                                        valueType = "uxtot";
                                        text = "ux";
                                        break;
                                    case DeflectionResultType.Uy:
                                        valueType = "uztot";
                                        text = "uz";
                                        break;
                                    default:
                                        valueType = "utot";
                                        text = "uz";
                                        break;
                                }
                                break;
                            }
                        case SLSDeflectionType.LongTerm:
                            {
                                switch (resultType)
                                {
                                    case DeflectionResultType.Ux:
                                        valueType = "uxlt";
                                        text = "ux,lt";
                                        break;
                                    case DeflectionResultType.Uy:
                                        valueType = "uzlt";
                                        text = "uz,lt";
                                        break;
                                    default:
                                        valueType = "ult";
                                        text = "uz,lt";
                                        break;
                                }
                                break;
                            }
                        case SLSDeflectionType.Increment:
                            {
                                switch (resultType)
                                {
                                    case DeflectionResultType.Ux:
                                        valueType = "deltaux";
                                        text = "Δux";
                                        break;
                                    case DeflectionResultType.Uy:
                                        valueType = "deltauz";
                                        text = "Δuz";
                                        break;
                                    default:
                                        valueType = "deltau";
                                        text = "Δuz";
                                        break;
                                }
                                break;
                            }
                        // Immediate reads the same total value keys as Total, but from the
                        // instantaneous model activated below, and labels them with ",st".
                        case SLSDeflectionType.Immediate:
                            switch (resultType)
                            {
                                case DeflectionResultType.Ux:
                                    valueType = "uxtot";
                                    text = "ux,st";
                                    break;
                                case DeflectionResultType.Uy:
                                    valueType = "uztot";
                                    text = "uz,st";
                                    break;
                                default:
                                    valueType = "utot";
                                    text = "uz,st";
                                    break;
                            }
                            (result as DRDResultSLS).SetActiveModel(DRDResultModelSLS.ModelType.Instantasous);
                            break;
                    }
                }

                // Two separate scales are passed on: one for the deformed structure in the check
                // view, and the general deflection scale.
                var deflectScale = dRDDrawingSetup.DeflectionCheckDeformedStructure;
                var scale = dRDDrawingSetup.DeflectionScale;
                // DrawPartValue creates or fills the scene through the ref parameter, which is
                // then stored together with its part groups.
                DRCheck2DPresenter.DrawPartValue(sceneAndParts, deflectCheckValNode, valueType, converter, deflectScale, scale, model2D, result, matrixScaleZ, actualItemIndex, true, PaletteType.Localized, text, ref scene);
                ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.CheckDeflection, checkSetupData, dRDDrawingSetup, sceneAndParts, scene);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws support reactions for the ULS result on top of the model. The optional analysis
        /// and Voronoi meshes are drawn before the reactions, so the reactions sit over them.
        /// Without a result, the not-calculated scene is returned.
        /// </summary>
        private CI.SceneDrw2D.Scene2D GetResultSceneReaction(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            bool drawMesh)
        {
            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS, null);
            if (result != null && result.HasResult)
            {
                // SLS results use the Extreme-model increment index; other results use the index
                // taken from the setup.
                int itemIndex = (result is DRDResultSLS) ? CheckDispatcher.GetActualIncrementIndexSLS(result, checkSetupData.ActualIncrementIndex, SLSModelType.Extreme) : GetActualIncrementIndexFromSetup(result, checkSetupData);
                // The coefficient of the selected increment is passed below as the reaction scale.
                float coeff = result.IncrementCoeffs.ElementAt(itemIndex);

                Scene2D scene = new Scene2D();

                double unitSize = 0.25;
                DrawModelInResultScene(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, scene, unitSize, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, dRDDrawingSetup.DrawReinfocement, true, false, false);
                DRDModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                // Separate load scales per load type are used exactly when one common scale is not
                // requested.
                presenterSetup.LoadScaleAllTypes = !dRDDrawingSetup.OneScaleAllLoads;
                System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
                matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                // The meshes are drawn without member or node labels and without a part filter.
                if (drawMesh)
                {
                    
                    DRResult2DPresenter.DrawMesh(scene, model2D, result, false, false, matrixScaleZ, null);
                    DRResult2DPresenter.DrawVoronoiMesh(scene, model2D, result, false, false, matrixScaleZ, null);
                }

                float scale = coeff;
                double reactScale = dRDDrawingSetup.LoadReactionScale;
                System.Windows.Media.Color colNormal = DRModel2DPresenter.ColorSupport(presenterSetup);
                // Without setup data, -1 is passed as the selected row and resultant lines are
                // off.
                int actItemNum = checkSetupData != null ? checkSetupData.ActualItemSecondTable : -1;
                bool resultantLines = checkSetupData != null ? checkSetupData.LineSupportResultant : false;
                DRResult1DPresenter.DrawSupportReactions(scene, model2D, result, model2D.Member.Supports, scale, reactScale, matrixScaleZ, colNormal, itemIndex, resultantLines, actItemNum, dRDDrawingSetup.LoadReactionDrawItem);
                return scene;
            }

            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Draws the SLS deflection of the member for the current increment. The two deformed-shape
        /// modes return at once with an identity matrix, so there is no vertical scaling and no
        /// underlying model. The other modes draw the model and then one displacement component: Ux
        /// maps to UxTotal, Fiz to Fiz, and anything else to UzTotal.
        /// </summary>
        private Scene2D GetSceneDeflection(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            out Scene2D legendScene)
        {
            legendScene = null;
            if (model2D != null && model2D.Member != null)
            {
                Scene2D scene = new Scene2D();
                System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
                matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                // Without a model provider, no result is requested and the not-calculated scene is
                // returned.
                if (ModelProvider != null)
                {
                    var result = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.SLS, null);
                    if (result != null && result.HasResult)
                    {
                        int itemIndex = GetActualIncrementIndexFromSetup(result, checkSetupData);
                        double scale = dRDDrawingSetup.DeflectionScale;
                        DeflectionResultType resultType = dRDDrawingSetup.DeflectionResultType;
                        bool showMemberLabel = dRDDrawingSetup.DrawMeshMemberLabel;
                        bool showNodeLabel = dRDDrawingSetup.DrawMeshNodeLabel;
                        bool drawScaledMesh = dRDDrawingSetup.DrawMesh;
                        if (resultType == DeflectionResultType.Deformed)
                        {
                            DRResult2DPresenter.DrawDeformedMesh(scene, model2D, result, model2D.Member.Parts.OfType<MemberPart2D>().ToList(), scale, new System.Windows.Media.Matrix(), itemIndex);
                            return scene;
                        }
                        if (resultType == DeflectionResultType.DeformedIsoBands)
                        {
                            DRResult2DPresenter.DrawDeformedDeformation(scene, model2D, result, model2D.Member.Parts.OfType<MemberPart2D>().ToList(), scale, new System.Windows.Media.Matrix(), itemIndex, true, ref legendScene);
                            return scene;
                        }
                        TypeValueDisplacement2D deflectionDir = TypeValueDisplacement2D.UzTotal;
                        if (resultType == DeflectionResultType.Ux)
                        {
                            deflectionDir = TypeValueDisplacement2D.UxTotal;
                        }
                        else if (resultType == DeflectionResultType.Fiz)
                        {
                            deflectionDir = TypeValueDisplacement2D.Fiz;
                        }
                        // The model is drawn first with unit size 1 and without reinforcement, so
                        // the deformation values are drawn over it.
                        DrawModelInResultScene(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, scene, 1, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false, false, false);
                        DRResult2DPresenter.DrawDeformation(scene, deflectionDir, model2D, result, model2D.Member.Parts.OfType<MemberPart2D>().ToList(), matrixScaleZ, itemIndex, true, ref legendScene);
                        // The mesh overlay is added only when the deformation produced visible
                        // content. An empty scene falls through to the not-calculated scene.
                        if (!scene.Bounds.IsEmpty)
                        {
                            if (drawScaledMesh)
                            {
                                // Walls flagged as Segment are excluded from both mesh overlays;
                                // all other parts keep their mesh.
                                DRResult2DPresenter.DrawMesh(scene, model2D, result, showMemberLabel, showNodeLabel, matrixScaleZ, model2D.Member.Parts.OfType<MemberPart2D>().Where(it => it is Wall2D ? !((Wall2D)it).Segment : true).ToList());
                                DRResult2DPresenter.DrawVoronoiMesh(scene, model2D, result, showMemberLabel, showNodeLabel, matrixScaleZ, model2D.Member.Parts.OfType<MemberPart2D>().Where(it => it is Wall2D ? !((Wall2D)it).Segment : true).ToList());
                            }
                            return scene;
                        }
                    }
                }
            }

            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Dispatches on AuxiliaryResultType to the matching scene builder and forwards its legend.
        /// TensorConcrete yields null and any other value throws NotImplementedException. A missing
        /// model or member gives the not-calculated scene instead.
        /// </summary>
        private Scene2D GetAuxiliaryScene(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, out Scene2D legendScene)
        {
            legendScene = null;
            if (model2D != null && model2D.Member != null)
            {
                switch (dRDDrawingSetup.AuxiliaryResultType)
                {
                    case AuxiliaryResultType.DeflectedShape:
                        {
                            return GetSceneDeflection(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, out legendScene);
                        }
                    case AuxiliaryResultType.TensileStrain:
                        {
                            return GetResultSceneCrackWidthAuxiliary(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, out legendScene);
                        }
                    case AuxiliaryResultType.ReinforcementRatio:
                        {
                            return GetResultSceneReinforcementRatio(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, model2D.Member.AllReinforcements.ToList(), out legendScene);
                        }
                    case AuxiliaryResultType.TensorConcrete:
                        {
                            return null;
                        }
                    case AuxiliaryResultType.ReinforcementModelTypes:
                        return GetResultSceneAuxiliaryReinfModelType(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, out legendScene);
                }
                throw new NotImplementedException("GetAuxiliaryScene");
            }

            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Draws the reinforcement ratio for the SLS result through the repository. It can add
        /// reinforcement drawn with result diameters, member names and extreme-value labels for the
        /// given bars.
        /// </summary>
        private Scene2D GetResultSceneReinforcementRatio(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, IList<IReinforcement2D> bars,
            out Scene2D sceneLegend)
        {
            sceneLegend = null;
            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.SLS, null);
            if (result != null && result.HasResult)
            {
                // No check results take part in the ratio view, so null is passed to the
                // repository call.
                CheckResultsData checkResultsData = null;
                Scene2D scene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
                    checkResultsData, result, CreateScenesAuxiliaryReinforcementRatio, out sceneLegend);
                // As in the deflection check, a null scene from the repository becomes an empty
                // scene rather than the not-calculated placeholder.
                if (scene == null)
                {
                    return new Scene2D();
                }

                if (dRDDrawingSetup.DrawReinfocement)
                {
                    DRDModel2DPresenterSetup presenterSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    // Result diameters make the overlaid bars reflect the result rather than only
                    // the input geometry.
                    presenterSetup.DrawReinforcement = true;
                    presenterSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, presenterSetup);
                }

                if (dRDDrawingSetup.DisplayMemberLabel)
                {
                    PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
                }

                // Extreme labels are skipped when no extreme labelling is chosen or when the bond
                // model shows EndsN.
                if (checkSetupData.ResultLabelExtreme != ResultLabelExtreme.None && dRDDrawingSetup.BondModelResultType != BondModelResultType.EndsN)
                {
                    int actItemNum = GetActualIncrementIndexFromSetup(result, checkSetupData);
                  
                    System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
                    matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);
                    // The same element count is passed for both count arguments of the label
                    // helper.
                    int elementsSum = GetElement1DValueReinforcementRatio(dRDDrawingSetup);
                    AddLabelExtremeReinforcement(scene, matrixScaleZ, result, bars, actItemNum, elementsSum, elementsSum,
                        true,true, null, checkSetupData.LabelExtremeTextHeight);
                }

                return scene;
            }
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }

        /// <summary>
        /// Prepares the reinforcement part groups and draws the chosen ratio in percent. It stores
        /// the scenes under the StressLimitation table key and returns false only when there are no
        /// groups to draw.
        /// </summary>
        private bool CreateScenesAuxiliaryReinforcementRatio(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
            CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            System.Windows.Media.Matrix matrixScaleZ = new System.Windows.Media.Matrix();
            matrixScaleZ.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            int actItemNum = GetActualIncrementIndexFromSetup(result, checkSetupData);

            bool extremeValueOnBars = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar;
            // Extreme values on single bars follow the drawing setup. The legend scene produced
            // here is not passed back to the caller.
            var sceneAndParts = PrepareSceneReinforcement(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false, false, extremeValueOnBars, false, out var legendScene);
            if (sceneAndParts.Count == 0)
            {
                return false;
            }

            double resultScale = checkSetupData.ReinforcementResultScale;
            // Effective maps to RatioRho and Geometric to RatioGeometric; any other setting keeps
            // the RatioRho default.
            TypeDataValueReinforcement valueType = TypeDataValueReinforcement.RatioRho;
            switch (dRDDrawingSetup.ReinforcementRatioResultType)
            {
                case ReinforcementRatioResultType.Effective:
                    valueType = TypeDataValueReinforcement.RatioRho;
                    break;
                case ReinforcementRatioResultType.Geometric:
                    valueType = TypeDataValueReinforcement.RatioGeometric;
                    break;
            }

            // The last flag is the inverse of DrawResultOnSegmentPart, so switching drawing on
            // segment parts on sets it false.
            DRResult1DPresenter.DrawDataReinforcementValue(sceneAndParts, valueType, model2D, result, resultScale,
                matrixScaleZ, TypePresentationReinforcement.RatioPercent, false, !dRDDrawingSetup.DrawResultOnSegmentPart, out var scene);

            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.StressLimitation, checkSetupData, dRDDrawingSetup, sceneAndParts, scene);
            return true;
        }
    }

}
