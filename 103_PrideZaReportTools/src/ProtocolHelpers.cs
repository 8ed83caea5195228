using System;
using System.Text;
using System.Web;

namespace PrideZa.ReportTools
{
    /// <summary>
    /// Report pieces beside GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs, which
    /// writes the rest: pictures and paths written into a report's page.
    /// </summary>
    public static class ProtocolHelpers
    {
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
