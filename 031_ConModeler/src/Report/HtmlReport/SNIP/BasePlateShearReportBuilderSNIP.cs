/*
 * Registers the fixed column set for the SNIP base plate shear table. All its columns are in the
 * main table and always pass false as the last RegCol argument. The constructor fixes the output
 * type to ConnOutputType.BasePlateShear, so callers give only results, report, model and
 * explanation settings.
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
	public class BasePlateShearReportBuilderSNIP : SpecialReportBuilder
	{
		public BasePlateShearReportBuilderSNIP(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
			: base(results, report, model, explanationTable, explanation, ConnOutputType.BasePlateShear)
		{
		}

		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
			// The shear force and resistance use fc with fcSign. The friction factor uses cc with
			// ccSign.
			repTabMan.RegCol(new ColValHead("V", null, fcSign, "BasePlateVAUS", ExplanationTableItem.BaseShearV, TableType.MainTable), new ColValue("V", fc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("f", null, ccSign, "FrictionFactor", ExplanationTableItem.FrictionFactor, TableType.MainTable), new ColValue("FrictionCoefficient", cc, false, "class=\"right\" "), false);
			// The compression column reads the Nsd property but explains itself with
			// ExplanationTableItem.NcSNIP.
			repTabMan.RegCol(new ColValHead("N", "c", fcSign, "BasePlateNcAUS", ExplanationTableItem.NcSNIP, TableType.MainTable), new ColValue("Nsd", fc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("V", "f", fcSign, "BasePlateVrAUS", ExplanationTableItem.VrAUS, TableType.MainTable), new ColValue("Vr", fc, false, "class=\"right\" "), false);
			// Only the force V and the utilization pass true as ColValue's third argument.
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheck", chc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
		}
	}
}
