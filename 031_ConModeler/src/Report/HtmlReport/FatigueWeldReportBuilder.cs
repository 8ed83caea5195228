/*
 * Writes the fatigue check results for welds into the shared HTML builder as a table, one row per
 * weld result, followed by the symbol explanations. AppendReportData calls AddMainTable and then
 * AddExplanations, and only when results exist. AddMainTable registers the columns immediately
 * before writing the header, so the header and each row use the same column set. The report
 * setup's explanation table type decides whether explanations are written inline or added to the
 * shared explanation list.
 */
namespace ConModeler.Report.HtmlReport
{
    using ConModeler.Data;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using PrideZa.ConnectionBasicTypes.Data;
    using PrideZa.Plugin;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using K2Field;
    using SyneLin.WsLibCssService.FatigueCombination;
    using GALVENO.UI.Common;
    using PrideZa.ReportTools;
    using PrideZa.ConnectionChecks;
    using ConModeler.ConnectionPlugIn;
    using static PrideZa.Plugin.CheckResData;
    using ConDataProvider.Service;
    using K2Solver.Model;
    using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
    using SyneLin.WsLibCssService;
    using PrideZa.ConConversion;
    using GALVENO.UI.Common.HtmlProtocol.Summarization;
    using PrideZa.ReportTools.Tables;
    using SyneLin.WsBase.Converters;
    using CI.Common.UnitConverters;
    using SyneLin.WsBase;
    using ConDataProvider.Base;
    using ConDataProvider.Base.Tools;
    using static ConModeler.Report.HtmlReport.Common.FormulasData;

    public class FatigueWeldReportBuilder : ReportBuilderBase
    {
        /// <summary>
        /// All arguments go to the base constructor, tagged with the FatigueWeld output type.
        /// </summary>
        public FatigueWeldReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(baseCheckResults, sb, model, explanationTable, explanation, ConnOutputType.FatigueWeld)
        {
        }
        /// <summary>
        /// Registers eleven columns, in the order they appear. Compared with the section table,
        /// this adds the joined edge name and the throat thickness. The other stress columns match,
        /// including ShearStress2 and NormalStress2, which are looked up by plain string names.
        /// </summary>
        override public void RegisterColumns()
        {
            // first column
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.Name), scc, false, "class=\"right\" "));
            // second column
            repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.JoinedItemName), scc, false, "class=\"right\" "));
            // third column
            repTabMan.RegCol(new ColNameHead("Section", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.PlateName), scc, false, "class=\"right\" "));
            // fourth column
            repTabMan.RegCol(
                new ColValHead("T",
                "h",
                thcSign,
                "ThroatThicknessWeld",
                ExplanationTableItem.Th), new ColValue(nameof(FatigueCheckResData.DesignedThickness), thc, false, "class=\"right\" "));

            // fifth column
            repTabMan.RegCol(
                new ColValHead("L",
                null,
                thcSign,
                "WeldLength",
                ExplanationTableItem.L), new ColValue(nameof(FatigueCheckResData.Length), plc, false, "class=\"right\" "));

            // sixth column
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.LoadCase), scc, false, "class=\"right\" "));

            // seventh column 
            repTabMan.RegCol(new ColValHead("σ", "max", scSign, "MaxNormalStress", ExplanationTableItem.MaxNormalStress), new ColValue(nameof(FatigueCheckResData.NormalStress), sc, true, "class=\"right\" "));

            // eigth column 
            repTabMan.RegCol(new ColValHead("τ", null, scSign, "ShearStressFAT", ExplanationTableItem.ShearStressFAT), new ColValue(nameof(FatigueCheckResData.ShearStress), sc, true, "class=\"right\" "));
          
            // ninth column
            repTabMan.RegCol(new ColValHead("τ", "max", scSign, "MaxShearStress", ExplanationTableItem.MaxShearStress), new ColValue("ShearStress2", sc, true, "class=\"right\" "));

            // tenth column 
            repTabMan.RegCol(new ColValHead("σ", null, scSign, "NormalStressFAT",ExplanationTableItem.NormalStressFAT), new ColValue("NormalStress2", sc, true, "class=\"right\" "));


            // The status column closes each row after the four stress columns.
            repTabMan.RegCol(new ColNameHead("ElasticCaption", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.LimitCheckStatus), owc, false, "class=\"right\" "));
        }
        override public void AppendReportData()
        {

            // With no weld results, neither the table nor its explanations are written.
            if (results.Any())
            {
                AddMainTable();
                AddExplanations();
            }
        }

        public override void AddMainTable()
        {
            // The results are copied to a list once, so counting and iterating see the same
            // snapshot.
            List<BaseCheckResData> checkResults = results.ToList();
            if (checkResults.Count > 0)
            {
                // Registration must happen here, before the header array is built from the
                // registered columns.
                RegisterColumns();
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());

                foreach (var res in checkResults)
                {
                    // Each result is collected into the column helper, then its values are read
                    // back and written as one table line. Swapping these two steps would write the
                    // previous row's values.
                    repTabMan.CollectRowData(res, false, null);
                    ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray(), "");
                }
                // Closes the table that the header line started.
                sb.AppendLine("</table>");
            }
        }
        public override void AddExplanations()
        {
            // Type 0 writes a separate explanation table under its own chapter header. Type 1 only
            // adds the entries to the shared explanation list. Any other value adds no
            // explanations.
            if (model.Setup.ExplanationTableType == 0)
            {
                // A new Guid makes the header id unique for each call.
                string openDiv = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), openDiv, false, false, cultureInfo));
                sb.AppendLine("<table class=\"nogrid\">");
                repTabMan.AddSeparatedExplanations(sb);
                sb.AppendLine("</table>");
            }
            else if (model.Setup.ExplanationTableType == 1)
            {
                repTabMan.AddSummaryExplanations(explanationTable);
            }
        }


        public override void AddFormulas()
        {
        }
    }
}
