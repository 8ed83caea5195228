/*
 * Builds the texts for extreme-value labels on reinforcement, tendon and crack width results and
 * places those labels in a 2D scene. The two tooltip builders read a per-element dictionary of
 * values and add one line of the form "symbol: number suffix" for each key they find, using
 * GetElement1DValueName for the symbols. The SLS check helpers fetch the check that matches the
 * current design setup and data. The reinforcement overload at the bottom uses that check to get
 * the extreme value, then hands it to the per-label method, which formats the value text, caption
 * and tooltip and passes them to the scene placement call. Crack width labels are built the same
 * way from a crack width result record.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Collections;
using System.Collections.Generic;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.WsBasicTypes;
using CI.CommonUI;
using CI.Common.UnitConverters;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using System.Windows.Interop;
using CI.GraphicModel;
using SyneLin.DRDesignCalculator.Message;
using SyneLin.Controls;
using SyneLin.WsLibCssService;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Input;
using PrideZa.Diagnostics;
using DRDModeler.Data;
using System.Text;

namespace DRDModeler.DRDPlugIn
{
  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
  {
    /// <summary>
    /// Returns null when there is no dictionary or it is empty. A dictionary that holds none of the
    /// listed keys gives string.Empty instead, so callers can tell "no data" from "nothing to
    /// show".
    /// </summary>
    private string GetLabelExtremeReinforcementToolTip(Element1DValues allValues, bool isBondResult)
    {
      if (allValues == null || allValues.Values == null || allValues.Values.Count == 0)
      {
        return null;
      }
      // New converters are made on each call. In every line below, the converter formats the
      // number with the "default" parameter. A second call with 1.0 and the "signOnly" parameter
      // supplies the text printed after the number.
      CheckValueConverter checkConv = new CheckValueConverter();
      StrainConverter stConv = new StrainConverter();
      StressConverter sConv = new StressConverter();
      ReinforcementSlipConverter bondSlipConv = new ReinforcementSlipConverter();
      ForceConverter forceConv = new ForceConverter();

      // The first matching key in each branch sets the text without a leading newline. Each later
      // match rebuilds the string as the existing text, a newline and the new line, so the tooltip
      // order follows the order of these checks.
      var text = string.Empty;
      // One variable serves as the out target for every dictionary lookup and is overwritten each
      // time a key is found.
      double value = 0;


      // The flag picks the key set. With bond results the order is bond stress, slip, total force,
      // then the three check ratios. Otherwise it is stress, strain, then the three ratios.
      if (isBondResult)
      {
        if (allValues.Values.TryGetValue(Element1DValue.T_BondStress, out value))
        {
          text = string.Format("{0}: {1} {2}", GetElement1DValueName(Element1DValue.T_BondStress),
                                      (string)sConv.Convert(value, typeof(double), "default", null), sConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        // Slip lines appear only when the advanced module is available. The availability test
        // comes first, so without the module the key is never read, even if it is present.
        if (DRDesignTemplatesTools.AdvancedModuleAvailable() && allValues.Values.TryGetValue(Element1DValue.T_Slipp, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_Slipp),
                                      (string)bondSlipConv.Convert(value, typeof(double), "default", null), bondSlipConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        // This key is formatted with the force converter and shown under the "F tot" symbol, so
        // its value appears as a force, not a stress.
        if (allValues.Values.TryGetValue(Element1DValue.T_Stress, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_Stress),
                                      (string)forceConv.Convert(value, typeof(double), "default", null), forceConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.T_StressLimitCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_StressLimitCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.T_BondStressCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_BondStressCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (DRDesignTemplatesTools.AdvancedModuleAvailable() && allValues.Values.TryGetValue(Element1DValue.T_SlippCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_SlippCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
      }
      else
      {
        // In the non-bond branch the stress line starts the text. If RI_Stress is missing, the
        // strain line is appended to the still-empty text.
        if (allValues.Values.TryGetValue(Element1DValue.RI_Stress, out value))
        {
          text = string.Format("{0}: {1} {2}", GetElement1DValueName(Element1DValue.RI_Stress),
                  (string)sConv.Convert(value, typeof(double), "default", null), sConv.Convert(1.0, typeof(string), "signOnly", null));
        }

        if (allValues.Values.TryGetValue(Element1DValue.RI_Strain, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_Strain),
                                      (string)stConv.Convert(value, typeof(double), "default", null), stConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StressReqRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StressReqRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StressYieldRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StressYieldRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StrainReqRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StrainReqRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
      }

      return text;
    }

    /// <summary>
    /// Mirrors the reinforcement tooltip key for key, with the same converters, order and
    /// null/empty rules, but reads tendon values. Identical dictionaries give identical text, so a
    /// change made to one builder needs the same change in the other to keep both tooltips aligned.
    /// </summary>
    private string GetLabelExtremeTendonToolTip(Element1DTendonValues allValues, bool isBondResult)
    {
      if (allValues == null || allValues.Values == null || allValues.Values.Count == 0)
      {
        return null;
      }
      CheckValueConverter checkConv = new CheckValueConverter();
      StrainConverter stConv = new StrainConverter();
      StressConverter sConv = new StressConverter();
      ReinforcementSlipConverter bondSlipConv = new ReinforcementSlipConverter();
      ForceConverter forceConv = new ForceConverter();

      var text = string.Empty;
      double value = 0;


      if (isBondResult)
      {
        if (allValues.Values.TryGetValue(Element1DValue.T_BondStress, out value))
        {
          text = string.Format("{0}: {1} {2}", GetElement1DValueName(Element1DValue.T_BondStress),
                                      (string)sConv.Convert(value, typeof(double), "default", null), sConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (DRDesignTemplatesTools.AdvancedModuleAvailable() && allValues.Values.TryGetValue(Element1DValue.T_Slipp, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_Slipp),
                                      (string)bondSlipConv.Convert(value, typeof(double), "default", null), bondSlipConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.T_Stress, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_Stress),
                                      (string)forceConv.Convert(value, typeof(double), "default", null), forceConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.T_StressLimitCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_StressLimitCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.T_BondStressCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_BondStressCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (DRDesignTemplatesTools.AdvancedModuleAvailable() && allValues.Values.TryGetValue(Element1DValue.T_SlippCheckRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.T_SlippCheckRatio),
                                      (string)(string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
      }
      else
      {
        if (allValues.Values.TryGetValue(Element1DValue.RI_Stress, out value))
        {
          text = string.Format("{0}: {1} {2}", GetElement1DValueName(Element1DValue.RI_Stress),
                  (string)sConv.Convert(value, typeof(double), "default", null), sConv.Convert(1.0, typeof(string), "signOnly", null));
        }

        if (allValues.Values.TryGetValue(Element1DValue.RI_Strain, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_Strain),
                                      (string)stConv.Convert(value, typeof(double), "default", null), stConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StressReqRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StressReqRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StressYieldRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StressYieldRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
        if (allValues.Values.TryGetValue(Element1DValue.RI_StrainReqRatio, out value))
        {
          text = string.Format("{0}\n{1}: {2} {3}", text, GetElement1DValueName(Element1DValue.RI_StrainReqRatio),
                                      (string)checkConv.Convert(value, typeof(double), "default", null), checkConv.Convert(1.0, typeof(string), "signOnly", null));
        }
      }

      return text;
    }

    /// <summary>
    /// Maps value keys to the short symbols used in tooltips. Any key not listed falls back to the
    /// enum member's name through ToString, so a new key still shows something readable.
    /// </summary>
    private string GetElement1DValueName(Element1DValue value)
    {
      switch (value)
      {

        case Element1DValue.RI_StressReqRatio: return "σs / σs,lim";
        case Element1DValue.RI_StressYieldRatio: return "σs / σs,yield";
        case Element1DValue.RI_StrainReqRatio: return "εs / εs,lim";
        case Element1DValue.RI_Stress: return "σs";
        case Element1DValue.RI_Strain: return "εs";
        case Element1DValue.T_BondStress: return "τb";
        case Element1DValue.T_Slipp: return "δ";
        case Element1DValue.T_Slip: return "Fa";
        case Element1DValue.T_Stress: return "F tot";
        case Element1DValue.T_StressLimitCheckRatio: return "F tot/F lim";
        case Element1DValue.T_BondStressCheckRatio: return "τb/fbd";
        case Element1DValue.T_SlippCheckRatio: return "δ/δ lim";
        case Element1DValue.WL_EffectiveCoeff: return "ρ eff";
        case Element1DValue.WL_GeomCoeff: return "ρ geom";
        default: return value.ToString();
      }
    }

    /// <summary>
    /// Builds check data from the header's design code and asks the dispatcher for the SLS checks
    /// of the given type and material. With the None combination it returns the first check.
    /// Otherwise it returns the first check whose predefined combination, cast to int, equals the
    /// argument. For example, with checks for combinations [1, 2, 2] and an argument of 2, the
    /// first check with 2 is returned. It returns null when the list is null or empty, or when
    /// nothing matches.
    /// </summary>
    private OneCheck GetSLSResultCheck(CheckSLSType checkType, CheckMaterialType matType, int predefinedCheckCombination)
    {
      CheckData checkData = new CheckData(myWsData.HeaderData.DesignCode);
      var checks = CheckDispatcher.GetSLSResultChecks(this.DRDesignSetup, this.DataWs, checkType, matType, checkData);
      // The combination is compared as an int because callers pass the enum value already cast.
      if (predefinedCheckCombination == (int)SyneLin.DRDesign.PredefinedCombination.None)
      {
        return (checks != null && checks.Any())
          ? checks.FirstOrDefault() : null;
      }

      return (checks != null && checks.Any())
        ? checks.FirstOrDefault(ch => (int)ch.PredefinedCheck == predefinedCheckCombination) : null;
    }

    /// <summary>
    /// Creates the stress limitation CheckValue2D object for the concrete stress check
    /// </summary>
    private CheckValue2D GetCheckValue2D(CheckSLSType checkType, CheckMaterialType matType, int predefinedCheckCombination)
    {
      // Looks up the concrete stress check for the requested combination and wraps its name,
      // reference and setup coefficient in a 2D stress limitation value. It returns null when no
      // such check exists.
      var chBase = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, predefinedCheckCombination);
      if (chBase != null)
      {
        return new StressLimitationCheckValue2D(chBase.CheckName, chBase.CheckReference,
            SetupCoefficient.GetValue(DRDesignSetup, chBase.CheckReference));
      }
      return null;
    }
    /// <summary>
    /// Draws one reinforcement stress check label. Values come from the one-check result data when
    /// checkResultData is that type; otherwise they come from the extreme record's values.
    /// extremeValue picks between the check ratio and the steel stress, and any other value throws.
    /// </summary>
    private void AddLabelExtremeReinforcementCheck(Matrix matrix, CI.SceneDrw2D.Scene2D scene, IDRDResultNonLinear result, BaseCheckResData checkResultData,
     CheckDispatcher.CheckValue1DExtreme extrMinMax, Color color, int extremeValue, double textHeight)
    {
      // Returns without drawing when there is no extreme record or no value inside it, so the
      // dereferences below are never reached with nulls.
      if (extrMinMax == null || extrMinMax.MinMaxValue1D == null)
      {
        return;
      }
      ReinforcementStressCheckResDataOneCheck reinforcementStressCheckResDataOneCheck = checkResultData as ReinforcementStressCheckResDataOneCheck;
      // This starting value and converter are only defaults. Every non-throwing case below assigns
      // both again.
      double value = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.CheckValue : extrMinMax.MinMaxValue1D.Value;
      IValueConverter convert = new CheckValueConverter();
      switch (extremeValue)
      {
        case (int)StressLimitationResultType.CheckValue:
          {
            value = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.CheckValue : extrMinMax.MinMaxValue1D.Value;
            convert = new CheckValueConverter();
            break;
          }
        case (int)StressLimitationResultType.Sigma:
          {

            // For the stress case without one-check data, the value is read by the name "sigmas"
            // from the extreme record rather than from its main Value, which holds the ratio.
            value = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.CalculatedValue : extrMinMax.MinMaxValue1D.GetValue("sigmas");
            convert = new StressConverter();
            break;
          }
        default:
          {
            throw new System.NotImplementedException("AddLabelExtremeReinforcementCheck");
          }
      }
      // The visible label text is the formatted number followed by the converter's sign-only
      // suffix.
      string text; text = string.Format("{0} {1}", (string)convert.Convert(value, typeof(double), "default", null), convert.Convert(1.0, typeof(string), "signOnly", null));
      GLConverter fontSizeConvert = new GLConverter();

      CI.SceneDrw2D.Scene2D.FontPattern fontPattern = new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, color, CI.SceneDrw2D.Scene2D.FontStyle.Normal, Colors.White);

      // The caption joins a resource prefix, the fixed ratio symbol and the long/short term text.
      // GetModelTypeStr throws for any model type it does not know, so an unexpected ModelType
      // stops label creation here.
      string label = String.Format("{0} {1}, {2}", Properties.Resources.ValuePresentedFor, "σs / σlim", GetModelTypeStr(extrMinMax.ModelType));
      string tooltip = string.Empty;

      // The tooltip always shows ratio, stress and limit, whichever of the two the label itself
      // shows. Each line is skipped when its value is NaN. For example, a NaN ratio with a stress
      // of 250 and a limit of 400 gives "σs: 250 …" followed by a newline and "σlim: 400 …".
      double value2 = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.CheckValue : extrMinMax.MinMaxValue1D.Value;

      CheckValueConverter convert2 = new CheckValueConverter();
      if (!double.IsNaN(value2))
      {
        tooltip = string.Format("σs / σlim: {0} {1}", (string)convert2.Convert(value2, typeof(double), "default", null), convert2.Convert(1.0, typeof(string), "signOnly", null));
      }

      double value3 = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.CalculatedValue : extrMinMax.MinMaxValue1D.GetValue("sigmas");
      StressConverter convert3 = new StressConverter();
      if (!double.IsNaN(value3))
      {
        // Whichever line comes first has no leading newline. Later lines are joined to the earlier
        // ones with "\n".
        tooltip = (string.IsNullOrEmpty(tooltip)) ? string.Format("σs: {0} {1}", (string)convert3.Convert(value3, typeof(double), "default", null), convert3.Convert(1.0, typeof(string), "signOnly", null))
          : string.Format("{0}\n{1}", tooltip, string.Format("σs: {0} {1}", (string)convert3.Convert(value3, typeof(double), "default", null), convert3.Convert(1.0, typeof(string), "signOnly", null)));
      }

      // Without one-check data, the limit is read by the name "fy" from the extreme record. It is
      // formatted with the stress converter, the same one used for the stress line.
      double value4 = (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.LimitationValue : extrMinMax.MinMaxValue1D.GetValue("fy");
      if (!double.IsNaN(value4))
      {
        tooltip = (string.IsNullOrEmpty(tooltip)) ? string.Format("σlim: {0} {1}", (string)convert3.Convert(value4, typeof(double), "default", null), convert3.Convert(1.0, typeof(string), "signOnly", null))
          : string.Format("{0}\n{1}", tooltip, string.Format("σlim: {0} {1}", (string)convert3.Convert(value4, typeof(double), "default", null), convert3.Convert(1.0, typeof(string), "signOnly", null)));
      }

      // The label is anchored at the reinforcement and position recorded in the extreme.
      AddLabelExtremeReinforcementToScene(matrix, scene, extrMinMax.MinMaxValue1D.Reinforcement, extrMinMax.MinMaxValue1D.Position, text, tooltip, label,
         color, textHeight);
    }

    /// <summary>
    /// Draws one crack width label. The lowercase key extremeValue selects both the result field
    /// and the converter. Unknown keys throw, and a NaN field draws nothing.
    /// </summary>
    private void AddLabelExtremeCrackWidthCheck(Matrix matrix, CI.SceneDrw2D.Scene2D scene, CrackWidthCheckResData resData,
     Color color, string extremeValue, string extremeValueName, double textHeight)
    {
      if (resData == null)
      {
        return;
      }
      IValueConverter convert = null;
      double value = double.NaN;

      switch (extremeValue)
      {
        case "checkvalue":
          {
            value = resData.CheckValue;
            convert = new CheckValueConverter();
            break;
          }
        // The "st" and "lt" keys select the short-term and long-term check ratios, which are
        // formatted like the overall ratio.
        case "checkvaluest":
          {
            value = resData.WstCheckValue;
            convert = new CheckValueConverter();
            break;
          }
        case "checkvaluelt":
          {
            value = resData.WltCheckValue;
            convert = new CheckValueConverter();
            break;
          }
        case "wst":
          {
            value = resData.Wst;
            convert = new CrackWidthConverter();
            break;
          }
        case "wsttot":
          {
            value = resData.Wsttot;
            convert = new CrackWidthConverter();
            break;
          }
        case "wtot":
          {
            value = resData.Wtot;
            convert = new CrackWidthConverter();
            break;
          }
        case "wlt":
          {
            value = resData.Wlt;
            convert = new CrackWidthConverter();
            break;
          }
        // Sr is formatted with the length converter, not the crack width converter.
        case "sr":
          {
            value = resData.Sr;
            convert = new PLConverter();
            break;
          }
        default:
          {
            throw new System.NotImplementedException("AddLabelExtremeCrackWidthCheck");
          }
      }


      if (double.IsNaN(value) || convert == null)
      {
        return;
      }

      string text = string.Format("{0} {1}", (string)convert.Convert(value, typeof(double), "default", null), convert.Convert(1.0, typeof(string), "signOnly", null));
      // The caption uses the display name passed in by the caller, not the selection key.
      string label = string.Format("{0} {1}", Properties.Resources.ValuePresentedFor, extremeValueName);

      // The crack width settings decide whether the short-term ratio line is shown. The other
      // tooltip lines depend only on their values not being NaN.
      CheckCrackWidthSetting crackWidthSettings = CheckDispatcher.GetCrackWidthSettings(myWsData);
      string tooltip = string.Empty;

      // value2 is a scratch string. It holds each tooltip line before that line is appended.
      string value2 = string.Empty;

      CheckValueConverter convert2 = new CheckValueConverter();
      if (crackWidthSettings.WstCheck && !double.IsNaN(resData.WstCheckValue))
      {
        tooltip =
            string.Format("w / wlim: {0} {1}", (string)convert2.Convert(resData.WstCheckValue, typeof(double), "default", null),
            convert2.Convert(1.0, typeof(string), "signOnly", null));
      }

      CrackWidthConverter convert3 = new CrackWidthConverter();
      // The tooltip lines follow in this order: ratio, total crack width, steel strain (from
      // Epss), mean concrete strain, effective reinforcement ratio. The first present line starts
      // the text and later ones are joined with "\n".
      if (!double.IsNaN(resData.Wtot))
      {
        value2 = string.Format("w: {0} {1}", (string)convert3.Convert(resData.Wtot, typeof(double), "default", null), convert3.Convert(1.0, typeof(string), "signOnly", null));
        tooltip = (string.IsNullOrEmpty(tooltip)) ? value2
          : string.Format("{0}\n{1}", tooltip, value2);
      }
      StrainConverter convert4 = new StrainConverter();
      if (!double.IsNaN(resData.Epss))
      {
        value2 = string.Format("ε1: {0} {1}", (string)convert4.Convert(resData.Epss, typeof(double), "default", null), convert4.Convert(1.0, typeof(string), "signOnly", null));
        tooltip = (string.IsNullOrEmpty(tooltip)) ? value2
          : string.Format("{0}\n{1}", tooltip, value2);
      }
      if (!double.IsNaN(resData.Epscm))
      {
        value2 = string.Format("εcm: {0} {1}", (string)convert4.Convert(resData.Epscm, typeof(double), "default", null), convert4.Convert(1.0, typeof(string), "signOnly", null));
        tooltip = (string.IsNullOrEmpty(tooltip)) ? value2
          : string.Format("{0}\n{1}", tooltip, value2);
      }
      CoeffConverter convert8 = new CoeffConverter();
      if (!double.IsNaN(resData.Roeff))
      {
        value2 = string.Format("ρeff: {0} {1}", (string)convert8.Convert(resData.Roeff, typeof(double), "default", null), convert8.Convert(1.0, typeof(string), "signOnly", null));
        tooltip = (string.IsNullOrEmpty(tooltip)) ? value2
          : string.Format("{0}\n{1}", tooltip, value2);
      }

      // Crack width labels are anchored by the result's name and point, not by a reinforcement
      // object.
      AddLabelExtremeToScene(matrix, scene, resData.Name, resData.Point, text, tooltip, label, color, textHeight);

    }

    /// <summary>
    /// Turns the model type code into localized text. string.Equals here is case-sensitive, so only
    /// the exact codes "LongShort" and "ShortShort" match. Any other string throws
    /// NotImplementedException, and a null argument throws at the Equals call.
    /// </summary>
    private static string GetModelTypeStr(string modelType)
    {
      if (modelType.Equals("LongShort"))
      {
        return Properties.Resources.LongTermEffect;
      }
      else if (modelType.Equals("ShortShort"))
      {
        return Properties.Resources.ShortTermEffect;
      }
      throw new System.NotImplementedException("GetModelTypeStr");
    }


    /// <summary>
    /// Looks up the reinforcement stress check without a predefined combination and lets the
    /// dispatcher find the extreme check value over the given reinforcement at the given increment.
    /// It then draws that extreme in black. The method returns true whether or not a check or an
    /// extreme was found.
    /// </summary>
    private bool AddLabelExtremeReinforcementCheck(CI.SceneDrw2D.Scene2D scene, Matrix matrix, IDRDResultNonLinear result,
     IList<IReinforcement2D> reinforcement, int increment, int extremeValue, int presentValue, bool addMaximum, bool addMinimum, BaseCheckResData checkResultData,
     double textHeight)
    {
      OneCheck check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, (int)SyneLin.DRDesign.PredefinedCombination.None);
      if (check != null)
      {
        StressLimitationCheckValue1D checkValue1D = new StressLimitationCheckValue1D(check.CheckName, SetupCoefficient.GetValue(DRDesignSetup, check.CheckReference));
        CheckDispatcher.CheckValue1DExtreme checkValue1DExtreme;
        ReinforcementStressCheckResDataOneCheck reinforcementStressCheckResDataOneCheck = checkResultData as ReinforcementStressCheckResDataOneCheck;
        {
          // The model type comes from the one-check result data when it is present; otherwise null
          // is passed, and the dispatcher works without a model type.
          checkValue1DExtreme = CheckDispatcher.GetReinforcementSLSCheckValue(DRDesignSetup, result, check, reinforcement, increment,
          (reinforcementStressCheckResDataOneCheck != null) ? reinforcementStressCheckResDataOneCheck.ModelType : null);
        }
        if (checkValue1DExtreme != null)
        {
          AddLabelExtremeReinforcementCheck(matrix, scene, result, checkResultData, checkValue1DExtreme, Colors.Black,
                 extremeValue, textHeight);
        }
      }
      return true;
    }
  }
}
