/*
 * Builds the HTML protocol table of distributed unbalanced loads from a list of
 * LoadBalancingDistributedDocumentLine rows. The constructor stores the list, and Table() defines
 * eight columns keyed by property names of the row class. These are name, index, begin and end
 * positions with a length converter, and the y and z load values at begin and end with a force
 * converter. Rows and columns go into a SimpleTable with alternating row backgrounds.
 */
using System.Collections.Generic;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.UI.Services.Prestress
{
    internal class HtmlLoadBalancingDistributedTable : HtmlTable
    {
        private List<LoadBalancingDistributedDocumentLine> loadBalancingDistributedDocumentLines;
        public HtmlLoadBalancingDistributedTable(System.Windows.ResourceDictionary resources, List<LoadBalancingDistributedDocumentLine> loadBalancingDistributedDocumentLines) : base(resources) 
        {
            this.loadBalancingDistributedDocumentLines       = loadBalancingDistributedDocumentLines;
        }

        public override SimpleTable Table()
        {
            // The name column has an empty header, so only its explanation text describes it.
            var colName    = new TableColumnDefinition("Name"       , "", null, null, Resources.DictionaryLoadBalancing_UnbalancedLoadTendonnameExplanation);
            var colPNumber = new TableColumnDefinition("PointNumber", Resources.DictionaryLoadBalancing_UnbalancedLoadIndex        , null, null, Resources.DictionaryLoadBalancing_UnbalancedLoadIndexExplanation);
            // Begin and end position headers are x with a translated subscript taken from
            // Resources.
            var colMemberBeginPosition = new TableColumnDefinition("BeginPosition" , ProtocolHelpersCs.WriteSubscriptValue("x", Resources.DictionaryLoadBalancing_UnbalancedLoadxbegin), new CI.Common.UnitConverters.GLConverter(),  Resources.DictionaryLoadBalancing_UnbalancedLoadxbeginExplanation , true);
            var colMemberEndPosition   = new TableColumnDefinition("EndPosition"   , ProtocolHelpersCs.WriteSubscriptValue("x", Resources.DictionaryLoadBalancing_UnbalancedLoadxend)  , new CI.Common.UnitConverters.GLConverter(),  Resources.DictionaryLoadBalancing_UnbalancedLoadxendExplanation   , true);
            // The p headers carry the axis and b or e in the subscript, pairing each row's Bimp
            // and Eimp values.
            var colBimpY   = new TableColumnDefinition("BimpY"      , ProtocolHelpersCs.WriteSubscriptValue("p", "y,b"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedLoadpybExplanation, true);
            var colEimpY   = new TableColumnDefinition("EimpY"      , ProtocolHelpersCs.WriteSubscriptValue("p", "y,e"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedLoadpyeExplanation, true);
            var colBimpZ   = new TableColumnDefinition("BimpZ"      , ProtocolHelpersCs.WriteSubscriptValue("p", "z,b"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedLoadpzbExplanation, true);
            var colEimpZ   = new TableColumnDefinition("EimpZ"      , ProtocolHelpersCs.WriteSubscriptValue("p", "z,e"), new CI.Common.UnitConverters.ForceConverter(), Resources.DictionaryLoadBalancing_UnbalancedLoadpzeExplanation, true);

            // Both y-load columns share the "Vy" parameter and both z-load columns share "Vz".
            colBimpY.ConverterParameter = "Vy";
            colEimpY.ConverterParameter = "Vy";
            colBimpZ.ConverterParameter = "Vz";
            colEimpZ.ConverterParameter = "Vz"; 

            var columns = new List<TableColumnDefinition>();

            columns.Add(colName);
            columns.Add(colPNumber);
            columns.Add(colMemberBeginPosition);
            columns.Add(colMemberEndPosition);
            columns.Add(colBimpY);
            columns.Add(colEimpY);
            columns.Add(colBimpZ);
            columns.Add(colEimpZ);

            // Unlike the concentrated table there is no empty check, so an empty list still yields
            // a SimpleTable rather than null.
            var t = new SimpleTable(loadBalancingDistributedDocumentLines, columns);
            t.UseAlternatingRowBackground = true;
            return t;
        }
    }
}
