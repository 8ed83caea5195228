using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace PrideZa.ReportTools
{
    /// <summary>
    /// Report pieces beside GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs, which
    /// writes the rest: pictures and paths written into a report's page, and the frame of the
    /// page that the HTML report builder writes around its content.
    /// </summary>
    public static class ProtocolHelpers
    {
        public const string NewLine = ProtocolHelpersCs.NewLine;

        /// <summary>ID of the anchor at the top of the page, the target of a header's scroll-top link.</summary>
        public const string TopAnchor = "top";

        public static string WriteBeginHtml()
        {
            return ProtocolHelpersCs.WriteBeginHtml();
        }

        /// <summary>The head of the page with its title, language and styles; links go in as they are.</summary>
        public static string WriteHead(string title, CultureInfo culture, string links)
        {
            return string.Format("<head>\r\n<meta charset=\"utf-8\"/>\r\n<meta http-equiv=\"Content-Language\" content=\"{0}\"/>\r\n<title>{1}</title>\r\n{2}{3}</head>\r\n",
                culture?.Name, HttpUtility.HtmlEncode(title), ProtocolHelpersCs.GetStyle(), links);
        }

        public static string WriteBeginBody()
        {
            return "<body>\r\n";
        }

        public static string WriteEndBody()
        {
            return "</body>\r\n";
        }

        public static string WriteEndHtml()
        {
            return "</html>\r\n";
        }

        /// <summary>Opens the page with the top anchor and a header line of the project's name, number and author.</summary>
        public static string WriteBeginPageWithHeader(string projectName, string projectNumber, string author)
        {
            return string.Format("<div class=\"page\">\r\n<a id=\"{0}\"></a>\r\n<table class=\"page-header\"><tr><td>{1}</td><td>{2}</td><td>{3}</td></tr></table>\r\n",
                TopAnchor, HttpUtility.HtmlEncode(projectName), HttpUtility.HtmlEncode(projectNumber), HttpUtility.HtmlEncode(author));
        }

        public static string WriteEndPageWithHeader()
        {
            return "</div>\r\n";
        }

        /// <summary>A chapter header (ProtocolHelpersCs.WriteChapterHeader) followed, when asked, by a link to the top of the page.</summary>
        public static string WriteChapterHeader(int level, string header, string id, bool canCollapse, bool canScrollTop, CultureInfo culture)
        {
            string html = ProtocolHelpersCs.WriteChapterHeader(level, header, id, canCollapse, false, culture);
            return canScrollTop ? html + string.Format("<a class=\"scroll-top\" href=\"#{0}\">&uarr;</a>\r\n", TopAnchor) : html;
        }

        /// <summary>A header of the first level: <see cref="WriteChapterHeader"/> of level 1.</summary>
        public static string WriteChapterHeader1(string header, string id, bool canCollapse = true, bool canScrollTop = false, CultureInfo culture = null)
        {
            return WriteChapterHeader(1, header, id, canCollapse, canScrollTop, culture);
        }

        /// <summary>The text with the characters that HTML gives a meaning to written as entities (ProtocolHelpersCs.EncodeSpecialCharacters).</summary>
        public static string EncodeSpecialCharacters(string text)
        {
            return ProtocolHelpersCs.EncodeSpecialCharacters(text);
        }

        /// <summary>An empty anchor that a report paragraph is reached by.</summary>
        public static string ParagraphAnchor(string paragraphID)
        {
            return string.Format("<a id=\"{0}\"></a>", HttpUtility.HtmlAttributeEncode(paragraphID));
        }

        public static string WriteSimpleTable(GALVENO.UI.Common.HtmlProtocol.SimpleTable table, CultureInfo culture)
        {
            return ProtocolHelpersCs.WriteSimpleTable(table, culture).ToHtmlString();
        }

        public static string WriteExplanationTable(IEnumerable<GALVENO.UI.Common.HtmlProtocol.SimpleTable> tables, string header = "", bool useAlternatingRowBackground = false)
        {
            return ProtocolHelpersCs.WriteExplanationTable(tables, header, useAlternatingRowBackground);
        }

        public static string WriteNonconformityTable(INonConformityInSection nonconformity, INonConformitySetup setup, bool withSeverity, bool useAlternatingRowBackground)
        {
            return ProtocolHelpersCs.WriteNonconformityTable(nonconformity, setup, withSeverity, useAlternatingRowBackground).ToHtmlString();
        }

        /// <summary>A picture (WriteImg) in a figure with its caption under it; no caption, no caption line.</summary>
        public static string WriteImageWithCaption(string source, string alternative, string caption, string width, string height)
        {
            var sb = new StringBuilder("<figure>");
            sb.Append(WriteImg(source, alternative, string.Empty, width, height));
            if (!string.IsNullOrEmpty(caption))
            {
                sb.AppendFormat("<figcaption>{0}</figcaption>", HttpUtility.HtmlEncode(caption));
            }

            return sb.Append("</figure>").ToString();
        }

        /// <summary>Copies the report's support files into the output directory, keeping those already there.</summary>
        public static void CopyResourceFiles(string outputDirectory)
        {
            ProtocolHelpersCs.CopyFiles(outputDirectory, false);
        }

        /// <summary>A picture; empty attributes are left out.</summary>
        public static string WriteImg(string source, string alternative = "", string title = "", string width = "", string height = "")
        {
            var sb = new StringBuilder();
            sb.AppendFormat("<img src=\"{0}\"", HttpUtility.HtmlAttributeEncode(source));
            Attribute(sb, "alt", alternative);
            Attribute(sb, "title", title);
            Attribute(sb, "width", width);
            Attribute(sb, "height", height);
            return sb.Append("/>").ToString();
        }

        /// <summary>A file path as a URL that a page can link to (forward slashes, escaped).</summary>
        public static string EscapeUrl(string path)
        {
            return path == null ? null : Uri.EscapeUriString(path.Replace('\\', '/'));
        }

        private static void Attribute(StringBuilder sb, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                sb.AppendFormat(" {0}=\"{1}\"", name, HttpUtility.HtmlAttributeEncode(value));
            }
        }
    }
}
