/*
 * Builds the overall-check table: eight columns (check type, N, My, Mz, V, T, exploitation value
 * and check result) and one OneOverallLine row for each entry of actResult.OverallList. Every row
 * is built with the same referencePoint. The list is read fresh on each Table() call. When it is
 * empty, Table() returns null instead of an empty table, so callers must handle null.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableOverallCheck : HtmlTable
    {
        /// <summary>
        /// Source of the rows; only OverallList is read, and only inside Table().
        /// </summary>
        private ResOverallCheck actResult;
        /// <summary>
        /// Passed unchanged to every OneOverallLine; this class does not read it itself.
        /// </summary>
        private Point referencePoint;

        public HtmlTableOverallCheck(ResOverallCheck actResult, Point referencePoint, ResourceDictionary resources) : base(resources)
        {
            this.referencePoint = referencePoint;
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition checkType = new TableColumnDefinition("Check", Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, new TypeCheckNameConvertor(), null, string.Empty);
            // Fixed width of 180 for the check-name column only; the other columns keep their
            // default width.
            checkType.Width = new System.Windows.GridLength(180);
            TableColumnDefinition nEdColumn = new TableColumnDefinition("Ned", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), string.Empty);
            TableColumnDefinition mEdyColumn = new TableColumnDefinition("Myed", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition mEdzColumn = new TableColumnDefinition("Mzed", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition vEdColumn = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), string.Empty);
            TableColumnDefinition tEdColumn = new TableColumnDefinition("Ted", ProtocolHelpersCs.WriteSubscriptValue("T", "Ed"), new BendMomentConverter(), string.Empty);
            TableColumnDefinition checkValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), string.Empty);
            TableColumnDefinition checkResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, string.Empty);

            // Each converter gets a string naming the force component it formats. The torsion
            // column passes "Mx" and the shear column passes "Vz", and these differ from their
            // header letters T and V.
            nEdColumn.ConverterParameter = "N";
            mEdyColumn.ConverterParameter = "My";
            mEdzColumn.ConverterParameter = "Mz";
            vEdColumn.ConverterParameter = "Vz";
            tEdColumn.ConverterParameter = "Mx";

            // The order of these Add calls is the left-to-right column order of the table.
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
            // ToList enumerates OverallList once into a snapshot, which the Count test and the
            // loop both use.
            var overalls = actResult.OverallList.ToList();
            if (overalls.Count > 0)
            {
                foreach (var overall in overalls)
                {
                    items.Add(new OneOverallLine(overall, referencePoint));
                }
            }
            // Reached with no items only when OverallList is empty; the caller then gets null.
            if (items.Count == 0)
                return null;
            return new SimpleTable(items, columnDefs);
        }
    }
}
