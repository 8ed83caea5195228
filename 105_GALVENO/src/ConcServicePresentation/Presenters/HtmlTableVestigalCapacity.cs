/*
 * Builds a one-row HTML table of the additional forces, the design forces reduced by them, and the
 * moment resistances reduced by them, for one load combination. Table() writes the column headers
 * as superscript and subscript formula text and gives every column a force or bending-moment
 * converter. It then reuses SummaryCapacityVM as the only row, which does all the subtractions.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableVestigalCapacity : HtmlTable
    {
        private ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi;

        public HtmlTableVestigalCapacity(ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi, ResourceDictionary resources) : base(resources)
        {
            this.resultDiagramCapacityOneCombi = resultDiagramCapacityOneCombi;
        }

        public override SimpleTable Table()
        {
            // Each header is built by concatenating helper outputs through ?.ToString(), so a null
            // helper result adds nothing instead of throwing. Here the header is N with
            // superscript 0 followed by an empty base with subscript pp.
            TableColumnDefinition colNEd = new TableColumnDefinition("Nadd",
                        ProtocolHelpersCs.WriteSuperscriptValue("N", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "pp")?.ToString(), new ForceConverter(), Resources.DictionaryConcreteResultsString_CapacityNaddEdExplanation);
            TableColumnDefinition colMEdy = new TableColumnDefinition("Myadd",
                        ProtocolHelpersCs.WriteSuperscriptValue("M", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "ppy")?.ToString(), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_CapacityMyaddExplanation);
            TableColumnDefinition colMEdz = new TableColumnDefinition("Mzadd", ProtocolHelpersCs.WriteSuperscriptValue("M", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "ppz")?.ToString(), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_CapacityMzaddExplanation);
            // The total and resistance columns after this point carry no explanation text, and the
            // three total columns also get no converter parameter.
            TableColumnDefinition colNtot = new TableColumnDefinition("Ntot", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed")?.ToString() + "-" +
                                                                        ProtocolHelpersCs.WriteSuperscriptValue("N", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "pp")?.ToString(), new ForceConverter());
            // The header shows a formula with an eccentricity term, but the cell value comes from
            // SummaryCapacityVM.MEytot, which is Fd.My minus Fadd.My.
            TableColumnDefinition colMEy = new TableColumnDefinition("MEytot", ProtocolHelpersCs.WriteSubscriptValue("M", "Edy")?.ToString() + "-" +
                                                                       ProtocolHelpersCs.WriteSuperscriptValue("N", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "pp")?.ToString() + "*" + ProtocolHelpersCs.WriteSubscriptValue("e", "ppz")?.ToString(),
                                                                       new BendMomentConverter());
            TableColumnDefinition colMEz = new TableColumnDefinition("MEztot", ProtocolHelpersCs.WriteSubscriptValue("M", "Edz")?.ToString() + "-" +
                                                                       ProtocolHelpersCs.WriteSuperscriptValue("N", "0")?.ToString() + ProtocolHelpersCs.WriteSubscriptValue("", "pp")?.ToString() + "*" + ProtocolHelpersCs.WriteSubscriptValue("e", "ppy")?.ToString(),
                                                                       new BendMomentConverter());

            // The MRy and MRz values come from Fu minus Fadd in SummaryCapacityVM. For example,
            // Fu.My = 300 and Fadd.My = 40 give 260.
            TableColumnDefinition colMRy = new TableColumnDefinition("MRy", ProtocolHelpersCs.WriteSubscriptValue("M", "Ry"), new BendMomentConverter(),
                Resources.DictionaryConcreteResultsString_CapacityMRydExplanation);
            TableColumnDefinition colMRz = new TableColumnDefinition("MRz", ProtocolHelpersCs.WriteSubscriptValue("M", "Rz"), new BendMomentConverter(), 
                Resources.DictionaryConcreteResultsString_CapacityMRzdExplanation);

            // Only the three additional-force columns set a converter parameter. The other five
            // columns leave it unset.
            colNEd.ConverterParameter = "N";
            colMEdy.ConverterParameter = "My";
            colMEdz.ConverterParameter = "Mz";


            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(colNEd);
            cols.Add(colMEdy);
            cols.Add(colMEdz);
            cols.Add(colNtot);
            cols.Add(colMEy);
            cols.Add(colMEz);
            cols.Add(colMRy);
            cols.Add(colMRz);


            List<object> rows = new List<object>();

            // Because this is the same view model as the summary table, the "Nadd", "Myadd",
            // "Mzadd", "Ntot", "MEytot", "MEztot", "MRy" and "MRz" keys resolve to its properties.
            rows.Add(new SummaryCapacityVM(resultDiagramCapacityOneCombi));

            if (rows.Count == 0)
                return null;

            return new SimpleTable(rows, cols);
        }
    }
}
