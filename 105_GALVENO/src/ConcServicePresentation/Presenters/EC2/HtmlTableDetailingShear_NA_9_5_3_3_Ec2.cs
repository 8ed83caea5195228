/*
 * Turns concrete detailing results into single-row HTML protocol tables and supplies lookups for
 * fire-resistance table columns. The stirrup-distance table copies its result into a private row
 * object when it is constructed. Table() later picks its columns from that row, depending on
 * whether it describes a circular or a rectangular section. The summary table keeps its result
 * object and reads the member type and result-type flags to decide which ratio columns appear.
 * FireResistanceHelpers maps each TableValueType to an explanation string, a header and a unit
 * converter, using three parallel switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Results.Checks;
using PrideZa.Translation;
using System.Web;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Markup;
using System.Windows.Data;

using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common.HtmlProtocol;
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using PrideZa.Translation;
using Resources = PrideZa.Translation.Resources;


namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    /// <summary>
    /// Shear detailing table for the stirrup-distance result. It shows the alpha and omega
    /// coefficients and the spacing s, then either the circular diameter D0 or the rectangular b0,
    /// h0 and bi, then the calculated value, the limit, the ratio and the OK/NotOK text.
    /// </summary>
    public class HtmlTableDetailingShear_NA_9_5_3_3_Ec2 : HtmlTable
    {
        /// <summary>
        /// Built once in the constructor, so the row holds the values the result had at
        /// construction time; later changes to the result object do not reach the table.
        /// </summary>
        private DataVM actResult;
        public HtmlTableDetailingShear_NA_9_5_3_3_Ec2(IResULSDetailingStirrupDistBS actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = new DataVM(actResult);
        }

        /// <summary>
        /// Flat row object for the table. Each column definition in Table() uses one of these
        /// property names as its key, so renaming a property here means renaming the matching key
        /// string too.
        /// </summary>
        private class DataVM
        {
            internal DataVM(IResULSDetailingStirrupDistBS actResult)
            {
                alpha_n = actResult.alpha_n;
                alpha_s = actResult.alpha_s;
                omega_wd = actResult.omega_wd;
                s = actResult.s;

                // A circular section leaves the rectangular values as NaN and bi empty; a
                // rectangular one leaves D0 as NaN. Table() chooses its columns from D0 alone, so
                // this NaN marker must stay consistent.
                if (actResult.IsCircle)
                {
                    b0 = double.NaN;
                    h0 = double.NaN;
                    bi = string.Empty;
                    D0 = actResult.D0;
                }
                else
                {
                                        // The same converter instance formats every distinct bi
                                        // value in the loop below.
                                        var coneverter = new PLConverter();
                    b0 = actResult.b0;
                    h0 = actResult.h0;
                    string biTxt = string.Empty;
                    // Values are grouped after rounding to 6 decimals, so near-equal values are
                    // counted together. GroupBy keeps the order of first appearance. Example: bi =
                    // {0.15, 0.15, 0.2000000001} gives groups 0.15 (count 2) and 0.2 (count 1).
                    // That produces "2 x " plus the converted 0.15, a "<br/>", then "1 x " plus
                    // the converted 0.2. An empty bi gives an empty string.
                    foreach (var g in actResult.bi.GroupBy(it => Math.Round(it, 6)))
                    {
                        var strBars = coneverter.Convert(g.Key, typeof(double), null, null).ToString();
                        // The line break is added only between entries, so the text never starts
                        // with "<br/>".
                        if (!string.IsNullOrEmpty(biTxt))
                        {
                            biTxt += "<br/>";
                        }
                        biTxt += string.Format("{0} x {1}", g.Count(), strBars);
                    }
                    bi = biTxt;
                    D0 = double.NaN;
                }

                // ValueCalc is taken from Check and ValueLim from MinLimitCheck; CheckValue is
                // copied as is.
                ValueCalc = actResult.Check;
                ValueLim = actResult.MinLimitCheck;

                CheckValue = actResult.CheckValue;
                // The check outcome is turned into localized text here, which is why the Result
                // column in Table() has no converter. Every outcome other than CheckResult.OK is
                // shown as NotOK.
                Result = actResult.Result == CheckResult.OK ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OK : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotOK;
            }
            /// <summary>
            /// The properties are public so the table can read them by name; only the constructor
            /// above assigns them.
            /// </summary>
            public double alpha_n
            {
                get;
                set;
            }
            public double alpha_s
            {
                get;
                set;
            }
            public double omega_wd
            {
                get;
                set;
            }
            public double s
            {
                get;
                set;
            }
            /// <summary>
            /// NaN for circular sections; the b0 column is then left out.
            /// </summary>
            public double b0
            {
                get;
                set;
            }
            public double h0
            {
                get;
                set;
            }
            /// <summary>
            /// Ready-made text of "count x value" entries joined by "&lt;br/&gt;", not a number.
            /// For this reason the bi column is built with a different constructor overload in
            /// Table().
            /// </summary>
            public string bi
            {
                get;
                set;
            }
            /// <summary>
            /// NaN for rectangular sections; Table() tests this value to decide between the
            /// circular and rectangular columns.
            /// </summary>
            public double D0
            {
                get;
                set;
            }
            public double ValueCalc
            {
                get;
                set;
            }
            public double ValueLim
            {
                get;
                set;
            }
            public double CheckValue
            {
                get;
                set;
            }
            public string Result
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Creates every possible column first and then adds only the ones that apply. Each
        /// definition takes a key matching a row property, an HTML header (symbol with subscript),
        /// a unit converter and a localized explanation.
        /// </summary>
        public override SimpleTable Table()
        {
            var alpha_n = new TableColumnDefinition("alpha_n", ProtocolHelpersCs.WriteSubscriptValue("α", "n"), new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_n);
            var alpha_s = new TableColumnDefinition("alpha_s", ProtocolHelpersCs.WriteSubscriptValue("α", "s"), new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_s);
            var omega_wd = new TableColumnDefinition("omega_wd", ProtocolHelpersCs.WriteSubscriptValue("ω", "wd"), new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSomega_wd);
            var s = new TableColumnDefinition("s", ProtocolHelpersCs.WriteSubscriptValue("s", ""), new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSs);
            var b0 = new TableColumnDefinition("b0", ProtocolHelpersCs.WriteSubscriptValue("b", "0"), new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSb0);
            var h0 = new TableColumnDefinition("h0", ProtocolHelpersCs.WriteSubscriptValue("h", "0"), new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSh0);
            // Uses the overload with a null third argument and the converter one position later,
            // because the row value is already formatted text. The column is right aligned.
            var bi = new TableColumnDefinition("bi", ProtocolHelpersCs.WriteSubscriptValue("b", "i"), null, new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSbi);
            bi.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // The only definition here with a trailing true argument.
            var D0 = new TableColumnDefinition("D0", ProtocolHelpersCs.WriteSubscriptValue("D", "0"), new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_DetailingStirrupDistBSD0, true);


            var ValueCalc = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation);
            var ValueLim = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation);
            var CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_DetailingRatio, new CI.Common.UnitConverters.CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioExplanation);
            // Unlike the other explanations, this one is looked up by key in the resources
            // dictionary. The "as string" cast gives null if the entry is not a string.
            var Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_DetailingCheck, null, resources["DetailingCheckExplanation"] as string);

            List<TableColumnDefinition> Columns = new List<TableColumnDefinition>();

            Columns.Add(alpha_n);
            Columns.Add(alpha_s);
            Columns.Add(omega_wd);
            Columns.Add(s);
            // The choice rests on D0 being a number, not on IsCircle directly. A circular row
            // gives 9 columns (four coefficient/spacing, D0, four check columns). A rectangular
            // row gives 11 (b0, h0 and bi instead of D0). The check columns always come last, in
            // this order.
            if (!double.IsNaN(actResult.D0))
            {
                Columns.Add(D0);
            }
            else
            {
                Columns.Add(b0);
                Columns.Add(h0);
                Columns.Add(bi);
            }
            Columns.Add(ValueCalc);
            Columns.Add(ValueLim);
            Columns.Add(CheckValue);
            Columns.Add(Result);

            // The table has exactly one row, the DataVM built in the constructor.
            List<object> Items = new List<object>();
            Items.Add(actResult);
            return Items.Count == 0 ? null : new SimpleTable(Items, Columns);
        }
    }
    /// <summary>
    /// Summary table for one combination of a detailing check. It shows the design forces N, My and
    /// Mz, the reinforcement ratio columns that apply to the member, the governing ratio, the limit
    /// and the result.
    /// </summary>
    public class HtmlTableSummaryDetailingEc2 : HtmlTable
    {
        /// <summary>
        /// Kept as the original result object. It both selects the columns and is passed unchanged
        /// as the table's only row.
        /// </summary>
        private IResULSDetailingOneCombiEC2 actResult;
      

        public HtmlTableSummaryDetailingEc2(IResULSDetailingOneCombiEC2 actResult,  ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Each force column gets its own converter instance; which internal force it formats
            // is set below through ConverterParameter.
            TableColumnDefinition FdN = new TableColumnDefinition("Fd.N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation);
            TableColumnDefinition FdMy = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation);
            TableColumnDefinition FdMz = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation);
            TableColumnDefinition CheckValueLongReinf = new TableColumnDefinition("CheckValueLongReinf", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingRatio, Resources.DictionaryConcreteResultsString_DetailingSubscriptLong), new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioLongExplanation);
            TableColumnDefinition CheckValueShearReinf = new TableColumnDefinition("CheckValueShearReinf", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingRatio, Resources.DictionaryConcreteResultsString_DetailingSubscriptShear), new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioShearExplanation);
            TableColumnDefinition CheckValuePrestress = new TableColumnDefinition("CheckValuePrestress", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingRatio, Resources.DictionaryConcreteResultsString_DetailingSubscriptPrestressing), new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioPrestressingExplanation);
            // The governing column uses the key "CheckValue" and the limit column
            // "LimitCheckValue"; the result column below uses "Result". These keys, not the
            // variable names, are what tie a column to the row data.
            TableColumnDefinition Check = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_DetailinGoverning, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingGoverningExplanation);
            TableColumnDefinition LimitCheck = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_DetailingLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingLimitExplanation);
            // The result column uses the overload with the converter third and null fourth, and
            // the converter is what turns the check outcome into display text.
            TableColumnDefinition CheckResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_DetailingCheck, new GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters.CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            List<TableColumnDefinition> commandsColumns = new List<TableColumnDefinition>();

            commandsColumns.Add(FdN);
            commandsColumns.Add(FdMy);
            commandsColumns.Add(FdMz);
            // Setting the parameters after Add still takes effect, because the list holds these
            // same column instances.
            FdN.ConverterParameter = "N";
            FdMy.ConverterParameter = "My";
            FdMz.ConverterParameter = "Mz";

            // Columns, concrete walls and other members get only the longitudinal ratio; every
            // other member type also gets the shear ratio. With the optional prestress column the
            // table has 7 to 9 columns: 3 forces, 1 or 2 ratios, 0 or 1 prestress, then governing,
            // limit and result.
            if (actResult.MemberType == GALVENO.StructModel.Structure.MemberType.Columns ||
                actResult.MemberType == GALVENO.StructModel.Structure.MemberType.ConcreteWall ||
                actResult.MemberType == GALVENO.StructModel.Structure.MemberType.OtherMembers)
            {
                commandsColumns.Add(CheckValueLongReinf);
            }
            else
            {
                commandsColumns.Add(CheckValueLongReinf);
                commandsColumns.Add(CheckValueShearReinf);
            }

            // prestress
            if ((actResult.type & ResultTypes.RcPrestress) != ResultTypes.None || (actResult.type & ResultTypes.RcPrestressFire) != ResultTypes.None)
            {
                // Added when either the RcPrestress or the RcPrestressFire bit is set in the
                // flags. Because this is a bitwise test, a type that combines these bits with
                // others still qualifies.
                commandsColumns.Add(CheckValuePrestress);
            }
            // The governing ratio, the limit and the result are added for every member type and
            // always come last.
            commandsColumns.Add(Check);
            commandsColumns.Add(LimitCheck);
            commandsColumns.Add(CheckResult);

            List<object> commandsValues = new List<object>();
            commandsValues.Add(actResult);
            return commandsValues.Count == 0 ? null : new SimpleTable(commandsValues, commandsColumns);
        }

    }

    /// <summary>
    /// Three lookups keyed by TableValueType: explanation text, HTML header and value converter.
    /// The three switches cover the same set of cases, so a new value type needs a case in each. An
    /// unlisted value falls through to the defaults: an empty explanation, an empty header and a
    /// PLConverter.
    /// </summary>
    public static class FireResistanceHelpers
    {
        /// <summary>
        /// e_y and e_z share one explanation string. b and b1 have separate explanations even
        /// though both show the header "b".
        /// </summary>
        public static string GetHtmlExplanation(TableValueType valueType, ResourceDictionary resources)
        {
            switch (valueType)
            {
                case TableValueType.e_y:
                    return Resources.DictionaryConcreteResultsString_FreyzExplanation;
                case TableValueType.e_z:
                    return Resources.DictionaryConcreteResultsString_FreyzExplanation;
                case TableValueType.b_h:
                    return Resources.DictionaryConcreteResultsString_FrbhExplanation;
                case TableValueType.As:
                    return Resources.DictionaryConcreteResultsString_FrasExplanation1;
                case TableValueType.Ap:
                    return Resources.DictionaryConcreteResultsString_FrapExplanation;
                case TableValueType.AsD:
                    return Resources.DictionaryConcreteResultsString_FrasdExplanation;
                case TableValueType.ApD:
                    return Resources.DictionaryConcreteResultsString_FrapdExplanation;
                case TableValueType.AmS:
                    return Resources.DictionaryConcreteResultsString_FramsExplanation;
                case TableValueType.AmP:
                    return Resources.DictionaryConcreteResultsString_FrampExplanation;
                case TableValueType.l_0_fi:
                    return Resources.DictionaryConcreteResultsString_Frl0fiExplanation;
                case TableValueType.lambda_fi:
                    return Resources.DictionaryConcreteResultsString_FrlambdafiExplanation;
                case TableValueType.omega:
                    return Resources.DictionaryConcreteResultsString_FromegaExplanation;
                case TableValueType.n:
                    return Resources.DictionaryConcreteResultsString_FrnExplanation;
                case TableValueType.f_cd:
                    return Resources.DictionaryConcreteResultsString_FrfcdExplanation;
                case TableValueType.f_yd:
                    return Resources.DictionaryConcreteResultsString_FrfydExplanation;
                case TableValueType.b:
                    return Resources.DictionaryConcreteResultsString_FrbExplanation;
                case TableValueType.h:
                    return Resources.DictionaryConcreteResultsString_FrhExplanation;
                case TableValueType.b_w:
                    return Resources.DictionaryConcreteResultsString_FrbwExplanation;
                case TableValueType.d_eff:
                    return Resources.DictionaryConcreteResultsString_FrdeffExplanation;
                case TableValueType.A_c:
                    return Resources.DictionaryConcreteResultsString_FrAcExplanation;
                case TableValueType.A_s:
                    return Resources.DictionaryConcreteResultsString_FrAsExplanation2;
                case TableValueType.lambda:
                    return Resources.DictionaryConcreteResultsString_FrWalllambdaExplanation;
                case TableValueType.h_s:
                    return Resources.DictionaryConcreteResultsString_FrhsExplanation;
                case TableValueType.b1:
                    return Resources.DictionaryConcreteResultsString_FrWallbExplanation;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns a symbol with a subscript where there is one, and a plain HtmlString otherwise
        /// (b(h), ω, n, b, h, λ and b1). As and A_s are told apart only by case: As shows lowercase
        /// "a" with subscript "s", A_s shows capital "A" with subscript "s".
        /// </summary>
        public static IHtmlString GetHtmlText(TableValueType valueType)
        {
            switch (valueType)
            {
                case TableValueType.e_y:
                    return ProtocolHelpersCs.WriteSubscriptValue("e", "y");
                case TableValueType.e_z:
                    return ProtocolHelpersCs.WriteSubscriptValue("e", "z");
                case TableValueType.b_h:
                    return new HtmlString("b(h)");
                case TableValueType.As:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "s");
                case TableValueType.Ap:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "p");
                case TableValueType.AsD:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "sd");
                case TableValueType.ApD:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "pd");
                case TableValueType.AmS:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "m,s");
                case TableValueType.AmP:
                    return ProtocolHelpersCs.WriteSubscriptValue("a", "m,p");
                case TableValueType.l_0_fi:
                    return ProtocolHelpersCs.WriteSubscriptValue("l", "0,fi");
                case TableValueType.lambda_fi:
                    return ProtocolHelpersCs.WriteSubscriptValue("λ", "fi");
                case TableValueType.omega:
                    return new HtmlString("ω");
                case TableValueType.n:
                    return new HtmlString("n");
                case TableValueType.f_cd:
                    return ProtocolHelpersCs.WriteSubscriptValue("f", "cd");
                case TableValueType.f_yd:
                    return ProtocolHelpersCs.WriteSubscriptValue("f", "yd");
                case TableValueType.b:
                    return new HtmlString("b");
                case TableValueType.h:
                    return new HtmlString("h");
                case TableValueType.b_w:
                    return ProtocolHelpersCs.WriteSubscriptValue("b", "w");
                case TableValueType.d_eff:
                    return ProtocolHelpersCs.WriteSubscriptValue("d", "eff");
                case TableValueType.A_c:
                    return ProtocolHelpersCs.WriteSubscriptValue("A", "c");
                case TableValueType.A_s:
                    return ProtocolHelpersCs.WriteSubscriptValue("A", "s");
                case TableValueType.lambda:
                    return new HtmlString("λ");
                case TableValueType.h_s:
                    return ProtocolHelpersCs.WriteSubscriptValue("h", "s");
                case TableValueType.b1:
                    return new HtmlString("b");
                default:
                    return new HtmlString(string.Empty);
            }
        }

        /// <summary>
        /// Creates a new converter on every call. l_0_fi gets GLConverter, f_cd and f_yd get
        /// StressConverter, A_c and A_s get PLLConverter, and lambda_fi, omega, n and lambda get
        /// CoeffConverter. All remaining cases, including the default, get PLConverter.
        /// </summary>
        public static IValueConverter GetConverter(TableValueType valueType)
        {
            switch (valueType)
            {
                case TableValueType.e_y:
                    return new PLConverter();
                case TableValueType.e_z:
                    return new PLConverter();
                case TableValueType.b_h:
                    return new PLConverter();
                case TableValueType.As:
                    return new PLConverter();
                case TableValueType.Ap:
                    return new PLConverter();
                case TableValueType.AsD:
                    return new PLConverter();
                case TableValueType.ApD:
                    return new PLConverter();
                case TableValueType.AmS:
                    return new PLConverter();
                case TableValueType.AmP:
                    return new PLConverter();
                case TableValueType.l_0_fi:
                    return new GLConverter();
                case TableValueType.lambda_fi:
                    return new CoeffConverter();
                case TableValueType.omega:
                    return new CoeffConverter();
                case TableValueType.n:
                    return new CoeffConverter();
                case TableValueType.f_cd:
                    return new StressConverter();
                case TableValueType.f_yd:
                    return new StressConverter();
                case TableValueType.b:
                    return new PLConverter();
                case TableValueType.h:
                    return new PLConverter();
                case TableValueType.b_w:
                    return new PLConverter();
                case TableValueType.d_eff:
                    return new PLConverter();
                case TableValueType.A_c:
                    return new PLLConverter();
                case TableValueType.A_s:
                    return new PLLConverter();
                case TableValueType.lambda:
                    return new CoeffConverter();
                case TableValueType.h_s:
                    return new PLConverter();
                case TableValueType.b1:
                    return new PLConverter();
                default:
                    return new PLConverter();
            }
        }
    }
}
