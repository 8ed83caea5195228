/*
 * Turns a list of conversion log entries into one HTML string for the client view. BuildReport
 * writes a doctype and an opening style tag, appends the markup WriteMessg builds for each entry,
 * then closes the style tag. WriteMessg emits a table with the entry's severity, time, message and
 * task, then appends its detail fragments after replacing the text of their divs with localized
 * resource strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using GALVENO.StructModel.Conversion;

namespace Singletons
{
    /// <summary>
    /// Handles conversion log for display in client view.
    /// </summary>
    internal class ConversionReportBuilder
    {
        /// <summary>
        /// A part of a conversion log (Task, Message etc.).
        /// </summary>
        private IList<IConversionLog> _logs;

        /// <summary>
        /// XHTML namespace.
        /// </summary>
        private const string XhtmlNamespace = "http://www.w3.org/1999/xhtml";

        /// <summary>
        /// Initializes a new instance of the <see cref="ConversionReportBuilder"/> class.
        /// </summary>
        /// <param name="logs">The logging of conversion activities.</param>
        public ConversionReportBuilder(IList<IConversionLog> logs)
        {
            // The list is kept as given and read only when BuildReport runs; a null list is
            // allowed.
            this._logs = logs;
        }

        /// <summary>
        /// Creates an HTML code from the given list of conversion logs.
        /// </summary>
        /// <returns>A string containing HTML code.</returns>
        internal string BuildReport()
        {
            var uiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            StringBuilder log = new StringBuilder();
            StringBuilder htmlStart = log.Append("<!DOCTYPE html>");
            StringBuilder htmlStartSpace = log.Append(Convert.ToString("<style type=\"text/css\">", uiCulture));
            log.AppendLine("}}");
            // A null list yields a report with only the surrounding tags and no entries.
            if (_logs != null)
            {
                foreach (var logMess in _logs)
                {
                    // Null entries contribute an empty string, so they leave no trace in the
                    // output.
                    log.Append(this.WriteMessg(logMess));
                }
            }

            StringBuilder redRow = log.AppendLine("</style>");
            StringBuilder test1 = log.Append(System.Environment.NewLine);

            return log.ToString();
        }

        /// <summary>
        /// Formats the output according to the given conversion log level.
        /// </summary>
        /// <param name="log">The log to write.</param>
        /// <returns>A string containing the formatted log message.</returns>
        private string WriteMessg(IConversionLog log)
        {
            if (log == null)
            {
                return string.Empty;
            }

            var uiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            StringBuilder htmlLog = new StringBuilder();
            StringBuilder test2 = htmlLog.AppendLine("<table class=\"log\" border=\"1\" width=\"1000\" style=\"background-color:#101073;border-color:#104E8B;border-width:1px;border-style:Solid;\">");
            htmlLog.Append(HtmlLogFormat.Element(string.Format("{0}: {1}", HtmlLogFormat.SeverityCaption, log.Severity), "td", false, false, uiCulture));
            // Time is formatted by its parameterless ToString, which uses the current culture
            // rather than the uiCulture passed alongside it.
            htmlLog.Append(HtmlLogFormat.Element(log.Time.ToString(), "td", false, false, uiCulture));
            StringBuilder test3 = htmlLog.AppendLine("<tr>");
            htmlLog.AppendFormat("<td class=\"{0}\">", HtmlLogFormat.MessageCssClass);
            // The message is HTML-encoded so characters such as < or & show as text instead of
            // being read as markup.
            htmlLog.Append(HttpUtility.HtmlEncode(log.Message));
            StringBuilder test4 = htmlLog.AppendLine();
            htmlLog.AppendLine("</td>");
            StringBuilder test5 = htmlLog.AppendFormat("<td class=\"{0}\">", HtmlLogFormat.TaskCssClass);
            // A null or empty task is replaced by the fixed empty-task text, which is encoded the
            // same way as a real task.
            StringBuilder test6 = htmlLog.Append(string.IsNullOrEmpty(log.Task) ? HttpUtility.HtmlEncode(HtmlLogFormat.EmptyTaskText) : HttpUtility.HtmlEncode(log.Task));
            StringBuilder test7 = htmlLog.AppendLine();
            htmlLog.AppendLine("</td></tr></table>");

            IEnumerable<string> allMessges = log.Details;
            if (allMessges != null)
            {
                foreach (var name in allMessges)
                {
                    // Wrapping the detail in a root with the default XHTML namespace lets a
                    // fragment with several top-level elements parse, and puts its unprefixed
                    // elements in that namespace so the x-prefixed query below matches them; a
                    // malformed detail throws out of BuildReport.
                    XDocument doc = XDocument.Parse(string.Format("<root xmlns=\"{0}\"> {1}</root>", XhtmlNamespace, name));

                    XmlNamespaceManager nameSpace = new XmlNamespaceManager(doc.CreateReader().NameTable);
                    nameSpace.AddNamespace("x", XhtmlNamespace);

                    IEnumerable<XElement> executeQuery = doc.Root.XPathSelectElements("//x:div", nameSpace);
                    if (executeQuery != null)
                    {
                        foreach (XElement elm in executeQuery)
                        {
                            // Each matched div is expected to carry a data-key attribute naming a
                            // resource; without it, Attribute returns null and reading Value
                            // throws.
                            var value = Resources.ResourceManager.GetString(elm.Attribute(XName.Get("data-key")).Value);
                            // A key with no resource, or an empty one, leaves the div's original
                            // content in place.
                            if (!string.IsNullOrEmpty(value))
                            {
                                elm.SetValue(value);
                            }
                        }
                    }

                    // Only the first top-level element is kept, so for a detail of a div followed
                    // by a p only the div is written; a detail with no element makes First throw.
                    StringBuilder test8 = htmlLog.AppendLine(doc.Root.Elements().First().ToString());
                }
            }

            return htmlLog.ToString();
        }
    }
}
