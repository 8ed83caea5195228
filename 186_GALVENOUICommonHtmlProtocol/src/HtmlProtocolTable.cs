using System.Globalization;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A table block of a chapter: its title and the table (each column a row when transposed),
    /// with the columns' explanation list under it when asked.
    /// </summary>
    public class HtmlProtocolTable : HtmlBlock
    {
        private readonly SimpleTable table;
        private readonly string before;
        private readonly string after;
        private readonly bool sortable;
        private readonly bool addExplanations;
        private readonly bool transpose;
        private readonly bool center;

        public HtmlProtocolTable(SimpleTable table, string before, string after, bool sortable, bool addExplanations, bool transpose, bool center)
        {
            this.table = table;
            this.before = before;
            this.after = after;
            this.sortable = sortable;
            this.addExplanations = addExplanations;
            this.transpose = transpose;
            this.center = center;
        }

        public override string ToHtmlString(CultureInfo cultureInfo)
        {
            string attributes = (this.sortable ? " class=\"sortable\"" : string.Empty) + (this.center ? " style=\"margin-left: auto; margin-right: auto\"" : string.Empty);
            return this.before + ProtocolHelpersCs.WriteTable(this.table, cultureInfo, this.addExplanations, this.transpose, attributes) + this.after;
        }

        /// <summary>The table, whose column explanations a separate explanation chapter lists.</summary>
        public override object GetExplanations()
        {
            return this.table;
        }
    }
}
