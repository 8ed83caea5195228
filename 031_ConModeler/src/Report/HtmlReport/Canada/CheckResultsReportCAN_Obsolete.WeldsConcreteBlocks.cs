/*
 * Builds HTML fragments for the Canadian check results chapter: three Add methods write the weld,
 * concrete block and base plate shear results into a shared StringBuilder. The Get...ColDef
 * methods define the columns those tables use. Each Add method writes nothing when its result list
 * is empty. Otherwise it writes, in order, a level-3 chapter header, an alternating-row results
 * table, an optional symbol legend and optional per-item detail views. The legend is either
 * written inline or recorded in the explanation list passed in by the caller, which all three
 * methods append to. Captions come from the project resources in the requested culture, and
 * WeldEvaluationText maps a weld evaluation value to its caption the same way.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsBase;
using SyneLin.WsBase.Converters;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace ConModeler.Report.HtmlReport.Canada
{
    /// <summary>
    /// This old class contains methods to create Html of check results chapter of main report for CAN. These methods are no longer used and are only kept here in case of reference in a future date.
    /// <value> The Code depended Report class. </value>
    /// </summary>
    partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
    {
        /// <summary>
        /// Returns definition of the table to show results of bolt checks.
        /// </summary>
        /// <param name="cultureInfo">Culture to be used.</param>
        /// <param name="model">The connection item model.</param>
        /// <returns>List of TableColumnDefinition.</returns>
        private static IEnumerable<TableColumnDefinition> GetBoltDesignTableColDef(CultureInfo cultureInfo, ConnItemReportModel model)
        {
            ResourceManager resMan = Properties.Resources.ResourceManager;
            ForceConverter showForceConverter = new ForceConverter();
            CheckStatusConverter statusConverter = new CheckStatusConverter();
            CheckValueConverter showValueConverter = new CheckValueConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            STIF_F_GConverter stifFGconverter = new STIF_F_GConverter();


            // The order of the Add calls sets the column order: grade name, then the tension and
            // shear resistances T_r and V_r, both formatted by the ForceConverter.
            var resultList = new List<TableColumnDefinition>();

            resultList.Add(new TableColumnDefinition("BoltAssemblyName", resMan.GetString("GradeCaption", cultureInfo), specialCharactersConverter));
            resultList.Add(new TableColumnDefinition("BoltTensionResistance", ProtocolHelpersCs.WriteSubscriptValue("T", "r"), showForceConverter));
            resultList.Add(new TableColumnDefinition("BoltShearResistance", ProtocolHelpersCs.WriteSubscriptValue("V", "r"), showForceConverter));

            return resultList;
        }

        /// <summary>
        /// Appends table with weld results to the given StringBuilder.
        /// </summary>
        /// <param name="sb">StringBuilder to append to.</param>
        /// <param name="model">The connection item model.</param>
        /// <param name="explanationTable">Table to summarize symbols (see report setup).</param>
        private static void AddResTableWelds(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // Reading Count directly means model.WeldResults must not be null. When it is empty,
            // no header, table, legend or details are written.
            var weldResults = model.WeldResults;
            if (weldResults.Count > 0)
            {
                ResourceManager resMan = Properties.Resources.ResourceManager;
                // A new GUID gives the table header a unique anchor id, so the weld chapter does
                // not collide with other chapters rendered into the same document.
                string resTableId = "ResTable_Welds_" + System.Guid.NewGuid().ToString();
                string resTableTitle = resMan.GetString("Welds", model.RequiredCulture);

                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, resTableTitle, resTableId, false, false, model.RequiredCulture));

                // SimpleTable pairs the weld result rows with the column definitions from
                // GetWeldResultsTableColDef. The same culture is passed to the table writer as to
                // the header, so captions and values are formatted consistently.
                string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(weldResults, GetWeldResultsTableColDef(model, model.RequiredCulture)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
                sb.Append(html);

                // Two setup values control the legend: Explanation turns it on, and
                // ExplanationTableType decides where it goes. If the type is neither of the two
                // values tested below, nothing is written even when Explanation is true.
                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OneTablePerCheck)
                    {
                        // OneTablePerCheck writes a level-4 Explanation header and a borderless
                        // table right after the results. Each row pairs a symbol with its resource
                        // text, so these symbols must stay identical to the captions built in
                        // GetWeldResultsTableColDef.
                        string idc = "ChapterHeader" + System.Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resMan.GetString("Explanation", model.RequiredCulture), idc, false, false, model.RequiredCulture));

                        sb.AppendLine("<table class=\"nogrid\">");
                        ConnReportHelper.AppendTableLine(sb, resMan.GetString("ThicknessShort", model.RequiredCulture), resMan.GetString("WeldSizeTTT", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("L", "s"), resMan.GetString("LegSizeCaptionTT", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, "L", resMan.GetString("Length", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("L", "c"), resMan.GetString("CritElemLengthCaptionTT", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("F", "w"), resMan.GetString("WeldForceElem", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "r"), resMan.GetString("WeldResistance", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, "Ut", resMan.GetString("Utilization", model.RequiredCulture));
                        sb.AppendLine("</table>");

                    }
                    // OnceForWholeReport writes no markup here and only records symbols in the
                    // shared list. The Contains tests keep each item once: Ut is also added by the
                    // concrete block and base plate shear methods, but it ends up in the list a
                    // single time.
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OnceForWholeReport)
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Length))   
                            explanationTable.Add(ExplanationTableItem.Length);
                        if (!explanationTable.Contains(ExplanationTableItem.Ls))          
                            explanationTable.Add(ExplanationTableItem.Ls);
                        if (!explanationTable.Contains(ExplanationTableItem.Lc))          
                            explanationTable.Add(ExplanationTableItem.Lc);
                        if (!explanationTable.Contains(ExplanationTableItem.Fw))          
                            explanationTable.Add(ExplanationTableItem.Fw);
                        if (!explanationTable.Contains(ExplanationTableItem.Vrw))      
                            explanationTable.Add(ExplanationTableItem.Vrw);
                        if (!explanationTable.Contains(ExplanationTableItem.Ut))        
                            explanationTable.Add(ExplanationTableItem.Ut);

                    }
                }

                // Detail views are written only for these two formula settings. Any other setting
                // leaves just the summary table.
                if (model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme || model.Setup.Formulas == ReportSetupData.eFormulas.PerItem)
                {
                    IList<WeldCheckResDataAdapter> itemResults = model.WeldResults;
                    // For WholeReportExtreme, the per-item list is replaced by one entry: the
                    // model's extreme weld result, wrapped in a new adapter with the required
                    // culture. For PerItem, every weld result is detailed.
                    if(model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme)
                    {
                        itemResults = new List<WeldCheckResDataAdapter> { new WeldCheckResDataAdapter( model.ExtremeWeldResult, model.RequiredCulture) };
                    }
                    foreach (var resCheck in itemResults)
                    {
                        // A detail heading is written only when the result has a name. Results
                        // with a null or empty Name still get their detail view, just without a
                        // heading.
                        if (string.IsNullOrEmpty(resCheck.Name) == false)
                        {
                            // The id uses the GUID's hash code, which gives a short integer string
                            // instead of the full GUID text.
                            string resTableIdDetail = "ResTable_BoltsDetail_" + System.Guid.NewGuid().GetHashCode().ToString();
                            // The resource string serves as the format pattern, and the name fills
                            // placeholder {0}. The joined item name is then added after a space.
                            // For example, a pattern "Detail result for {0}" with name W1 and
                            // joined item E2 gives "Detail result for W1 E2".
                            string resTableDetailTitle = string.Format(resMan.GetString("DetailResultFor", model.RequiredCulture), resCheck.Name) 
                                + " " + resCheck.JoinedItemName;
                            sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, resTableDetailTitle, resTableIdDetail, false, false, model.RequiredCulture));
                        }
                        // The output of DetailViewFactoryCAN.ResultDetails for this result is
                        // appended right after its heading, or on its own when no heading was
                        // written.
                        sb.Append(ConModeler.ConnectionPlugIn.DetailViewFactoryCAN.ResultDetails(resCheck));
                    }
                }
            }
        }

        /// <summary>
        /// Each of the three listed evaluation values has its own resource key read in the model's
        /// culture. Any other value returns an empty string, because result starts empty and there
        /// is no default case.
        /// </summary>
        private static string WeldEvaluationText(ConnectionPlugIn.WeldEvaluation ww, ConnItemReportModel model)
        {
            var resMan = Properties.Resources.ResourceManager;
            string result = string.Empty;

            switch (ww)
            {
                case ConnectionPlugIn.WeldEvaluation.MaxForceElement:
                    result = resMan.GetString("MaxForceElement", model.RequiredCulture);
                    break;
                case ConnectionPlugIn.WeldEvaluation.ForceResultant:
                    result = resMan.GetString("ForceResultant", model.RequiredCulture);
                    break;
                case ConnectionPlugIn.WeldEvaluation.PlasticResistance:
                    result = resMan.GetString("ApplyPlasticWeldElements", model.RequiredCulture);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns definition of the table to show results of welds.
        /// </summary>
        /// <param name="model">Model of the report.</param>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Table definition.</returns>
        private static IEnumerable<TableColumnDefinition> GetWeldResultsTableColDef(ConnItemReportModel model, CultureInfo cultureInfo)
        {
            ResourceManager resMan = Properties.Resources.ResourceManager;
            PLConverter lengthConverter = new PLConverter();
            ForceConverter showForceConverter = new ForceConverter();
            CheckStatusConverter statusConverter = new CheckStatusConverter();
            CheckValueConverter showValueConverter = new CheckValueConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();

            // The captions here must match the legend rows in AddResTableWelds: Fn is shown as
            // F_w, Rnd as V_r and MaxUnityCheck as Ut. The first string of each definition names
            // the row member the column displays; Name and JoinedItemName are also read from each
            // result in the detail loop.
            var resultList = new List<TableColumnDefinition>();

            resultList.Add(new TableColumnDefinition("Name", resMan.GetString("Item", cultureInfo), specialCharactersConverter));
            resultList.Add(new TableColumnDefinition("JoinedItemName", resMan.GetString("Edge", cultureInfo), specialCharactersConverter));
            resultList.Add(new TableColumnDefinition("MaterialName", resMan.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));
            // The thickness and leg size columns get no converter, so their values appear as the
            // row supplies them. Instead, the header carries the length converter's output for 1.0
            // with the "signOnly" parameter, in brackets on a second line.
            resultList.Add(new TableColumnDefinition("DesignedThicknessStr", resMan.GetString("ThicknessShort", cultureInfo) + string.Format("<br/>[{0}]", lengthConverter.Convert(1.0, typeof(string), "signOnly", cultureInfo))));
            // Because of the null-conditional call, a null result from WriteSubscriptValue leaves
            // only the bracketed part in the caption.
            resultList.Add(new TableColumnDefinition("LegSizeStr", ProtocolHelpersCs.WriteSubscriptValue("L", "s")?.ToString() + string.Format("<br/>[{0}]", lengthConverter.Convert(1.0, typeof(string), "signOnly", cultureInfo))));
            // Length and the critical element length are formatted by the same PLConverter, rather
            // than carrying a bracketed unit in their headers.
            resultList.Add(new TableColumnDefinition("Length", "L", lengthConverter));
            resultList.Add(new TableColumnDefinition("LengthElem", ProtocolHelpersCs.WriteSubscriptValue("L", "c"), lengthConverter));
            resultList.Add(new TableColumnDefinition("LoadCase", resMan.GetString("Loads", cultureInfo), specialCharactersConverter));
            // Force and resistance share one ForceConverter instance. The unity check uses the
            // CheckValueConverter, and the status column uses the CheckStatusConverter.
            resultList.Add(new TableColumnDefinition("Fn", ProtocolHelpersCs.WriteSubscriptValue("F", "w"), showForceConverter));
            resultList.Add(new TableColumnDefinition("Rnd", ProtocolHelpersCs.WriteSubscriptValue("V", "r"), showForceConverter));
            resultList.Add(new TableColumnDefinition("MaxUnityCheck", "Ut", showValueConverter));
            resultList.Add(new TableColumnDefinition("CheckStatus", resMan.GetString("Status", cultureInfo), statusConverter));
            return resultList;
        }

        /// <summary>
        /// Returns definition of the table to show design data of welds.
        /// </summary>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Table definition.</returns>
        private static IEnumerable<TableColumnDefinition> GetWeldDesignDataTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resMan = Properties.Resources.ResourceManager;
            StressConverter showStressConverter = new StressConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            CoeffConverter coeffConverter = new CoeffConverter();

            // The weld design data table has four columns: material name, the β_w coefficient
            // through the CoeffConverter, and two stress resistances through the StressConverter.
            var resultList = new List<TableColumnDefinition>();

            resultList.Add(new TableColumnDefinition("ItemName", resMan.GetString("Material", cultureInfo), specialCharactersConverter));
            resultList.Add(new TableColumnDefinition("BetaW", ProtocolHelpersCs.WriteSubscriptValue("β", "w"), coeffConverter));
            resultList.Add(new TableColumnDefinition("EquivalentStressResistance", ProtocolHelpersCs.WriteSubscriptValue("σ", "w,Rd"), showStressConverter));
            // The subscript is empty, so the whole text "0.9 σ" is passed as the base of the
            // caption.
            resultList.Add(new TableColumnDefinition("SigmaPerpendicularResistance", ProtocolHelpersCs.WriteSubscriptValue("0.9 σ", ""), showStressConverter));
            return resultList;
        }

        /// <summary>
        /// Appends the results table of concrete block design.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="model">The connection item model.</param>
        /// <param name="explanationTable">Table to summarize symbols (see report setup).</param>
        private static void AddResTableConcreteBlocks(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // Follows the same sequence as AddResTableWelds, applied to
            // model.ConcreteBlockResults, which must also be non-null because its Count is read
            // directly.
            var concreteBlockResults = model.ConcreteBlockResults;
            if (concreteBlockResults.Count > 0)
            {
                ResourceManager resMan = Properties.Resources.ResourceManager;
                string resTableId = "ResTable_CB_" + System.Guid.NewGuid().ToString();
                string resTableTitle = resMan.GetString("ConcreteBlock", model.RequiredCulture);

                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, resTableTitle, resTableId, false, false, model.RequiredCulture));

                // Here the column definitions need only the culture, not the model.
                string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(concreteBlockResults, GetConcreteBlockResultsTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
                sb.Append(html);

                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OneTablePerCheck)
                    {
                        string idc = "ChapterHeader" + System.Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resMan.GetString("Explanation", model.RequiredCulture), idc, false, false, model.RequiredCulture));

                        sb.AppendLine("<table class=\"nogrid\">");
                        // The legend symbols A_1, A_2, σ, F_p and Ut match the captions of Aeff,
                        // Aeff2, AverageStress, Fck and UnityCheckStress in
                        // GetConcreteBlockResultsTableColDef, so changes to one must be made in
                        // the other.
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("A", "1"), resMan.GetString("CISC_A1", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("A", "2"), resMan.GetString("CISC_A2", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, "σ", resMan.GetString("CISC_sigma", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("F", "p"), resMan.GetString("CISC_fpmax", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, "Ut", resMan.GetString("Utilization", model.RequiredCulture));
                        sb.AppendLine("</table>");

                    }
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OnceForWholeReport)
                    {
                        // Five items are recorded here. Ut, which the weld and base plate shear
                        // methods also add, is skipped if it is already present.
                        if (!explanationTable.Contains(ExplanationTableItem.CISC_A1))
                            explanationTable.Add(ExplanationTableItem.CISC_A1);
                        if (!explanationTable.Contains(ExplanationTableItem.CISC_A2) )          
                            explanationTable.Add(ExplanationTableItem.CISC_A2);
                        if (!explanationTable.Contains(ExplanationTableItem.Sigma) )          
                            explanationTable.Add(ExplanationTableItem.Sigma);
                        if (!explanationTable.Contains(ExplanationTableItem.CISC_Fp))          
                            explanationTable.Add(ExplanationTableItem.CISC_Fp);
                        if (!explanationTable.Contains(ExplanationTableItem.Ut))        
                            explanationTable.Add(ExplanationTableItem.Ut);

                    }
                }


                if (model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme || model.Setup.Formulas == ReportSetupData.eFormulas.PerItem)
                {
                    IList<ConnectionPlugIn.ConcreteBlockCheckResData> itemResults = model.ConcreteBlockResults;
                    if (model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme)
                    {
                        // For WholeReportExtreme, only model.ExtremeConreteBlockResult is
                        // detailed. It is placed in the list as it is, without the adapter
                        // wrapping used for welds.
                        itemResults = new List<ConnectionPlugIn.ConcreteBlockCheckResData> { model.ExtremeConreteBlockResult };
                    }
                    foreach (var resCheck in itemResults)
                    {
                        // Unlike the weld loop, every result gets a level-4 heading whatever its
                        // Name, and the title has no joined item part.
                        string resTableIdDetail = "ResTable_BoltsDetail_" + System.Guid.NewGuid().GetHashCode().ToString();
                        string resTableDetailTitle = string.Format(resMan.GetString("DetailResultFor", model.RequiredCulture), resCheck.Name);
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resTableDetailTitle, resTableIdDetail, false, false, model.RequiredCulture));
                        sb.Append(ConModeler.ConnectionPlugIn.DetailViewFactoryCAN.ResultDetails(resCheck));
                    }
                }
            }
        }

        /// <summary>
        /// Returns definition of the table to show results of concrete blocks.
        /// </summary>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Table definition.</returns>
        private static IEnumerable<TableColumnDefinition> GetConcreteBlockResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resMan = Properties.Resources.ResourceManager;
            ForceConverter showForceConverter = new ForceConverter();
            StressConverter showStressConverter = new StressConverter();
            PLLConverter lengthConverter = new PLLConverter();
            PLConverter meterConverter = new PLConverter();
            CheckStatusConverter statusConverter = new CheckStatusConverter();
            CheckValueConverter showValueConverter = new CheckValueConverter();
            SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
            CoeffConverter coeffConverter = new CoeffConverter();


            var resultList = new List<TableColumnDefinition>();

            // Columns in order: item, load case, the two areas A_1 and A_2, average stress σ, F_p,
            // unity check Ut and status.
            resultList.Add(new TableColumnDefinition("Name", resMan.GetString("Item", cultureInfo), specialCharactersConverter));
            resultList.Add(new TableColumnDefinition("LoadCase", resMan.GetString("Loads", cultureInfo), specialCharactersConverter));
            // Both area columns use the PLLConverter; the average stress and Fck share one
            // StressConverter instance.
            resultList.Add(new TableColumnDefinition("Aeff", ProtocolHelpersCs.WriteSubscriptValue("A", "1"), lengthConverter));
            resultList.Add(new TableColumnDefinition("Aeff2", ProtocolHelpersCs.WriteSubscriptValue("A", "2"), lengthConverter));
            resultList.Add(new TableColumnDefinition("AverageStress", "σ", showStressConverter));
            resultList.Add(new TableColumnDefinition("Fck", ProtocolHelpersCs.WriteSubscriptValue("F", "p"), showStressConverter));
            resultList.Add(new TableColumnDefinition("UnityCheckStress", "Ut", showValueConverter));
            resultList.Add(new TableColumnDefinition("CheckStatus", resMan.GetString("Status", cultureInfo), statusConverter));
            return resultList;
        }

        /// <summary>
        /// Appends table with base plate shear results to the given StringBuilder.
        /// </summary>
        /// <param name="sb">StringBuilder to append to.</param>
        /// <param name="model">Model of the report.</param>
        /// <param name="explanationTable">Table to summarize symbols (see report setup).</param>
        private static void AddResTableBasePlateShear(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // Follows the same sequence as the other two Add methods, applied to
            // model.BasePlateShear. That list must be non-null, and when it is empty nothing is
            // written.
            var results = model.BasePlateShear;
            if (results.Count > 0)
            {
                ResourceManager resMan = Properties.Resources.ResourceManager;
                string resTableId = "ResTable_BasePlateShear_" + System.Guid.NewGuid().ToString();
                string resTableTitle = resMan.GetString("BasePlateShear", model.RequiredCulture);

                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, resTableTitle, resTableId, false, false, model.RequiredCulture));

                // The rows are formatted with the columns from GetBasePlateShearTableColDef for
                // the required culture.
                string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(results, GetBasePlateShearTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
                sb.Append(html);

                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OneTablePerCheck)
                    {
                        string idc = "ChapterHeader" + System.Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resMan.GetString("Explanation", model.RequiredCulture), idc, false, false, model.RequiredCulture));

                        sb.AppendLine("<table class=\"nogrid\">");
                        // The subscript is empty, so the caption shows a plain V for the shear
                        // force, next to V_r for the resistance.
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", ""), resMan.GetString("ShearForce", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "r"), resMan.GetString("ShearResist", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, "Ut", resMan.GetString("Utilization", model.RequiredCulture));
                        sb.AppendLine("</table>");

                    }
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OnceForWholeReport)
                    {
                        // The three symbols recorded here, BaseV, Vr and Ut, mirror the three rows
                        // of the inline legend above.
                        if (!explanationTable.Contains(ExplanationTableItem.BaseV))
                            explanationTable.Add(ExplanationTableItem.BaseV);
                        if (!explanationTable.Contains(ExplanationTableItem.Vr))
                            explanationTable.Add(ExplanationTableItem.Vr);
                        if (!explanationTable.Contains(ExplanationTableItem.Ut))
                            explanationTable.Add(ExplanationTableItem.Ut);

                    }
                }

                if (model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme || model.Setup.Formulas == ReportSetupData.eFormulas.PerItem)
                {
                    IList<ConnectionPlugIn.BasePlateShearCheckResData> itemResults = model.BasePlateShear;
                    // For WholeReportExtreme, only model.ExtremeBasePlateResult is detailed; for
                    // PerItem, every base plate shear result is.
                    if (model.Setup.Formulas == ReportSetupData.eFormulas.WholeReportExtreme)
                    {
                        itemResults = new List<ConnectionPlugIn.BasePlateShearCheckResData> { model.ExtremeBasePlateResult };
                    }
                    foreach (var resCheck in itemResults)
                    {
                        // This id prefix differs from the other chapters, and the hash code keeps
                        // it short, as in the other detail loops.
                        string resTableIdDetail = "ResTable_BasePlateShearDetail_" + System.Guid.NewGuid().GetHashCode().ToString();
                        string resTableDetailTitle = string.Format(resMan.GetString("DetailResultFor", model.RequiredCulture), resCheck.Name);
                        // Each detail gets a level-4 heading built from the DetailResultFor
                        // pattern and the result's name, followed by its detail view.
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resTableDetailTitle, resTableIdDetail, false, false, model.RequiredCulture));
                        sb.Append(ConModeler.ConnectionPlugIn.DetailViewFactoryCAN.ResultDetails(resCheck));
                    }
                }
            }
        }
    }
}
