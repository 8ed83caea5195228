using System.Globalization;
using System.Windows;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>One block of a chapter: it writes itself as HTML.</summary>
    public abstract class HtmlBlock : System.Windows.Documents.Block
    {
        public abstract string ToHtmlString(CultureInfo cultureInfo);

        /// <summary>The table whose column explanations belong to this block, or null.</summary>
        public virtual object GetExplanations()
        {
            return null;
        }
    }
}
