/*
 * Writes the fatigue check results for sections into the shared HTML builder as one table, with
 * one row per result, followed by an explanation of the column symbols. AppendReportData drives
 * the sequence. AddMainTable registers the columns, writes the header, collects and writes each
 * row, then closes the table. AddExplanations then either writes a separate explanation table or
 * adds entries to the shared explanation list, depending on the report setup.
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

    public class FatigueSectionReportBuilder : ReportBuilderBase
    {
        /// <summary>
        /// All arguments go to the base constructor, tagged with the FatigueSection output type.
        /// </summary>
        public FatigueSectionReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(baseCheckResults, sb, model, explanationTable, explanation, ConnOutputType.FatigueSection)
        {
        }
        /// <summary>
        /// Registration order sets column order. The nine columns read their values from each
        /// result by property name. ShearStress2 and NormalStress2 are given as plain strings
        /// rather than through nameof. Each value header also carries the explanation key used
        /// later in the explanation section.
        /// </summary>
        override public void RegisterColumns()
        {
            // first column
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.Name), scc, false, "class=\"right\" "));
            // second column
            repTabMan.RegCol(new ColNameHead("Section", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.PlateName), scc, false, "class=\"right\" "));

            // third column
            repTabMan.RegCol(
                new ColValHead("L",
                null,
                thcSign,
                "WeldLength",
                ExplanationTableItem.L), new ColValue(nameof(FatigueCheckResData.Length), plc, false, "class=\"right\" "));

            // fourth column
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.LoadCase), scc, false, "class=\"right\" "));

            // five column 
            repTabMan.RegCol(new ColValHead("σ", "max", scSign,"MaxNormalStress", ExplanationTableItem.MaxNormalStress), new ColValue(nameof(FatigueCheckResData.NormalStress), sc, true, "class=\"right\" "));

            // six column 
            repTabMan.RegCol(new ColValHead("τ", null, scSign, "ShearStressFAT", ExplanationTableItem.ShearStressFAT), new ColValue(nameof(FatigueCheckResData.ShearStress), sc, true, "class=\"right\" "));
          
            // seven column
            repTabMan.RegCol(new ColValHead("τ", "max", scSign, "MaxShearStress",ExplanationTableItem.MaxShearStress), new ColValue("ShearStress2", sc, true, "class=\"right\" "));

            // eight column 
            repTabMan.RegCol(new ColValHead("σ", null, scSign, "NormalStressFAT",ExplanationTableItem.NormalStressFAT), new ColValue("NormalStress2", sc, true, "class=\"right\" "));

            repTabMan.RegCol(new ColNameHead("ElasticCaption", TableType.MainTable), new ColValue(nameof(FatigueCheckResData.LimitCheckStatus), owc, false, "class=\"right\" "));
        }
        override public void AppendReportData()
        {
            // Nothing is written when there are no results, not even the explanations.
            if (results.Any())
            {
                AddMainTable();
                AddExplanations();
            }
        }

        public override void AddMainTable()
        {
            // The results are copied to a list once, so counting and iterating use the same
            // snapshot.
            List<BaseCheckResData> checkResults = results.ToList();
            if (checkResults.Count > 0)
            {
                // Columns must be registered before the header array is read on the next line.
                RegisterColumns();
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());

                foreach (var res in checkResults)
                {
                    // Row values are first collected into the column helper and then read back as
                    // an array. This order matters because the array reflects the last collected
                    // row.
                    repTabMan.CollectRowData(res, false, null);
                    ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray(), "");
                }
                // Closes the table that the header line opened.
                sb.AppendLine("</table>");
            }
        }

        public override void AddExplanations()
        {
            // Type 0 writes a separate explanation table under a level-4 chapter header. Type 1
            // adds the entries to the shared explanation list for a summary elsewhere. Any other
            // value writes nothing.
            if (model.Setup.ExplanationTableType == 0)
            {
                // A fresh Guid gives each chapter header a unique id, so several fatigue tables in
                // one report do not share an id.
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
