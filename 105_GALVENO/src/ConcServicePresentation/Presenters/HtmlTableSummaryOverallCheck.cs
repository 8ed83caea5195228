/*
 * Builds a one-row summary table for a single governing result. It uses the same eight columns,
 * converters and converter parameters as HtmlTableOverallCheck. The only difference in the columns
 * is the first header, which uses the OverallGoverning string. The OneOverallLine passed in
 * becomes the only row exactly as given. Because of this, Table() never returns null when the
 * table is built.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSummaryOverallCheck : HtmlTable
    {
        /// <summary>
        /// Used directly as the single row. Whatever value is passed in, null included, is added as
        /// that row.
        /// </summary>
        private OneOverallLine actResult;

        public HtmlTableSummaryOverallCheck(OneOverallLine actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // This header is the only column difference from HtmlTableOverallCheck. Keep the two
            // tables in step if the row layout of OneOverallLine changes.
            TableColumnDefinition checkType = new TableColumnDefinition("Check", Resources.DictionaryConcreteResultsString_OverallGoverning, new TypeCheckNameConvertor(), null, string.Empty);
            checkType.Width = new System.Windows.GridLength(180);
            TableColumnDefinition nEdColumn = new TableColumnDefinition("Ned", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), string.Empty);
            TableColumnDefinition mEdyColumn = new TableColumnDefinition("Myed", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition mEdzColumn = new TableColumnDefinition("Mzed", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition vEdColumn = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), string.Empty);
            TableColumnDefinition tEdColumn = new TableColumnDefinition("Ted", ProtocolHelpersCs.WriteSubscriptValue("T", "Ed"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition checkValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), string.Empty);
            TableColumnDefinition checkResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, string.Empty);

            // Same component names as in HtmlTableOverallCheck: torsion passes "Mx" and shear
            // passes "Vz".
            nEdColumn.ConverterParameter = "N";
            mEdyColumn.ConverterParameter = "My";
            mEdzColumn.ConverterParameter = "Mz";
            vEdColumn.ConverterParameter = "Vz";
            tEdColumn.ConverterParameter = "Mx";

            var columnDefs = new List<TableColumnDefinition>();
            columnDefs.Add(checkType);
            columnDefs.Add(nEdColumn);
            columnDefs.Add(mEdyColumn);
            columnDefs.Add(mEdzColumn);
            columnDefs.Add(vEdColumn);
            columnDefs.Add(tEdColumn);
            columnDefs.Add(checkValue);
            columnDefs.Add(checkResult);

            var items = new List<object>();
            // The single row of the table is the object given to the constructor.
            items.Add(actResult);
            if (items.Count == 0)
                return null;
            return new SimpleTable(items, columnDefs);
        }
    }
}
