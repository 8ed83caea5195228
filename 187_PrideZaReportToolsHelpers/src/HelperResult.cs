using System;
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;

namespace PrideZa.ReportTools.Helpers
{
    /// <summary>
    /// A piece of report HTML that its action writes when the piece is written into a page or
    /// turned into text.
    /// </summary>
    public class HelperResult : IHtmlContent
    {
        private readonly Action<TextWriter> action;

        public HelperResult(Action<TextWriter> action)
        {
            this.action = action;
        }

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            this.action(writer);
        }

        public override string ToString()
        {
            using (var writer = new StringWriter())
            {
                this.action(writer);
                return writer.ToString();
            }
        }
    }
}
