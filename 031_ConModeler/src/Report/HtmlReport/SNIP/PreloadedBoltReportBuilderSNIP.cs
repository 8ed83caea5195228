/*
 * Declares the SNIP preloaded bolt result table through ConnectorReportBuilder, with the output
 * type supplied by the caller. Unlike the plain bolt builder, most main-table columns pass true as
 * the last RegCol argument. The shear force, shear resistance and shear utilization follow
 * isBoltShear together. The design-data table holds the assembly name, the preload force and the
 * slip coefficient.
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
	public class PreloadedBoltReportBuilderSNIP : ConnectorReportBuilder
	{
		public PreloadedBoltReportBuilderSNIP(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
			: base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, "class=\"right\" "), true);
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), true);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), true);
			// There is no tension resistance or tension utilization column here; tension appears
			// only as the force.
			repTabMan.RegCol(new ColValHead("N", "t", fcSign, "BoltTensionForce", ExplanationTableItem.Ntf, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), true);
			// The shear header uses the BoltShearForcePre key and ExplanationTableItem.Vsf, not
			// the plain bolt shear entries.
			repTabMan.RegCol(new ColValHead("N", "s", fcSign, "BoltShearForcePre", ExplanationTableItem.Vsf, TableType.MainTable), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), isBoltShear);
			// The shear resistance is in the main table here, with ExplanationTableItem.VsfRes,
			// rather than in the design-data table.
			repTabMan.RegCol(new ColValHead("N", "bf", fcSign, "BoltShearResistanceSNIP", ExplanationTableItem.VsfRes, TableType.MainTable), new ColValue("BoltShearResistance", fc, false, "class=\"right\" "), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShear", chc, true, "class=\"right\" "), isBoltShear);
			// Detailing is registered through RegBaseCol with isDetailing, like the other
			// connector builders.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), true);
			repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("P", "b", fcSign, "BoltPreloadedForce", ExplanationTableItem.Pb, TableType.DesignData), new ColValue("BoltPreloadedForce", fc, false, "class=\"right\" "), false);
			// The μ header passes null as its sign argument, and the SlipResistanceCoeff value
			// uses the cc formatter.
			repTabMan.RegCol(new ColValHead("μ", null, null, "FrictionCoefficientPbolt", ExplanationTableItem.mu, TableType.DesignData), new ColValue("SlipResistanceCoeff", cc, false, "class=\"right\" "), false);
		}
	}
}
