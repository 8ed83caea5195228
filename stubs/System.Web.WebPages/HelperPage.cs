// Stand-in for System.Web.WebPages.HelperPage (ASP.NET Web Pages, not served here): the static
// write helpers that Razor-generated helpers call. Literal markup is written as it is; a value is
// HTML-encoded unless it is already HTML.
using System.IO;

namespace System.Web.WebPages
{
    public static class HelperPage
    {
        public static void WriteTo(TextWriter writer, object content)
        {
            if (content == null)
            {
                return;
            }

            if (content is HelperResult helper)
            {
                helper.WriteTo(writer);
            }
            else if (content is IHtmlString html)
            {
                writer.Write(html.ToHtmlString());
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(content.ToString()));
            }
        }

        public static void WriteLiteralTo(TextWriter writer, object content)
        {
            if (content != null)
            {
                writer.Write(content.ToString());
            }
        }
    }
}
