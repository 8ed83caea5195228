/*
 * Registers the fixed column set for the SNIP concrete block bearing table. The constructor fixes
 * the output type to ConnOutputType.ConcreteBlock. All columns go in the main table and pass false
 * as the last RegCol argument.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport;
using SyneLin.WsBasicTypes;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport.SNIP
{
	public class ConcreteBlockReportBuilderSNIP : SpecialReportBuilder
	{
		public ConcreteBlockReportBuilderSNIP(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
			: base(results, report, model, explanationTable, explanation, ConnOutputType.ConcreteBlock)
		{
		}

		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("N", null, fcSign, "Nsd", ExplanationTableItem.Nsd, TableType.MainTable), new ColValue("Nsd", fc, false, "class=\"right\" "), false);
			// The header key is Rbloc, but the value comes from the FckExt property with the sc
			// formatter and scSign.
			repTabMan.RegCol(new ColValHead("R", "b,loc", scSign, "Rbloc", ExplanationTableItem.Rbloc, TableType.MainTable), new ColValue("FckExt", sc, false, "class=\"right\" "), false);
			// The area header Abloc reads Aeff and uses the pllc formatter with pllcSign.
			repTabMan.RegCol(new ColValHead("A", "b,loc", pllcSign, "Abloc", ExplanationTableItem.Abloc, TableType.MainTable), new ColValue("Aeff", pllc, false, "class=\"right\" "), false);
			// Only the stress utilization passes true as ColValue's third argument.
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
		}
	}
}
