/*
 * Declares the SNIP bolt result table by registering columns for the main table and the
 * design-data table. The caller supplies the output type, which is forwarded unchanged to
 * ConnectorReportBuilder. Each column reads a named result property through a formatter such as fc
 * for forces or chc for utilizations. The inherited flags showBAName, isBoltShear and isDetailing
 * are passed through as the last registration argument for their columns. The shear force, bearing
 * resistance, shear utilization and interaction columns all share isBoltShear, so they switch
 * together.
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
	public class BoltReportBuilderSNIP : ConnectorReportBuilder
	{
		public BoltReportBuilderSNIP(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
			: base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			// The shape column has no value property and no formatter.
			repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
			// BoltAssemblyName appears twice: here in the main table under showBAName, and again
			// in the design-data table with false.
			repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), showBAName);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
			// The tension force, tension utilization and shear utilization pass true as ColValue's
			// third argument; the resistances pass false.
			repTabMan.RegCol(new ColValHead("N", "t", fcSign, "BoltTensionForce", ExplanationTableItem.Ntf, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("N", "s", fcSign, "BoltShearForce", ExplanationTableItem.V, TableType.MainTable), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), isBoltShear);
			// The bearing resistance is in the main table next to the shear force, while the
			// tension and shear resistances are in the design-data table.
			repTabMan.RegCol(new ColValHead("N", "bp", fcSign, "BoltBearingResistanceSNIP", ExplanationTableItem.Vb, TableType.MainTable), new ColValue("BoltBearingResistance", fc, false, "class=\"right\" "), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckTension", chc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShearMax", chc, true, "class=\"right\" "), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearSNIP", ExplanationTableItem.Utts, TableType.MainTable), new ColValue("InteractionTensionShear", chc, false, "class=\"right\" "), isBoltShear);
			// Detailing uses RegBaseCol with isDetailing, matching the other builders.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
			// These two resistance headers use SNIP-specific keys but take no resource manager,
			// unlike the anchor resistance headers.
			repTabMan.RegCol(new ColValHead("N", "bt", fcSign, "BoltTensionResistanceSNIP", ExplanationTableItem.Ntf, TableType.DesignData), new ColValue("BoltTensionResistance", fc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("N", "bs", fcSign, "BoltShearResistanceSNIP", ExplanationTableItem.VfAus, TableType.DesignData), new ColValue("BoltShearResistance", fc, false, "class=\"right\" "), false);
		}
	}
}
