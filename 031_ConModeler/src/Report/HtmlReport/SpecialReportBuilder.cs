/*
 * Base for report sections that print check results as a main table, followed by explanations and,
 * when enabled, detailed formulas. AppendReportData fixes the order: AddMainTable registers the
 * columns, and AddExplanations relies on those registered columns. Results, the output builder,
 * the table manager and the report settings come from the base class; subclasses supply the
 * columns through RegisterColumns and the caption through GetTableHeader. Weld results take their
 * own branch in the formula step, with per-weld naming.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ConModeler.Report.HtmlReport
{
    public abstract class SpecialReportBuilder : ReportBuilderBase
    {
        public SpecialReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType connOutputType)
          : base(baseCheckResults, sb, model, explanationTable, explanation, connOutputType)
        {
        }

        public override void AppendReportData()
        {
            // With no results the whole section, including its explanations and formulas, is left
            // out.
            if (results.Any())
            {
                this.AddMainTable();
                this.AddExplanations();
                this.AddFormulas();
            }
        }

        public override void AddMainTable()
        {
            if (results.ToList().Count > 0)
            {
                // Columns must be registered before the header array is read, since GetHeaderArray
                // lists only registered main-table columns.
                RegisterColumns();
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());

                foreach (var res in results)
                {
                    // Each result is collected and written at once, because CollectRowData
                    // replaces the previous row buffer.
                    repTabMan.CollectRowData(res);
                    ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray());
                }
                // The header call leaves the table open, so the closing tag is written here, after
                // all rows.
                sb.AppendLine("</table>");
            }
        }

        public override void AddFormulas()
        {
            // Formulas are written only in the two detailed modes; every other formula setting
            // writes nothing.
            if (model.Setup.Formulas == ReportSetupData.eFormulas.DetailformulasCurrentResult || model.Setup.Formulas == ReportSetupData.eFormulas.DetailformulasMaxResult)
            {

                if (connOutputType == ConnOutputType.WeldCheckEc)
                {
                    IList<WeldCheckResDataAdapter> resultList = new List<WeldCheckResDataAdapter>();

                    // Without an extreme weld result only the first weld result is reported; in
                    // max mode the extreme result is wrapped in an adapter; otherwise all weld
                    // results are reported.
                    if (model.ExtremeWeldResult == null)
                    {
                        resultList.Add(model.WeldResults.FirstOrDefault());
                    }
                    else if (model.Setup.Formulas == ReportSetupData.eFormulas.DetailformulasMaxResult)
                    {
                        resultList.Add(new WeldCheckResDataAdapter(model.ExtremeWeldResult, model.RequiredCulture));
                    }
                    else
                    {
                        resultList = model.WeldResults;
                    }

                    foreach (var weldRes in resultList)
                    {
                        string localID = $"ResTable_WeldsDetail_{Guid.NewGuid().GetHashCode().ToString()}";
                        // An unnamed entry takes its name from the entry before it and gets " -
                        // 2", a named one gets " - 1", and a single named entry gets no suffix.
                        // For [A, unnamed, B] the headings read "A / J - 1", "A / J - 2" and "B /
                        // K - 1", where J and K stand for the joined item names.
                        int index = resultList.IndexOf(weldRes);
                        string sufixer = " - 1";
                        if (string.IsNullOrEmpty(weldRes.Name))
                        {
                            index = resultList.IndexOf(weldRes) - 1;
                            sufixer = " - 2";
                        }
                        else
                        {
                            if (resultList.Count() == 1)
                            {
                                sufixer = string.Empty;
                            }
                        }

                        // An unnamed entry in first position gives index -1 and is skipped, so
                        // neither a heading nor formulas are written for it.
                        if (index >= 0)
                        {
                            var weldName = $"{resultList.ElementAt(index).Name} / {resultList.ElementAt(index).JoinedItemName}{sufixer}";
                            string representationString = string.Format(resources.GetString("DetailResultFor", cultureInfo), weldName);
                            sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, representationString, localID, false, false, cultureInfo));

                            FormulasGenerator formulasGenerator = new CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
                            // The formulas come from weldRes itself, even when its heading borrows
                            // the previous entry's name.
                            sb.Append(formulasGenerator.GetFormulas(weldRes));
                        }
                    }
                }
                else
                {
                    var checkRes = GetResults();
                    // only the extreme results is reported
                    if (model.Setup.Formulas == ReportSetupData.eFormulas.DetailformulasMaxResult)
                    {
                        // In max mode the list is replaced by the single extreme result, so only
                        // one formula block is written.
                        checkRes = new List<BaseCheckResData>() { GetExtremeResults() };
                    }

                    foreach (var check in checkRes)
                    {
                        // reporting formulas of check results
                        string localID = $"ResTable_{Guid.NewGuid().GetHashCode().ToString()}";
                        string representationString = string.Format(resources.GetString("DetailResultFor", model.RequiredCulture), check.Name);
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, representationString, localID, false, false, model.RequiredCulture));

                        FormulasGenerator formulasGenerator = new CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
                        sb.Append(formulasGenerator.GetFormulas(check));
                    }
                }
            }
        }

        public override void AddExplanations()
        {
            //ExplanationTable
            if (model.Setup.ExplanationTableType == ReportSetupData.eExplTableType.separateExplanations)
            {
                string localAnchor = $"ChapterHeader{Guid.NewGuid().ToString()}";
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), localAnchor, false, false, cultureInfo));
                sb.AppendLine("<table class=\"nogrid\">");
                repTabMan.AddSeparatedExplanations(sb);
                sb.AppendLine("</table>");
            }
            else if(model.Setup.ExplanationTableType == ReportSetupData.eExplTableType.integratedExplanations)
            {
                repTabMan.AddSummaryExplanations(explanationTable);
            }
        }
    }
}
