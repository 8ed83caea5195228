using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SyneLin.WsLib;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// The report service that joins the HTML documents of several reports into one report, and
    /// gives an HTML document a table of contents of its headings.
    /// </summary>
    public class WsReportAssembler : IWsReport
    {
        private static readonly Regex Body = new Regex(@"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly Regex Heading = new Regex(@"<h([1-6])([^>]*)>(.*?)</h\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex(@"<[^>]+>");
        private const string EmptyTocCell = "<td class=\"toc\"></td>";

        /// <summary>Gets or sets the folder the service writes its reports into, one subfolder a report.</summary>
        [Dependency("TempDirReport")]
        public string ReportDirectory { get; set; }

        /// <summary>Joins the documents of the serialized <see cref="WsReportAssemblerData"/> into the report <paramref name="reportId"/>.</summary>
        public DocumentIdentifierData CreateReport(GuidParam reportId, byte[] data)
        {
            return AssembleReport(reportId, DataSerializer<WsReportAssemblerData>.ReadBIN(data), Path.Combine(ReportDirectory, reportId.Value.ToString()), Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>The assembler has no actions of its own.</summary>
        public void InvokeAction(StringParam actionName, object[] parameters)
        {
        }

        /// <summary>Deletes the folder of the report <paramref name="reportId"/>.</summary>
        public void DeleteReport(GuidParam reportId)
        {
            string dir = Path.Combine(ReportDirectory, reportId.Value.ToString());
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Writes one HTML report into <paramref name="reportDir"/> holding the bodies of the
        /// documents, in their order, each on its own pages, and returns the report's document.
        /// </summary>
        public DocumentIdentifierData AssembleReport(GuidParam reportId, WsReportAssemblerData data, string reportDir, CultureInfo culture)
        {
            var html = new StringBuilder();
            html.AppendLine($"<!DOCTYPE html><html lang=\"{culture.Name}\"><head><meta charset=\"utf-8\"/></head><body>");
            foreach (DocumentIdentifierData document in data.DocumentIdentifiers)
            {
                html.AppendLine($"<div style=\"page-break-after: always;\">{GetBody(File.ReadAllText(document.Path))}</div>");
            }

            html.AppendLine("</body></html>");
            Directory.CreateDirectory(reportDir);
            string path = Path.Combine(reportDir, "report.html");
            File.WriteAllText(path, html.ToString());
            return new DocumentIdentifierData { Id = reportId.Value.ToString(), Path = path, Url = new Uri(Path.GetFullPath(path)).AbsoluteUri, IsTemporary = true };
        }

        /// <summary>
        /// The body of the HTML document in <paramref name="document"/> with each heading from level
        /// <paramref name="minLevel"/> to <paramref name="maxLevel"/> given an anchor and, where
        /// <paramref name="withTable"/>, a table of contents linking them: in the document's empty
        /// table of contents when it has one, else put before the body.
        /// </summary>
        public static string CreateTableOfContent(StringBuilder document, int maxLevel = 3, int minLevel = 1, bool withTable = true)
        {
            var table = new StringBuilder();
            int number = 0;
            string body = Heading.Replace(GetBody(document.ToString()), m =>
            {
                int level = int.Parse(m.Groups[1].Value);
                if (level < minLevel || level > maxLevel)
                {
                    return m.Value;
                }

                string id = "toc" + (++number).ToString(CultureInfo.InvariantCulture);
                table.Append($"<p style=\"margin-left:{(level - minLevel) * 20}px\"><a href=\"#{id}\">{Tag.Replace(m.Groups[3].Value, string.Empty)}</a></p>");
                return $"<h{level} id=\"{id}\"{m.Groups[2].Value}>{m.Groups[3].Value}</h{level}>";
            });
            if (!withTable || number == 0)
            {
                return body;
            }

            // The empty cell of a table of contents that the document holds already (its builder's
            // placeholder) takes the links; else they go before the body.
            int cell = body.IndexOf(EmptyTocCell, StringComparison.Ordinal);
            return cell < 0
                ? "<div class=\"toc\">" + table + "</div>" + body
                : body.Substring(0, cell) + "<td class=\"toc\">" + table + "</td>" + body.Substring(cell + EmptyTocCell.Length);
        }

        private static string GetBody(string html)
        {
            Match body = Body.Match(html);
            return body.Success ? body.Groups[1].Value : html;
        }
    }
}
