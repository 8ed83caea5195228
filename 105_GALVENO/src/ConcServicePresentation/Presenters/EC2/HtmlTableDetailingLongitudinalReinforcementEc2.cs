/*
 * Builds one report table that lists the longitudinal reinforcement detailing checks for a single
 * result object, with one row per check and the columns type, calculated value, limit value, check
 * ratio and result. Table() defines the five columns and picks the value converters, swapping the
 * percentage and row-label converters when the national annex is NL. It then adds a fixed set of
 * rows that depends on the member type and, for walls, on TwoWaySlabType. Each row is an immutable
 * DetailingLine whose property names match the column keys. When no case adds a row, Table()
 * returns null instead of an empty table.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    /// <summary>
    /// Holds one result and one annex code, both fixed at construction. Each call to Table() builds
    /// new column definitions, converters and rows, so repeated calls give independent tables from
    /// the same inputs.
    /// </summary>
    public class HtmlTableDetailingLongitudinalReinforcementEc2 : HtmlTable
    {
        /// <summary>
        /// Supplies every calculated value, limit value and ratio shown in the rows. It is also
        /// passed whole to the result converter, which receives a key naming the check to evaluate.
        /// </summary>
        IResULSDetailingOneCombiEC2 actResult;
        /// <summary>
        /// Only NationalAnnexCode.NL is tested in Table(), and it changes two converters. Every
        /// other annex uses the default converters.
        /// </summary>
        NationalAnnexCode annex;
        /// <summary>
        /// The resource dictionary goes to the base class and is read back in Table() through the
        /// resources indexer for the Result column's explanation. No argument is checked here, so a
        /// null actResult fails only when Table() first reads MemberType.
        /// </summary>
        public HtmlTableDetailingLongitudinalReinforcementEc2(IResULSDetailingOneCombiEC2 actResult, ResourceDictionary resources, NationalAnnexCode annex)
            : base(resources)
        {
            this.actResult = actResult;
            this.annex = annex;
        }

        /// <summary>
        /// Returns a SimpleTable of detailing rows for the stored result, or null when the member
        /// type has no rows. The row set is chosen by MemberType first, then by TwoWaySlabType for
        /// walls.
        /// </summary>
        public override SimpleTable Table()
        {
            // The first argument of each column definition is a key that matches a DetailingLine
            // property name ("Type", "ValueCalc", "ValueLim", "CheckValue", "Result"). The third
            // argument is a converter, and it is null for every column except CheckValue.
            TableColumnDefinition colItem = new TableColumnDefinition("Type", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingType, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingTypeExplanation, true);
            // The header combines a translated label with a subscript, through the protocol
            // helper. The ValueLim column below builds its header the same way, with a different
            // subscript.
            TableColumnDefinition colValue = new TableColumnDefinition("ValueCalc",
                ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc),
                null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation, true);
            TableColumnDefinition colValueLim = new TableColumnDefinition("ValueLim",
                ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValue, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptLim),
                null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation, true);
            // This is the only column given a converter, because its cell stays a raw double (the
            // CalcXxxCheckValue property) rather than text that was already formatted.
            TableColumnDefinition colCheckValue = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioExplanation, true);
            // Unlike the other headers' explanations, this one is looked up by key in the resource
            // dictionary. The "as string" cast yields null if the entry is absent or not a string.
            TableColumnDefinition colResult = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingCheck, null, resources["DetailingCheckExplanation"] as string, true);

            // The order of the Add calls sets the column order in the table, and it matches the
            // argument order of the DetailingLine constructor.
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(colItem);
            columns.Add(colValue);
            columns.Add(colValueLim);
            columns.Add(colCheckValue);
            columns.Add(colResult);

            // typeConverter is declared as IValueConverter so that the NL branch can replace it
            // with a different converter class.
            IValueConverter typeConverter = new CheckDetailingTypeEc2Converter();
            CheckDetailingResultEc2Converter resultConverter = new CheckDetailingResultEc2Converter();
            // reinfPercent is kept in its own variable because the NL swap affects only
            // percentConverter. Maximum percentage rows, transverse percentage rows and all Column
            // percentage rows always format through reinfPercent.
            ReinfRatioConverter reinfPercent = new ReinfRatioConverter();
            PLConverter distConverter = new PLConverter();


            // percentConverter starts as the same instance as reinfPercent. Unless the annex is
            // NL, both names therefore format values identically.
            IValueConverter percentConverter = reinfPercent;

            // For the NL annex, minimum longitudinal percentage rows for slab, cantilever, wall,
            // deep beam and beam use PLLConverter. All row labels use the Dutch type converter.
            if (this.annex == NationalAnnexCode.NL)
            {
                percentConverter = new PLLConverter();
                typeConverter = new CheckDetailingTypeEc2ConverterDutch();
            }
            // Holds the rows as objects for the SimpleTable constructor. Its count is checked at
            // the end to decide between returning a table and returning null.
            List<object> lines = new List<object>();
            // MemberType values not listed here fall to the default case, which adds nothing, and
            // Table() then returns null.
            switch (actResult.MemberType)
            {
                // Slab and Cantilever share the same four rows: minimum and maximum percentage,
                // then minimum and maximum bar distance, all with "Slab" label keys.
                case MemberType.Slab:
                case MemberType.Cantilever:
                    // The type converter gets actResult.type as its value and a row key as its
                    // parameter to produce the label. The result converter gets the whole result
                    // and a check name. Every Convert call must return non-null, since ToString()
                    // is called on its result directly.
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageSlab", null).ToString(),
                        percentConverter.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                        percentConverter.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                        actResult.CalcMinLongReinfPercentageCheckValue,
                        resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                    // The maximum percentage is formatted with reinfPercent even when the annex is
                    // NL, unlike the minimum row above.
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfPercentageSlab", null).ToString(),
                        reinfPercent.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                        reinfPercent.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                        actResult.CalcMaxLongReinfPercentageCheckValue,
                        resultConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString()));
                    // Distances are formatted with PLConverter, both for the calculated value and
                    // for the limit.
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceSlab", null).ToString(),
                        distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                        distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                        actResult.CalcMinLongReinfDistanceCheckValue,
                        resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceSlab", null).ToString(),
                        distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                        distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                        actResult.CalcMaxLongReinfDistanceCheckValue,
                        resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                    break;
                // Walls take their rows from TwoWaySlabType rather than directly from MemberType.
                case MemberType.Wall:
                    switch (actResult.TwoWaySlabType)
                    {
                        // Bending and every TwoWaySlabType not listed below both produce six rows
                        // with "Slab" label keys. Compared with Slab, this adds a minimum
                        // transverse percentage row and a maximum transverse distance row.
                        case TwoWaySlabType.Bending:
                        default:
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageSlab", null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfPercentageSlab", null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString()));
                            // The transverse percentage uses reinfPercent, so the NL converter
                            // does not apply to it.
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinTransLongReinfPercentageSlab", null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinTransLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinTransLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceSlab", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceSlab", null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                            // The maximum transverse distance is the last row in this branch, and
                            // it reuses the distance converter.
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxTransLongReinfDistanceSlab", null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxTransLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxTransLongReinfDistance", null).ToString()));
                            break;
                        // Composite and Wall produce the same six checks as Bending, in the same
                        // order, but with "Wall" label keys. Only the labels differ, because the
                        // values and check names passed to the result converter are identical.
                        case TwoWaySlabType.Composite:
                        case TwoWaySlabType.Wall:
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageWall", null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfPercentageWall", null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinTransLongReinfPercentageWall", null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinTransLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinTransLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceWall", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceWall", null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxTransLongReinfDistanceWall", null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxTransLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxTransLongReinfDistance", null).ToString()));
                            break;
                        // DeepBeam has no maximum longitudinal percentage row. Instead it adds a
                        // minimum transverse distance row, for six rows in total with "DeepBeam"
                        // label keys.
                        case TwoWaySlabType.DeepBeam:
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageDeepBeam", null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinTransLongReinfPercentageDeepBeam", null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MinTransLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinTransLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinTransLongReinfPercentage", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceDeepBeam", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                            // This is the only branch that reads the MinTransLongReinfDistance
                            // values.
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinTransLongReinfDistanceDeepBeam", null).ToString(),
                                distConverter.Convert(actResult.MinTransLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinTransLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinTransLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinTransLongReinfDistance", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceDeepBeam", null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                            lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxTransLongReinfDistanceDeepBeam", null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxTransLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxTransLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxTransLongReinfDistance", null).ToString()));
                            break;
                    }
                    // Ends the Wall case after the inner switch has added its rows.
                    break;
                // Beam adds the same four checks as Slab, with "Beam" label keys. The NL
                // percentage converter applies to the minimum percentage row.
                case MemberType.Beam:
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageBeam", null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                percentConverter.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfPercentageBeam", null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceBeam", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceBeam", null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                    break;
                // Column adds six rows. Both percentage rows use reinfPercent, so an NL annex
                // changes only the row labels here.
                case MemberType.Column:
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfPercentageColumn", null).ToString(),
                                reinfPercent.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfPercentageColumn", null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                                reinfPercent.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfPercentageCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDistanceColumn", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString()));
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MaxLongReinfDistanceColumn", null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                distConverter.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                actResult.CalcMaxLongReinfDistanceCheckValue,
                                resultConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString()));
                    // The bar diameter is formatted with the same converter as the distances.
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfDiameterColumn", null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDiameter, null, null, null).ToString(),
                                distConverter.Convert(actResult.MinLongReinfDiameterCheck, null, null, null).ToString(),
                                actResult.CalcMinLongReinfDiameterCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfDiameter", null).ToString()));
                    // The bar count is shown with a plain ToString() and no converter, so the
                    // annex does not change how it is formatted.
                    lines.Add(new DetailingLine(typeConverter.Convert(actResult.type, null, "MinLongReinfNumberColumn", null).ToString(),
                                actResult.MinLongReinfNumber.ToString(),
                                actResult.MinLongReinfNumberCheck.ToString(),
                                actResult.CalcMinLongReinfNumberCheckValue,
                                resultConverter.Convert(actResult, null, "MinLongReinfNumber", null).ToString()));
                    break;
                // Any other member type leaves lines empty, which leads to the null return below.
                default:
                    break;
            }
            // Callers must handle null, which means no detailing rows exist for this member type,
            // rather than an empty table.
            if (lines.Count == 0)
                return null;
            return new SimpleTable(lines, columns);
        }

        /// <summary>
        /// One immutable table row. The three text cells arrive already converted to strings, while
        /// the check ratio stays numeric for the CheckValue column's converter.
        /// </summary>
        class DetailingLine
        {
            private string type;
            private string valueCalc;
            private string valueLim;
            /// <summary>
            /// Kept as a double so that CheckValueConverter, attached to the matching column, does
            /// the formatting instead of this class.
            /// </summary>
            private double checkValue;
            private string result;

            /// <summary>
            /// Arguments follow the column order: label, calculated value, limit value, ratio and
            /// result text. Null strings are stored without any check.
            /// </summary>
            public DetailingLine(string type, string valueCalc, string valueLim, double checkValue, string result)
            {
                this.type = type;
                this.valueCalc = valueCalc;
                this.valueLim = valueLim;
                this.checkValue = checkValue;
                this.result = result;
            }

            /// <summary>
            /// Each read-only property name equals the key of one column definition in Table(), so
            /// renaming a property without changing the matching key breaks that pairing.
            /// </summary>
            public string Type { get { return type; } }

            public string ValueCalc { get { return valueCalc; } }

            public string ValueLim { get { return valueLim; } }

            public double CheckValue { get { return checkValue; } }

            public string Result { get { return result; } }

        }
    }
}
