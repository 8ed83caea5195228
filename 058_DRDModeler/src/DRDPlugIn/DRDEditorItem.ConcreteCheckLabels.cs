/*
 * Builds the text labels that mark extreme values on 2D result scenes for concrete serviceability
 * checks (stress limitation and deflection), and builds the result scenes for reinforcement and
 * tendon ULS checks. The serviceability entry point uses the check type and the drawing setup to
 * choose which named value to show, its display name and its converter. It then finds or reads the
 * extreme and collects secondary values. Both label paths end in AddLabelExtremeConcreteToScene
 * with a headline value, a title and an info block joined by newlines. Each number is written as
 * the converted value followed by the converter's unit sign. The reinforcement and tendon builders
 * get the result for the reinforcement combination, take the base scene from the repository and
 * add optional overlays in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

using CI.Common.CommonDialog;
using CI.Common.FileIOUtils;
using CI.Common.Resources;
using CI.Common.UnitConverters;
using DRDModeler.Wizard;
using SyneLin.DRDesignDRModel2DClearSript;
using CI.ServiceTypes;
using SyneLin.DRModel2DResultsClearScript;
using LoadCombinationsModelBuilder;
using StructuralModelTools;
using MemberLoadProperties;
using CI.Loading;
using SyneLin.CSBasicTypes;
using System.Windows.Threading;
using static AnalysisModel.Model2D.Model2DProperties;
using static GALVENO.Material.Concrete.ConcreteCode;
using static SyneLin.DRDesign.Results.IS2DResultsExtensions;
using static SyneLin.DRDesignBuilder.DRDesignBuilder;
using static SyneLin.DRDesignCalculator.Calculator;
using CI.Math;
using CI.Common;
using SyneLin.DRDesign;
using CI.Geometry2D;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.Common.UntEdt;
using CI.Common.UntEdt.Edits;
using DRDModeler.Common.AboutBox;
using DRDModeler.Data;
using SyneLin.IdeaProject;
using DRDModeler.DRDPlugIn.PipePrincipalStresses;
using System.Windows.Media.Effects;
using GALVENO.Presenter;
using CI.ServicesCommon.Invocation.Job;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using PrideZa.Translation;
using CI.GraphicModel;
using DRDModeler.Common;
using CheckDispatcher;
using SyneLin.DRDesignCalculator;
using static AnalysisModel.Model2D.ModelInfo;
using static CheckDispatcher.CheckDispatcher;
using static CalculateSetupAdder.Calculate_SetupAdder;
using DRDModeler.Wizard.V3;
using System.Windows.Interop;
using CI.ServicesCommon;
using CI.ServicesCommon.Invocation.Core;
using CI.UIControls.UntEdtControl.FinalFrm;
using ServiceProvider = CI.ServicesCommon.ServiceProvider;
using SyneLin.DRDesignModify;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region Presenter adapters

        /// <summary>
        /// Adds one label for a concrete extreme. The headline comes from the optional delegate; if
        /// that yields null or empty, the raw extreme value is formatted with CheckValueConverter.
        /// Each labelValues tuple holds a converter, the value key in MinMaxValue2D, the display
        /// mark and a precomputed value, where NaN means the value is read from the extreme.
        /// Nothing is drawn when the extreme or its MinMaxValue2D is null.
        /// </summary>
        private void AddLabelExtremeConcreteCheck(Matrix matrix, Scene2D scene, IDRDResultNonLinear result, BaseCheckResData checkResultData,
            CheckValue2DExtreme extrMinMax, CheckValue2DExtreme extrMinMaxSecond, Color color, IList<Tuple<IValueConverter, string, string, double>> labelValues,
            string extrValueName, double textHeight,
            Func<BaseCheckResData, CheckValue2DExtreme, string, Color, string> getValueCrackWidthStrFunc)
        {
            if (extrMinMax == null || extrMinMax.MinMaxValue2D == null)
                return;

            // The delegate gets the extreme's display name (for example "σc") so it can pick which
            // stored result field to show.
            var valueStr = getValueCrackWidthStrFunc?.Invoke(checkResultData, extrMinMax, extrValueName, color);
            if (string.IsNullOrEmpty(valueStr))
            {
                // Fallback headline: the extreme's own value, shown as a ratio whatever the check
                // shows.
                double value = extrMinMax.MinMaxValue2D.Value;
                CheckValueConverter converter = new CheckValueConverter();
                Scene2D.FontPattern fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Bold, Colors.White);
                valueStr = string.Format("{0} {1}", (string)converter.Convert(value, typeof(double), "default", null),
                    converter.Convert(1.0, typeof(string), "signOnly", null));
            }

            // The title combines the resource text, the display name and the model type label of
            // the extreme, for example "… σc, <model type text>".
            var title = string.Format("{0} {1}, {2}", Properties.Resources.ValuePresentedFor, extrValueName, GetModelTypeStr(extrMinMax.ModelType));
            string info = string.Empty;
            if (labelValues != null)
            {
                // An entry keyed exactly "checkValue" seeds the info text; its value falls back to
                // the extreme's "checkvalue" when the tuple holds NaN.
                if (labelValues.Any(c => c.Item2.Equals("checkValue")))
                {
                    var labelValue = labelValues.FirstOrDefault(c => c.Item2.Equals("checkValue"));
                    double checkValue = double.IsNaN(labelValue.Item4) ? extrMinMax.MinMaxValue2D.GetValue("checkvalue") : labelValue.Item4;
                    info = string.Format("{0}: {1} {2}", labelValue.Item3, (string)labelValue.Item1.Convert(checkValue, typeof(double), "default", null),
                        labelValue.Item1.Convert(1.0, typeof(string), "signOnly", null));
                }
                // Each tuple adds one "mark: value unit" line; entries whose value is NaN both in
                // the tuple and in the extreme give null and are skipped, so no line shows NaN.
                foreach (var item in labelValues)
                {
                    string tmpInfo = GetConcreteValueTooltip(extrMinMax, item.Item1, item.Item2, item.Item3, item.Item4);
                    if (!string.IsNullOrEmpty(tmpInfo))
                        info = string.IsNullOrEmpty(info) ? tmpInfo : string.Format("{0}\n{1}", info, tmpInfo);
                }
            }

            // The part name is passed as null when the extreme has no part; the label is anchored
            // at the extreme's point.
            AddLabelExtremeConcreteToScene(matrix, scene, extrMinMax.MinMaxValue2D.Part != null ? extrMinMax.MinMaxValue2D.Part.Name : null,
                extrMinMax.MinMaxValue2D.Point, valueStr, info, title, color, textHeight);
        }
        /// <summary>
        /// Formats one tooltip line. A NaN argument is replaced by the value stored under valueName
        /// in the extreme. If that is also NaN the method returns null, which callers treat as "no
        /// line".
        /// </summary>
        private string GetConcreteValueTooltip(CheckValue2DExtreme extrMinMax, IValueConverter converter, string valueName, 
            string valueMark, double value)
        {
            value = double.IsNaN(value) ? extrMinMax.MinMaxValue2D.GetValue(valueName) : value;
            if (!double.IsNaN(value))
            {
                return string.Format("{0}: {1} {2}", valueMark, (string)converter.Convert(value, typeof(double), "default", null),
                                    converter.Convert(1.0, typeof(string), "signOnly", null));
            }
            return null;
        }
        /// <summary>
        /// Label overload for deflection, where the values are already resolved and no extreme
        /// lookup is needed. It returns without drawing when extrValue is NaN. The tuple entries
        /// hold a converter, a display mark and a value, and NaN entries are left out of the info
        /// block.
        /// </summary>
        private void AddLabelExtremeDeflectionCheck(Matrix matrix, Scene2D scene, IDRDResultNonLinear result, Color color, IList<Tuple<IValueConverter, string, double>> labelValues,
            double extrValue, string extrValueName, IValueConverter extrValueConverter, Point extrPoint, string extrPartName, double textHeight)
        {
            if (double.IsNaN(extrValue))
                return;
            Scene2D.FontPattern fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Bold, Colors.White);
            string extrValStr = string.Format("{0} {1}", (string)extrValueConverter.Convert(extrValue, typeof(double), "default", null),
                                    extrValueConverter.Convert(1.0, typeof(string), "signOnly", null));

            // The model type in the title depends only on the display name: "uz,st" means the
            // short-term (immediate) model, and any other name is labelled LongShort.
            string modelType = extrValueName.Equals("uz,st") ? "ShortShort" : "LongShort";
            var title = string.Format("{0} {1} ({2})", Properties.Resources.ValuePresentedFor, extrValueName, GetModelTypeStr(modelType));
            string info = string.Empty;

            if (labelValues != null)
            {
                foreach (var item in labelValues)
                {
                    string tmpInfo = double.IsNaN(item.Item3) ? null : string.Format("{0}: {1} {2}", item.Item2, (string)item.Item1.Convert(item.Item3, typeof(double), "default", null),
                                        item.Item1.Convert(1.0, typeof(string), "signOnly", null));

                    if (!string.IsNullOrEmpty(tmpInfo))
                        info = string.IsNullOrEmpty(info) ? tmpInfo : string.Format("{0}\n{1}", info, tmpInfo);
                }
            }
            AddLabelExtremeConcreteToScene(matrix, scene, extrPartName, extrPoint, extrValStr, info, title, color, textHeight);
        }
        #endregion

        #region ULS
        #region Concrete
        /// <summary>
        /// Serviceability entry point for concrete labels. It resolves the selected check for the
        /// check type, material and the result's predefined combination, and returns when that
        /// check or the check data is missing. The stress branch fills extrMinMax and the label
        /// values for the common path below. The deflection branch draws its own label and leaves
        /// extrMinMax null. Any other check type throws.
        /// </summary>
        private void AddLabelExtremeConcreteCheck(Scene2D scene, Matrix matrix, DRDDrawingSetup dRDDrawingSetup, IDRDResultNonLinear result, 
            BaseCheckResData checkResultData, IList<MemberPart2D> parts, int increment, CheckSLSType checkType, CheckMaterialType matType, Color color, double textHeight, bool detailScene)
        {
            OneCheck selectedCheck = GetSLSResultCheck(checkType, matType, result.CalcCase.PredefinedCheckCombination);
            if (selectedCheck == null || checkResultData == null)
                return;

            IList<Tuple<IValueConverter, string, string, double>> labelValues = null;
            StressConverter stressConv = new StressConverter();
            CheckValueConverter chvConv = new CheckValueConverter();

            Func<BaseCheckResData, CheckValue2DExtreme, string, Color, string> getValueCrackWidthStrFunc = null;
            CheckValue2DExtreme extrMinMax = null;
            CheckValue2DExtreme extrMinMaxSecond = null;

            double valNAN = double.NaN;

            string extrValueName = string.Empty;
            switch (checkType)
            {
                case CheckSLSType.CheckStress:
                    // The drawing setup decides whether the headline is the utilisation ratio or
                    // the stress itself; this name is also the key GetValueStressLimitationStr
                    // switches on.
                    switch (dRDDrawingSetup.StressLimitationResultType)
                    {
                        case StressLimitationResultType.CheckValue:
                            extrValueName = "σc / σlim";
                            break;
                        case StressLimitationResultType.Sigma:
                            extrValueName = "σc";
                            break;
                        default:
                            throw new NotImplementedException("AddLabelExtremeConcreteCheck");
                    }
                   // The headline is taken from the one-check data (CheckValue or CalculatedValue)
                   // rather than from the extreme.
                   getValueCrackWidthStrFunc = GetValueStressLimitationStr;
                   ConcreteStressCheckResDataOneCheck checkRes = checkResultData as ConcreteStressCheckResDataOneCheck;
                   // With no one-check stress data there is no extreme, so the final call below is
                   // skipped and nothing is drawn.
                   if (checkRes == null)
                       break;
                   // The extreme is searched only among the Wall2D parts, at the given increment
                   // and for the model type stored in the check data.
                   extrMinMax = GetConcreteSLSStressCheckValue(DRDesignSetup, result, selectedCheck,
                                parts.OfType<Wall2D>(), increment, checkRes.ModelType);
                   // The three info lines read the one-check data first. The NaN fallback is for a
                   // null checkRes, in which case the named values "checkvalue", "sigma2" and "fc"
                   // would be read from the extreme instead.
                   labelValues = 
                       new List<Tuple<IValueConverter, string, string, double>>()
                       {
                           new Tuple<IValueConverter, string, string, double>(chvConv, "checkvalue", "σc / σlim", checkRes != null ? checkRes.CheckValue : valNAN),
                           new Tuple<IValueConverter, string, string, double>(stressConv, "sigma2", "σc", checkRes != null ? checkRes.CalculatedValue : valNAN),
                           new Tuple<IValueConverter, string, string, double>(stressConv, "fc", "σlim", checkRes != null ? checkRes.LimitationValue : valNAN)
                       };
                   break;
                case CheckSLSType.Deflection:
                    string valueName = null;
                    extrValueName = null;
                    string modelType = null;
                    IValueConverter extrValueConverter = null;

                    string info = string.Empty;
                    // On a detail scene, the first extreme-value name recorded in the check data
                    // gives the display name. It is kept in info because the next call overwrites
                    // all the out values.
                    if (detailScene && GetLabelExtremeDeflectionCheckValues(checkResultData as DeflectionCheckResData, out valueName, out extrValueName, out modelType, out extrValueConverter))
                        info = extrValueName;
                    // The drawing setup decides valueName, modelType and converter. It returns
                    // false when the requested check is disabled, in which case no deflection
                    // label is drawn.
                    if (GetLabelExtremeDeflectionCheckValues(dRDDrawingSetup, out valueName, out extrValueName, out modelType, out extrValueConverter))
                    {
                        // For example, if the check data lists "utotst" first, info becomes
                        // "uz,st" and replaces the setup's display name, while the value shown
                        // still follows the setup's valueName and modelType.
                        extrValueName = string.IsNullOrEmpty(info) ? extrValueName : info;
                        AddLabelExtremeDeflectionCheck(checkResultData as DeflectionCheckResData, scene, matrix, dRDDrawingSetup, result, parts, increment, color,
                            extrValueConverter, valueName, extrValueName, modelType, textHeight);
                    }
                    break;
                default:
                    throw new NotImplementedException("AddLabelExtremeConcreteCheck");
            }

            if (extrMinMax != null)
                AddLabelExtremeConcreteCheck(matrix, scene, result, checkResultData, extrMinMax, extrMinMaxSecond, color, labelValues, extrValueName,
                    textHeight,  getValueCrackWidthStrFunc);
        }
        /// <summary>
        /// Reads the display settings from the check data's first recorded extreme-value name. It
        /// returns false when there is none or it is empty. The name "utotst" is mapped to "utot"
        /// with the ShortShort model, so it displays as "uz,st"; any other name keeps LongShort.
        /// </summary>
        private bool GetLabelExtremeDeflectionCheckValues(DeflectionCheckResData checkResultData, out string valueName, out string extrValueName, out string modelType,
            out IValueConverter extrValueConverter)
        {
            modelType = "LongShort";
            extrValueName = string.Empty;
            extrValueConverter = null;
            valueName = checkResultData.ExtremeValues != null ? checkResultData.ExtremeValues.FirstOrDefault() : string.Empty;
            if (string.IsNullOrEmpty(valueName))
                return false;

            if (valueName.Equals("utotst"))
            {
                valueName = "utot";
                modelType = "ShortShort";
            }
            GetLabelExtremeDeflectionCheckValues(valueName, modelType, out extrValueName, out extrValueConverter);
            return true;
        }
        /// <summary>
        /// Reads the display settings from the drawing setup. Ratio displays need deflection
        /// checking to be available and the matching setting enabled: either total or increment for
        /// CheckValue, and increment only for DeltaUCheck. A false return means the label is not
        /// drawn. Deformation maps the SLS deflection type to a value name, and only Immediate
        /// switches to ShortShort. Unknown enum values throw.
        /// </summary>
        private bool GetLabelExtremeDeflectionCheckValues(DRDDrawingSetup dRDDrawingSetup, out string valueName, out string extrValueName, out string modelType, out IValueConverter extrValueConverter)
        {
            bool deflectionCheckAvailable = IsDeflectionCheckAvailable();
            CheckDeflectionSetting checkDeflSetting = GetDeflectionSettings(myWsData);
            modelType = "LongShort";
            valueName = "checkValue";
            extrValueName = string.Empty;
            extrValueConverter = new CheckValueConverter();
            switch (dRDDrawingSetup.DeflectionCheckResultType)
            {
                case DeflectionCheckResultType.CheckValue:
                    if (!deflectionCheckAvailable || !(checkDeflSetting.TotalDeflectionCheck || checkDeflSetting.IncrementDeflectionCheck))
                        return false;
                    valueName = "checkvalue";
                    break;
                case DeflectionCheckResultType.DeltaUCheck:
                    if (!deflectionCheckAvailable || !checkDeflSetting.IncrementDeflectionCheck)
                        return false;
                    valueName = "deltaucheck";
                    break;
                case DeflectionCheckResultType.Deformation:
                    switch (dRDDrawingSetup.SLSDeflectionType)
                    {
                        case SLSDeflectionType.Immediate:
                            modelType = "ShortShort";
                            valueName = "utot";
                            break;
                        case SLSDeflectionType.LongTerm:
                            valueName = "ult";
                            break;
                        case SLSDeflectionType.Increment:
                            valueName = "deltau";
                            break;
                        case SLSDeflectionType.Total:
                            valueName = "utot";
                            break;
                        default:
                            throw new NotImplementedException("AddLabelExtremeConcreteCheck");
                    }
                    break;
                default:
                    throw new NotImplementedException("AddLabelExtremeConcreteCheck");
            }
            GetLabelExtremeDeflectionCheckValues(valueName, modelType, out extrValueName, out extrValueConverter);
            return true;
        }
        /// <summary>
        /// Maps a value name to its display name and converter. Ratios use CheckValueConverter and
        /// deflections use DeflectConverter. "utot" shows as "uz" for LongShort and as "uz,st" for
        /// any other model type. Unknown names throw.
        /// </summary>
        private void GetLabelExtremeDeflectionCheckValues(string valueName, string modelType, out string extrValueName, out IValueConverter extrValueConverter)
        {
            switch (valueName)
            {
                case "checkvalue":
                    extrValueName = "uz / uz,lim";
                    extrValueConverter = new CheckValueConverter();
                    break;
                case "deltaucheck":
                    extrValueName = "Δuz / Δuz,lim";
                    extrValueConverter = new CheckValueConverter();
                    break;
                case "utot":
                    extrValueName = modelType == "LongShort" ? "uz" : "uz,st";
                    extrValueConverter = new DeflectConverter();
                    break;
                case "ult":
                    extrValueName = "uz,lt";
                    extrValueConverter = new DeflectConverter();
                    break;
                case "deltau":
                    extrValueName = "Δuz";
                    extrValueConverter = new DeflectConverter();
                    break;
                default:
                    throw new NotImplementedException("GetLabelExtremeDeflectionCheckValues");
            }
        }
        /// <summary>
        /// Picks the headline deflection value from the check data and builds the list of secondary
        /// values. It returns when the data is null or the chosen value is NaN, for example
        /// "checkvalue" while the total deflection check is off.
        /// </summary>
        private void AddLabelExtremeDeflectionCheck(DeflectionCheckResData checkResData, Scene2D scene, Matrix matrix,
            DRDDrawingSetup dRDDrawingSetup, IDRDResultNonLinear result, IList<MemberPart2D> parts, int increment,
            Color color, IValueConverter extrValueConverter, string valueName, string extrValueName, string modelType, double textHeight)
        {
            if (checkResData == null)
                return;

            bool deflectionCheckAvailable = IsDeflectionCheckAvailable();
            CheckDeflectionSetting checkDeflSetting = GetDeflectionSettings(myWsData);
            DeflectConverter deflConvert = new DeflectConverter();
            CheckValueConverter chvConv = new CheckValueConverter();

            double extrValue = double.NaN;
            switch (valueName)
            {
                case "checkvalue":
                    extrValue = checkDeflSetting.TotalDeflectionCheck ? checkResData.CheckValue : double.NaN;
                    break;
                case "deltaucheck":
                    extrValue = checkDeflSetting.IncrementDeflectionCheck ? checkResData.DeltaUCheck : double.NaN;
                    break;
                case "utot":
                    // With the immediate (ShortShort) model, "utot" reads the short-term
                    // deflection Ust instead of Utot.
                    extrValue = modelType == "ShortShort" ? checkResData.Ust : checkResData.Utot;
                    break;
                case "ult":
                    extrValue = checkResData.Ult;
                    break;
                case "deltau":
                    extrValue = checkResData.DeltaU;
                    break;
                default:
                    throw new NotImplementedException("AddLabelExtremeDeflectionCheck");
            }
            if (double.IsNaN(extrValue))
                return;

            List<Tuple<IValueConverter, string, double>> labelValues = new List<Tuple<IValueConverter, string, double>>();

            // Ratio lines appear only when deflection checking is available and the matching
            // setting is on. The four deflection lines are always added, and NaN ones are dropped
            // when formatted.
            if (deflectionCheckAvailable)
            {
                if (checkDeflSetting.TotalDeflectionCheck)
                    labelValues.Add(new Tuple<IValueConverter, string, double>(chvConv, "uz / uz,lim", checkResData.CheckValue));
                if (checkDeflSetting.IncrementDeflectionCheck)
                    labelValues.Add(new Tuple<IValueConverter, string, double>(chvConv, "Δuz / Δuz,lim", checkResData.DeltaUCheck));
            }
            labelValues.Add(new Tuple<IValueConverter, string, double>(deflConvert, "uz,st", checkResData.Ust));
            labelValues.Add(new Tuple<IValueConverter, string, double>(deflConvert, "uz,lt", checkResData.Ult));
            labelValues.Add(new Tuple<IValueConverter, string, double>(deflConvert, "Δuz", checkResData.DeltaU));
            labelValues.Add(new Tuple<IValueConverter, string, double>(deflConvert, "uz", checkResData.Utot));

            AddLabelExtremeDeflectionCheck(matrix, scene, result, color, labelValues,
                extrValue, extrValueName, extrValueConverter, checkResData.Point, checkResData.Name, textHeight);
        }
        /// <summary>
        /// Formats a crack-width headline: "w / wlim" reads the extreme's "checkvalue" as a ratio,
        /// and "w" reads "w" with the crack-width converter. It returns null for NaN so a caller
        /// can fall back. Other names throw.
        /// </summary>
        private string GetValueCrackWidthStr(CheckValue2DExtreme extrMinMax, string valueName, Color color)
        {
            IValueConverter converter = null;
            double extrValue = double.NaN;
            switch (valueName)
            {
                case "w / wlim":
                    extrValue = extrMinMax.MinMaxValue2D.GetValue("checkvalue");
                    converter = new CheckValueConverter();
                    break;
                case "w":
                    extrValue = extrMinMax.MinMaxValue2D.GetValue("w");
                    converter = new CrackWidthConverter();
                    break;
                default:
                    throw new NotImplementedException("GetValueCrackWidthStr");
            }
            if (double.IsNaN(extrValue))
                return null;
            Scene2D.FontPattern fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Bold, Colors.White);
            return string.Format("{0} {1}", (string)converter.Convert(extrValue, typeof(double), "default", null),
                                    converter.Convert(1.0, typeof(string), "signOnly", null));
        }
        /// <summary>
        /// Headline delegate for stress limitation. It returns null unless the data is
        /// ConcreteStressCheckResDataOneCheck, which makes the caller fall back to the extreme's
        /// value. "σc / σlim" shows CheckValue and "σc" shows CalculatedValue with the stress
        /// converter. Other names throw, and NaN gives null.
        /// </summary>
        private string GetValueStressLimitationStr(BaseCheckResData checkResultData, CheckValue2DExtreme extrMinMax, string valueName, Color color)
        {
            ConcreteStressCheckResDataOneCheck checkRes = checkResultData as ConcreteStressCheckResDataOneCheck;
            if (checkRes == null)
                return null;
            IValueConverter converter = null;
            double extrValue = double.NaN;
            switch (valueName)
            {
                case "σc / σlim":
                    extrValue = checkRes.CheckValue;
                    converter = new CheckValueConverter();
                    break;
                case "σc":
                    extrValue = checkRes.CalculatedValue;
                    converter = new StressConverter();
                    break;
                default:
                    throw new NotImplementedException("GetValueStressLimitationStr");
            }
            if (double.IsNaN(extrValue))
                return null;
            Scene2D.FontPattern fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Bold, Colors.White);
            return string.Format("{0} {1}", (string)converter.Convert(extrValue, typeof(double), "default", null),
                                    converter.Convert(1.0, typeof(string), "signOnly", null));
        }
        #endregion

        #region Reinforcement and tendons
        /// <summary>
        /// Passes every reinforcement of the member as the bars to label.
        /// </summary>
        private Scene2D GetResultSceneReinforcementCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, ReinforcementUlsResultType reinfUlsResultType, out Scene2D sceneLegend)
        {
            return GetResultSceneReinforcementCheck(model2D, checkSetupData, dRDDrawingSetup,
                paletteSetting, model2D.Member.AllReinforcements.ToList(), reinfUlsResultType, out sceneLegend);
        }
        /// <summary>
        /// Passes every tendon of the member as the tendons to label.
        /// </summary>
        private Scene2D GetResultSceneTendonCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, ReinforcementUlsResultType reinfUlsResultType, out Scene2D sceneLegend)
        {
            return GetResultSceneTendonCheck(model2D, checkSetupData, dRDDrawingSetup,
                paletteSetting, model2D.Member.AllTendons.ToList(), reinfUlsResultType, out sceneLegend);
        }
        /// <summary>
        /// Builds the tendon ULS scene. Without a result, or with a result that has none, it
        /// returns the not-calculated scene. If the repository returns no scene it returns an empty
        /// one. Otherwise it adds input loads, reinforcement with result diameters, member names
        /// and extreme labels, each only when the setup asks for it and in that order.
        /// </summary>
        private Scene2D GetResultSceneTendonCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, IList<ITendon2D> tendons, ReinforcementUlsResultType reinfUlsResultType, out Scene2D sceneLegend)
        {
            sceneLegend = null;

            // Tendon results are taken from the reinforcement combination type, the same as for
            // the reinforcement scene.
            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D,
                checkSetupData, CombinationType.Reinforcement, null);

            if (result != null && result.HasResult)
            {
                CheckResultsData checkResultsData = null;
                // Create scene
                Scene2D retScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData, 
                    result, CreateScenesUlsStrengthTendon,
                    out sceneLegend);
                if (retScene == null)
                    return new Scene2D();
                // The increment index resolved from the result and setup is used for the labels,
                // while the input load overlay gets the raw index and arc-length type from the
                // setup.
                var actIncrIndex = GetActualIncrementIndexFromSetup(result, checkSetupData);
                if (dRDDrawingSetup.DrawInputLoad)
                    PresentInputLoad(model2D, result, retScene, checkSetupData, dRDDrawingSetup, paletteSetting,
                        checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
                if (dRDDrawingSetup.DrawReinfocement)
                {
                    DRModel2DPresenterSetup drawingSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    drawingSetup.DrawReinforcement = true;
                    drawingSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, retScene, drawingSetup);
                }
                if (dRDDrawingSetup.DisplayMemberLabel)
                    PresentMemberNames(model2D, retScene, dRDDrawingSetup, paletteSetting);
                if (checkSetupData.ResultLabelExtreme != DRDCheckResultFlags.None)
                {
                    // The label transform stretches the vertical axis by ExceededScaleZ, so a
                    // point (x, z) maps to (x, z·ExceededScaleZ); the not-calculated scene gets
                    // the same factor.
                    Matrix matrix = new Matrix();
                    matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                    // The drawing setup's ULS result type is converted to an element result type
                    // and passed as both the minimum and maximum result selectors.
                    Element1DResultType resType = (Element1DResultType)GetElement1DValue(dRDDrawingSetup.ReinforcementUlsResultType);
                    AddLabelExtremeTendon(retScene, matrix, result, tendons, actIncrIndex, (int)resType, (int)resType, true, true, null, checkSetupData.LabelExtremeTextHeight);
                }
                return retScene;
            }
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }
        /// <summary>
        /// Builds the reinforcement ULS scene in the same way as the tendon scene, with the
        /// reinforcement scene factory and bar labels in place of the tendon ones.
        /// </summary>
        private Scene2D GetResultSceneReinforcementCheck(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting, IList<IReinforcement2D> bars, ReinforcementUlsResultType reinfUlsResultType, out Scene2D sceneLegend)
        {
            sceneLegend = null;

            IDRDResultNonLinear result = GetDRDResultForDrawing(model2D,
                checkSetupData, CombinationType.Reinforcement, null);

            // No check results data is passed; the scene depends only on the nonlinear result and
            // the setups.
            if (result != null && result.HasResult)
            {
                CheckResultsData checkResultsData = null;

                // Create scene
                Scene2D retScene = GetResultSceneFromRepository(model2D, checkSetupData, dRDDrawingSetup, paletteSetting, checkResultsData,
                    result, CreateScenesUlsStrengthReinforcement,
                    out sceneLegend);
                if (retScene == null)
                    return new Scene2D();
                var actIncrIndex = GetActualIncrementIndexFromSetup(result, checkSetupData);
                if (dRDDrawingSetup.DrawInputLoad)
                    PresentInputLoad(model2D, result, retScene, checkSetupData, dRDDrawingSetup, paletteSetting,
                        checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType);
                if (dRDDrawingSetup.DrawReinfocement)
                {
                    DRModel2DPresenterSetup drawingSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                    drawingSetup.DrawReinforcement = true;
                    drawingSetup.ReinforcementResultDiameter = true;
                    DRModel2DPresenter.PresentReinforcementInParts(model2D, retScene, drawingSetup);
                }
                if (dRDDrawingSetup.DisplayMemberLabel)
                    PresentMemberNames(model2D, retScene, dRDDrawingSetup, paletteSetting);
                // Extreme labels are added only when at least one result-label flag is set in the
                // check setup.
                if (checkSetupData.ResultLabelExtreme != DRDCheckResultFlags.None)
                {
                    Matrix matrix = new Matrix();
                    matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);

                    Element1DResultType resType = (Element1DResultType)GetElement1DValue(dRDDrawingSetup.ReinforcementUlsResultType);
                    AddLabelExtremeReinforcement(retScene, matrix, result, bars, actIncrIndex, (int)resType, (int)resType, true, true, null, checkSetupData.LabelExtremeTextHeight);    
                }
                return retScene;
            }
            return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
        }
        #endregion
        #endregion
    }
}
