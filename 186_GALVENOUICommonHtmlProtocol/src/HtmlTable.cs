using System.Windows;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// A report table: a subclass builds its SimpleTable from its data and the resources of the
    /// chapter that holds it. A table that builds nothing gives none (null), which the chapters
    /// skip; 112's HtmlTableX is such a table.
    /// </summary>
    public abstract class HtmlTable
    {
        protected ResourceDictionary resources;

        protected HtmlTable(ResourceDictionary resources)
        {
            this.resources = resources;
        }

        public virtual SimpleTable Table()
        {
            return null;
        }
    }
}
