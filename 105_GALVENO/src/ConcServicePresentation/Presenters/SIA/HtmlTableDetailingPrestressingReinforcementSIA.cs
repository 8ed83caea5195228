/*
 * Builds the HTML protocol table of prestressing detailing checks for one SIA detailing result,
 * with the same five columns and row layout as the longitudinal reinforcement table. Table adds
 * two rows, minimum tendon distance and then minimum duct distance, only for slabs, concrete beams
 * and concrete diaphragms. For any other member type the row list stays empty and Table returns
 * null.
 */
using CI.Common.UnitConverters;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
    public class HtmlTableDetailingPrestressingReinforcementSIA : HtmlTable
    {
        /// <summary>
        /// The single source of the member type, the label type, and the tendon and duct values,
        /// limits and ratios shown in the rows.
        /// </summary>
        private IResULSDetailingOneCombiSIA actResult;

        public HtmlTableDetailingPrestressingReinforcementSIA(IResULSDetailingOneCombiSIA actResult, ResourceDictionary resources) 
            : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// Columns and rows are rebuilt on every call; no table is cached between calls.
        /// </summary>
        public override SimpleTable Table()
        {
            // The column keys must stay equal to the DetailingLine property names, as in the
            // longitudinal table; the explanation of the result column is again looked up by key
            // and cast with "as", which gives null for a non-string entry.
            TableColumnDefinition columnType = new TableColumnDefinition("Type", Resources.DictionaryConcreteResultsString_DetailingType, null, Resources.DictionaryConcreteResultsString_DetailingTypeExplanation, true);
            TableColumnDefinition columnValueCalc = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), null, Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation, true);
            TableColumnDefinition columnValueLim = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), null, Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation, true);
            TableColumnDefinition columnCheckVal = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioExplanation, true);
            TableColumnDefinition columnRes = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_DetailingCheck, null, resources["DetailingCheckExplanation"] as string, true);

            List<TableColumnDefinition> colums = new List<TableColumnDefinition>();
            colums.Add(columnType);
            colums.Add(columnValueCalc);
            colums.Add(columnValueLim);
            colums.Add(columnCheckVal);
            colums.Add(columnRes);

            // Only PLConverter is needed, because both checks compare distances; no percentage or
            // count appears in this table.
            CheckDetailingTypeSIAConverter typeStringConverter = new CheckDetailingTypeSIAConverter();
            CheckDetailingResultSIAConverter resultStringConverter = new CheckDetailingResultSIAConverter();
            PLConverter plConv = new PLConverter();

            List<object> dataGridCells = new List<object>();
            // Walls and concrete columns have no case here, so they always get null instead of a
            // prestressing table.
            switch (actResult.MemberType)
            {
                // All three member types share one case and produce the same two rows in the same
                // order.
                case MemberType.Slab:
                case MemberType.BeamConc:
                case MemberType.DiaphragmConc:
                    // The parameter string passed to each converter selects the label and the
                    // result text; the same name must be used in both calls of a row so its label
                    // and its result describe the same check.
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinTendonDistance", null).ToString(),
                            plConv.Convert(actResult.MinTendonDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MinTendonDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMinTendonDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinTendonDistance", null).ToString())
                        );
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinDuctDistance", null).ToString(),
                            plConv.Convert(actResult.MinDuctDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MinDuctDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMinDuctDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinDuctDistance", null).ToString())
                        );
                    break;
            }

            // Returns null instead of an empty SimpleTable, so callers must expect no table for
            // unsupported member types.
            if (dataGridCells.Count == 0) return null;
            return new SimpleTable(dataGridCells, colums);
        }

        /// <summary>
        /// A separate private copy of the row type from the longitudinal table, with the same
        /// property names, so the shared column keys resolve in both tables.
        /// </summary>
        private class DetailingLine
        {
            private string type;
            private string valueCalc;
            private string valueLim;
            /// <summary>
            /// Stored as a double so the ratio column's CheckValueConverter formats it, while the
            /// other four cells are stored as ready-made strings.
            /// </summary>
            private double checkValue;
            private string result;

            public DetailingLine(string type, string valueCalc, string valueLim, double checkValue, string result)
            {
                this.type = type;
                this.valueCalc = valueCalc;
                this.valueLim = valueLim;
                this.checkValue = checkValue;
                this.result = result;
            }

            public string Type
            {
                get
                {
                    return type;
                }
            }

            public string ValueCalc
            {
                get
                {
                    return valueCalc;
                }
            }

            public string ValueLim
            {
                get
                {
                    return valueLim;
                }
            }

            public double CheckValue
            {
                get
                {
                    return checkValue;
                }
            }

            public string Result
            {
                get
                {
                    return result;
                }
            }
        }
    }
}
