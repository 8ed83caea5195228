/*
 * Writes the fatigue weld check section of the HTML report: a main table with one row per check
 * result, followed by an explanation part. AppendReportData does nothing when there are no
 * results. AddMainTable registers the columns just before writing the header, so the header and
 * the rows share the same column set. AddExplanations picks the explanation layout from the model
 * setup.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;

namespace ConModeler.Report.HtmlReport
{
	public class FatigueWeldWReportBuilder : ReportBuilderBase
	{
		public FatigueWeldWReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
			: base(baseCheckResults, sb, model, explanationTable, explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.FatigueWeldW)
		{
		}

		/// <summary>
		/// Registers ten columns in display order: item, edge, throat thickness, length, loads,
		/// four stress values and the elastic status; the stress columns pass canBeZero as true.
		/// </summary>
		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc), false);
			repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", scc), false);
			repTabMan.RegCol(new ColValHead("T", "h", thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th, TableType.MainTable, null, null, null), new ColValue("DesignedThickness", thc), false);
			repTabMan.RegCol(new ColValHead("L", null, thcSign, "WeldLength", ExplanationTableItem.L, TableType.MainTable, null, null, null), new ColValue("Length", plc), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc), false);
			repTabMan.RegCol(new ColValHead("σ", "wf, max", scSign, "MaximumNormalStress", ExplanationTableItem.SigWEd), new ColValue("MaxEquivalentStress", sc, true), false);
			repTabMan.RegCol(new ColValHead("τ", "wf", scSign, "TauxCorresponding", ExplanationTableItem.Taux), new ColValue("Taux", sc, true), false);
			repTabMan.RegCol(new ColValHead("τ", "wf, max", scSign, "TauxMaximum", ExplanationTableItem.Taux), new ColValue("Tauxwf", sc, true), false);
			repTabMan.RegCol(new ColValHead("σ", "wf", scSign, "MaximumNormalStress", ExplanationTableItem.SigWEd), new ColValue("Sigmawf", sc, true), false);
			repTabMan.RegCol(new ColNameHead("ElasticCaption"), new ColValue("LimitCheckStatus", owc), false);
		}

		public override void AppendReportData()
		{
			if (results.Any())
			{
				AddMainTable();
				AddExplanations();
			}
		}

		public override void AddMainTable()
		{
			if (results.ToList().Count > 0)
			{
				RegisterColumns();

				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());

				foreach (BaseCheckResData res in results)
				{
					// Each result is collected into the column manager before its values are read,
					// so the row reflects the current result.
					repTabMan.CollectRowData(res, false, null, 0);

					ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray(), "");
				}

				sb.AppendLine("</table>");
			}
		}

		/// <summary>
		/// Type 0 writes its own chapter with a separate table, type 1 adds the items to the shared
		/// explanationTable list, and any other value writes nothing.
		/// </summary>
		public override void AddExplanations()
		{
			// separate explanation table
			if (model.Setup.ExplanationTableType == 0)
			{
				// A new Guid keeps the chapter header id unique when the report holds several such
				// chapters.
				string guid = "ChapterHeader" + Guid.NewGuid().ToString();

				// draw the chapter header article tag element
				sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), guid, false, false, cultureInfo));

				sb.AppendLine("<table class=\"nogrid\">");
				repTabMan.AddSeparatedExplanations(sb);
				sb.AppendLine("</table>");
			}
			// compact explanations
			else if (model.Setup.ExplanationTableType == 1)
			{
				repTabMan.AddSummaryExplanations(explanationTable);
			}
		}

		/// <summary>
		/// Fatigue weld output writes no formulas.
		/// </summary>
		public override void AddFormulas()
		{
		}
	}
}
