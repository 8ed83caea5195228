// Stand-in for System.Web.WebPages.HelperResult (ASP.NET Web Pages, not served here): a piece of
// HTML that its action writes when it is turned into text.
using System;
using System.IO;

namespace System.Web.WebPages
{
    public class HelperResult : IHtmlString
    {
        private readonly Action<TextWriter> action;

        public HelperResult(Action<TextWriter> action)
        {
            this.action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public string ToHtmlString()
        {
            using (var writer = new StringWriter())
            {
                action(writer);
                return writer.ToString();
            }
        }

        public override string ToString()
        {
            return ToHtmlString();
        }
    }
}
