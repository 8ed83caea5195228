/*
 * Builds the HTML protocol table of concentrated unbalanced loads from a list of
 * LoadBalancingConcentracedDocumentLine rows. The constructor only stores the list. Table()
 * defines seven columns, each keyed by a property name of the row class, with translated headers
 * and explanations from Resources and unit converters for position, forces and moments. It then
 * wraps rows and columns in a SimpleTable. An empty list yields null instead of a table.
 */
using System.Collections.Generic;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.UI.Services.Prestress
{
    internal class HtmlLoadBalancingConcentracedTable : HtmlTable
    {
        private List<LoadBalancingConcentracedDocumentLine> loadBalancingConcentracedDocumentLines;
        /// <summary>
        /// The list is kept by reference, so rows added before Table() is called are included; it
        /// must not be null, because Table() reads its Count.
        /// </summary>
        public HtmlLoadBalancingConcentracedTable(System.Windows.ResourceDictionary resources, List<LoadBalancingConcentracedDocumentLine> loadBalancingConcentracedDocumentLines) : base(resources) 
        {
            this.loadBalancingConcentracedDocumentLines      = loadBalancingConcentracedDocumentLines;
        }

        public override SimpleTable Table()
        {
            var colName    = new TableColumnDefinition("Name"       , Resources.DictionaryLoadBalancing_UnbalancedLoadTendonname    , null, null, Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadTendonnameExplanation);
            var colPNumber = new TableColumnDefinition("PointNumber", Resources.DictionaryLoadBalancing_UnbalancedLoadIndex        , null, null, Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadIndexExplanation);
            // Position, force and moment columns get a unit converter and pass true as the last
            // argument, while Name and PointNumber pass null converters.
            var colMemberPosition     = new TableColumnDefinition("Position" , "x",                    new CI.Common.UnitConverters.GLConverter(),  Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadxExplanation , true);
            var colFy      = new TableColumnDefinition("Fy"         , ProtocolHelpersCs.WriteSubscriptValue("F", "y"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadFyExplanation, true);
            var colFz      = new TableColumnDefinition("Fz"         , ProtocolHelpersCs.WriteSubscriptValue("F", "z"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadFzExplanation, true);
            var colMy      = new TableColumnDefinition("My"         , ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter(), Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadMyExplanation, true);
            var colMz      = new TableColumnDefinition("Mz"         , ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter(), Resources.DictionaryLoadBalancing_UnbalancedConcentratedLoadMzExplanation, true);

            // Force columns are given the parameters "Vy" and "Vz", while moment columns reuse
            // their own names; the rows' Fx and Mx values get no column.
            colFy.ConverterParameter = "Vy";
            colFz.ConverterParameter = "Vz"; 
            colMy.ConverterParameter = "My";
            colMz.ConverterParameter = "Mz"; 

            var columns = new List<TableColumnDefinition>();

            columns.Add(colName);
            columns.Add(colPNumber);
            columns.Add(colMemberPosition);
            columns.Add(colFy);
            columns.Add(colFz);
            columns.Add(colMy);
            columns.Add(colMz);

            // Columns are built before this check, but with no rows the caller receives null and
            // must handle it.
            if (loadBalancingConcentracedDocumentLines.Count == 0)
            {
                return null;
            }

            var t = new SimpleTable(loadBalancingConcentracedDocumentLines, columns);
            t.UseAlternatingRowBackground = true;
            return t;
        }
    }
}
