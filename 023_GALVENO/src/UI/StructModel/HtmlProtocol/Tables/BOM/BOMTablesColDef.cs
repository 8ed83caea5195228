/*
 * Builds the column lists for bill-of-materials report tables from a BOMReportModel. Each method
 * reads header text from the resource manager in the model's RequiredCulture and pairs each column
 * key with a unit converter, or null for text columns. Numeric columns are right-aligned. The
 * summary tables add "Increase" and recalculated-total columns only when the coefficient on the
 * first summary record exceeds 1e-05. The price table takes its currency sign from the first steel
 * record, falling back to the first concrete record.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Setup;
using GALVENO.UI.StructModel.Properties;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM
{
    /// <summary>
    /// Each call creates new converter instances and a new sequence, so callers share no state
    /// between tables; the first constructor argument is the column key, the second the header
    /// text, the third the value converter.
    /// </summary>
    internal static class BOMTablesColDef
    {
        #region BOM

        /// <summary>
        /// Concrete member table: name and material as text, then quantity, length (GLConverter),
        /// volume (GLLLConverter) and weight (MassConverter), with the last three right-aligned.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetBOMTableConcreteColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;

            var volConverter = new GLLLConverter();
            var reinfConverter = new GLConverter();
            var weightConverter = new MassConverter();
            var coeffConverter = new CoeffConverter();

            double volCoeff = 0;
            double reinfCoeff = 0;
            foreach (var record in model.GetBOMSummaryConcrete())
            {
                volCoeff += record.VolumeCoeffConcrete;
                reinfCoeff += record.RecalculatedWeightReinforcement;
            }

            return new List<TableColumnDefinition>(5)
            {
                new TableColumnDefinition("Name", rm.GetString("Name", model.RequiredCulture), null),
                new TableColumnDefinition("MaterialName", rm.GetString("Material", model.RequiredCulture), null),
                new TableColumnDefinition("Quantity", rm.GetString("Quantity", model.RequiredCulture), null),
                new TableColumnDefinition("Length", rm.GetString("Length", model.RequiredCulture), reinfConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("VolumeConcrete", rm.GetString("Volume", model.RequiredCulture), volConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("WeightConcrete", rm.GetString("Weight", model.RequiredCulture),
                    weightConverter) {HorizontalAlignment = HorizontalAlignment.Right}
            };
        }

        /// <summary>
        /// 2D concrete variant: Quantity and Length are replaced by a single Area column using
        /// GLLConverter, leaving five columns.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetBOMTableConcrete2DColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;

            var volConverter = new GLLLConverter();
            var areaConverter = new GLLConverter();
            var weightConverter = new MassConverter();
            var coeffConverter = new CoeffConverter();

            double volCoeff = 0;
            double reinfCoeff = 0;
            foreach (var record in model.GetBOMSummaryConcrete())
            {
                volCoeff += record.VolumeCoeffConcrete;
                reinfCoeff += record.RecalculatedWeightReinforcement;
            }

            return new List<TableColumnDefinition>(5)
            {
                new TableColumnDefinition("Name", rm.GetString("Name", model.RequiredCulture), null),
                new TableColumnDefinition("MaterialName", rm.GetString("Material", model.RequiredCulture), null),
                new TableColumnDefinition("Area", rm.GetString("Area", model.RequiredCulture), areaConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("VolumeConcrete", rm.GetString("Volume", model.RequiredCulture), volConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("WeightConcrete", rm.GetString("Weight", model.RequiredCulture),
                    weightConverter) {HorizontalAlignment = HorizontalAlignment.Right}
            };
        }

        #region BOM

        /// <summary>
        /// Steel table in fixed order: name, material, length, weight, then painting surface as an
        /// area through GLLConverter.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetBOMTableSteelColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;

            var surAreaConverter = new GLLConverter();
            var reinfConverter = new GLConverter();
            var weightConverter = new MassConverter();
            var coeffConverter = new CoeffConverter();

            return new[]
            {
                new TableColumnDefinition("Name", rm.GetString("Name", model.RequiredCulture), null),
                new TableColumnDefinition("MaterialName", rm.GetString("Material", model.RequiredCulture), null),
                new TableColumnDefinition("Length", rm.GetString("Length", model.RequiredCulture), reinfConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("WeightSteel", rm.GetString("Weight", model.RequiredCulture),
                    weightConverter) {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("PaintingSurface", rm.GetString("Surface", model.RequiredCulture),
                    surAreaConverter) {HorizontalAlignment = HorizontalAlignment.Right}
            };
        }

        #endregion

        #region BOM summary

        /// <summary>
        /// Concrete summary columns: the coefficients and currency sign come only from the first
        /// summary record, and later records do not affect the layout.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetBOMSummaryTableColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;

            var reinfConverter = new GLConverter();
            var volConverter = new GLLLConverter();
            var weightConverter = new MassConverter();
            var coeffConverter = new CoeffConverter();
            var volWeightConverter = new MassToVolumeConverter();

            double volCoeff = 0;
            double reinfCoeff = 0;
            var currencySign = "";
            var list = model.GetBOMSummaryConcrete();
            // On an empty summary list the coefficients stay 0, so neither optional pair of
            // columns is added.
            if (list.Count > 0)
            {
                currencySign = list[0].CurrencySign;
                volCoeff = list[0].VolumeCoeffConcrete;
                reinfCoeff = list[0].WeightCoeffReinforcement;
            }

            var priceConverter = new UnitPriceConverter(currencySign);

            // The Name column has an empty header in summary tables.
            var result = new List<TableColumnDefinition>
            {
                new TableColumnDefinition("Name", string.Empty, null),
                new TableColumnDefinition("VolumeConcrete", rm.GetString("Concrete", model.RequiredCulture),
                    volConverter) {HorizontalAlignment = HorizontalAlignment.Right}
            };

            // The 1e-05 threshold treats zero or near-zero coefficients as "no increase"; for
            // example, volCoeff 0.05 adds Increase and TotalVolume after the base volume, while 0
            // adds nothing.
            if (volCoeff > 1e-05)
            {
                result.Add(new TableColumnDefinition("VolumeCoeffConcrete", rm.GetString("Increase", model.RequiredCulture),
                    coeffConverter) {HorizontalAlignment = HorizontalAlignment.Right});
                result.Add(new TableColumnDefinition("RecalculatedVolumeConcrete",
                    rm.GetString("TotalVolume", model.RequiredCulture), volConverter) {HorizontalAlignment =
                    HorizontalAlignment.Right});
            }

            // The reinforcement weight column is always present and sits after the concrete volume
            // group, so column order stays volume group, then reinforcement group.
            result.Add(new TableColumnDefinition("WeightReinforcement",
                rm.GetString("Reinforcement", model.RequiredCulture),
                weightConverter) {HorizontalAlignment = HorizontalAlignment.Right});
            // The reinforcement coefficient is tested the same way; with both coefficients above
            // the threshold the table has 8 columns, and with neither it has 4.
            if (reinfCoeff > 1e-05)
            {
                result.Add(new TableColumnDefinition("WeightCoeffReinforcement", rm.GetString("Increase", model.RequiredCulture),
                    coeffConverter) {HorizontalAlignment = HorizontalAlignment.Right});
                result.Add(new TableColumnDefinition("RecalculatedWeightReinforcement",
                    rm.GetString("TotalWeight", model.RequiredCulture), weightConverter) {HorizontalAlignment =
                    HorizontalAlignment.Right});
            }

            // The ratio of reinforcement weight to concrete is always the last column and uses
            // MassToVolumeConverter.
            result.Add(new TableColumnDefinition("RecalculatedWeightReinforcementToConcrete",
                rm.GetString("ReinfWeightToConcrete", model.RequiredCulture), volWeightConverter) {HorizontalAlignment
                = HorizontalAlignment.Right});


            return result;
        }

        /// <summary>
        /// Steel summary columns chosen by the first record's WeightCoeffSteel; the list is named
        /// result but holds the summary records, not the returned columns.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetBOMSummarySteelTableColDef(
            BOMReportModel model)
        {
            var rm = Resources.ResourceManager;
            var surAreaConverter = new GLLConverter();
            var weightConverter = new MassConverter();
            var coeffConverter = new CoeffConverter();

            var currencySign = "";
            double weightCoeffSteel = 0;
            var result = model.GetBOMSummarySteel();
            if (result.Count > 0)
            {
                currencySign = result[0].CurrencySign;
                weightCoeffSteel = result[0].WeightCoeffSteel;
            }

            var priceConverter = new UnitPriceConverter(currencySign);

            // Above 1e-05 the Increase and TotalWeight columns go between Weight and Surface,
            // giving 5 columns; otherwise 3 are returned.
            if (weightCoeffSteel > 1e-05)
                return new[]
                {
                    new TableColumnDefinition("Name", string.Empty, null),
                    new TableColumnDefinition("WeightSteel", rm.GetString("Weight", model.RequiredCulture),
                        weightConverter) {HorizontalAlignment = HorizontalAlignment.Right},
                    new TableColumnDefinition("WeightCoeffSteel", rm.GetString("Increase", model.RequiredCulture),
                        coeffConverter) {HorizontalAlignment = HorizontalAlignment.Right},
                    new TableColumnDefinition("RecalculatedWeightSteel", rm.GetString("TotalWeight", model.RequiredCulture),
                        weightConverter) {HorizontalAlignment = HorizontalAlignment.Right},
                    new TableColumnDefinition("PaintingSurface", rm.GetString("Surface", model.RequiredCulture),
                        surAreaConverter) {HorizontalAlignment = HorizontalAlignment.Right}
                };
            return new[]
            {
                new TableColumnDefinition("Name", string.Empty, null),
                new TableColumnDefinition("WeightSteel", rm.GetString("Weight", model.RequiredCulture), weightConverter)
                {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("PaintingSurface", rm.GetString("Surface", model.RequiredCulture), surAreaConverter)
                {HorizontalAlignment = HorizontalAlignment.Right}
            };
        }


        #endregion

        #region Details

        /// <summary>
        /// Reinforcement bar detail table: the diameter header is the literal Φ symbol rather than
        /// a resource string, and the column uses PLConverter.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetColumnReinfBarsLengthTableColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;
            var reinfForceConverter = new PLConverter();
            var reinBarLengthConverter = new GLConverter();
            var weightConverter = new MassConverter();

            return new[]
            {
                new TableColumnDefinition("Diameter", "Φ", reinfForceConverter) {HorizontalAlignment = HorizontalAlignment.Right},
                new TableColumnDefinition("MaterialName", rm.GetString("Material", model.RequiredCulture), null)
                    {
                        HorizontalAlignment = HorizontalAlignment.Center
                    },
                new TableColumnDefinition("ReinforcementType", rm.GetString("ReinfType", model.RequiredCulture), null)
                    {HorizontalAlignment = HorizontalAlignment.Left},
                new TableColumnDefinition("Length", rm.GetString("Length", model.RequiredCulture), reinBarLengthConverter)
                    {
                        HorizontalAlignment = HorizontalAlignment.Right
                    },
                new TableColumnDefinition("Weight", rm.GetString("Weight", model.RequiredCulture), weightConverter)
                    {HorizontalAlignment = HorizontalAlignment.Right}
            };
        }

        #endregion

        /// <summary>
        /// Price table columns: one UnitPriceConverter built from the chosen currency sign formats
        /// both UnitPrice and TotalPrice.
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetPriceTableColDef(BOMReportModel model)
        {
            var rm = Resources.ResourceManager;
            var currencySign = "";
            {
                var result = model.GetBOMForSteelMembers();
                // Steel members take priority; concrete groups are read only when the steel list
                // is empty, and if both are empty the sign stays an empty string.
                if (result.Count > 0)
                    currencySign = result[0].CurrencySign;
                else
                {
                    result = model.GetBOMForConcreteGroups();
                    if (result.Count > 0)
                        currencySign = result[0].CurrencySign;
                }
            }
            var priceConverter = new UnitPriceConverter(currencySign);


            // Item names are right-aligned, quantity centred and unit left-aligned, unlike the
            // name columns of the other tables, which keep default alignment.
            return new[]
            {
                new TableColumnDefinition("ItemName", rm.GetString("Item", model.RequiredCulture), null){HorizontalAlignment=HorizontalAlignment.Right},
                new TableColumnDefinition("Quantity", rm.GetString("Quantity", model.RequiredCulture), null){HorizontalAlignment=HorizontalAlignment.Center},
                new TableColumnDefinition("Unit", rm.GetString("Unit", model.RequiredCulture), null){HorizontalAlignment=HorizontalAlignment.Left},
                new TableColumnDefinition("UnitPrice", rm.GetString("UnitPrice", model.RequiredCulture), priceConverter){HorizontalAlignment=HorizontalAlignment.Right},
                new TableColumnDefinition("TotalPrice", rm.GetString("Price", model.RequiredCulture), priceConverter){HorizontalAlignment=HorizontalAlignment.Right}
            };
        }

        #endregion
    }
}
