/*
 * Builds the HTML report section for one group of connector check results and writes it into the
 * shared StringBuilder. AppendReportData does nothing when there are no results; otherwise it
 * writes, in a fixed order, the main table, the design data table, warning messages, explanations
 * and formulas. The main table takes its columns from the subclass's RegisterColumns and its cell
 * values from the shared ReportTableManager. Its rows are grouped by plate, each with a generated
 * PNG of the plate shape, followed by bolts assigned to no plate. Chapter anchors are made unique
 * with a new GUID on every call.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.Converters;
using ConModeler.ConnectionPlugIn;
using CI.SceneDrw2D;
using CI.Common.UnitConverters;
using SyneLin.WsBase.Converters;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using ConModeler.Properties;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.Data;
using System.IO;
using PrideZa.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using GALVENO.UI.Common.HtmlProtocol;


namespace ConModeler.Report.HtmlReport
{
    public abstract class ConnectorReportBuilder : ReportBuilderBase
    {
        public ConnectorReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType boltOutputType)
            : base(baseCheckResults, sb, model, explanationTable, explanation, boltOutputType)
        {
        }


        /// <summary>
		/// Gets HTML img element for picture of plate shape.
		/// </summary>
		/// <param name="plateNum">Number of plate.</param>
		/// <returns>HTML 'img' element.</returns>
		private string GetPlateShapeSource(int plateNum)
        {
            // The key from the per-plate grouping is used directly as an index into AllPlates, so
            // it must be a valid plate index.
            IPlate plate = model.Editor.ConnectionModel.AllPlates[plateNum];

            // The GUID hash makes clashes between picture files unlikely, and the cast to uint
            // keeps a minus sign out of the file name; every call draws and writes a new file.
            uint nameHash = (uint)Guid.NewGuid().GetHashCode();
            uint pictureIndex = 1u;
            CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
            // Draws into the empty scene in the editor's units, with dimension lines and the base
            // surface but without ticks.
            ConnItemReportModel.DrawPlateShape(scene2D, plate, model.Editor.ConnectionModel, false, model.Editor.Owner.UnitsProvider, addDimensionLines: true, addTicks: false, addBaseSurface: true);
            
            // pictureIndex is always 1, so the name ends in "1" before the extension, e.g.
            // "picPlateBLT123456781.png".
            string text = Path.Combine(model.OutputDir, "picPlateBLT" + nameHash + pictureIndex);
            text += ".png";
            // Renders the scene as a 100 by 100 PNG, and the img src is the same path built from
            // OutputDir.
            ConnReportHelper.CreatePNGFileFromScene2D(scene2D, 100.0, 100.0, text);
            return string.Format("<img src=\"{0}\" alt=\"\" />\r\n", text);
        }
        
        public override void AppendReportData()
        {
            // Only the emptiness of results is tested here; the sections below read
            // resultDataList, the model and the table manager.
            bool flag = results.Any();
            if (flag)
            {
                // AddMainTable comes first because it calls RegisterColumns and feeds rows to
                // repTabMan before the later sections query it.
                AddMainTable();
                AddDesignDataTable();
                AddCheckWarningMessage(AddWarningMessage);
                AddExplanations();
                AddFormulas();
            }
        }

        public override void AddMainTable()
        {
            // Repeats the emptiness check of AppendReportData so the method also works when called
            // on its own.
            if (!results.ToList().Count.Equals(0))
            {
                RegisterColumns();
                // Writes a level-3 header and opens the table that the closing tag at the end of
                // this method completes.
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, GetTableHeader(), cultureInfo, repTabMan.GetHeaderArray());
         
                // Splits the bolt results, using connOutputType, into lists keyed by plate number
                // and a list of bolts with no plate.
                model.GetGroupedBoltResults(out IDictionary<int, IList<BoltCheckResData>> boltsPerPlate, out IList<BoltCheckResData> unassignedBolts, connOutputType);
              

                foreach (var keyValuePair in boltsPerPlate)
                {
                    // isFirst is true only for the first bolt of each plate group, so the table
                    // manager can mark that row; the group's count goes with every row.
                    bool isFirst = true;
                    foreach (var res in keyValuePair.Value)
                    {
                        // GetPlateShapeSource is evaluated for every row, so each bolt row writes
                        // a new PNG file.
                        repTabMan.CollectRowData(res, isFirst, GetPlateShapeSource(keyValuePair.Key), keyValuePair.Value.Count);
                        ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray(), "");
                        isFirst = false;
                    }
                }

                foreach (BoltCheckResData res in unassignedBolts)
                {
                    // Unassigned bolts use their own column set and get no plate picture.
                    repTabMan.CollectUnassignedRowData(res);
                    ConnReportHelper.AppendTableLine2(sb, repTabMan.GetUnassignedColumnValuesArray());
                }

                sb.AppendLine("</table>");
            }
        }


        public void AddDesignDataTable()
        {
            // Returns without writing anything, not even the chapter heading, when no design data
            // was collected.
            if (!repTabMan.IsAnyDesignTableData())
            {
                return;
            }

            string chapterHref = "ResTable_BoltsDesign_" + Guid.NewGuid().ToString();
            string title = resources.GetString("DesignData", model.RequiredCulture);
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, title, chapterHref, false, false, cultureInfo));
            // Writes one row per entry of resultDataList, which keeps only one result per bolt
            // assembly name.
            string htmlTable = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(resultDataList, repTabMan.GetDesignDataTableColumnDefinitions())
            {
                UseAlternatingRowBackground = false
            }, model.RequiredCulture).ToHtmlString();
            sb.Append(htmlTable);
        }

        private void AddCheckWarningMessage(bool addWarningMessage)
        {
            // The warning bolt grid is added whenever there are results, before the code-type
            // check, so it appears even for SimpleLoadAndSize.
            if (resultDataList.Any())
            {
                model.AddWarningBoltGrid(sb);
            }

            if (model.GetCodeType() == CodeType.SimpleLoadAndSize)
            {
                return;
            }

            if (addWarningMessage)
            {
                // Appends the anchor warning at most once, for the first anchor result whose
                // AreBasePlatesAnchorsOfSameType is false.
                foreach (var bolts in resultDataList)
                {
                    if (!(bolts as BoltCheckResData).AreBasePlatesAnchorsOfSameType && (bolts as BoltCheckResData).Anchor)
                    {
                        sb.Append(Resources.Explanations.AncWarningMsg);
                        break;
                    }
                }
            }
        }

        public override void AddFormulas()
        {
            // Nothing is written unless the setup asks for extreme or all detail results.
            if (model.Setup.Formulas == ReportSetupData.eFormulas.ExtremeDetailResults
                || model.Setup.Formulas == ReportSetupData.eFormulas.AllDetailResults)
            {
                IEnumerable<BaseCheckResData> results = GetResults();
                if (model.Setup.Formulas == ReportSetupData.eFormulas.ExtremeDetailResults)
                {
                    // In extreme mode only the single extreme result is detailed; if it is null,
                    // the filter below skips it and no chapter is written.
                    results = new List<BaseCheckResData> { GetExtremeResults() };
                }

                foreach (var result in results.Where(t=>t!=null))
                {
                    string chapterHref = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode();
                    // Each detailed result gets its own level-4 chapter, with result.Name inserted
                    // into the localized DetailResultFor format.
                    string title = string.Format(resources.GetString("DetailResultFor", model.RequiredCulture), result.Name);
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, title, chapterHref, false, false, model.RequiredCulture));
                    // The generator depends on the code type and connOutputType, and a new one is
                    // built for each result.
                    FormulasGenerator formulasGenerator = new CodeObjFactory(model.GetCodeType()).GetFormulasGenerator(connOutputType);
                    sb.Append(formulasGenerator.GetFormulas(result));
                }
            }
        }

        public override void AddExplanations()
        {
            // Separate writes its own chapter with a borderless table; Summary only adds rows to
            // the shared explanationTable and writes nothing to sb here; any other setting adds no
            // explanations.
            if (model.Setup.ExplanationTableType == ReportSetupData.eTableType.Separate)
            {
                string href = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), href, false, false, cultureInfo));
                sb.AppendLine("<table class=\"nogrid\">");
                repTabMan.AddSeparatedExplanations(sb);
                sb.AppendLine("</table>");
            }
            else if (model.Setup.ExplanationTableType == ReportSetupData.eTableType.Summary)
            {
                repTabMan.AddSummaryExplanations(explanationTable);
            }
        }
    }
}
