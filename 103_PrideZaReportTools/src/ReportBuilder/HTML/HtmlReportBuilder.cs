/*
 * Builds an HTML report in memory and writes it to a file. The constructor creates the output
 * directory and writes the document opening into a StringBuilder. Each Add method and NewLine then
 * appends one HTML fragment, mostly produced by ProtocolHelpers, in call order. GetReport adds the
 * closing markup, writes the file under Setting.OutputDirectory as Setting.FileName, copies
 * resource files beside it and returns the path. GetErrorReport writes a separate error page to
 * the same path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using CI.Common;
using GALVENO.Services.NonConformity;
using PrideZa.ReportTools.Properties;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.ReportTools.ReportBuilder.HTML
{
    public class HtmlReportBuilder : IReportBuilder
    {
        public HtmlReportBuilderSetting Setting { get; }

        /// <summary>
        /// Holds the document opening plus every appended fragment, but never the closing tags.
        /// GetReport closes only a copy, so adding can go on afterwards, and a later GetReport call
        /// includes the new content.
        /// </summary>
        private readonly StringBuilder myReport;

        /// <summary>
        /// Title, project data and watermark are read from setting right here, so the setting must
        /// be complete before construction; later changes never reach the written header.
        /// </summary>
        public HtmlReportBuilder(HtmlReportBuilderSetting setting)
        {
            Setting = setting;
            
            if (!Directory.Exists(setting.OutputDirectory))
                Directory.CreateDirectory(setting.OutputDirectory);

            myReport = new StringBuilder();
            AddHeaderOfDocument(myReport);
        }

        public CultureInfo Culture => Setting.Culture;

        public object GetReport()
        {
            var fullReport = new StringBuilder(myReport.ToString());
            AddEndOfDocument(fullReport);

            string reportFilePath = GetReportFilePath();
            File.WriteAllText(reportFilePath, fullReport.ToString());

            ProtocolHelpers.CopyResourceFiles(Setting.OutputDirectory);

            return reportFilePath;
        }

        public object GetErrorReport()
        {
            var reportFilePath = GetReportFilePath();

            // Looks the message up with the builder's culture rather than Resources.Culture, and
            // turns its line breaks into <br /> so multi-line text keeps its breaks in HTML.
            var errorMessage = Properties.Resources.ResourceManager
                .GetString("ReportErrorMessage", Culture).Replace(Environment.NewLine, "<br />");

            File.WriteAllText(reportFilePath, "<html><header>" +
                                              "<style>" +
                                              "body{font: normal normal 12px Arial,Tahoma,sans-serif;margin: 1cm 1cm 1.5cm 1cm;}" +
                                              "</style>" +
                                              "</header><body><h3>" + errorMessage + "</h3></body></html>");

            return reportFilePath;
        }

        public void AddChapterHeader(ChapterHeader header)
        {
            myReport.AppendLine(ProtocolHelpers.WriteChapterHeader(header.Level, header.Header, header.ID,
                header.CanCollapse, header.CanScrollTop, Setting.Culture));
        }

        public void AddSimpleTable(SimpleTable table)
        {
            myReport.AppendLine(ProtocolHelpers.WriteSimpleTable(table, Setting.Culture));
        }

        public void NewLine()
        {
            myReport.AppendLine(ProtocolHelpers.NewLine);
        }

        public void AddParagraphAnchor(string paragraphID)
        {
            myReport.AppendLine(ProtocolHelpers.ParagraphAnchor(paragraphID));
        }

        public void AddHeader(int level, string header)
        {
            myReport.AppendLine(ProtocolHelpers.WriteChapterHeader(level, header, "", false, false, null));
        }

        public void AddTable(Table table)
        {
            myReport.Append("<table ");
            // StyleKey goes into the class attribute as is, without encoding; a blank or
            // whitespace key gives a bare <table >.
            if (!string.IsNullOrWhiteSpace(table.StyleKey))
            {
                myReport.AppendFormat("class=\"{0}\" ", table.StyleKey);
            }
            myReport.AppendLine(">");

            // The header row appears only when at least one column has a non-blank header; then
            // every column gets a th, blank ones included, so header and body widths match.
            if (table.Cols.Any(col => !String.IsNullOrWhiteSpace(col.Header)))
            {
                myReport.AppendLine("<tr>");
                foreach (var tableColumn in table.Cols)
                {
                    myReport.AppendFormat("<th>{0}</th>", HttpUtility.HtmlEncode(tableColumn.Header));
                }

                myReport.AppendLine("</tr>");
            }

            foreach (var tableRow in table.Rows)
            {
                myReport.AppendLine("<tr>");
                // Takes, for each column position from 0 to Cols.Count - 1, the first cell with
                // that ColumnIndex. Positions without a cell emit nothing, leaving room for spans
                // from the left or above. Cells indexed at or beyond Cols.Count, and later
                // duplicates, are never written.
                for (int col = 0; col < table.Cols.Count; col++)
                {
                    var cell = tableRow.CellCollection.FirstOrDefault(c => c.ColumnIndex == col);
                    if (cell != null)
                    {
                        // Spans of 1 or less are omitted; e.g. RowSpan 3 with ColumnSpan 1 gives
                        // <td rowspan="3" >.
                        var rowSpan = (cell.RowSpan > 1) ? "rowspan=\"" + cell.RowSpan + "\" " : string.Empty;
                        var colSpan = (cell.ColumnSpan > 1) ? "colspan=\"" + cell.ColumnSpan + "\" " : string.Empty;
                        myReport.AppendFormat("<td {1}{2}>{0}</td>", HttpUtility.HtmlEncode(cell.Content), rowSpan, colSpan);
                    }
                }

                myReport.AppendLine("</tr>");
            }

            myReport.AppendLine("</table>");
        }

        public void AddHtmlString(string html)
        {
            myReport.AppendLine(html);
        }

        public void AddImageBox(ImageBox image)
        {
            var width = string.Empty;
            var height = string.Empty;
            // Only Stretch yields sizes; other modes pass empty width and height. Star lengths
            // become percentages, others plain numbers, truncated by the int cast: star 50.7 gives
            // "50%", fixed 300.9 gives "300".
            if (image.SizeMode == ImageBox.ImageSizeMode.Stretch)
            {
                width = image.Width.IsStar ? ((int) image.Width.Value) + "%" : ((int) image.Width.Value).ToString();
                height = image.Height.IsStar ? ((int) image.Height.Value) + "%" : ((int) image.Height.Value).ToString();
            }

            myReport.AppendLine(
                ProtocolHelpers.WriteImageWithCaption(image.Value.ToString(), image.Caption, image.Caption, width, height));
        }

        public void AddNonconformity(INonConformityInSection nonconformity, INonConformitySetup setup)
        {
            myReport.AppendLine(ProtocolHelpers.WriteNonconformityTable(nonconformity, setup, true, false).ToString());
        }

        /// <summary>
        /// header defaults to empty only here; the interface declares no defaults, so calls through
        /// IReportBuilder must pass both arguments.
        /// </summary>
        public void AddExplanationTable(IEnumerable<SimpleTable> tables, string header = "", bool useAlternatingRowBackground = false)
        {
            myReport.AppendLine(ProtocolHelpers.WriteExplanationTable(tables, header, useAlternatingRowBackground: useAlternatingRowBackground));
        }

        private void AddHeaderOfDocument(StringBuilder sb)
        {
            sb.Append(ProtocolHelpers.WriteBeginHtml());
            sb.Append(ProtocolHelpers.WriteHead(Setting.ReportTitle, Setting.Culture, null));
            sb.Append(ProtocolHelpers.WriteBeginBody());
            sb.Append(ProtocolHelpers.WriteBeginPageWithHeader(Setting.ProjectName, Setting.ProjectNumber, Setting.Author));
            // With a watermark, CSS blocks text selection in WebKit browsers, and the opening div
            // gets the watermarked class with a student or trial title chosen by
            // DisabledExportbyStudent.
            if (Setting.AddWatermark)
            {
                sb.Append(
                    "<style type='text/css'> " +
                        "html, body {" +
                            "-webkit-user-select: none;" +
                        "}" +
                    "</style>");

                if (Setting.DisabledExportbyStudent)
                {
                    sb
                        .Append("<div class='watermarked' title=\"     ")
                        .Append(StringHelper.RemoveDiacritism(Resources.StudentVersion))
                        .Append(" \" >");
                }
                else
                {
                    sb
                        .Append("<div class='watermarked' title=\"     ")
                        .Append(StringHelper.RemoveDiacritism(Resources.TrialVersion))
                        .Append(" \" >");
                }
            }
            else
            {
                // Every branch opens exactly one div, which AddEndOfDocument closes first, before
                // the page, body and html endings, mirroring the opening order.
                sb
                    .Append("<div>");
            }
        }

        private void AddEndOfDocument(StringBuilder sb)
        {
            sb.Append("</div>");
            sb.Append(ProtocolHelpers.WriteEndPageWithHeader());
            sb.Append(ProtocolHelpers.WriteEndBody());
            sb.Append(ProtocolHelpers.WriteEndHtml());
        }

        private string GetReportFilePath()
        {
            if (!Directory.Exists(Setting.OutputDirectory))
                Directory.CreateDirectory(Setting.OutputDirectory);

            return Path.Combine(Setting.OutputDirectory, Setting.FileName);
        }
    }
}
