using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
    /// <summary>Turns written HTML content back into its markup text.</summary>
    public static class HtmlContentExtensions
    {
        public static string ToHtmlString(this IHtmlContent content)
        {
            if (content == null)
            {
                return null;
            }

            using (var writer = new StringWriter())
            {
                content.WriteTo(writer, HtmlEncoder.Default);
                return writer.ToString();
            }
        }
    }
}
