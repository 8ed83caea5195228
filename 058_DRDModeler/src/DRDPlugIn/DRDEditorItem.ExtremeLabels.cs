/*
 * Builds labelled extreme-value marks for a 2D result scene. For a concrete element, a
 * reinforcement bar or a tendon, it takes the min/max record of a result and picks a unit
 * converter by the value kind. It then formats the value text and a multi-line tooltip, and
 * inserts a small block of text plus a pixel mark at the transformed location. Concrete labels run
 * AddLabelExtremeConcrete, then AddLabelExtremeConcreteToScene, then AddLabelExtremeMark. Bar and
 * tendon labels run from the bool entry points through the overload that finds the extreme via
 * DROveralResultPresenter, then the formatting overload, then the ToScene method that resolves
 * name and point, and finally AddLabelExtremeToScene. Value kinds with no converter case produce
 * no label, and the matrix is applied only at insertion, so tooltip positions stay in model
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CI.BasicTypes;

using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using SyneLin.WsBaseCore;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.AutoDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using DRDModeler.DRDPlugIn.Nodes;
using CI.Common.Details;
using CI.ConcreteSetup;

using System.ServiceModel;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Media.Effects;
using System.Windows.Documents;

using DRDModeler.DRDPlugIn.Print;
using DRDModeler.DRDPlugIn.ldDialogs;
using DRDModeler.DRDPlugIn.FileExport;
using Newtonsoft.Json;
using PrideZa.License;

namespace DRDModeler.DRDPlugIn
{
  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
  {
        /// <summary>
        /// Labels one concrete extreme point. The extreme record gives the location and the part,
        /// while the number shown is the extremeValue entry read from the full value set at that
        /// point. That same value set feeds the tooltip lines for the selected check table.
        /// </summary>
        void AddLabelExtremeConcrete(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, SyneLin.DRDesignCalculator.Result.MinMaxValue2D extrMinMax, Element2DValue extremeValue, string headerTooltip, Color color, double textHeight, CheckSetupData.TypeTable selectedTable)
        {
            // No extreme was found for this result, so nothing is drawn.
            if (extrMinMax == null)
                return;

            Element2DValues allValues = result.GetElement2DValues(extrMinMax);
            IValueConverter converter = null;

            // The converter formats both the number and its unit sign. Any kind not listed returns
            // without drawing, which also keeps converter non-null below.
            switch (extremeValue)
            {
                case Element2DValue.PrincipalStressC: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.StressX: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.StressY: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.StressXY: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.PrincipalStressT_1: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.PrincipalStressT_2: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element2DValue.StrainX: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.StrainY: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.StrainXY: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.StrainSharpBending_reinf_1: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.StrainSharpBending_reinf_2: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.StrainSharpBending_c: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element2DValue.UtilisationC:
                case Element2DValue.UtilisationCPerm: converter = new CI.Common.UnitConverters.CheckValueConverter(); break;
                case Element2DValue.kc2: converter = new CI.Common.UnitConverters.CoeffConverter(); break;
                                             default: return;
            }

            // TryGetValue resets the out value to 0 when the key is missing. The fallback to the
            // extreme record's own value must therefore be reassigned after the call, not only set
            // before it.
            double criteriaResult = extrMinMax.Value;
            if (!allValues.Values.TryGetValue(extremeValue, out criteriaResult))
                criteriaResult = extrMinMax.Value;
            // The value text is the converted number followed by the unit sign, obtained by
            // converting 1.0 with the signOnly parameter, giving "<number> <unit>".
            string valueStr = string.Format("{0} {1}", converter.Convert(criteriaResult, typeof(double), "default", null), converter.Convert(1.0, typeof(string), "signOnly", null));
            // kc2 is a coefficient, so its label drops the unit part and shows only the converted
            // number.
            string valueStr2 = extremeValue == Element2DValue.kc2 ? string.Format("{0}", converter.Convert(criteriaResult, typeof(double), "default", null)) : valueStr;

            //tooltip for value present
            string toolTip = GetLabelExtremeConcreteToolTip(allValues, selectedTable);

            // The part name is read, through a cast to Model2DBase, only when the extreme has a
            // part. A null name leaves the member and position lines out of the tooltip.
            AddLabelExtremeConcreteToScene(matrix, scene, extrMinMax.Part != null ? ((Model2DBase)extrMinMax.Part).Name : null, extrMinMax.Point, valueStr2, toolTip, headerTooltip, color, textHeight);
            
        }

       
        /// <summary>
        /// Assembles the final tooltip for a concrete mark and inserts it. The lines run in this
        /// order: header, member and position, then the value lines from
        /// GetLabelExtremeConcreteToolTip.
        /// </summary>
        void AddLabelExtremeConcreteToScene(Matrix matrix, CI.SceneDrw2D.Scene2D scene, string partName, System.Windows.Point point, string valueStr, string tooltip, string headerTooltip, Color color, double textHeight)
        {
            CI.Common.UnitConverters.GLConverter lengthConv = new CI.Common.UnitConverters.GLConverter();
            if (!string.IsNullOrEmpty(partName))
            {
                // Position uses the untransformed model point, converted by the length converter,
                // with one unit sign after both coordinates, as "<Member>: name" then "<Position>:
                // x; y unit".
                string str = string.Format("{0}: {1}\n{2}: {3}; {4} {5}", Properties.Resources.Member, partName, Properties.Resources.Position,
                    lengthConv.Convert(point.X, typeof(double), "default", null), lengthConv.Convert(point.Y, typeof(double), "default", null),
                    lengthConv.Convert(1.0, typeof(string), "signOnly", null));
                // Member and position go before any existing value tooltip; with no value tooltip
                // they form the whole tooltip.
                tooltip = string.IsNullOrEmpty(tooltip) ? str : string.Format("{0}\n{1}", str, tooltip);
            }

            // The block is built before the check below, so it is created even when it is not
            // inserted.
            CI.SceneDrw2D.Scene2D markBlock = AddLabelExtremeMark(valueStr, color, textHeight);

            // The mark is inserted only when a tooltip exists. With no part name and no value
            // lines, such as a check table with no matching entries, nothing appears in the scene.
            if (!string.IsNullOrEmpty(tooltip))
            {
                tooltip = !string.IsNullOrEmpty(headerTooltip) ? string.Format("{0}\n{1}", headerTooltip, tooltip) : tooltip;
                // The text and mark sit at the block origin, so inserting at the transformed point
                // centres the label on the extreme. Scale 1.0 and rotation 0.0 leave the block as
                // built.
                scene.AddBlockInsert(markBlock, 1.0, 0.0, matrix.Transform(point), tooltip, null, "");
            }
        }


        /// <summary>
        /// Builds the mark block: value text centred at the block origin and a pixel mark at the
        /// same origin, both in the given color, with the font pattern also carrying white.
        /// </summary>
        private CI.SceneDrw2D.Scene2D AddLabelExtremeMark(string valueStr, Color color, double textHeight)
        {
            CI.SceneDrw2D.Scene2D.FontPattern markFontPattern;
            double markTextHeight;

            // A NaN text height selects the default style: bold text with the fixed height -0.003,
            // the same value passed as the pixel mark size. Any other height gives normal text at
            // that height.
            if (double.IsNaN(textHeight))
            {
                markFontPattern = new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, color, CI.SceneDrw2D.Scene2D.FontStyle.Bold, Colors.White);
                markTextHeight = -0.003;
            }
            else
            {
                markFontPattern = new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, color, CI.SceneDrw2D.Scene2D.FontStyle.Normal, Colors.White);
                markTextHeight = textHeight;
            }

            CI.SceneDrw2D.Scene2D markBlock = new CI.SceneDrw2D.Scene2D();
            markBlock.AddText(
                valueStr
                , markTextHeight
                , new System.Windows.Point(0, 0)
                , 0.0
                , CI.SceneDrw2D.Scene2D.TextAlign.MiddleCenter
                , markFontPattern);
            // The pixel mark at the origin marks the exact extreme point under the text.
            markBlock.AddMark(new System.Windows.Point(0, 0), CI.SceneDrw2D.Scene2D.MarkShape.Pixel, -0.003, color);

            return markBlock;
        }

        /// <summary>
        /// Builds the value lines for a concrete tooltip, filtered by the selected check table.
        /// Auxiliary shows σ1, σ2, ε1 and ε2. UlsStrength shows σc, εc, kc2 and σc / σc,lim, plus
        /// εc / εc,lim when the advanced module is available. It returns null for a missing or
        /// empty value set, and an empty string for any other table.
        /// </summary>
        string GetLabelExtremeConcreteToolTip(SyneLin.DRDesignCalculator.Result.Element2DValues allValues, CheckSetupData.TypeTable selectedTable)
        {
            if (allValues == null || allValues.Values == null || allValues.Values.Count == 0)
                return null;

            var criteriaConvert = new CI.Common.UnitConverters.CheckValueConverter();

            string retStr = string.Empty;

            var stressConv = new CI.Common.UnitConverters.StressConverter();
            double val;
            // σ1 and σc assign rather than append, since each opens its table's list, and later
            // lines append after a line break. When the opening value is absent the text starts
            // with a line break; for example, with only ε1 present the result is "\nε1: v unit".
            if (selectedTable == CheckSetupData.TypeTable.Auxiliary && allValues.Values.TryGetValue(Element2DValue.PrincipalStressT_1, out val))
            {
                retStr = string.Format("σ1: {0} {1}", stressConv.Convert(val, typeof(double), "default", null), stressConv.Convert(1.0, typeof(string), "signOnly", null));
            }
            if (selectedTable == CheckSetupData.TypeTable.Auxiliary && allValues.Values.TryGetValue(Element2DValue.PrincipalStressT_2, out val))
            {
                retStr = string.Format("{0}\nσ2: {1} {2}", retStr, stressConv.Convert(val, typeof(double), "default", null), stressConv.Convert(1.0, typeof(string), "signOnly", null));
            }
            if (selectedTable == CheckSetupData.TypeTable.UlsStrength && allValues.Values.TryGetValue(Element2DValue.PrincipalStressC, out val))
            {
                retStr = string.Format("σc: {0} {1}", stressConv.Convert(val, typeof(double), "default", null), stressConv.Convert(1.0, typeof(string), "signOnly", null));
            }

            var strainConv = new CI.Common.UnitConverters.StrainConverter();
            if (selectedTable == CheckSetupData.TypeTable.Auxiliary && allValues.Values.TryGetValue(Element2DValue.StrainSharpBending_reinf_1, out val))
            {
                retStr = string.Format("{0}\nε1: {1} {2}", retStr, strainConv.Convert(val, typeof(double), "default", null), strainConv.Convert(1.0, typeof(string), "signOnly", null));
            }
            if (selectedTable == CheckSetupData.TypeTable.Auxiliary && allValues.Values.TryGetValue(Element2DValue.StrainSharpBending_reinf_2, out val))
            {
                retStr = string.Format("{0}\nε2: {1} {2}", retStr, strainConv.Convert(val, typeof(double), "default", null), strainConv.Convert(1.0, typeof(string), "signOnly", null));
            }
            if (selectedTable == CheckSetupData.TypeTable.UlsStrength && allValues.Values.TryGetValue(Element2DValue.StrainSharpBending_c, out val))
            {
                retStr = string.Format("{0}\nεc: {1} {2}", retStr, strainConv.Convert(val, typeof(double), "default", null), strainConv.Convert(1.0, typeof(string), "signOnly", null));
            }
     
            var coefConv = new CI.Common.UnitConverters.CoeffConverter();
            // kc2 is dimensionless, so no unit sign is appended to its line.
            if (selectedTable == CheckSetupData.TypeTable.UlsStrength && allValues.Values.TryGetValue(Element2DValue.kc2, out val))
            {
                retStr = string.Format("{0}\nkc2: {1}", retStr, coefConv.Convert(val, typeof(double), "default", null));
            }
            if (selectedTable == CheckSetupData.TypeTable.UlsStrength && allValues.Values.TryGetValue(Element2DValue.UtilisationC, out val))
            {
                retStr = string.Format("{0}\nσc / σc,lim: {1} {2}", retStr, criteriaConvert.Convert(val, typeof(double), "default", null), criteriaConvert.Convert(1.0, typeof(string), "signOnly", null));
            }
            // The permanent strain utilisation line also depends on AdvancedModuleAvailable, which
            // is tested first in the condition.
            if (SyneLin.DRDesign.DRDesignTemplatesTools.AdvancedModuleAvailable() &&
                (selectedTable == CheckSetupData.TypeTable.UlsStrength) &&
                allValues.Values.TryGetValue(Element2DValue.UtilisationCPerm, out val))
            {
                retStr = string.Format("{0}\nεc / εc,lim: {1} {2}", retStr, criteriaConvert.Convert(val, typeof(double), "default", null), criteriaConvert.Convert(1.0, typeof(string), "signOnly", null));
            }

            return retStr;
        }

        /// <summary>
        /// Maps a 2D value kind to the symbol used in labels and tooltips. Kinds not listed fall
        /// back to the enum member's name.
        /// </summary>
        string GetElement2DValueName(SyneLin.DRDesign.Element2DValue value)
        {
            switch (value)
            {
                case SyneLin.DRDesign.Element2DValue.UtilisationC: return "σc / σc,lim";
                case SyneLin.DRDesign.Element2DValue.UtilisationCPerm: return "εc / εc,lim";
                case SyneLin.DRDesign.Element2DValue.PrincipalStressT_1: return "σ1";
                case SyneLin.DRDesign.Element2DValue.PrincipalStressT_2: return "σ2";
                case SyneLin.DRDesign.Element2DValue.StrainSharpBending_reinf_1: return "ε1";
                case SyneLin.DRDesign.Element2DValue.StrainSharpBending_reinf_2: return "ε2";
                case SyneLin.DRDesign.Element2DValue.kc2: return "kc2";
                case SyneLin.DRDesign.Element2DValue.StrainSharpBending_c: return "εc";
                case SyneLin.DRDesign.Element2DValue.PrincipalStressC: return "σc";
                case SyneLin.DRDesign.Element2DValue.StrainX: return "εx";
                case SyneLin.DRDesign.Element2DValue.StrainY: return "εy";
                case SyneLin.DRDesign.Element2DValue.StrainXY: return "γxy";
                case SyneLin.DRDesign.Element2DValue.StressX: return "σx";
                case SyneLin.DRDesign.Element2DValue.StressY: return "σy";
                case SyneLin.DRDesign.Element2DValue.StressXY: return "τxy";
                default: return value.ToString();
            }
        }


        /// <summary>
        /// Entry point for bar labels that takes the value kinds as ints and casts them to
        /// Element1DValue. The maximum and minimum labels, when requested, are each looked up and
        /// drawn in black, maximum first. The shown code returns true on every path.
        /// </summary>
        bool AddLabelExtremeReinforcement(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, IList<SyneLin.DRDesign.IReinforcement2D> reinforcement,
            int increment, int extremeValue, int presentValue, bool addMaximum, bool addMinimum, BaseCheckResData checkResultData, double textHeight)
        {
            if (addMaximum)
            {
                AddLabelExtremeReinforcement(scene, matrix, result, reinforcement, increment, (Element1DValue)extremeValue, 
                    (Element1DValue)presentValue, true, Colors.Black, textHeight);
            }
            if (addMinimum)
            {
                AddLabelExtremeReinforcement(scene, matrix, result, reinforcement, increment, (Element1DValue)extremeValue,
                    (Element1DValue)presentValue, false, Colors.Black, textHeight);
            }

            return true;
        }

        /// <summary>
        /// Tendon counterpart of the bar entry point, with the same casts, order and black color.
        /// </summary>
        bool AddLabelExtremeTendon(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, IList<SyneLin.DRDesign.ITendon2D>tendon,
            int increment, int extremeValue, int presentValue, bool addMaximum, bool addMinimum, BaseCheckResData checkResultData, double textHeight)
        {
            if (addMaximum)
            {
                AddLabelExtremeTendon(scene, matrix, result, tendon, increment, (Element1DValue)extremeValue,
                    (Element1DValue)presentValue, true, Colors.Black, textHeight);
            }
            if (addMinimum)
            {
                AddLabelExtremeTendon(scene, matrix, result, tendon, increment, (Element1DValue)extremeValue,
                    (Element1DValue)presentValue, false, Colors.Black, textHeight);
            }

            return true;
        }

        /// <summary>
        /// Finds the extreme bar location by the extremeValue criterion, maximum or minimum. The
        /// label and header describe presentValue instead, so one quantity can choose the location
        /// while another is shown.
        /// </summary>
        void AddLabelExtremeReinforcement(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, IList<SyneLin.DRDesign.IReinforcement2D> reinforcement,
            int increment, Element1DValue extremeValue, Element1DValue presentValue, bool isMaximum, Color color, double textHeight)
        {
            SyneLin.DRDesignCalculator.Result.MinMaxValue1D extrMinMax = DROveralResultPresenter.GetMaxCriteriaReinforcement(reinforcement, result, increment, extremeValue, isMaximum);

            // The header is "<ValuePresentedFor text> <symbol>(max)" or "(min)", with the symbol
            // taken from GetElement1DValueName.
            string headerTooltip = string.Format("{0} {1}({2})", Properties.Resources.ValuePresentedFor, GetElement1DValueName(presentValue), isMaximum ? "max" : "min");
            AddLabelExtremeReinforcement(scene, matrix, result, extrMinMax, presentValue, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Tendon version of the lookup, using GetMaxCriteriaTendon with the same criterion and
        /// presented-value split.
        /// </summary>
        void AddLabelExtremeTendon(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, IList<SyneLin.DRDesign.ITendon2D> tendon,
            int increment, Element1DValue extremeValue, Element1DValue presentValue, bool isMaximum, Color color, double textHeight)
        {
            SyneLin.DRDesignCalculator.Result.MinMaxTendonValue1D extrMinMax = DROveralResultPresenter.GetMaxCriteriaTendon(tendon, result, increment, extremeValue, isMaximum);

            string headerTooltip = string.Format("{0} {1}({2})", Properties.Resources.ValuePresentedFor, GetElement1DValueName(presentValue), isMaximum ? "max" : "min");
            AddLabelExtremeTendon(scene, matrix, result, extrMinMax, presentValue, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Formats and places one bar label for a found extreme. The converter switch also sets
        /// flags: absVal is passed to the tooltip builder, and for the minimum ratio kinds both the
        /// value set and the tooltip value lines are skipped.
        /// </summary>
        void AddLabelExtremeReinforcement(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result, 
            SyneLin.DRDesignCalculator.Result.MinMaxValue1D extrMinMax, Element1DValue extremeValue, string headerTooltip, Color color, double textHeight)
        {            
            // Nothing to draw when no extreme was found.
            if (extrMinMax == null)
                return;

            bool absVal = false;
            bool enableAllValues = true;
            bool allowAllValues = true;
            IValueConverter converter = null;

            switch (extremeValue)
            {
                case Element1DValue.LongitStress: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element1DValue.ResidualLongitStress: converter = new CI.Common.UnitConverters.StressConverter(); absVal = true; break;
                case Element1DValue.LongitStrain: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element1DValue.LongitStrainUtil:
                case Element1DValue.StressUtil:
                case Element1DValue.FatigueStressUtilTensile: converter = new CI.Common.UnitConverters.CheckValueConverter(); break;
                case Element1DValue.LongitStrainUtilPerm:
                case Element1DValue.StressUtilPerm:
                case Element1DValue.AUtilCompFraction: absVal = true; converter = new CI.Common.UnitConverters.CheckValueConverter(); break;
                case Element1DValue.ShearSlip: converter = new CI.Common.UnitConverters.ReinforcementSlipConverter(); absVal = true; break;
                case Element1DValue.TensileForceUtil:
                case Element1DValue.TensileForce: absVal = true; converter = new CI.Common.UnitConverters.ForceConverter(); break;                
                case Element1DValue.MinRatio:
                // Ratio kinds read only the extreme record's value, with no value set and no
                // tooltip lines.
                case Element1DValue.MinRatioStraightSection: converter = new CI.Common.UnitConverters.ReinfRatioConverter(); enableAllValues = false; allowAllValues = false; break;                
                                            default: return;
            }

            double result_value = extrMinMax.Value;
            // When allowAllValues is false, allValues stays null and the shown value comes from
            // the extreme record.
            SyneLin.DRDesignCalculator.Result.Element1DValues allValues = allowAllValues ? result.GetElement1DValues(extrMinMax) : null;
            // The reassignment after TryGetValue is needed because a missing key resets
            // result_value to 0.
            if ((allValues == null) || (!allValues.Values.TryGetValue(extremeValue, out result_value)))
                result_value = extrMinMax.Value;

            string valueStr = string.Format("{0} {1}", converter.Convert(result_value, typeof(double), "default", null), converter.Convert(1.0, typeof(string), "signOnly", null));

            // For ratio kinds the tooltip here is null, so only the name and position lines are
            // added later.
            string toolTip = enableAllValues ? GetLabelExtremeReinforcementToolTip(allValues, absVal) : null;

            // The position is a distance along the bar, turned into a point in the next step.
            AddLabelExtremeReinforcementToScene(matrix, scene, extrMinMax.Reinforcement, extrMinMax.Position, valueStr, toolTip, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Tendon counterpart of the overload above, with the same converter table and flags. It
        /// differs only in the value set type and the tooltip builder.
        /// </summary>
        void AddLabelExtremeTendon(CI.SceneDrw2D.Scene2D scene, Matrix matrix, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear result,
            SyneLin.DRDesignCalculator.Result.MinMaxTendonValue1D extrMinMax, Element1DValue extremeValue, string headerTooltip, System.Windows.Media.Color color, double textHeight)
        {
            if (extrMinMax == null)
                return;

            bool absVal = false;
            bool enableAllValues = true;
            bool allowAllValues = true;
            IValueConverter converter = null;

            switch (extremeValue)
            {
                case Element1DValue.LongitStress: converter = new CI.Common.UnitConverters.StressConverter(); break;
                case Element1DValue.ResidualLongitStress: converter = new CI.Common.UnitConverters.StressConverter(); absVal = true; break;
                case Element1DValue.LongitStrain: converter = new CI.Common.UnitConverters.StrainConverter(); break;
                case Element1DValue.LongitStrainUtil:
                case Element1DValue.StressUtil:
                case Element1DValue.FatigueStressUtilTensile: converter = new CI.Common.UnitConverters.CheckValueConverter(); break;
                case Element1DValue.LongitStrainUtilPerm:
                case Element1DValue.StressUtilPerm:
                case Element1DValue.AUtilCompFraction: absVal = true; converter = new CI.Common.UnitConverters.CheckValueConverter(); break;
                case Element1DValue.ShearSlip: converter = new CI.Common.UnitConverters.ReinforcementSlipConverter(); absVal = true; break;
                case Element1DValue.TensileForceUtil:
                case Element1DValue.TensileForce: absVal = true; converter = new CI.Common.UnitConverters.ForceConverter(); break;                
                case Element1DValue.MinRatio:
                case Element1DValue.MinRatioStraightSection: converter = new CI.Common.UnitConverters.ReinfRatioConverter(); enableAllValues = false; allowAllValues = false; break;
                                            default: return;
            }

            double result_value = extrMinMax.Value;
            // The value set here is the tendon type, which GetLabelExtremeTendonToolTip reads.
            SyneLin.DRDesignCalculator.Result.Element1DTendonValues allValues = allowAllValues ? result.GetElement1DValues(extrMinMax) : null;
            if ((allValues == null) || (!allValues.Values.TryGetValue(extremeValue, out result_value)))
                result_value = extrMinMax.Value;

            string valueStr = string.Format("{0} {1}", converter.Convert(result_value, typeof(double), "default", null), converter.Convert(1.0, typeof(string), "signOnly", null));

            string toolTip = enableAllValues ? GetLabelExtremeTendonToolTip(allValues, absVal) : null;

            AddLabelExtremeTendonToScene(matrix, scene, extrMinMax.Tendon, extrMinMax.Position, valueStr, toolTip, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Resolves the bar's display name and model point, then hands both to
        /// AddLabelExtremeToScene. A null bar, or a bar without geometry, leaves the name null, so
        /// no label is drawn.
        /// </summary>
        void AddLabelExtremeReinforcementToScene(Matrix matrix, CI.SceneDrw2D.Scene2D scene, SyneLin.DRDesign.IReinforcement2D reinforcement, double positionOnReinf, string valueStr, string tooltip, string headerTooltip, System.Windows.Media.Color color, double textHeight)
        {
            string reinfName = null;
            System.Windows.Point pointOnReinf = new System.Windows.Point();
            if (reinforcement != null && reinforcement.Geometry != null)
            {
                // Uses the name of the first entry in DataWs.Reinforcements whose Bars contain
                // this bar, otherwise the bar's own name. The collection is scanned twice, once by
                // Any and once by FirstOrDefault.
                reinfName = DataWs.Reinforcements.Values.Any(r => r.Bars.Contains(reinforcement)) ? DataWs.Reinforcements.Values.FirstOrDefault(r => r.Bars.Contains(reinforcement)).Name : reinforcement.Name;
                // The distance along the bar's polyline is turned into a point. When that fails
                // the point is set to NaN, which later drops the position line from the tooltip.
                if (!CI.Geometry2D.GeomTools2D.GetPointOnPolyLine(reinforcement.Geometry, positionOnReinf, ref pointOnReinf))
                    pointOnReinf = new System.Windows.Point(double.NaN, double.NaN);
            }
            AddLabelExtremeToScene(matrix, scene, reinfName, pointOnReinf, valueStr, tooltip, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Same as the bar version, but matches the tendon against each entry's Tendons.
        /// </summary>
        void AddLabelExtremeTendonToScene(Matrix matrix, CI.SceneDrw2D.Scene2D scene, SyneLin.DRDesign.ITendon2D tendon, double positionOnReinf, string valueStr, string tooltip, string headerTooltip, System.Windows.Media.Color color, double textHeight)
        {
            string reinfName = null;
            System.Windows.Point pointOnReinf = new System.Windows.Point();
            if (tendon != null && tendon.Geometry != null)
            {
                reinfName = DataWs.Reinforcements.Values.Any(r => r.Tendons.Contains(tendon)) ? DataWs.Reinforcements.Values.FirstOrDefault(r => r.Tendons.Contains(tendon)).Name : tendon.Name;
                if (!CI.Geometry2D.GeomTools2D.GetPointOnPolyLine(tendon.Geometry, positionOnReinf, ref pointOnReinf))
                    pointOnReinf = new System.Windows.Point(double.NaN, double.NaN);
            }
            AddLabelExtremeToScene(matrix, scene, reinfName, pointOnReinf, valueStr, tooltip, headerTooltip, color, textHeight);
        }

        /// <summary>
        /// Shared final step for bars and tendons; the mark is inserted only when a name exists.
        /// The tooltip runs header, reinforcement name, position when known, then the value lines.
        /// </summary>
        private void AddLabelExtremeToScene(Matrix matrix, CI.SceneDrw2D.Scene2D scene, string reinfName, System.Windows.Point pointOnReinf, string valueStr, string tooltip, string headerTooltip, System.Windows.Media.Color color, double textHeight)
        {
            CI.SceneDrw2D.Scene2D markBlock = AddLabelExtremeMark(valueStr, color, textHeight);

            if (!string.IsNullOrEmpty(reinfName))
            {
                string str = string.Format("{0}: {1}", Properties.Resources.Reinforcement, reinfName);
                // Only X is tested, as both coordinates are set to NaN together by the callers.
                if (!double.IsNaN(pointOnReinf.X))
                {
                    CI.Common.UnitConverters.GLConverter lengthConv = new CI.Common.UnitConverters.GLConverter();
                    string posStr = string.Format("{0}: {1}; {2} {3}", Properties.Resources.Position,
                       lengthConv.Convert(pointOnReinf.X, typeof(double), "default", null), lengthConv.Convert(pointOnReinf.Y, typeof(double), "default", null),
                       lengthConv.Convert(1.0, typeof(string), "signOnly", null));
                    str = string.Format("{0}\n{1}", str, posStr);
                }

                // string.Format writes a null value tooltip as empty, so the text then ends with a
                // line break.
                tooltip = string.Format("{0}\n{1}", str, tooltip);
                tooltip = !string.IsNullOrEmpty(headerTooltip) ? string.Format("{0}\n{1}", headerTooltip, tooltip) : tooltip;
                // Insertion depends only on the name, not on whether the point on the bar was
                // resolved.
                scene.AddBlockInsert(markBlock, 1.0, 0.0, matrix.Transform(pointOnReinf), tooltip, null, "");
            }
        }
      
  }
}
