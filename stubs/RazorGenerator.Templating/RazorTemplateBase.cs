// Stand-in for RazorGenerator.Templating.RazorTemplateBase (not served here): a generated template
// overrides Execute, which writes its literal markup and values into the output; TransformText
// runs it and returns what it wrote.
using System.IO;
using System.Text;
using System.Web;

namespace RazorGenerator.Templating
{
    public abstract class RazorTemplateBase
    {
        private readonly StringBuilder output = new StringBuilder();

        /// <summary>The helper that templates call as Html.Raw(...).</summary>
        public RawHtmlHelper Html { get; } = new RawHtmlHelper();

        public abstract void Execute();

        public string TransformText()
        {
            output.Clear();
            Execute();
            return output.ToString();
        }

        public void WriteLiteral(string text)
        {
            output.Append(text);
        }

        public void Write(object value)
        {
            if (value == null)
            {
                return;
            }

            if (value is IHtmlString html)
            {
                output.Append(html.ToHtmlString());
            }
            else
            {
                output.Append(HttpUtility.HtmlEncode(value.ToString()));
            }
        }

        public class RawHtmlHelper
        {
            public IHtmlString Raw(string html)
            {
                return new HtmlString(html);
            }
        }
    }
}
