/*
 * Builds the five-column HTML protocol table of longitudinal reinforcement detailing checks for
 * one SIA detailing result. The constructor stores the result and hands the resource dictionary to
 * the HtmlTable base. Table then defines the columns and chooses the rows from the result's member
 * type, and for walls also from its two-way slab type. It returns a SimpleTable, or null when no
 * row applies. Each row is a DetailingLine: a label from CheckDetailingTypeSIAConverter,
 * calculated and limit values formatted by a converter, the raw check ratio, and result text from
 * CheckDetailingResultSIAConverter selected by a check name.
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
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
    /// <summary>
    /// Presenter for one detailing result: nothing is computed until Table is called, and every
    /// call rebuilds the columns and rows from the stored result.
    /// </summary>
    public class HtmlTableDetailingLongitudinalReinforcementSIA : HtmlTable
    {
        /// <summary>
        /// Supplies every value in the table: member type, slab type, label type, and each
        /// calculated value, limit and ratio that the rows read.
        /// </summary>
        private IResULSDetailingOneCombiSIA actResult;

        /// <summary>
        /// Only stores the result; the resource dictionary goes to the base class and is read again
        /// in Table for the explanation of the result column.
        /// </summary>
        public HtmlTableDetailingLongitudinalReinforcementSIA(IResULSDetailingOneCombiSIA actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// Returns null instead of an empty table when the member type, or for walls the slab type,
        /// matches no case below, so callers must handle a missing table.
        /// </summary>
        public override SimpleTable Table()
        {
            // Each column key passed first ("Type", "ValueCalc", "ValueLim", "CheckValue",
            // "Result") matches the name of a DetailingLine property, so a renamed property needs
            // a renamed key.
            TableColumnDefinition columnType = new TableColumnDefinition("Type", Resources.DictionaryConcreteResultsString_DetailingType, null, Resources.DictionaryConcreteResultsString_DetailingTypeExplanation, true);
            TableColumnDefinition columnValueCalc = new TableColumnDefinition("ValueCalc", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptCalc), null, Resources.DictionaryConcreteResultsString_DetailingValueCalcExplanation, true);
            TableColumnDefinition columnValueLim = new TableColumnDefinition("ValueLim", ProtocolHelpersCs.WriteSubscriptValue(Resources.DictionaryConcreteResultsString_DetailingValue, Resources.DictionaryConcreteResultsString_DetailingSubscriptLim), null, Resources.DictionaryConcreteResultsString_DetailingValueLimExplanation, true);
            // Only the ratio column gets a converter, because DetailingLine keeps CheckValue as a
            // double while the other cells arrive already formatted as strings.
            TableColumnDefinition columnCheckVal = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_DetailingRatio, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_DetailingRatioExplanation, true);
            // Unlike the other headers, this explanation is looked up by key in the dictionary;
            // the "as string" cast gives null instead of throwing when the entry is not a string.
            TableColumnDefinition columnRes = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_DetailingCheck, null, resources["DetailingCheckExplanation"] as string, true);

            // Adding the columns in this order sets their order in the table: label, calculated
            // value, limit, ratio, result.
            List<TableColumnDefinition> colums = new List<TableColumnDefinition>();
            colums.Add(columnType);
            colums.Add(columnValueCalc);
            colums.Add(columnValueLim);
            colums.Add(columnCheckVal);
            colums.Add(columnRes);

            // All four converters are called directly with null target type and culture; the third
            // argument is the only input that varies between rows.
            CheckDetailingTypeSIAConverter typeStringConverter = new CheckDetailingTypeSIAConverter();
            CheckDetailingResultSIAConverter resultStringConverter = new CheckDetailingResultSIAConverter();
            ReinfRatioConverter reinfConv = new ReinfRatioConverter();
            PLConverter plConv = new PLConverter();

            // Rows are shown in the order they are added, so each case below fixes both which
            // checks appear and in which order.
            List<object> dataGridCells = new List<object>();
            switch (actResult.MemberType)
            {
                // Slabs and concrete diaphragms show the same two checks, minimum and maximum bar
                // distance, with labels chosen by the "…Slab" parameters.
                case MemberType.Slab:
                case MemberType.DiaphragmConc:
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfDistanceSlab", null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMinLongReinfDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString())
                        );
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MaxLongReinfDistanceSlab", null).ToString(),
                            plConv.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMaxLongReinfDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString())
                        );
                    break;
                // Walls need the inner switch: the slab type decides whether the wall is checked
                // with slab rules or with wall rules.
                case MemberType.Wall:
                    // A slab type not listed here adds no rows, which leaves the list empty and
                    // makes Table return null.
                    switch (actResult.TwoWaySlabType)
                    {
                        // A wall loaded in bending, with or without axial force, gets the slab
                        // distance checks plus the minimum transverse percentage, all labelled
                        // with the "…Slab" parameters.
                        case TwoWaySlabType.Bending:
                        case TwoWaySlabType.BendingAndAxial:
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MinLongReinfDistanceSlab", null).ToString(),
                                    plConv.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                    plConv.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                    actResult.CalcMinLongReinfDistanceCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString())
                                );
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MaxLongReinfDistanceSlab", null).ToString(),
                                    plConv.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                    plConv.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                    actResult.CalcMaxLongReinfDistanceCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString())
                                );
                            // Percentages go through ReinfRatioConverter instead of PLConverter;
                            // each value and its limit must use the same converter so the two
                            // columns can be compared.
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MinTransLongReinfPercentageSlab", null).ToString(),
                                    reinfConv.Convert(actResult.MinTransLongReinfPercentage, null, null, null).ToString(),
                                    reinfConv.Convert(actResult.MinTransLongReinfPercentageCheck, null, null, null).ToString(),
                                    actResult.CalcMinTransLongReinfPercentageCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MinTransLongReinfPercentage", null).ToString())
                                );
                            break;
                        // An axial or diaphragm wall gets five wall-labelled checks: minimum and
                        // maximum longitudinal percentage, minimum transverse percentage, then
                        // minimum and maximum bar distance.
                        case TwoWaySlabType.Axial:
                        case TwoWaySlabType.Diaphragm:
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MinLongReinfPercentageWall", null).ToString(),
                                    reinfConv.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                                    reinfConv.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                                    actResult.CalcMinLongReinfPercentageCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString())
                                );
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MaxLongReinfPercentageWall", null).ToString(),
                                    reinfConv.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                                    reinfConv.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                                    actResult.CalcMaxLongReinfPercentageCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString())
                                );
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MinTransLongReinfPercentageWall", null).ToString(),
                                    reinfConv.Convert(actResult.MinTransLongReinfPercentage, null, null, null).ToString(),
                                    reinfConv.Convert(actResult.MinTransLongReinfPercentageCheck, null, null, null).ToString(),
                                    actResult.CalcMinTransLongReinfPercentageCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MinTransLongReinfPercentage", null).ToString())
                                );
                            // This reads the same distance fields as the bending branch, but the
                            // "…Wall" parameters select different label text.
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MinLongReinfDistanceWall", null).ToString(),
                                    plConv.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                                    plConv.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                                    actResult.CalcMinLongReinfDistanceCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString())
                                );
                            dataGridCells.Add(
                                new DetailingLine(
                                    typeStringConverter.Convert(actResult.type, null, "MaxLongReinfDistanceWall", null).ToString(),
                                    plConv.Convert(actResult.MaxLongReinfDistance, null, null, null).ToString(),
                                    plConv.Convert(actResult.MaxLongReinfDistanceCheck, null, null, null).ToString(),
                                    actResult.CalcMaxLongReinfDistanceCheckValue,
                                    resultStringConverter.Convert(actResult, null, "MaxLongReinfDistance", null).ToString())
                                );
                            break;
                    }
                    break;
                // A concrete beam gets a single row: minimum longitudinal bar distance.
                case MemberType.BeamConc:
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfDistanceBeam", null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMinLongReinfDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString())
                        );
                    break;
                // A column gets five rows: minimum and maximum longitudinal percentage, minimum
                // bar distance, minimum bar diameter and minimum number of bars.
                case MemberType.Column:
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfPercentageColumn", null).ToString(),
                            reinfConv.Convert(actResult.MinLongReinfPercentage, null, null, null).ToString(),
                            reinfConv.Convert(actResult.MinLongReinfPercentageCheck, null, null, null).ToString(),
                            actResult.CalcMinLongReinfPercentageCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfPercentage", null).ToString())
                        );
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MaxLongReinfPercentageColumn", null).ToString(),
                            reinfConv.Convert(actResult.MaxLongReinfPercentage, null, null, null).ToString(),
                            reinfConv.Convert(actResult.MaxLongReinfPercentageCheck, null, null, null).ToString(),
                            actResult.CalcMaxLongReinfPercentageCheckValue,
                            resultStringConverter.Convert(actResult, null, "MaxLongReinfPercentage", null).ToString())
                        );
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfDistanceColumn", null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistance, null, null, null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDistanceCheck, null, null, null).ToString(),
                            actResult.CalcMinLongReinfDistanceCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfDistance", null).ToString())
                        );
                    // The diameter is formatted with the same PLConverter as the distances.
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfDiameterColumn", null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDiameter, null, null, null).ToString(),
                            plConv.Convert(actResult.MinLongReinfDiameterCheck, null, null, null).ToString(),
                            actResult.CalcMinLongReinfDiameterCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfDiameter", null).ToString())
                        );
                    // The bar count and its limit skip every converter and are formatted with
                    // plain ToString, so these cells are never unit-converted.
                    dataGridCells.Add(
                        new DetailingLine(
                            typeStringConverter.Convert(actResult.type, null, "MinLongReinfNumberColumn", null).ToString(),
                            actResult.MinLongReinfNumber.ToString(),
                            actResult.MinLongReinfNumberCheck.ToString(),
                            actResult.CalcMinLongReinfNumberCheckValue,
                            resultStringConverter.Convert(actResult, null, "MinLongReinfNumber", null).ToString())
                        );
                    break;
            }

            // Reached for any member type without a case, and for walls whose slab type has no
            // inner case.
            if (dataGridCells.Count == 0) return null;
            return new SimpleTable(dataGridCells, colums);
        }

        /// <summary>
        /// Read-only row object: every value is fixed in the constructor, and the get-only
        /// properties expose them to the columns under the matching keys.
        /// </summary>
        private class DetailingLine
        {
            private string type;
            private string valueCalc;
            private string valueLim;
            /// <summary>
            /// Kept numeric, not pre-formatted, so the CheckValue column's CheckValueConverter can
            /// format it.
            /// </summary>
            private double checkValue;
            private string result;

            /// <summary>
            /// The arguments are stored as given with no checks, so a null label or result string
            /// passes straight into the row.
            /// </summary>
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
