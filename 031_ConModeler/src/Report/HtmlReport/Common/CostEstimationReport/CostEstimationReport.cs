/*
 * Writes the cost estimation chapter of a connection report into a shared StringBuilder.
 * AppendReportData fetches the model's cost results and writes a level-2 chapter header. It then
 * builds one CostEstimationReportData holding the culture, the unit header converters and a mass
 * factor. Five table generators run in a fixed order: steel, bolts, welds, hole drilling and cost
 * summary. Each generator receives the same data object before writing its table, because table
 * generation reads the culture from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn.DataContract;
using CI.ApplicationSettings.Cost;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol;
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
    internal class CostEstimationReport
    {
        /// <summary>
        /// The report appends to this caller-owned StringBuilder and never clears or returns it.
        /// </summary>
        private StringBuilder sb;
        private ConnItemReportModel model;
        private readonly ICostSettings costSettings;

        public CostEstimationReport(ICostSettings costSettings, StringBuilder sb, ConnItemReportModel model)
        { 
            this.costSettings = costSettings;
            this.sb = sb;
            this.model = model;
        }

        internal void AppendReportData()
        {
            CostEstimationResults data = this.model.GetCostEstimationResults();
            // With no cost results nothing is written, not even the chapter header.
            if (data == null)
            {
                return;
            }

            // CostEstimation chapter start
            string tableId = "CostEstimation_" + Guid.NewGuid();
            string costEstimationHeaderText = ConModeler.Properties.Resources.CostEstimation;
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(2,
                                               costEstimationHeaderText, tableId, false, false, this.model.RequiredCulture));
            
            CostEstimationReportData reportData = this.GetReportData();

            List<CostEstimationTableGeneratorBase> costTableGenerators = new List<CostEstimationTableGeneratorBase>();
            costTableGenerators.Add(new CostEstimationTableGeneratorSteel(data.SteelCosts,
                                                                          ConModeler.Properties.Resources.Steel));
            costTableGenerators.Add(new CostEstimationTableGeneratorBolts(data.BoltCosts,
                                                                          ConModeler.Properties.Resources.Bolts));
            costTableGenerators.Add(new CostEstimationTableGeneratorWelds(data.FilletWeldCosts,
                                                                          data.ButtWeldCosts,
                                                                          ConModeler.Properties.Resources.Welds));
            // The hole drilling table is built from the bolt costs together with the drilling
            // cost.
            costTableGenerators.Add(new CostEstimationTableGeneratorHoleDrilling(data.BoltCosts,
                                                                                 data.HoleDrillingCost,
                                                                                 ConModeler.Properties.Resources.HoleDrilling));
            costTableGenerators.Add(new CostEstimationTableGeneratorCostSummary(data.TotalEstimatedCost, 
                                                                                ConModeler.Properties.Resources.CostSummary));

            foreach (var item in costTableGenerators)
            {
                // SetConvertorsData must come before GenerateTable, which reads the culture from
                // the stored data.
                item.SetConvertorsData(reportData);
                item.GenerateTable(sb);
            }
        }


        private CostEstimationReportData GetReportData()
        {
            // Use Mass units instead of weight (to get also g)
            IUnitsDataItem currUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Mass);
            // The sign of the currently selected mass unit becomes part of the header labels
            // below.
            string unit = currUnit.SelectedUnit.Sign;
            // convert from Tonnes to unit from unitprovider (g/k/t..) 1000 * t -> unit
            double massConversionFactor = currUnit.SelectedUnit.Convert(1.0);   
            
            // The cost-per-mass header joins currency and unit sign; for example, currency "€" and
            // sign "kg" give "€/kg".
            var cuhCostWeight = new Tools.CustomUnitHeaderConverter(costSettings.Currency  + "/" + unit);
            var cuhMass       = new Tools.CustomUnitHeaderConverter(unit);
            var cuhCost       = new Tools.CustomUnitHeaderConverter(costSettings.Currency);

            // The three converters and the factor are bundled with the model's report culture, so
            // every cost table is formatted alike.
            var reportData = new CostEstimationReportData(model.RequiredCulture, cuhCostWeight, cuhMass, cuhCost, massConversionFactor);
            return reportData;
        }
    }
}
