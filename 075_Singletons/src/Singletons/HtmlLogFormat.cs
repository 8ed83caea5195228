using System;
using System.Web;

namespace Singletons
{
    /// <summary>
    /// The markup of the conversion report's entries: the cells' CSS classes, the captions, and an
    /// element around a text.
    /// </summary>
    internal static class HtmlLogFormat
    {
        internal const string MessageCssClass = "message";

        internal const string TaskCssClass = "task";

        // The captions are in no file: each text is its key, as a missing string table gives it.
        internal const string SeverityCaption = "#SeverityCaption";

        internal const string EmptyTaskText = "#EmptyTaskText";

        /// <summary>
        /// The text in an element of the given tag, HTML-encoded when asked, on a line of its own when
        /// asked.
        /// </summary>
        internal static string Element(string content, string tag, bool encode, bool newLine, IFormatProvider culture)
        {
            string element = string.Format(culture, "<{0}>{1}</{0}>", tag, encode ? HttpUtility.HtmlEncode(content) : content);
            return newLine ? element + Environment.NewLine : element;
        }
    }
}
